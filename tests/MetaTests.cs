// Sound and music, the game's coins HUD and rewards (003), in the started game.
using System.Linq;
using Modules.Core.Modules.Scripts.Audio;
using Modules.Core.Modules.Scripts.Model.User;
using Modules.Core.Modules.Scripts.Rewards.Configs;
using Modules.Core.Modules.Scripts.UI.Elements;
using Modules.Core.Modules.Scripts.UI.Panels;
using Raldetra.Modules.Core.Modules.Rewards;
using TMPro;
using UnityEngine;
using AssetsContent.Scripts.UI;
using Modules.LevelEvent.Scripts.Model.User;
using Modules.LevelEvent.Scripts.Model.User.Signals;
using Xunit;
using Zenject;

namespace Tests
{
    /// <summary>
    /// Each test boots its own TestGame and checks audio, the coin display and rewards through the
    /// services bound in the project container.
    /// </summary>
    public class MetaTests
    {
        /// <summary>
        /// Every resolve in these tests goes to the project container; no module container is used.
        /// </summary>
        private static DiContainer Container => ProjectContext.Instance.Container;

        /// <summary>
        /// The AudioManager's child AudioSource is found by its object name, Sounds or Music.
        /// </summary>
        private static AudioSource Source(string name) => Object.FindObjectOfType<AudioManager>().transform.Find(name).GetComponent<AudioSource>();

        [Fact]
        public void ASoundPlaysByNameAndIsMutedAndUnmutedByTheSetting()
        {
            using var game = new TestGame();
            game.Boot();
            var audio = Container.Resolve<IAudioManager>();
            game.Run(0.2f);

            audio.PlaySound("click");
            // A sound played by name goes to the Sounds source at volume 0.8, which the log line
            // in a later test shows as well.
            Assert.Equal(0.8f, Source("Sounds").volume);
            Assert.True(game.Logged("[Audio] Sounds plays"));
            Assert.False(Source("Sounds").mute);

            // Turning sounds off mutes only the Sounds source and leaves Music unmuted.
            audio.IsSoundActive = false;
            Assert.True(Source("Sounds").mute);
            Assert.False(Source("Music").mute);
            audio.IsSoundActive = true;
            Assert.False(Source("Sounds").mute);
        }

        [Fact]
        public void TheGameCorePlaysTheMainMusicWhichTheSoundToggleMutes()
        {
            using var game = new TestGame();
            game.Boot();
            // The music starts by itself after boot, with no click, and its clip is music_main.
            Assert.True(game.RunUntil(() => Source("Music").isPlaying));
            Assert.Equal("music_main", Source("Music").clip.name);

            // Through the settings panel the Sound toggle mutes Music too, unlike setting
            // IsSoundActive directly in the first test.
            game.Click("Settings");
            game.Click("Sound");
            Assert.True(Source("Music").mute);
        }

        [Fact]
        public void TheMenusPlayButtonPlaysTheClickSound()
        {
            using var game = new TestGame();
            game.Boot();
            game.Click("Play");
            Assert.True(game.Logged("[Audio] Sounds plays click at volume 0.8"));
        }

        // The game's coins HUD (CustomCoinsPanel) behind UIPanels.CoinsPanel.
        private static CustomCoinsPanel ShowCoinsPanel(TestGame game)
        {
            game.Boot();
            var ui = Container.Resolve<UIManager>();
            Assert.True(game.RunUntil(() => ui.IsShowed(UIPanels.MenuPanel)));
            // The coins panel is shown by hand over the menu, with empty panel data.
            ui.ShowPanel(UIPanels.CoinsPanel, new CoinsPanel.CoinsPanelData());
            Assert.True(game.RunUntil(() => ui.IsShowed(UIPanels.CoinsPanel)));
            return Object.FindObjectOfType<CustomCoinsPanel>();
        }

        private static string ShownCoins(CustomCoinsPanel panel) => panel.transform.Find("Value").GetComponent<TextMeshProUGUI>().text;

        [Fact]
        public void TheCoinsHudFollowsTheUsersCoinsUpAndDown()
        {
            using var game = new TestGame();
            var panel = ShowCoinsPanel(game);
            var user = Container.Resolve<User>();
            // The shown text is the coin count formatted as "0", with no decimal places.
            Assert.Equal(user.CoinsCount.ToString("0"), ShownCoins(panel));

            user.CoinsCount += 100;
            Assert.Equal(user.CoinsCount.ToString("0"), ShownCoins(panel));
            user.CoinsCount -= 40;
            Assert.Equal(user.CoinsCount.ToString("0"), ShownCoins(panel));
        }

        [Fact]
        public void CoinsFlyToTheHudWhichPaysThemAsTheyLandAndThenFollowsTheUserAgain()
        {
            using var game = new TestGame();
            var panel = ShowCoinsPanel(game);
            var user = Container.Resolve<User>();
            var before = user.CoinsCount;
            var landed = false;

            // The signal's coins show on the HUD at once, while the user's count stays unchanged
            // until the coin lands and the callback runs.
            Container.Resolve<SignalBus>().Fire(new AwaitStarsSignal { Coins = 30, Callback = () => landed = true });
            Assert.Equal((before + 30).ToString("0"), ShownCoins(panel));
            Assert.Equal(before, user.CoinsCount);
            // Skip(1) drops the Coins object itself from GetComponentsInChildren, leaving only the
            // one flying coin.
            Assert.Single(panel.transform.Find("Coins").GetComponentsInChildren<Transform>().Skip(1));

            Assert.True(game.RunUntil(() => landed, 5f));
            Assert.Equal(before + 30, user.CoinsCount);
            game.Run(0.5f);
            // After landing, the coin object is inactive but still in place, and the HUD follows
            // the user again: 5 more coins show as before + 35.
            Assert.False(panel.transform.Find("Coins/Coin(Clone)").gameObject.activeSelf);
            user.CoinsCount += 5;
            Assert.Equal((before + 35).ToString("0"), ShownCoins(panel));

            // Several coins pay the reward and call back once, as the last lands.
            var callbacks = 0;
            Container.Resolve<SignalBus>().Fire(new AwaitStarsSignal { Coins = 30, Count = 3, Callback = () => callbacks++ });
            game.Run(2f);
            // Three coins carrying 30 in all add 30 to the user, so before + 35 + 30 gives before
            // + 65, and the callback runs only once.
            Assert.Equal(before + 65, user.CoinsCount);
            Assert.Equal(1, callbacks);
        }

        // A custom flight adds one coin per landing to the user and the game total, and only the excess
        // over the storage size goes to the bank.
        [Fact]
        public void CustomCoinsLandOneEachAndOnlyTheExcessOverTheStorageGoesToTheBank()
        {
            using var game = new TestGame();
            ShowCoinsPanel(game);
            var user = Container.Resolve<User>();
            var before = user.CoinsCount;
            (CustomCoinsModel.gameCoins, CustomCoinsModel.bankCoins, CustomCoinsModel.maxStorageSize) = (98, 0, 100);
            try
            {
                Container.Resolve<SignalBus>().Fire(new AwaitCustomStarsSignal { Coins = 3, Count = 3 });
                game.Run(2f);
                Assert.Equal(before + 3, user.CoinsCount);
                // Of the 3 coins, 2 fill the game total up to 100 and 1 goes to the bank.
                Assert.Equal((100d, 1d), (CustomCoinsModel.gameCoins, CustomCoinsModel.bankCoins));
            }
            finally
            {
                (CustomCoinsModel.gameCoins, CustomCoinsModel.bankCoins, CustomCoinsModel.maxStorageSize) = (0, 0, double.MaxValue);
            }
        }

        [Fact]
        public void ARewardConfigIsPaidIntoTheProfileAndReported()
        {
            using var game = new TestGame();
            game.Boot();
            game.Run(0.1f);
            var user = Container.Resolve<User>();
            // The config is built in code, with its id and value set directly, instead of being
            // loaded as an asset.
            var config = ScriptableObject.CreateInstance<CoinsRewardConfig>();
            config.Id = "daily";
            config.m_value = 25;
            var reward = Container.InstantiateComponentOnNewGameObject<GetReward>();

            Assert.Equal(25, config.GetRewardItem().Value);
            // The placement string given to Apply, menu, appears in the logged report together
            // with the source id and the new total.
            reward.Apply(config, "menu");

            Assert.Equal(25, user.CoinsCount);
            // Resolving User again gives the same count, so the reward went into the bound profile
            // instance.
            Assert.Equal(25, Container.Resolve<User>().CoinsCount);
            Assert.True(game.Logged("reward {[coins_source, daily], [coins_placement, menu], [coins_total, 25]"));
        }
    }
}
