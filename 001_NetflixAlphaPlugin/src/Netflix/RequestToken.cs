/*
 * Carries the token from the first OAuth step, together with the login page, consumer key and
 * application name that are needed to build the sign-in address.
 */
using System;

namespace Netflix {
	public class RequestToken {
		public RequestToken (string token, string tokenSecret, string loginUrl, string consumerKey, string applicationName) {
			Token = token;
			TokenSecret = tokenSecret;
			LoginUrl = loginUrl;
			ConsumerKey = consumerKey;
			ApplicationName = applicationName;
		}

		public string Token { get; private set; }
		public string TokenSecret { get; private set; }
		public string LoginUrl { get; private set; }
		public string ConsumerKey { get; private set; }
		public string ApplicationName { get; private set; }

		/// <summary>
		/// The sign-in page on which the user authorizes this request token.
		/// </summary>
		public string GetAccountAuthorizationURL () {
			// Appends both values, percent-escaped, to LoginUrl; because the first separator is &,
			// LoginUrl must already hold a query string.
			return String.Format ("{0}&oauth_consumer_key={1}&application_name={2}", LoginUrl, Uri.EscapeDataString (ConsumerKey), Uri.EscapeDataString (ApplicationName));
		}
	}
}
