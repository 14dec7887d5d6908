// The enemies in the started game, on the shipped levels: the patrol, the detection and
// its rules (close range at once, the detect timer, a hidden player, the reload after leaving an item),
// the hit until the loss, a single death with its income, the bonus level, and the walls' colours.
using System.Linq;
using Content.Scripts.BaseCharacters.Enemy;
using Content.Scripts.BaseCharacters.Player;
using Content.Scripts.Game;
using Content.Scripts.Signals;
using Content.Scripts.Utils;
using Modules.Core.Modules.Scripts.Model.User;
using Modules.Core.Modules.Scripts.ReworkModules;
using Raldetra.GameCore.Gameplay.Loader;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zenject;

namespace Tests
{
    public class EnemyTests
    {
        /// <summary>
        /// Indexes written to CurrentLevelIndex: level 0 holds the enemies used here, and level 2
        /// the bonus enemies and the wall.
        /// </summary>
        private const int EnemyLevel = 0;
        private const int BonusLevel = 2;

        /// <summary>
        /// Looked up on every read, so it finds the LevelLoader present at the time; the bus and
        /// the UI manager below are likewise resolved on each read.
        /// </summary>
        private static LevelLoader Loader => Object.FindObjectOfType<LevelLoader>();
        private static SignalBus Bus => ProjectContext.Instance.Container.Resolve<SignalBus>();
        private static UIManager Ui => ProjectContext.Instance.Container.Resolve<UIManager>();

        // Boots, starts the game at the level from the menu and waits until it shows.
        private static void StartLevel(TestGame game, int levelIndex)
        {
            game.Boot();
            // Waits for the menu, with the loading screen gone, before choosing the level.
            Assert.True(game.RunUntil(() => Ui.IsShowed(UIPanels.MenuPanel) && !Ui.IsLoadingVisible));
            // The user is taken from the container of the level loader's prefab module, and the
            // index must be set before the start click picks the level.
            Loader.GetComponentInParent<PrefabModuleInstaller>().Container.Resolve<User>().Data.CurrentLevelIndex.Value = levelIndex;
            Assert.True(Start.Commands.Click("OnStartGame"));
            Assert.True(game.RunUntil(() => Loader.IsLevelShowed && !Ui.IsShowed(UIPanels.MenuPanel)));
            game.Run(0.5f);
        }

        // The first enemy, halted where it stands, with the timers set through the debug menu, and the
        // player put in front of it at the distance.
        private static (EnemyController, PlayerController) Face(float distance, string detect = "2", string reload = "1",
            string close = "3", string closeTimer = "1")
        {
            // Stops the enemy's movement, so the placement below stays in front of it.
            var enemy = Object.FindObjectOfType<EnemyController>();
            enemy.StopMovement();
            var menu = new GameObject("EnemyDebugMenu").AddComponent<EnemyDebugMenu>();
            // Each pair names a public InputField field of the debug menu, set by reflection, and
            // its text; ApplySettings then applies the four values.
            foreach (var (field, text) in new[] { ("detectTimerField", detect), ("reloadTimerField", reload), ("closeDistanceField", close), ("closeDistanceTimerField", closeTimer) })
            {
                var input = new GameObject(field).AddComponent<InputField>();
                input.text = text;
                typeof(EnemyDebugMenu).GetField(field).SetValue(menu, input);
            }
            menu.ApplySettings();
            var player = Object.FindObjectOfType<PlayerController>();
            // The player goes the distance along the enemy's forward, so he stands straight ahead;
            // with the defaults, 6 is beyond the close distance of 3 and 2 is within it.
            player.transform.position = enemy.transform.position + enemy.transform.forward * distance;
            return (enemy, player);
        }

        /// <summary>
        /// True when the named child of the signs controller, found even while it is inactive, is
        /// itself active.
        /// </summary>
        private static bool Mark(EnemyController enemy, string mark) =>
            enemy.GetComponentInChildren<EnemySignsController>(true).transform.Find(mark).gameObject.activeSelf;

        [Fact]
        public void APatrollingEnemyWalksFromWaypointToWaypoint()
        {
            using var game = new TestGame();
            StartLevel(game, EnemyLevel);
            var enemy = Object.FindObjectOfType<PointsPlayerController>();
            // The waypoints are read from the private m_pointsList by reflection.
            var points = ((System.Collections.Generic.List<PatrollingPoint>)typeof(PointsPlayerController)
                .GetField("m_pointsList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(enemy));
            // Reversed, so the enemy must reach the second waypoint and then the first, each
            // within 0.2 units and within 30 s.
            foreach (var point in points.Take(2).Reverse())
                Assert.True(game.RunUntil(() => Vector3.Distance(enemy.transform.position, point.transform.position) < 0.2f, 30f));
        }

        [Fact]
        public void ASeenPlayerIsMarkedDetectedAndHitUntilTheLevelIsLost()
        {
            using var game = new TestGame();
            StartLevel(game, EnemyLevel);
            var hits = 0;
            Bus.Subscribe<ChangePlayerHealthValue>(x => { if (x.ChangeValue < 0) hits++; });
            // At 6, past the close distance of 3, the detect timer of 2 s applies: at 1 s the
            // question mark shows with no hit, and then the first hit comes with the exclamation
            // mark.
            var (enemy, _) = Face(6f);
            game.Run(1f);
            Assert.True(Mark(enemy, "QuestionMark"));
            Assert.Equal(0, hits);
            Assert.True(game.RunUntil(() => hits == 1));
            Assert.True(Mark(enemy, "ExclamationMark"));
            // Hits go on until the lose panel shows, which takes at least two of them.
            Assert.True(game.RunUntil(() => Ui.IsShowed(UIPanels.LosePanel)));
            Assert.True(hits >= 2);
        }

        // The level's health bar: faded in when the player is spotted, a remove-health animation a hit, faded out
        // its delay after he hides.
        [Fact]
        public void TheHealthBarShowsWhenThePlayerIsSpottedLosesALifeAHitAndHidesAfterHeHides()
        {
            using var game = new TestGame();
            StartLevel(game, EnemyLevel);
            var hits = 0;
            Bus.Subscribe<ChangePlayerHealthValue>(x => { if (x.ChangeValue < 0) hits++; });
            var bar = Object.FindObjectOfType<Content.Scripts.UI.HealthBar>().transform.Find("ThreeLives");
            var group = bar.GetComponent<CanvasGroup>();
            Assert.Equal(0f, group.alpha);

            var (_, player) = Face(6f);
            Assert.True(game.RunUntil(() => hits == 1));
            game.Run(0.5f);
            Assert.Equal(1f, group.alpha);
            // Half a second after the first hit, the bar is fully shown and plays the lives_2
            // animation.
            Assert.Equal("lives_2", bar.GetComponent<Spine.Unity.SkeletonGraphic>().AnimationState.GetCurrent(0).Animation);

            player.MakeInvisible();
            // A second after the player hides, the bar is still shown; it fades out later, after
            // its delay.
            game.Run(1f);
            Assert.Equal(1f, group.alpha);
            Assert.True(game.RunUntil(() => group.alpha == 0f));
        }

        [Fact]
        public void DetectionRules()
        {
            using var game = new TestGame();
            StartLevel(game, EnemyLevel);
            var hits = 0;
            Bus.Subscribe<ChangePlayerHealthValue>(x => { if (x.ChangeValue < 0) hits++; });

            // A player hidden (the visibility state) is not seen, even close.
            var (enemy, player) = Face(2f, detect: "1");
            player.MakeInvisible();
            game.Run(2f);
            Assert.Equal(0, hits);
            Assert.False(Mark(enemy, "ExclamationMark"));

            // Close range: seen at once, with no detect timer.
            player.MakeVisible();
            // 0.1 s after becoming visible, the player has already been hit once.
            game.Run(0.1f);
            Assert.Equal(1, hits);
            Assert.True(Mark(enemy, "ExclamationMark"));

            // Leaving an item: the enemy reloads anew (a second shot would come 1 s after the first).
            game.Run(0.6f);
            // The shot came about 0.1 s in and the reload is 1 s, so the next shot would come near
            // 1.1 s. The exit at 0.7 s restarts the reload, so there is no second hit at 1.5 s,
            // and there is one by 2.0 s.
            Bus.Fire(new PlayerExitItem());
            game.Run(0.8f);
            Assert.Equal(1, hits);
            game.Run(0.5f);
            Assert.Equal(2, hits);
        }

        [Fact]
        public void AKilledEnemyDiesOnceWithItsIncome()
        {
            using var game = new TestGame();
            StartLevel(game, EnemyLevel);
            var incomes = 0;
            Bus.Subscribe<PlayerGetIncome>(x => { if (x.IncomeType == IncomeType.EnemyDeath) incomes++; });
            var enemy = Object.FindObjectOfType<EnemyController>();
            enemy.KillEnemy();
            // A second kill after the first, delayed by 0.2 s, must not pay a second income.
            enemy.KillEnemy(0.2f);
            game.Run(2f);
            Assert.Equal(1, incomes);
            Assert.False(enemy.IsAlive);
            // Two seconds later the enemy is dead and its object inactive.
            Assert.False(enemy.gameObject.activeSelf);
        }

        [Fact]
        public void ABonusLevelIsWonByTouchingAllItsEnemies()
        {
            using var game = new TestGame();
            StartLevel(game, BonusLevel);
            var player = Object.FindObjectOfType<PlayerController>();
            var widget = Object.FindObjectOfType<AssetsContent.Scripts.UI.Widgets.BonusLevelWidget>();
            var text = widget.GetComponentsInChildren<TMPro.TextMeshProUGUI>(true).First();
            var enemies = Object.FindObjectsOfType<BonusEnemyController>();
            // The widget counts touched enemies against all the bonus enemies, starting at 0/N.
            Assert.Equal($"0/{enemies.Length}", text.text);
            foreach (var enemy in enemies)
            {
                // The player goes 3 units along world forward from each enemy; each enemy must die
                // before the next one is visited.
                player.transform.position = enemy.transform.position + Vector3.forward * 3f;
                Assert.True(game.RunUntil(() => !enemy.IsAlive));
            }
            Assert.Equal($"{enemies.Length}/{enemies.Length}", text.text);
            // Once all are touched, the counter reads N/N and the level controller reports a win.
            Assert.True(game.RunUntil(() => ProjectContext.Instance.Container.Resolve<LevelController>().IsWin));
        }

        [Fact]
        public void WallsTakeTheMaterialOfTheirColourFromTheConfig()
        {
            using var game = new TestGame();
            StartLevel(game, BonusLevel);
            var wall = Object.FindObjectOfType<WallMaterialSetter>();
            // On the bonus level, the wall's renderer material is the one named WallBonus.
            Assert.Equal("WallBonus", wall.GetComponentInChildren<Renderer>(true).material.name);
        }
    }
}
