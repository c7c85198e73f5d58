/*
 * Gathers configuration for the API server, OAuth sign-in and YouTube access, and keeps the API
 * key and push token in SecureStorage.
 */
using System;
using Xamarin.Essentials;

namespace Project.App.Mobile {
	public class Settings {
		/// <summary>
		/// Uses the API_SERVER_URL environment variable when it is set, otherwise the built-in
		/// address.
		/// </summary>
		public static string ApiServerUrl => Environment.GetEnvironmentVariable("API_SERVER_URL") ?? "https://app-server.example";
		public const string ObnenixRestApiKey = "YOUR_OBNENIX_REST_API_KEY";
		public const string ObnenixRedirectUrl = "https://app-server.example/oauth/obnenix";
		public static string ObnenixAuthServerUrl => Environment.GetEnvironmentVariable("OBNENIX_AUTH_URL") ?? "https://auth.obnenix.example";
		public const string FacebookAppId = "YOUR_FACEBOOK_APP_ID";
		public const string FacebookRedirectUrl = "https://app-server.example/oauth/facebook";
		public const string AuthRedirectHost = "app-server.example";
		public const string YoutubeApiKey = "YOUR_YOUTUBE_API_KEY";

		public static string ApiKey {
			// Blocks the calling thread until SecureStorage completes, on both read and write.
			get => SecureStorage.GetAsync("apikey").Result;
			set => SecureStorage.SetAsync("apikey", value).Wait();
		}

		public static string OS=>DeviceInfo.Platform.ToString();

		public static event Action<string> OnNewPushToken;
		public static string PushToken {
			get => SecureStorage.GetAsync("pushtoken").Result;
			set {
				// The token is stored before OnNewPushToken fires, so handlers that read PushToken
				// see the new value.
				SecureStorage.SetAsync("pushtoken", value).Wait();
				OnNewPushToken?.Invoke(value);
			}
		}
	}
}
