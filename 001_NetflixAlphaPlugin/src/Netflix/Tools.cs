/*
 * Signs and sends each Netflix API request and turns the reply into objects. The two OAuth steps
 * parse a form-encoded body with ParseForm; every other public call goes through Get, which runs
 * Call and deserializes the XML into the requested type. The usual order is GetRequestToken, then
 * the user signs in at the URL it yields, then GetAccessToken. GetAccessToken also stores the new
 * access token, because the later user and catalog calls read accessToken, so it must be set here
 * or through the constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using Netflix.Structures.v2;

namespace Netflix {
	/// <summary>
	/// Calls of the Netflix API, each signed with OAuth 1.0a (HMAC-SHA1).
	/// </summary>
	public class Tools {
		/// <summary>
		/// The API's base address. The environment variable NETFLIX_API_URL points it at another server.
		/// </summary>
		public static string ApiUrl = Environment.GetEnvironmentVariable ("NETFLIX_API_URL") ?? "http://api-public.netflix.com";

		private string consumerKey;
		private string consumerSecret;
		/// <summary>
		/// Used by every call after the OAuth steps; it is null until it is given to the
		/// constructor or set by GetAccessToken.
		/// </summary>
		private AccessToken accessToken;

		public Tools (string consumerKey, string consumerSecret, AccessToken accessToken) {
			this.consumerKey = consumerKey;
			this.consumerSecret = consumerSecret;
			this.accessToken = accessToken;
		}

		public RequestToken GetRequestToken () {
			// No token is sent, so the request is signed with the consumer secret alone and the
			// token part of the key is empty.
			var r = ParseForm (Call ("/oauth/request_token", null, null, null));
			return new RequestToken (r ["oauth_token"], r ["oauth_token_secret"], r ["login_url"], consumerKey, r ["application_name"]);
		}

		public AccessToken GetAccessToken (RequestToken rt) {
			var r = ParseForm (Call ("/oauth/access_token", rt.Token, rt.TokenSecret, null));
			// The assignment makes later calls on this instance use the new token.
			return accessToken = new AccessToken (r ["oauth_token"], r ["oauth_token_secret"], r ["user_id"]);
		}

		public UserInfo GetUserInfo (AccessToken token) {
			return Get<UserInfo> ("/users/" + token.UserId, token, null);
		}

		public InstantQueueData GetInstantQueueData (int startIdx, int count) {
			// Needs accessToken; if it is null this throws NullReferenceException before any
			// request is made.
			return Get<InstantQueueData> ("/users/" + accessToken.UserId + "/queues/instant", accessToken, Paging (startIdx, count));
		}

		public CatalogTitles GetRecommendations (int startIdx, int count) {
			return Get<CatalogTitles> ("/users/" + accessToken.UserId + "/recommendations", accessToken, Paging (startIdx, count));
		}

		public CatalogTitles SearchTitles (string term, int startIdx, int count) {
			var query = Paging (startIdx, count);
			query ["term"] = term;
			return Get<CatalogTitles> ("/catalog/titles", accessToken, query);
		}

		/// <summary>
		/// Details of a title such as "movies/70001"; an unknown id throws WebException (404).
		/// </summary>
		public CatalogItemData FetchCatalogDetailById (string id) {
			return Get<CatalogItemData> ("/catalog/titles/" + id, accessToken, null);
		}

		public Episodes FetchCatalogEpisodesById (string id) {
			return Get<Episodes> ("/catalog/titles/" + id + "/episodes", accessToken, null);
		}

		/// <summary>
		/// For startIdx 0 and count 100, the query holds start_index=0 and max_results=100.
		/// </summary>
		private static Dictionary<string, string> Paging (int startIdx, int count) {
			return new Dictionary<string, string> { { "start_index", startIdx.ToString () }, { "max_results", count.ToString () } };
		}

		private T Get<T> (string path, AccessToken token, IDictionary<string, string> query) {
			string xml = Call (path, token == null ? null : token.Token, token == null ? null : token.TokenSecret, query);
			// The root element must match T's XmlRoot (for example queue for InstantQueueData);
			// otherwise Deserialize throws InvalidOperationException.
			return (T)new XmlSerializer (typeof (T)).Deserialize (new StringReader (xml));
		}

		private string Call (string path, string token, string tokenSecret, IDictionary<string, string> query) {
			string url = ApiUrl.TrimEnd ('/') + path;
			// Ordinal sorting by key gives the parameter order the OAuth base string needs, and
			// the same order is sent, so the signed string and the sent string match.
			var p = new SortedDictionary<string, string> (StringComparer.Ordinal);
			if (query != null)
				foreach (var q in query) p [q.Key] = q.Value;
			p ["oauth_consumer_key"] = consumerKey;
			// The nonce and the timestamp, in seconds since 1970 UTC, make each signature unique.
			p ["oauth_nonce"] = Guid.NewGuid ().ToString ("N");
			p ["oauth_signature_method"] = "HMAC-SHA1";
			p ["oauth_timestamp"] = ((long)(DateTime.UtcNow - new DateTime (1970, 1, 1)).TotalSeconds).ToString ();
			p ["oauth_version"] = "1.0";
			if (token != null) p ["oauth_token"] = token;

			// Each key and value is encoded before joining, and the whole string is encoded again
			// in the base string, so a space in a term becomes %20 here and %2520 in the base
			// string.
			string parameters = String.Join ("&", p.Select (x => Encode (x.Key) + "=" + Encode (x.Value)));
			string baseString = "GET&" + Encode (url) + "&" + Encode (parameters);
			string signature;
			// The key is the encoded consumer secret, then &, then the encoded token secret; for
			// the request-token call the token secret is empty, so the key ends in &.
			using (var hmac = new HMACSHA1 (Encoding.ASCII.GetBytes (Encode (consumerSecret) + "&" + Encode (tokenSecret ?? String.Empty))))
				signature = Convert.ToBase64String (hmac.ComputeHash (Encoding.ASCII.GetBytes (baseString)));

			// The Base64 signature can hold +, / and =, so it is encoded too; a failed HTTP status
			// surfaces as a WebException.
			using (var client = new WebClient { Encoding = Encoding.UTF8 })
				return client.DownloadString (url + "?" + parameters + "&oauth_signature=" + Encode (signature));
		}

		/// <summary>
		/// Percent-encoding of RFC 3986, which OAuth signatures require.
		/// </summary>
		private static string Encode (string s) {
			var sb = new StringBuilder ();
			foreach (byte b in Encoding.UTF8.GetBytes (s)) {
				// Only unreserved characters pass through unchanged; every other byte, including
				// each byte of a multi-byte UTF-8 character, becomes %XX in upper-case hex, so é
				// gives %C3%A9.
				if ((b >= 'a' && b <= 'z') || (b >= 'A' && b <= 'Z') || (b >= '0' && b <= '9') || b == '-' || b == '.' || b == '_' || b == '~')
					sb.Append ((char)b);
				else
					sb.AppendFormat ("%{0:X2}", b);
			}
			return sb.ToString ();
		}

		private static Dictionary<string, string> ParseForm (string body) {
			// Splits only at the first =, so a value may contain =; a pair without = maps to an
			// empty string, and a repeated key makes ToDictionary throw ArgumentException.
			return body.Split ('&').Select (x => x.Split (new [] { '=' }, 2))
				.ToDictionary (x => Uri.UnescapeDataString (x [0]), x => x.Length > 1 ? Uri.UnescapeDataString (x [1]) : String.Empty);
		}
	}
}
