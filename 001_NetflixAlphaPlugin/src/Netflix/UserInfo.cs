/*
 * XML mapping of the user reply: the account's id and its first and last names.
 */
using System.Xml.Serialization;

namespace Netflix {
	[XmlRoot (ElementName = "user")]
	public class UserInfo {
		[XmlElement ("user_id")]
		public string UserId { get; set; }

		[XmlElement ("first_name")]
		public string FirstName { get; set; }

		[XmlElement ("last_name")]
		public string LastName { get; set; }
	}
}
