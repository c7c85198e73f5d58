// Stand-in for the user-management part of the Obnenix sign-in SDK's binding: Me answers with the
// account entered at the device when the session opened, later on the main loop, or fails once
// when a test asked it to (FailNextMeForTest).
using System.Collections.Generic;
using Android.Content;
using Com.Obnenix.Auth;
using Com.Obnenix.Network;
using Com.Obnenix.Usermgmt.Callback;
using Com.Obnenix.Usermgmt.Response;
using Com.Obnenix.Usermgmt.Response.Model;
using StandIn.Device;

namespace Com.Obnenix.Usermgmt
{
    public class UserManagement : Java.Lang.Object
    {
        public static UserManagement Instance { get; } = new UserManagement();

        string nextFailure;

        /// <summary>Only tests call this: the next Me fails with that message, as a failed request would.</summary>
        public static void FailNextMeForTest(string message) => Instance.nextFailure = message;

        /// <summary>Only the keys asked for are filled ("obnenix_account.email", "obnenix_account.profile").</summary>
        public void Me(IList<string> propertyKeys, MeV2ResponseCallback callback)
        {
            var failure = nextFailure;
            nextFailure = null;
            if (failure != null)
            {
                DeviceBus.Post(() => callback.OnFailure(new ErrorResult(failure)));
                return;
            }
            var account = Session.CurrentSession.Account;
            if (account == null)
            {
                DeviceBus.Post(() => callback.OnSessionClosed(new ErrorResult("세션이 닫혔습니다.")));
                return;
            }
            var (id, nickname, email) = account.Value;
            var profile = propertyKeys.Contains("obnenix_account.profile") ? new Profile(nickname, "", "") : null;
            var response = new MeV2Response(id, new UserAccount(propertyKeys.Contains("obnenix_account.email") ? email : null, profile));
            DeviceBus.Post(() => callback.OnSuccess(response));
        }
    }

    /// <summary>The SDK's sign-in button; the device shows no native views.</summary>
    public class LoginButton : Android.Widget.FrameLayout
    {
        public LoginButton(Context context) : base(context) { }
    }
}

namespace Com.Obnenix.Usermgmt.Callback
{
    public abstract class MeV2ResponseCallback : Java.Lang.Object
    {
        public abstract void OnSuccess(MeV2Response result);
        public abstract void OnSessionClosed(ErrorResult errorResult);
        public virtual void OnFailure(ErrorResult errorResult) { }
    }
}

namespace Com.Obnenix.Usermgmt.Response
{
    public class MeV2Response : Java.Lang.Object
    {
        internal MeV2Response(long id, UserAccount account) { Id = id; ObnenixAccount = account; }

        public long Id { get; }
        public UserAccount ObnenixAccount { get; }
    }
}

namespace Com.Obnenix.Usermgmt.Response.Model
{
    public class UserAccount : Java.Lang.Object
    {
        internal UserAccount(string email, Profile profile) { Email = email; Profile = profile; }

        public string Email { get; }
        public Profile Profile { get; }
    }

    public class Profile : Java.Lang.Object
    {
        internal Profile(string nickname, string profileImageUrl, string thumbnailImageUrl)
        {
            Nickname = nickname; ProfileImageUrl = profileImageUrl; ThumbnailImageUrl = thumbnailImageUrl;
        }

        public string Nickname { get; }
        public string ProfileImageUrl { get; }
        public string ThumbnailImageUrl { get; }
    }
}
