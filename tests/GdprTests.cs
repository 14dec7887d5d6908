// The consent jobs: the GDPR dialog on a first start (server or offline answer), stored consent, the
// privacy settings window, the partner links and the iOS tracking permission request.
using GDPR;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tests
{
    public class GdprTests
    {
        [Fact]
        public void AFirstStartStopsAtTheConsentDialogAndGoesOnAfterAcceptAndConfirm()
        {
            // storeConsent: false starts with no saved consent, so the dialog must appear before
            // startup can finish.
            using var game = new TestGame(storeConsent: false);
            game.UseAnalyticsDummy();
            game.Boot();
            Assert.True(game.RunUntil(() => Start.Commands.Screen().Contains("GdprDialog")));
            game.Run(1f);
            var screen = Start.Commands.Screen();
            // No consent server is set up in this test, and the dialog type logged is offline.
            Assert.True(game.Logged("[GDPR] dialog type offline"));
            Assert.Contains("Welcome: \"Welcome! To play, please confirm that you are the age of consent or older", screen);
            Assert.Contains("Accept: [ ]", screen);
            // Confirm stays disabled and the waiter stays incomplete until the Accept box is
            // ticked.
            Assert.Contains("Confirm: [button, disabled]", screen);
            Assert.False(game.Logged("GdprWaiter complete"));

            Assert.True(Start.Commands.Click("TermsOfUse"));
            // The terms link is checked through its logged OpenURL call.
            Assert.True(game.Logged("[Application] OpenURL http://127.0.0.1:8781/terms"));
            Assert.True(Start.Commands.Click("Accept"));
            // Confirm is addressed through its parent name, which separates it from the privacy
            // window's own Confirm button.
            Assert.True(Start.Commands.Click("GdprDialog/Confirm"));

            // Once confirmed, the startup waiters finish, and consent reaches ad mediation and
            // analytics as true. The accepted policy is saved in PlayerPrefs as 1.
            Assert.True(game.RunUntil(() => game.Logged("Startup waiters ready")));
            Assert.True(game.Logged("GdprWaiter complete: True"));
            Assert.True(game.Logged("[MAX] user consent True"));
            Assert.True(game.Logged("[Analytics] share data: Enabled"));
            Assert.Equal(1, PlayerPrefs.GetInt("GDPR_AcceptPrivacyPolicy"));
            Assert.True(game.RunUntil(() => Start.Commands.Screen().Contains("MenuPanel")));
            Assert.DoesNotContain("GdprDialog", Start.Commands.Screen());
        }

        [Fact]
        public void TheConsentServerGivesTheDialogItsAge()
        {
            // The local server answers with status 200 and this body; both check URLs point at it,
            // so whichever one the build uses is served.
            using var server = new LocalServer(200, "{\"dialogType\":\"gdpr\",\"minAge\":16,\"country\":\"DE\"}");
            using var game = new TestGame(storeConsent: false);
            game.SetAsset("GdprLinksSettings", "{ \"$type\": \"GDPR.GdprLinksSettings\", \"DevCheckServerURL\": \"" + server.Url + "gdpr\", \"ProdCheckServerURL\": \"" + server.Url + "gdpr\" }");
            game.Boot();
            Assert.True(game.RunUntil(() => Start.Commands.Screen().Contains("GdprDialog")));
            // The server's minimum age of 16 replaces the generic age wording in the dialog text.
            Assert.True(game.Logged("[GDPR] dialog type gdpr, min age 16, country DE"));
            Assert.Contains("confirm that you are 16 or older", Start.Commands.Screen());
        }

        [Fact]
        public void WithConsentStoredNoDialogIsShown()
        {
            // The default TestGame starts with consent stored, so startup completes with no dialog
            // and no dialog type logged.
            using var game = new TestGame();
            game.UseAnalyticsDummy();
            game.Boot();
            Assert.True(game.RunUntil(() => game.Logged("Startup waiters ready")));
            Assert.True(game.Logged("GdprWaiter complete: True"));
            Assert.True(game.Logged("[Analytics] share data: Enabled"));
            Assert.False(game.Logged("[GDPR] dialog type"));
            Assert.DoesNotContain("GdprDialog", Start.Commands.Screen());
        }

        [Fact]
        public void TheSettingsPrivacyButtonOpensPrivacySettingsThatSwitchOffAdsThroughTheAreYouSureScreen()
        {
            using var game = new TestGame();
            game.UseAnalyticsDummy();
            game.Boot();
            Assert.True(game.RunUntil(() => game.Logged("Startup waiters ready")));
            game.Click("Settings");
            game.Click("SettingsRoot/Privacy");
            game.Run(0.1f);
            var screen = Start.Commands.Screen();
            // Ad data sharing starts ticked, and partner names are shown as link markup.
            Assert.Contains("ShareAdvertisementData: [x]", screen);
            Assert.Contains("AnalyticsPartners: \"<link=\"http://127.0.0.1:8781/partners/firebase\">Firebase</link>", screen);
            // A pointer click at the screen origin on the clickable text opens a partner link; the
            // expected one is not the first partner listed.
            Object.FindObjectOfType<ClickableLink>().OnPointerClick(new PointerEventData { position = new Vector2(0f, 0f) });
            Assert.True(game.Logged("[Application] OpenURL http://127.0.0.1:8781/partners/applovin"));

            Assert.True(Start.Commands.Click("ShareAdvertisementData"));
            // Unticking and confirming leads to a second, are-you-sure screen, and only its
            // SaveMyChoices applies the change.
            Assert.True(Start.Commands.Click("PrivacySettings/Confirm"));
            Assert.Contains("SaveMyChoices", Start.Commands.Screen());
            Assert.True(Start.Commands.Click("SaveMyChoices"));

            // Ad consent becomes false while analytics sharing stays on, logged as Enabled twice,
            // and the ad data key is stored as 0.
            Assert.True(game.Logged("[MAX] user consent False"));
            Assert.Equal(2, game.Log.FindAll(line => line == "[Analytics] share data: Enabled").Count);
            Assert.Equal(0, PlayerPrefs.GetInt("GDPR_ShareAdvertisementData"));
            Assert.DoesNotContain("PrivacySettings", Start.Commands.Screen());
        }

        [Theory]
        [InlineData(RuntimePlatform.IPhonePlayer, true)]
        [InlineData(RuntimePlatform.Android, false)]
        public void TheTrackingPermissionIsAskedOnlyOnIos(RuntimePlatform platform, bool asked)
        {
            using var game = new TestGame();
            // Boot takes the platform to run as, and that platform decides whether the tracking
            // request is made.
            game.Boot(platform);
            Assert.True(game.RunUntil(() => game.Logged("IdfaWaiter complete: True")));
            Assert.Equal(asked, game.Logged("[ATT] RequestTrackingAuthorization"));
            // On iOS the permission result and OS version are reported as an event; on Android a
            // status line about an invalid iOS version is logged instead.
            Assert.Equal(asked, game.Logged("FACEBOOK_ANALYTICS_EVENT_PERMISSION_GRANTED_DIALOG_RESULT {[result, Authorized], [os_version, 17.0]}"));
            Assert.Equal(!asked, game.Logged("[Status, IOS Version Invalid]"));
        }
    }
}
