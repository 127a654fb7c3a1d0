/*
 * Checks the API client Tools against the local Python server that Env starts. Calls signed with
 * the demo token succeed, and a wrong token secret or consumer secret is refused with 401. It also
 * checks that a request token is exchanged for an access token only after sign-in, that the
 * instant queue pages, and how catalog items and seasons are looked up. Each test builds its own
 * Tools, so tests share no client state, only the server's.
 */
using System.Linq;
using System.Net;
using Netflix;
using Netflix.Queues;
using Xunit;
using Keys = NetflixAlphaPlugin.Config.Netflix;

namespace Tests
{
    /// <summary>The Netflix API client against the API stand-in.</summary>
    public class ClientTests
    {
        private readonly Tools tools;

        /// <summary>
        /// Env.Init makes the static constructor of Env run first; that constructor starts the
        /// server and sets Tools.ApiUrl before any request goes out.
        /// </summary>
        public ClientTests()
        {
            Env.Init();
            tools = new Tools(Keys.ConsumerKey, Keys.ConsumerSecret, Env.DemoToken);
        }

        /// <summary>
        /// Only for a WebException that carries an HTTP response; when there is no response,
        /// Response is null and the cast throws.
        /// </summary>
        private static HttpStatusCode Status(WebException e)
        {
            return ((HttpWebResponse)e.Response).StatusCode;
        }

        [Fact]
        public void SignedCallsAreAcceptedAndBadTokensOrKeysRefused()
        {
            Assert.Equal("Demo", tools.GetUserInfo(Env.DemoToken).FirstName);
            // Same token and user id as DemoToken but another secret, so only the signature can
            // make the server refuse it.
            var badToken = new AccessToken("T1demo-token", "wrong", "T1demo");
            Assert.Equal(HttpStatusCode.Unauthorized, Status(Assert.Throws<WebException>(() => tools.GetUserInfo(badToken))));
            var badSecret = new Tools(Keys.ConsumerKey, "wrong", Env.DemoToken);
            // The access token is valid here, but requests are signed with a wrong consumer
            // secret, so they are refused too.
            Assert.Equal(HttpStatusCode.Unauthorized, Status(Assert.Throws<WebException>(() => badSecret.GetInstantQueueData(0, 1))));
        }

        [Fact]
        public void SignInExchangesTheAuthorizedRequestTokenForAnAccessToken()
        {
            RequestToken request = tools.GetRequestToken();
            // The request token is not yet authorized, so exchanging it fails here.
            Assert.Throws<WebException>(() => tools.GetAccessToken(request));
            // Runs the browser script on the authorization URL and waits for it, so the same
            // exchange then succeeds.
            Env.SignIn(request.GetAccountAuthorizationURL());
            AccessToken token = tools.GetAccessToken(request);
            Assert.Equal("T1demo", token.UserId);
            Assert.Equal("Viewer", new Tools(Keys.ConsumerKey, Keys.ConsumerSecret, token).GetUserInfo(token).LastName);
        }

        [Fact]
        public void QueueIsPaged()
        {
            // Start index 1 with one result returns only the second queue entry; ids are compared
            // by the last segment of each link's path.
            Assert.Equal(new[] { "70100" }, tools.GetInstantQueueData(1, 1).Links.Select(l => l.Href.Split('/').Last()));
            // Start 0 with 2 results gives 70001 and then 70100, so paging keeps the queue order.
            Assert.Equal(new[] { "70001", "70100" }, new InstantQueue(tools, 0, 2).Items.Select(i => i.Id.Split('/').Last()));
        }

        [Fact]
        public void UnknownIdThrowsAndCatalogItemFallsBackToSeries()
        {
            // As a movie, 70100 gives 404, but CatalogItem given the bare id still finds it and
            // ends up with the series/ prefix.
            Assert.Equal(HttpStatusCode.NotFound, Status(Assert.Throws<WebException>(() => tools.FetchCatalogDetailById("movies/70100"))));
            var item = new CatalogItem(tools, "70100");
            Assert.Equal("Blank Canvas", item.Title);
            Assert.Equal("series/70100", item.Id);
        }

        [Fact]
        public void SeasonsAreBuiltFromEpisodes()
        {
            Season[] seasons = new CatalogItem(tools, "series/70100").Seasons;
            // Seasons is indexed by season number, so slot 0 is null and season 1 sits at index 1.
            Assert.Null(seasons[0]);
            Assert.Equal(new[] { "Blank Canvas: Season 1", "Blank Canvas: Season 2" }, seasons.Skip(1).Select(s => s.Title));
            Assert.Equal(new[] { "Oil", "Water" }, seasons[2].Episodes.Select(e => e.Episode.Title.EpisodeShortRaw));
        }
    }
}
