/*
 * Drives the launcher scene end to end through the Host helpers. Each test starts the servers and
 * the web backend through Launch and loads the launcher scene. It then clicks, taps keys or
 * changes reachability, and checks the views, saved preferences, web requests and loaded scene
 * that result. PlayerPrefs carry state into a launch: a saved layout skips the mode selector, and
 * a saved language picks both the launcher strings and the news language. The string tests compare
 * the XML string files beside the test assembly with what StringCache returns.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Nebula.Example;
using Nebula.Resources;
using Nebula.UI;
using Nebula.Unity;
using UnityEngine;
using UnityEngine.UI;
using WebBackend;
using Xunit;

namespace Nebula.Tests
{
    public class LauncherTests : HostTest
    {
        /// <summary>Starts the program as example/ does; a saved layout (0 landscape, 1 portrait) skips the selector.</summary>
        private static WebBackendStandIn Launch(int layout = -1, string newsHost = null)
        {
            // Writing the layout before anything starts is what makes the launcher skip the
            // selector. With the default -1 nothing is written and any value already saved stays
            // in effect, which the first test relies on after Host.Reset.
            if (layout >= 0) PlayerPrefs.SetInt(UserSettings.kIsPortraitMode, layout);
            Servers.Start();
            WebBackendStandIn web = Web.Start();
            // Hosts are mapped before the launcher scene loads, so the news request made on launch
            // goes to the given host; with null no mapping call is made.
            if (newsHost != null) WebBackendStandIn.MapGameHosts(newsHost);
            Scenes.Register();
            Host.LoadScene(Scenes.Launcher);
            Frames(2);
            return web;
        }

        /// <summary>
        /// Returns the text of the first Text found on the component's object or below it; a
        /// component with no Text throws NullReferenceException.
        /// </summary>
        private static string Label(Component c) => c.GetComponentInChildren<Text>().text;
        /// <summary>
        /// Reads the content's children in sibling order, so index 0 is the top post; a child
        /// without a PostView gives a null entry.
        /// </summary>
        private static PostView[] Posts(NewsView news) => news.content.Cast<Transform>().Select(t => t.GetComponent<PostView>()).ToArray();

        [Fact]
        public void FirstStartAsksForTheLayoutSavesItAndTheNextStartSkipsIt()
        {
            Launch();
            var selector = Find<SelectUIModeView>();
            Assert.Null(Find<NewsView>());
            Assert.True(selector.landscapeToggle.isOn);
            Assert.False(selector.portraitToggle.isOn);
            Assert.Equal("Choose how you hold the device. Landscape suits tablets.", selector.descriptionText.text);
            Assert.Equal(new[] { "Portrait", "Landscape", "Next" }, new Component[] { selector.portraitToggle, selector.landscapeToggle, selector.nextButton }.Select(Label));
            Assert.Contains("Initialize", Ads.AdsProvider.Calls);

            // The two toggles exclude each other, so choosing portrait turns landscape off.
            Host.Click(selector.portraitToggle.gameObject);
            Assert.False(selector.landscapeToggle.isOn);
            Host.Click(selector.nextButton.gameObject);
            Frames(2);
            Assert.Equal(1, PlayerPrefs.GetInt(UserSettings.kIsPortraitMode));
            Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
            Assert.Null(Find<SelectUIModeView>());
            Assert.StartsWith("NewsViewPortrait", Find<NewsView>().name);

            // The second launch gets no layout argument yet still skips the selector, which shows
            // the saved 1 outlives Host.Reset.
            Host.Reset();
            Launch();
            Assert.Null(Find<SelectUIModeView>());
            Assert.StartsWith("NewsViewPortrait", Find<NewsView>().name);
        }

        [Fact]
        public void NewsShowNewestFirstAndAClickedPostShowsItsImageAndPage()
        {
            WebBackendStandIn web = Launch(0);
            var news = Find<NewsView>();
            Assert.StartsWith("NewsView", news.name);
            // News arrive asynchronously, so the test waits until three posts are in place before
            // reading them.
            Until(() => news.content.childCount == 3);
            Assert.Contains(web.Requests, r => r.Path == "/get_news.php" && r.Form["lang"] == "en");
            PostView[] posts = Posts(news);
            Assert.Equal(new[] { "2016/5/20", "2016/4/15", "2016/3/2" }, posts.Select(p => p.dateText.text));
            Assert.StartsWith("Server maintenance on Friday", posts[0].messageText.text);
            Assert.False(news.detailsButton.gameObject.activeSelf);

            Host.Click(posts[0].gameObject);
            Assert.Equal("Details", Label(news.detailsButton));
            Host.Click(news.detailsButton.gameObject);
            // Details opens the selected post's page through the host, and only once.
            Assert.Equal("https://news.example/posts/3", Host.OpenedUrls.Single());

            Host.Click(posts[2].gameObject);
            Until(() => news.selectedPostImage.overrideSprite != null);
            Host.Click(posts[1].gameObject);
            Host.Click(posts[2].gameObject);
            // Across the three selections the image path is requested exactly twice. The pause and
            // the extra frames give any late request time to be recorded, so the repeated count
            // proves no further fetch follows.
            Until(() => web.Requests.Count(r => r.Path == "/images/blank.png") == 2);
            Thread.Sleep(50);
            Frames(4);
            Assert.Equal(2, web.Requests.Count(r => r.Path == "/images/blank.png"));
            Host.Click(posts[0].gameObject);
            Assert.Null(news.selectedPostImage.overrideSprite);
        }

        [Fact]
        public void NewsThatFailToArriveAreLoggedAndNoPostShows()
        {
            // Console output is redirected so the logged error can be waited for. The finally
            // block puts the old writer back even when the wait fails, so later tests still write
            // to the real console.
            var log = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(log);
            try
            {
                Launch(0, "http://127.0.0.1:9");
                Until(() => log.ToString().Contains("Error: "));
                Frames(2);
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Empty(Posts(Find<NewsView>()));
        }

        [Fact]
        public void OfflineDisablesPlayAndPlayShowsTheLoadingCircleThenLoadsTheMap()
        {
            Launch(0);
            var launcher = Find<Launcher>();
            var news = Find<NewsView>();
            GameObject serviceOff = news.transform.Find("ServiceOff").gameObject;
            // Each reachability change is given a frame before its effect is checked.
            Host.Reachability = NetworkReachability.NotReachable;
            Frames(1);
            Assert.True(serviceOff.activeSelf);
            Assert.False(news.playButton.interactable);
            // Clicking the disabled play button does nothing, and the news view stays active.
            Host.Click(news.playButton.gameObject);
            Assert.True(news.gameObject.activeSelf);

            Host.Reachability = NetworkReachability.ReachableViaCarrierDataNetwork;
            Frames(1);
            Assert.False(serviceOff.activeSelf);
            Assert.Equal("Play", Label(news.playButton));
            Host.Click(news.playButton.gameObject);
            // Play hides the news and shows the loading circle at once, but the Map scene is
            // current only after three frames, not after two.
            Assert.False(news.gameObject.activeSelf);
            Assert.True(launcher.loadingCircle.activeSelf);
            Frames(2);
            Assert.Equal(Scenes.Launcher, Application.loadedLevelName);
            Frames(1);
            Assert.Equal(Scenes.Map, Application.loadedLevelName);
            Assert.NotNull(NRes.Get);
        }

        [Fact]
        public void LauncherTextsAndNewsFollowTheChosenLanguage()
        {
            // The language is saved before launch so that the launcher texts and the news request
            // both use it.
            PlayerPrefs.SetString(UserSettings.kLanguage, "ru");
            WebBackendStandIn web = Launch(0);
            var news = Find<NewsView>();
            Assert.Equal("Играть", Label(news.playButton));
            Until(() => news.content.childCount == 3);
            Assert.Contains(web.Requests, r => r.Path == "/get_news.php" && r.Form["lang"] == "ru");
            Assert.StartsWith("Технические работы", Posts(news)[0].messageText.text);

            // Changing the language does not refresh strings already cached in NRes. The Russian
            // text stays until the cache is cleared, and only then is the English text loaded.
            UserSettings.instance.SetLanguage("en");
            Assert.Equal("Играть", DataResources.GetLauncherString("b_play"));
            NRes.Get.strings.Clear();
            Assert.Equal("Play", DataResources.GetLauncherString("b_play"));
        }

        [Theory]
        [InlineData("en", "s_btn_next", "Next")]
        [InlineData("ru", "s_btn_next", "Далее")]
        [InlineData("en", "no_such_key", "no_such_key")]
        public void AStringResolvesInTheChosenLanguageAndAnUnknownKeyIsItself(string language, string key, string expected)
        {
            PlayerPrefs.SetString(UserSettings.kLanguage, language);
            // A fresh StringCache follows the language saved in PlayerPrefs, and an unknown key
            // comes back unchanged as its own text.
            Assert.Equal(expected, new StringCache().Get(key));
        }

        /// <summary>A key that two string files share makes the later file stop loading there: each file's keys resolve to its own texts.</summary>
        [Theory]
        [InlineData("en")]
        [InlineData("ru")]
        public void EveryStringOfEveryFileLoads(string language)
        {
            PlayerPrefs.SetString(UserSettings.kLanguage, language);
            var strings = new StringCache();
            // Files are read from the Strings folder beside the test assembly, so every XML file
            // there is checked for the chosen language.
            foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources/DataClient/Strings"), "*.xml"))
            {
                foreach (var e in System.Xml.Linq.XDocument.Load(file).Root.Elements("string"))
                {
                    // An element lacking the language attribute makes Value throw, which fails the
                    // test instead of skipping that string.
                    Assert.Equal(e.Attribute(language).Value, strings.Get(e.Attribute("key").Value));
                }
            }
        }
    
        [Fact]
        public void EscapeShowsTheExitPromptAndASecondEscapeQuits()
        {
            Launch(0);
            Host.TapKey(KeyCode.Escape);
            var popup = Find<ExitWindowPopup>();
            Assert.Equal("Press Escape again to quit", popup.mText.text);
            Assert.Same(Find<Launcher>().transform, popup.transform.parent);
            // Waiting 26 frames lets the prompt expire, so a later single Escape counts as a first
            // press again and does not quit.
            Frames(26);
            Assert.Null(Find<ExitWindowPopup>());
            Assert.False(Host.QuitRequested);

            // Two Escapes in a row, while the prompt is still up, request the quit.
            Host.TapKey(KeyCode.Escape);
            Host.TapKey(KeyCode.Escape);
            Assert.True(Host.QuitRequested);
        }
    }
}
