// The player in the started game on the shipped Level_1_1: the joystick walk (direction,
// speed, stop on release), coins picked up into the profile, the finish to the win, damage to death,
// the income per type, the interstitial or the shop between levels and the settings toggles.
using Content.Scripts.BaseCharacters.Player;
using Content.Scripts.Game;
using Content.Scripts.Signals;
using Modules.Core.Modules.Scripts.Audio;
using Modules.Core.Modules.Scripts.Model.User;
using Modules.Core.Modules.Scripts.ReworkModules;
using Raldetra.GameCore.Gameplay.Loader;
using UnityEngine;
using Xunit;
using Zenject;

namespace Tests
{
    public class GameplayTests
    {
        /// <summary>
        /// Each of these properties looks the object up again on every access, so after a level
        /// change or a second boot it returns the current instance.
        /// </summary>
        private static LevelLoader Loader => Object.FindObjectOfType<LevelLoader>();
        private static DiContainer Project => ProjectContext.Instance.Container;
        private static UIManager Ui => Project.Resolve<UIManager>();
        private static PlayerController Player => Object.FindObjectOfType<PlayerController>();

        /// <summary>
        /// Shared start for these tests: boot, wait for the menu with loading gone, press Play, and
        /// wait until the level shows and the menu is hidden. It then runs half a second more so
        /// the level is running before the test acts.
        /// </summary>
        private static void StartLevel(TestGame game)
        {
            game.Boot();
            Assert.True(game.RunUntil(() => Ui.IsShowed(UIPanels.MenuPanel) && !Ui.IsLoadingVisible));
            Assert.True(Start.Commands.Click("Play"));
            Assert.True(game.RunUntil(() => Loader.IsLevelShowed && !Ui.IsShowed(UIPanels.MenuPanel)));
            game.Run(0.5f);
        }

        [Fact]
        public void WalkingOverTheCoinsToTheFinish_WinsWithTheCoinsSaved()
        {
            using var game = new TestGame();
            StartLevel(game);
            var user = Project.Resolve<User>();
            // Coins are read before the walk so the exact gain can be compared afterwards.
            double before = user.CoinsCount;
            // Holding left walks the player to the finish; a positive result from HoldAll is
            // required before the test relies on the hold.
            Assert.True(Joystick.HoldAll(new Vector2(-1, 0)) > 0);
            Assert.True(game.RunUntil(() => Project.Resolve<LevelController>().IsWin));
            Joystick.ReleaseAll();
            // Exactly two coins lie on the path from the start to the finish.
            Assert.Equal(before + 2, user.CoinsCount);
            Assert.True(game.Logged("start_click"));
            // Either check is enough: the panel as known to the UI manager, or its instantiated
            // clone in the scene.
            Assert.True(game.RunUntil(() => Ui.IsShowed(UIPanels.ResultPanel) || GameObject.Find("ResultPanel(Clone)") != null));
        }

        [Fact]
        public void TheJoystick_MovesThePlayerAlongTheCameraAtTheConfiguredSpeed_AndReleaseStopsIt()
        {
            using var game = new TestGame();
            StartLevel(game);
            var start = Player.transform.position;
            Joystick.HoldAll(new Vector2(-1, 0));
            game.Run(1f);
            var moved = Player.transform.position - start;
            // One second held left must move the player between 2 and 4.1 units toward negative x
            // with no drift on z, which bounds the speed to that range.
            Assert.True(moved.x < -2f && moved.x > -4.1f, $"moved {moved}");
            Assert.True(Mathf.Abs(moved.z) < 0.01f);
            Joystick.ReleaseAll();
            // A short run lets the player come to rest before the stopped position is taken; after
            // that the position must not change at all.
            game.Run(0.1f);
            var stopped = Player.transform.position;
            game.Run(1f);
            Assert.Equal(stopped, Player.transform.position);
        }

        [Fact]
        public void Damage_TakesALifeEach_AndAtZeroTheLevelIsLost()
        {
            using var game = new TestGame();
            StartLevel(game);
            var level = Project.Resolve<LevelController>();
            var changes = 0;
            // Health change signals are counted so that each hit can be shown to fire exactly one.
            Project.Resolve<SignalBus>().Subscribe<ChangePlayerHealthValue>(() => changes++);
            // A hit flashes the view's material slot (here its second), then puts that slot's material back.
            var view = Player.View;
            var materials = new[] { new Material(), new Material() };
            view.GetComponentInChildren<Renderer>(true).sharedMaterials = materials;
            // The private materialIndex is set before the private Awake runs, so the view reads
            // the two new materials and takes slot 1 as its flash slot.
            typeof(Content.Scripts.BaseCharacters.CharacterView).GetField("materialIndex", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(view, 1);
            typeof(Content.Scripts.BaseCharacters.CharacterView).GetMethod("Awake", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(view, null);
            Player.DamagePlayer(1, "Laser");
            // Health starts at three: one hit leaves 2, and three hits in all give 0 with three
            // signals.
            Assert.Equal(2, level.PlayerHealth);
            game.Run(0.5f);
            // Half a second later the flash is over and the renderer must hold the same two
            // materials again.
            Assert.Equal(materials, view.GetComponentInChildren<Renderer>(true).sharedMaterials);
            Player.DamagePlayer(1, "Laser");
            Player.DamagePlayer(1, "Laser");
            Assert.Equal(3, changes);
            Assert.Equal(0, level.PlayerHealth);
            Assert.Equal("Laser", level.DeathSourceName);
            // After death, input is switched off, so a held joystick must leave the player where
            // it is.
            Assert.False(Player.GetComponent<InputPlayerController>().IsPlayerInputting);
            var position = Player.transform.position;
            Joystick.HoldAll(new Vector2(1, 0));
            game.Run(0.5f);
            Assert.Equal(position, Player.transform.position);
            Assert.False(level.IsWin);
        }

        [Fact]
        public void Income_AddsTheConfiguredCoinsPerType_AndTheShopCounterFollowsThePlayedGames()
        {
            using var game = new TestGame();
            StartLevel(game);
            var user = Project.Resolve<User>();
            var bus = Project.Resolve<SignalBus>();
            double before = user.CoinsCount;
            bus.Fire(new PlayerGetIncome { IncomeType = IncomeType.EnemyDeath });
            // An enemy death adds 5 coins and a bonus enemy death 10 more, giving 15 over the
            // start, with one bonus kill counted.
            Assert.Equal(before + 5, user.CoinsCount);
            bus.Fire(new PlayerGetIncome { IncomeType = IncomeType.BonusEnemyDeath });
            Assert.Equal(before + 15, user.CoinsCount);
            var level = Project.Resolve<LevelController>();
            Assert.Equal(1, level.BonusEnemyDeadCount);
            level.OnShopOpen();
            // Opening the shop records the number of played games as the count at the last shop
            // opening.
            Assert.Equal(level.PlayedGames, level.GamesOnLastOpenShop);
        }

        // The "+N" over the player: each income adds its coins, the text counts up to them after its delay,
        // and it hides its time after the last income.
        [Fact]
        public void TheCoinsText_CountsUpToEachIncome_AndHidesAfterTheLast()
        {
            using var game = new TestGame();
            StartLevel(game);
            // The search includes inactive children, since the text starts hidden.
            var text = Player.GetComponentInChildren<TMPro.TextMeshPro>(true);
            Assert.False(text.gameObject.activeInHierarchy);
            // Moving the player onto a coin picks it up, so the text shows +1.
            Player.transform.position = Object.FindObjectOfType<Content.Scripts.Game.Items.ItemsRealisation.PickableItems.LevelCoinItem>().transform.position;
            Assert.True(game.RunUntil(() => text.text == "+1" && text.gameObject.activeInHierarchy));
            Object.FindObjectOfType<Content.Scripts.BaseCharacters.Enemy.EnemyController>().KillEnemy();
            // The enemy kill adds 5 to the shown 1, so the text reaches +6.
            Assert.True(game.RunUntil(() => text.text == "+6"));
            // One second later the text is still up; only after that must it hide.
            game.Run(1f);
            Assert.True(text.gameObject.activeInHierarchy);
            Assert.True(game.RunUntil(() => !text.gameObject.activeInHierarchy));
        }

        [Fact]
        public void BetweenWonLevels_AnInterstitialShows_AndEveryThirdGameTheShop()
        {
            using var game = new TestGame();
            StartLevel(game);
            for (var played = 1; played <= 3; played++)
            {
                // The log is cleared on each pass so the interstitial check sees only this pass's
                // lines.
                game.Log.Clear();
                var levelId = Loader.CurrentLevelId;
                // Each CompleteLevel click ends one sublevel; at most three clicks are made, and
                // the loop stops as soon as the result panel shows.
                for (var sublevel = 0; sublevel < 3 && !Ui.IsShowed(UIPanels.ResultPanel); sublevel++)
                {
                    Assert.True(Start.Commands.Click("CompleteLevel"));
                    // The result of this wait is not asserted; the loop condition checks the panel
                    // again.
                    game.RunUntil(() => Ui.IsShowed(UIPanels.ResultPanel), 3f);
                }
                // The claim click is retried on each step until it succeeds.
                Assert.True(game.RunUntil(() => Start.Commands.Click("Wheel/Claim")));
                game.Click("Next/Button");
                // The next level counts as loaded only once its id differs from the one just
                // finished.
                Assert.True(game.RunUntil(() => Loader.IsLevelShowed && Loader.CurrentLevelId != levelId));
                game.Run(0.5f);
                // The shop panel must show after the third game only, not after the first two.
                Assert.Equal(played == 3, Ui.IsShowed(UIPanels.ShopPanel));
                // Only the first pass requires the interstitial line; later passes accept any log.
                Assert.True(played > 1 || game.Logged("interstitial 'fake-android-interstitial' shows"));
            }
            // The shop opened after the third game, so 3 is the recorded count.
            Assert.Equal(3, Project.Resolve<LevelController>().GamesOnLastOpenShop);
        }

        [Fact]
        public void TheSoundAndHapticToggles_FlipTheSettings_MuteTheAudio_AndAreKeptAfterARestart()
        {
            using var game = new TestGame();
            game.Boot();
            Assert.True(game.RunUntil(() => Ui.IsShowed(UIPanels.MenuPanel) && !Ui.IsLoadingVisible));
            game.Click("Settings");
            // The screen dump lists an On line under each toggle while it is enabled; after both
            // clicks those lines are gone.
            Assert.Contains("      Sound: [button]\n        On\n      Haptic: [button]\n        On\n", Start.Commands.Screen());
            game.Click("Sound");
            game.Click("Haptic");
            // Turning the sound toggle off must also mute the audio manager.
            Assert.False(Project.Resolve<IAudioManager>().IsSoundActive);
            Assert.Contains("      Sound: [button]\n      Haptic: [button]\n", Start.Commands.Screen());
            // Quitting through the command console, with its output discarded, ends the first run;
            // the same TestGame is then booted again to check what was saved.
            Start.Commands.Execute("quit", System.IO.TextWriter.Null);

            game.Boot();
            Assert.True(game.RunUntil(() => Ui.IsShowed(UIPanels.MenuPanel) && !Ui.IsLoadingVisible));
            var user = Project.Resolve<User>();
            Assert.False(user.Data.SoundEnabled || user.Data.VibrationEnabled);
            // After the restart the music is inactive too, so the saved sound-off setting is
            // applied to music as well.
            Assert.False(Project.Resolve<IAudioManager>().IsMusicActive);
            game.Click("Settings");
            Assert.Contains("      Sound: [button]\n      Haptic: [button]\n", Start.Commands.Screen());
        }
    }
}
