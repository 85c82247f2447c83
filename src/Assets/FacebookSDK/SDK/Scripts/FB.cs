// Stands in for the Facebook SDK's FB class (Facebook.Unity.FB), which the project doesn't hold: it sits here, beside the
// SDK's own types that it answers with (IResult, ILoginResult, IGraphResult, FacebookDelegate), which the project holds.
// A sign-in service that answers with the player's settings (environment): FACEBOOK_USER_ID names the account (unset: the
// login is cancelled, no one is logged in), FACEBOOK_USER_NAME, FACEBOOK_EMAIL and FACEBOOK_ACCESS_TOKEN its details.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public static class FB
	{
		public static string UserId = Environment.GetEnvironmentVariable("FACEBOOK_USER_ID");
		public static string UserName = Environment.GetEnvironmentVariable("FACEBOOK_USER_NAME");
		public static string Email = Environment.GetEnvironmentVariable("FACEBOOK_EMAIL");
		public static string Token = Environment.GetEnvironmentVariable("FACEBOOK_ACCESS_TOKEN");

		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn
		{
			get { return AccessToken.CurrentAccessToken != null; }
		}

		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			IsInitialized = true;
			if (onInitComplete != null)
			{
				onInitComplete();
			}
		}

		public static void ActivateApp()
		{
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			Result result;
			if (!IsInitialized)
			{
				result = new Result { Error = "FB.Init has not been called", RawResult = "{\"error\":\"FB.Init has not been called\"}" };
			}
			else if (string.IsNullOrEmpty(UserId))
			{
				result = new Result { Cancelled = true, RawResult = "{\"cancelled\":true}" };
			}
			else
			{
				string token = string.IsNullOrEmpty(Token) ? "facebook-token-" + UserId : Token;
				AccessToken.CurrentAccessToken = new AccessToken(token, UserId, DateTime.UtcNow.AddDays(60), permissions, DateTime.UtcNow);
				result = new Result { AccessToken = AccessToken.CurrentAccessToken };
				result.ResultDictionary["user_id"] = UserId;
				result.ResultDictionary["access_token"] = token;
				result.RawResult = Newtonsoft.Json.JsonConvert.SerializeObject(result.ResultDictionary);
			}

			if (callback != null)
			{
				callback(result);
			}
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
		}

		/// <summary>
		/// Graph API: only "me" (with its fields) of the logged-in user is known here.
		/// </summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
		{
			Result result = new Result();
			string path = query.Split('?')[0].Trim('/');
			if (!IsLoggedIn)
			{
				result.Error = "An active access token must be used to query information about the current user.";
			}
			else if (path != "me")
			{
				result.Error = "Unsupported get request: " + query;
			}
			else
			{
				string[] fields = { "id", "name", "email" };
				int q = query.IndexOf("fields=");
				if (q >= 0)
				{
					fields = query.Substring(q + "fields=".Length).Split('&')[0].Split(',');
				}
				foreach (string field in fields)
				{
					string value = field == "id" ? UserId : field == "name" ? UserName : field == "email" ? Email : null;
					if (!string.IsNullOrEmpty(value))
					{
						result.ResultDictionary[field] = value;
					}
				}
			}

			result.RawResult = result.Error != null
				? Newtonsoft.Json.JsonConvert.SerializeObject(new { error = new { message = result.Error, type = "OAuthException", code = 2500 } })
				: Newtonsoft.Json.JsonConvert.SerializeObject(result.ResultDictionary);

			if (callback != null)
			{
				callback(result);
			}
		}

		private class Result : ILoginResult, IGraphResult
		{
			public string Error { get; set; }
			public IDictionary<string, object> ResultDictionary { get; } = new Dictionary<string, object>();
			public string RawResult { get; set; }
			public bool Cancelled { get; set; }
			public AccessToken AccessToken { get; set; }
			public IList<object> ResultList { get; } = new List<object>();
			public Texture2D Texture { get { return null; } }
		}
	}
}
