// Stand-in for the Facebook SDK's pieces that the project doesn't hold (Facebook.Unity.AccessToken, IFacebookCallbackHandler).
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    /// <summary>The signed-in user's token: who, what it grants and until when; CurrentAccessToken is the one in use (none until a login).</summary>
    public class AccessToken
    {
        public AccessToken(string tokenString, string userId, DateTime expirationTime, IEnumerable<string> permissions, DateTime? lastRefresh)
        {
            if (string.IsNullOrEmpty(tokenString)) throw new ArgumentNullException("tokenString");
            if (string.IsNullOrEmpty(userId)) throw new ArgumentNullException("userId");
            TokenString = tokenString;
            UserId = userId;
            ExpirationTime = expirationTime;
            Permissions = permissions ?? new string[0];
            LastRefresh = lastRefresh;
        }

        public static AccessToken CurrentAccessToken { get; set; }
        public string TokenString { get; private set; }
        public string UserId { get; private set; }
        public DateTime ExpirationTime { get; private set; }
        public IEnumerable<string> Permissions { get; private set; }
        public DateTime? LastRefresh { get; private set; }

        public override string ToString() { return "AccessToken(UserId=" + UserId + ", ExpirationTime=" + ExpirationTime.ToString("u") + ", Permissions=" + string.Join(",", Permissions) + ")"; }
    }

    /// <summary>What the SDK's native side reports back to (the project's mobile handler adds its own calls).</summary>
    public interface IFacebookCallbackHandler { }
}
