// The meta game (001 AssetsContent, QualitySystem): shop, skins, reward skin, win wheel, quality, in the started game.
using System.Linq;
using AssetsContent.Scripts.Game.Skins.Data;
using AssetsContent.Scripts.UI.Panels.RewardSkin;
using AssetsContent.Scripts.UI.Panels.Shop;
using AssetsContent.Scripts.UI.Widgets;
using Modules.Core.Modules.Scripts.Model.User;
using Raldetra.QualitySystem.Analyzer;
using TMPro;
using UnityEngine;
using Xunit;
using Zenject;

namespace Tests
{
    public class ShopTests
    {
        /// <summary>
        /// The project-wide container, resolved again on every access.
        /// </summary>
        private static DiContainer Container => ProjectContext.Instance.Container;

        /// <summary>
        /// Returns the game without disposing it, so each caller owns it through using; it waits
        /// for the ShopPanel to exist, then 0.2 seconds for its widgets.
        /// </summary>
        private static TestGame OpenShop()
        {
            var game = new TestGame();
            game.Boot();
            game.Click("Shop/Button");
            Assert.True(game.RunUntil(() => Object.FindObjectOfType<ShopPanel>() != null));
            game.Run(0.2f);
            return game;
        }

        // The preview shows the equipped skin's mesh, a drag over it turns it, equipping another changes it,
        // and its material fades with the panel's canvas group.
        [Fact]
        public void TheShopPreviewShowsTheEquippedSkinWhichADragTurns()
        {
            using var game = OpenShop();
            // The screen line gives the shown mesh and its turn angle; the default skin starts at
            // 0°.
            Assert.Contains("    Preview\n      SkinApplier\n        SkinRenderer: mesh SkinMesh_Default turned 0°\n", Start.Commands.Screen());

            // A horizontal drag of 270 shows up as a 90° turn, and that turn is kept when Ninja is
            // equipped.
            Assert.True(Start.Commands.Execute("drag Preview 270 0", System.IO.TextWriter.Null));
            // Ninja is unlocked directly so that its button equips it.
            Container.Resolve<SkinData>().Data.unlockedSkins.Add("Ninja");
            game.Click("Ninja/Button");
            Assert.Contains("SkinRenderer: mesh SkinMesh_Ninja turned 90°\n", Start.Commands.Screen());

            var panel = Object.FindObjectOfType<ShopPanel>();
            // A canvas alpha of 0.25 becomes a material _Transparency of 0.75, that is one minus
            // the alpha.
            panel.GetComponent<CanvasGroup>().alpha = 0.25f;
            game.Run(0.1f);
            Assert.Equal(0.75f, panel.GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterial.GetFloat(Shader.PropertyToID("_Transparency")));
        }

        [Fact]
        public void TheRandomButtonUnlocksASkinForItsPriceAndSaysWhenCoinsOrSkinsRunOut()
        {
            using var game = OpenShop();
            var skins = Container.Resolve<SkinData>();
            var user = Container.Resolve<User>();
            var error = Object.FindObjectOfType<ErrorWidget>().GetComponentsInChildren<TextMeshProUGUI>(true).First();

            // With 499 coins the unlock is refused and only one skin stays unlocked; with 1200 it
            // goes through and leaves 700, so the price is 500.
            user.CoinsCount = 499;
            game.Click("RandomBtn");
            game.Run(0.1f);
            Assert.Equal("Not enough coins", error.text);
            Assert.Single(skins.GetUnlockedSkins());

            user.CoinsCount = 1200;
            game.Click("RandomBtn");
            game.Run(0.1f);
            Assert.Equal(700, user.CoinsCount);
            Assert.Equal(2, skins.GetUnlockedSkins().Length);

            // With these four ids added, every skin is unlocked: the click reports none left and
            // takes no coins.
            foreach (var id in new[] { "Ninja", "Robot", "Pirate", "Knight" })
                skins.Data.unlockedSkins.Add(id);
            game.Click("RandomBtn");
            game.Run(0.1f);
            Assert.Equal("No skins left", error.text);
            Assert.Equal(700, user.CoinsCount);
        }

        [Fact]
        public void TheAdButtonGivesCoinsOnlyAfterAWatchedVideo()
        {
            using var game = OpenShop();
            var user = Container.Resolve<User>();
            var before = user.CoinsCount;
            // The ad is closed half a second into the video, and no coins are paid for it.
            Assert.True(game.RunUntil(() => Container.Resolve<Raldetra.Core.Ads.IAds>().IsRewardedVideoAvailable));

            game.Click("AdBtn");
            game.Run(0.5f);
            game.Click("CloseAd");
            game.Run(1f);
            Assert.Equal(before, user.CoinsCount);

            Assert.True(game.RunUntil(() => Container.Resolve<Raldetra.Core.Ads.IAds>().IsRewardedVideoAvailable));
            game.Click("AdBtn");
            // A second video that is not closed pays 100 coins.
            Assert.True(game.RunUntil(() => user.CoinsCount == before + 100));
        }

        [Fact]
        public void WonLevelsFillTheRewardSkinWhoseVideoUnlocksAndEquipsItAndMovesOn()
        {
            using var game = new TestGame();
            game.Boot();
            game.Run(1f);
            var model = Container.Resolve<RewardSkinModel>();
            var skins = Container.Resolve<SkinData>();
            // Knight is the first reward skin in progress; three steps of 1/CollectPercentCeff
            // fill the bar to 1, within three decimals.
            Assert.Equal("Knight", skins.CurrentSkinIdProgress);

            for (int i = 0; i < 3; i++)
                model.AddProgressPercent(1f / model.CollectPercentCeff);
            Assert.Equal(1f, model.ProgressValue, 3);
            model.ActivateRewardSkinPanel();
            game.Click("AdBtn");
            // The video unlocks and equips Knight, moves progress on to Pirate and resets the bar
            // to 0.
            Assert.True(game.RunUntil(() => skins.CurrentSkin == "Knight"));
            Assert.True(skins.IsSkinUnlocked("Knight"));
            Assert.Equal("Pirate", skins.CurrentSkinIdProgress);
            Assert.Equal(0f, model.ProgressValue);

            // Once every skin is unlocked there is no reward skin left: a claim reports them all unlocked.
            skins.Data.unlockedSkins.Add("Pirate");
            // The next id is looked up after Pirate is unlocked, so no locked skin is left for the
            // claim to give.
            model.ResetCurrentProgressIdAndGetNext();
            model.TryUnlockAndEquipCurrentProgressSkin();
            Assert.True(model.AllSkinsUnlocked);
        }

        [Fact]
        public void TheRewardSkinCanBeClaimedAfterAFirstVideoClosedEarly()
        {
            using var game = new TestGame();
            game.Boot();
            game.Run(1f);
            var model = Container.Resolve<RewardSkinModel>();
            var skins = Container.Resolve<SkinData>();
            var ads = Container.Resolve<Raldetra.Core.Ads.IAds>();
            // One call with 1 fills the bar at once.
            model.AddProgressPercent(1f);
            model.ActivateRewardSkinPanel();
            Assert.True(game.RunUntil(() => ads.IsRewardedVideoAvailable));

            game.Click("AdBtn");
            game.Run(0.5f);
            game.Click("CloseAd");
            Assert.True(game.RunUntil(() => ads.IsRewardedVideoAvailable));
            // The video closed early equips nothing, yet the panel still takes a second video.
            Assert.NotEqual("Knight", skins.CurrentSkin);
            game.Click("AdBtn");
            Assert.True(game.RunUntil(() => skins.CurrentSkin == "Knight"));
        }

        // A full reward bar owns nothing: the declined skin stays locked, a click on it in the shop equips
        // nothing, and the shop's random unlock can give it.
        [Fact]
        public void ADeclinedRewardSkinStaysLockedInTheShopWhoseRandomUnlockCanGiveIt()
        {
            using var game = new TestGame();
            game.Boot();
            game.Run(1f);
            var model = Container.Resolve<RewardSkinModel>();
            var skins = Container.Resolve<SkinData>();
            model.AddProgressPercent(1f);
            model.ActivateRewardSkinPanel();
            // Declining leaves Knight locked, so clicking it in the shop equips nothing.
            game.Click("NoThanksBtn");
            game.Run(1f);

            game.Click("Shop/Button");
            Assert.True(game.RunUntil(() => Object.FindObjectOfType<ShopPanel>() != null));
            game.Run(0.2f);
            game.Click("Knight/Button");
            Assert.NotEqual("Knight", skins.CurrentSkin);

            // With the other three skins unlocked and 500 coins, Knight is the only skin the
            // random unlock can give.
            foreach (var id in new[] { "Ninja", "Robot", "Pirate" })
                skins.Data.unlockedSkins.Add(id);
            Container.Resolve<User>().CoinsCount = 500;
            game.Click("RandomBtn");
            Assert.True(skins.IsSkinUnlocked("Knight"));
        }

        [Fact]
        public void TheWheelPaysTheMultiplierUnderTheArrow()
        {
            // Three 36-degree bands: 0 to 36 pays ×2, 36 to 72 pays ×3, 72 to 108 pays ×5; angle
            // 50 gives 3, and angle 108 still counts in the last band.
            var wheel = JsonUtility.FromJson<MultiplierWheelData>("{\"MinAngle\":0,\"MaxAngle\":180,\"angleMultipliers\":[{\"AngleFrom\":0,\"AngleTo\":36,\"Multiplier\":2},{\"AngleFrom\":36,\"AngleTo\":72,\"Multiplier\":3},{\"AngleFrom\":72,\"AngleTo\":108,\"Multiplier\":5}]}");
            Assert.Equal(2, wheel.GetMultiplierBy(0));
            Assert.Equal(3, wheel.GetMultiplierBy(50));
            Assert.Equal(5, wheel.GetMultiplierBy(108));
        }

        // A won level shows the wheel on the result screen (the reward skin's bar beside it); its video pays
        // the level's reward times the multiplier the arrow stopped on, flown into the coins HUD; then Next.
        [Fact]
        public void AWonLevelsWheelPaysTheRewardTimesTheArrowsMultiplierAfterAWatchedVideo()
        {
            using var game = new TestGame();
            game.Boot();
            // Wheel/Ads is clicked right after the win, and Next stays hidden until the video has
            // paid; the reward bar beside the wheel reads 1/3.
            game.Click("Play");
            game.Run(2f);
            var user = Container.Resolve<User>();
            var before = user.CoinsCount;
            game.Click("CompleteLevel");
            game.Click("Wheel/Ads");
            Assert.DoesNotContain("Next", Start.Commands.Screen());
            Assert.True(game.RunUntil(() => Start.Commands.Screen().Contains("    SkinProgress\n      Text: \"1/3\"\n")));
            // The multiplier is the second space-separated word of AdsText with its trailing X
            // removed.
            var multiplier = int.Parse(Object.FindObjectOfType<CustomMoneyProfitWidget>().transform.Find("AdsText").GetComponent<TextMeshProUGUI>().text.Split(' ')[1].TrimEnd('X'));

            Assert.True(game.RunUntil(() => Start.Commands.Screen().Contains("    Next\n      Button: [button]\n")));
            // The level pays 50 times the multiplier, so a ×3 adds 150 coins.
            Assert.Equal(before + 50 * multiplier, user.CoinsCount);
            Assert.Contains($"  CoinsPanel(Clone)\n    Target\n    Value: \"{user.CoinsCount}\"\n", Start.Commands.Screen());
        }

        // The analyzer measures the frame rate (60 here) over the settings' window against the target:
        // below the decrease bound the quality steps down, above the increase bound it steps up.
        [Theory]
        [InlineData(120, "Medium", "Low")]
        [InlineData(30, "Low", "Medium")]
        public void QualityStepsDownOnALowFrameRateAndUpOnAHighOne(int target, string start, string next)
        {
            using var game = new TestGame();
            game.SetAsset("QualityAnalyzerSettings", System.IO.File.ReadAllText(System.IO.Path.Combine(AssetDatabase.Root, "QualityAnalyzerSettings.json"))
                .Replace("\"m_defaultQualityLevel\": \"High\"", $"\"m_defaultQualityLevel\": \"{start}\"").Replace("\"trackFrequency\": 60", $"\"trackFrequency\": {target}"));
            game.Boot();
            var quality = Container.Resolve<QualitySystem>();
            Assert.Equal(start, quality.QualityLevel.ToString());

            game.Run(3.5f);
            Assert.Equal(next, quality.QualityLevel.ToString());
            // The Unity quality index follows the enum value of the chosen level.
            Assert.Equal((int)quality.QualityLevel, QualitySettings.GetQualityLevel());
        }

        // The project context's one-shot check picks the high preset when the frame rate is above its band.
        [Fact]
        public void CheckPerformanceAppliesItsHighPresetAboveItsBand()
        {
            using var game = new TestGame();
            // A band of 30 to 45 fps is added to the CheckPerformance settings; at 60 fps the
            // check is not low, and the high preset sets a target of 60 fps and a particle raycast
            // budget of 64.
            game.SetAsset("ProjectContext", System.IO.File.ReadAllText(System.IO.Path.Combine(AssetDatabase.Root, "ProjectContext.json"))
                .Replace("\"CheckPerformance\": {", "\"CheckPerformance\": { \"m_bottomFps\": 30, \"m_topFps\": 45,"));
            game.Boot();
            game.Run(3.5f);
            Assert.False(Object.FindObjectOfType<CheckPerformance>().IsLowPerformance);
            Assert.Equal(60, Application.targetFrameRate);
            Assert.Equal(64, QualitySettings.particleRaycastBudget);
        }
    }
}
