/*
 * Receives the result of a Facebook Graph request and raises Completed with itself, the email
 * (null when the result has none) and a 400 by 400 profile picture address. The address is empty
 * when there is no current profile.
 */
using System;
using Android.Net;
using Org.Json;
using Xamarin.Facebook;
using Xamarin.Facebook.Internal;

namespace Project.App.Mobile.Droid.Modules.Facebook
{
    public class FacebookGraphJSONObjectCallback : Java.Lang.Object, GraphRequest.IGraphJSONObjectCallback
    {
        public event Action<object, string, string> Completed;
        
        public void OnCompleted(JSONObject @object, GraphResponse response)
        {
            string email = null;
            
            string imageUrl = "";

            if (@object != null && @object.Has("email"))
            {
                // The presence of "email" is checked on the callback's object, but the value is
                // read from the response's own JSON object.
                email = response.JSONObject.GetString("email");
            }

            if (Profile.CurrentProfile != null)
            {
                // The picture address comes from the SDK's current profile Id, not from the Graph
                // result.
                imageUrl = ImageRequest.GetProfilePictureUri(Profile.CurrentProfile.Id, 400, 400).ToString();
            }

            Completed?.Invoke(this, email, imageUrl);
        }
    }
}
