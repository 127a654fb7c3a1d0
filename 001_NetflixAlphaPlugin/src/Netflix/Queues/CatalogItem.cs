/*
 * Wraps one catalog title and fetches its full details lazily through Tools the first time any
 * property needs Data, then shapes them into display strings. Most text properties search
 * Data.Links by relation URI, and several cache their result in fields. Episodes and Seasons make
 * a second fetch only when an episodes link exists. GetListItem and FileName gather these values
 * into a MediaPortal list item, and FileName needs SetFileNameBasePath called first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Globalization;

using Netflix.Structures;
using Netflix.Structures.v2;
using MediaPortal.Dialogs;
using MediaPortal.GUI.Library;

namespace Netflix.Queues {
	public class CatalogItem {
		private Tools t;
		private CatalogItemData data;

		private string movieId;
		private string genres = null;
		private string cast = null;
		private string directors = null;
		private DeliveryFormats deliveryFormats;
		private Availability availability;
		private Category quality;
		private string href = null;
		private Structures.Link episodesLink;
		private Episodes episodes;
		private Season [] seasons;

		private string fileName = null;
		private string fileNameBasePath = null;

		/// <summary>
		/// An id that already starts with "movies" or "series" is fetched as is. A bare id is tried
		/// first as "movies/" and then as "series/". A WebException on either try is swallowed.
		/// After a successful try, movieId keeps the prefix, so Id and the episode fetch use the
		/// full path.
		/// </summary>
		private CatalogItemData Data {
			get {
				if (data == null) {
					if (movieId.StartsWith ("movies") || movieId.StartsWith ("series"))
						data = t.FetchCatalogDetailById (movieId);
					else {
						try {
							data = t.FetchCatalogDetailById ("movies/" + movieId);
							movieId = "movies/" + movieId;
						} catch (WebException) { }

						try {
							if (data == null) {
								data = t.FetchCatalogDetailById ("series/" + movieId);
								movieId = "series/" + movieId;
							}
						} catch (WebException) { }
					}
				}
				return data;
			}
			set { data = value; }
		}

		public CatalogItem (Tools t, string movieId) {
			this.t = t;
			this.movieId = movieId;
		}

		public string Id { get { return movieId; } }
		/// <summary>
		/// Returns an empty string when there is no synopsis link; otherwise the non-greedy pattern
		/// strips each HTML tag, so "&lt;b&gt;Hi&lt;/b&gt; there" becomes "Hi there".
		/// </summary>
		public string Synopsis { get { return Regex.Replace (Data.Links.Where (l => l.Rel == "http://schemas.netflix.com/catalog/titles/synopsis").FirstOrDefault ()?.Synopsis ?? String.Empty, "<.*?>", String.Empty); } }
		public string Title { get { return Data.Title.ToString (); } }
		/// <summary>
		/// Picks the widest box-art image of the title.
		/// </summary>
		public string CoverUrl { get { return Data.Links.Where (x => x.Rel == "http://schemas.netflix.com/catalog/titles/box_art").FirstOrDefault ().BoxArt.BoxArt.OrderByDescending (l => l.Width).First ().Href; } }
		public string ReleaseYear { get { return Data.ReleaseYear; } }

		/// <summary>
		/// Each genre label is followed by ", ", so two genres give "Drama, Comedy, ".
		/// </summary>
		public string Genres {
			get {
				if (genres != null) return genres;

				foreach (Category category in Data.Categories)
					if (category.Scheme == "http://api-public.netflix.com/categories/genres") genres += String.Format ("{0}, ", category.Label);

				return genres;
			}
		}

		public string AverageRating { get { return Data.AverageRating; } }
		/// <summary>
		/// SingleOrDefault throws if the tiny-url relation appears more than once. Null means the
		/// link is absent.
		/// </summary>
		public string TinyUrl {
			get {
				if (href == null) {
					Structures.Link link = Data.Links.Where (x => x.Rel == "http://schemas.netflix.com/catalog/title/ref.tiny").SingleOrDefault ();
					if (link != null) href = link.Href;
				}
				return href;
			}
		}

		/// <summary>
		/// Built the same way as Genres, from the people under the cast link, each name followed by
		/// ", ".
		/// </summary>
		public string Cast {
			get {
				if (cast != null) return cast;

				Structures.Link link = Data.Links.Where (x => x.Rel == "http://schemas.netflix.com/catalog/people.cast").SingleOrDefault ();
				if (link != null && link.People != null) {
					foreach (Structures.Link p in link.People.Persons)
						cast += String.Format ("{0}, ", p.Title);
				}

				return cast;
			}
		}

		public string Directors {
			get {
				if (directors != null) return directors;

				Structures.Link link = Data.Links.Where (x => x.Rel == "http://schemas.netflix.com/catalog/people.directors").SingleOrDefault ();
				if (link != null && link.People != null) {
					foreach (Structures.Link p in link.People.Persons)
						directors += String.Format ("{0}, ", p.Title);
				}

				return directors;
			}
		}

		/// <summary>
		/// Returns 0 when no format entry has an AvailableUntil value.
		/// </summary>
		public int Runtime {
			get {
				return TitleInstantAvailability == null ? 0 : TitleInstantAvailability.Runtime;
			}
		}

		/// <summary>
		/// Integer division of Runtime by 60, so 5430 gives "90 min".
		/// </summary>
		public string RuntimePretty { get { return String.Format ("{0} min", Runtime / 60); } }

		/// <summary>
		/// Picks the single format entry with AvailableUntil set, and throws if there are several.
		/// It is looked up again on every call rather than read from the field.
		/// </summary>
		private Availability TitleInstantAvailability {
			get {
				Structures.Link link = Data.Links.Where (x => x.Rel == "http://schemas.netflix.com/catalog/titles/format_availability").SingleOrDefault ();
				if (link != null) availability = link.DeliveryFormats.FormatsAvailability.Where (x => x.AvailableUntil != null).SingleOrDefault ();

				return availability;
			}
		}

		/// <summary>
		/// Only an entry whose category label is "instant" gives a quality. Otherwise, or when the
		/// quality sub-category is missing, the result is an empty string.
		/// </summary>
		public string Quality {
			get {
				if (TitleInstantAvailability != null && TitleInstantAvailability.Category.Label == "instant") {
					quality = TitleInstantAvailability.Category.SubCategories.Where (c => c.Scheme == "http://api-public.netflix.com/categories/title_formats/quality").SingleOrDefault ();
					return quality == null ? String.Empty : quality.Label;
				}

				return String.Empty;
			}
		}

		public bool HasEpisodes { get { return EpisodesLink != null; } }
		private Structures.Link EpisodesLink {
			get {
				if (episodesLink == null) episodesLink = Data.Links.Where (l => l.Rel == "http://schemas.netflix.com/catalog/titles.programs").SingleOrDefault ();
				return episodesLink;
			}
		}

		/// <summary>
		/// Null when the title has no programs link. Otherwise the episode list is fetched once by
		/// the full id and cached.
		/// </summary>
		public Episode [] Episodes {
			get {
				if (HasEpisodes) {
					if (episodes == null) episodes = t.FetchCatalogEpisodesById (movieId);
					return episodes.InstantEpisodes;
				}
				else
					return null;
			}
		}

		/// <summary>
		/// The array is indexed by season number and sized max + 1, so slot 0 and any skipped
		/// season stay null. A season's name is the first episode's full title minus its short
		/// title and two separator characters. For example, "Show: Pilot" with short title "Pilot"
		/// gives 11 - 7 = 4 characters, "Show".
		/// </summary>
		public Season [] Seasons {
			get {
				if (Episodes != null && seasons == null) {
					int maxSeasonNum = Episodes.Max (x => Convert.ToInt32 (x.Episode.SeasonNumber));
					int minSeasonNum = Episodes.Min (x => Convert.ToInt32 (x.Episode.SeasonNumber));
					Season [] seasonList = new Season [maxSeasonNum + 1];

					for (int i = minSeasonNum; i <= maxSeasonNum; i++) {
						var episodeInSeason = Episodes.Where (e => e.Episode.SeasonNumber == i.ToString ()).ToArray ();
						if (episodeInSeason.Length == 0) continue;
						string seasonTitle = episodeInSeason.First ().Episode.Title.Regular;
						string episodeTitleRaw = episodeInSeason.First ().Episode.Title.EpisodeShortRaw;
						seasonList [i] = new Season (seasonTitle.Substring (0, seasonTitle.Length - (episodeTitleRaw.Length + 2)), i, episodeInSeason, this);
					}
					seasons = seasonList;
				}
				return seasons;
			}
		}

		/// <summary>
		/// Year is 0 when ReleaseYear is null. The rating is parsed with en-US rules, so "3.7"
		/// reads as 3.7 whatever the system culture. It is rounded to the nearest half: 3.7 → 7.4 →
		/// 7 → 3.5.
		/// </summary>
		public GUIListItem GetListItem () {
			int year = ReleaseYear == null ? 0 : Convert.ToInt32 (ReleaseYear);

			Dictionary<string, string> mInfo = new Dictionary<string, string> ();
			mInfo.Add ("summary", Synopsis);
			mInfo.Add ("genres", Genres);
			mInfo.Add ("score", AverageRating);
			mInfo.Add ("cast", Cast);
			mInfo.Add ("directors", Directors);

			float score = Convert.ToSingle (AverageRating, new CultureInfo ("EN-us"));

			return new GUIListItem () {
				Label = Title,
				ThumbnailImage = FileName,
				Year = year,
				Duration = Runtime / 60,
				AlbumInfoTag = mInfo,
				Rating = (float)Math.Round (score * 2, 0) / 2f
			};
		}

		public void SetFileNameBasePath (string basePath) { fileNameBasePath = basePath; }
		/// <summary>
		/// Joins the base path, the last id segment and the cover URL's extension, so "movies/123"
		/// with a ".jpg" cover gives "base\123.jpg". A base path that was never set formats as
		/// empty.
		/// </summary>
		public string FileName { get { return String.Format ("{0}\\{1}{2}", fileNameBasePath, Id.Split ('/').Last (), Path.GetExtension (CoverUrl)); } }
	}
}
