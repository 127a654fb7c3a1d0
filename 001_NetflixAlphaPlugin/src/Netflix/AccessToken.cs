/*
 * Holds the OAuth access token, its secret and the account's user id, all fixed when it is
 * constructed.
 */
namespace Netflix {
	public class AccessToken {
		public AccessToken (string token, string tokenSecret, string userId) {
			Token = token;
			TokenSecret = tokenSecret;
			UserId = userId;
		}

		public string Token { get; private set; }
		public string TokenSecret { get; private set; }
		public string UserId { get; private set; }
	}
}
