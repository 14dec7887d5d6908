/*
 * Tests the first level's items by putting the player on an item and holding the joystick, then
 * checking the item's state, the player's position and what happens to nearby guards. StartLevel
 * boots into the level and returns the player, and Item finds an object by name prefix. EnemyAt
 * freezes a living enemy and places an item at an offset from it, and Enter waits until the player
 * is inside the item. Enter leaves the joystick held, so the item keeps being driven until a test
 * calls ReleaseAll. Each test runs in its own TestGame.
 */
using System.Linq;
using Content.Scripts.BaseCharacters.Enemy;
using Content.Scripts.BaseCharacters.Player;
using Content.Scripts.Game.Items.Base;
using Content.Scripts.Game.Items.ItemsRealisation;
using Content.Scripts.Game.Items.ItemsRealisation.BaseMovableItem;
using Content.Scripts.Game.Items.ItemsRealisation.Other.WagonItem;
using Content.Scripts.Game.Items.ItemsRealisation.TeleportTV;
using Content.Scripts.Game.Items.WindowItem;
using Content.Scripts.Outlines;
using Raldetra.GameCore.Gameplay.Loader;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The items of the shipped first level: the player is put on an item's trigger (as walking into it
    // would), the joystick drives or tips it, letting go leaves it.
    public class ItemTests
    {
        /// <summary>
        /// This helper is internal so other tests can start a level the same way; the loader lookup
        /// is null-conditional because the LevelLoader may not be found yet.
        /// </summary>
        internal static PlayerController StartLevel(TestGame game)
        {
            game.Boot();
            game.Click("OnStartGame");
            Assert.True(game.RunUntil(() => Object.FindObjectOfType<LevelLoader>()?.IsLevelShowed == true));
            game.Run(0.5f);
            return Object.FindObjectOfType<PlayerController>();
        }

        /// <summary>
        /// Matching is on a name prefix, so "Guard" also matches a name such as Guard2; First
        /// throws when nothing matches.
        /// </summary>
        private static T Item<T>(string name) where T : Component =>
            Object.FindObjectsOfType<T>().First(i => i.name.StartsWith(name));

        // Walks the player into the item's trigger with the joystick held, until the player is inside.
        private static void Enter(TestGame game, PlayerController player, BaseItemController item, Vector2 direction)
        {
            player.transform.position = item.transform.position;
            Joystick.HoldAll(direction);
            // The wait ends only when the item is active and the player is in it; the hold is not
            // released here.
            Assert.True(game.RunUntil(() => item.IsActive && player.InItem));
        }

        // Stops the level's guard and puts the item at this offset from it.
        private static EnemyController EnemyAt(Component item, Vector3 offset)
        {
            var enemy = Object.FindObjectsOfType<EnemyController>().First(e => e.IsAlive);
            // The enemy is stopped so it stays where the item is placed relative to it.
            enemy.StopMovement();
            // The item goes at the enemy's position minus the offset: an offset of (0, 0, 4) puts
            // it 4 m toward negative z, so driving up heads straight at the enemy.
            item.transform.position = enemy.transform.position - offset;
            return enemy;
        }

        [Fact]
        public void EnteringAnItemHidesThePlayerAndHighlightsItAndLettingGoPutsThePlayerOutAtTheExit()
        {
            using var game = new TestGame();
            var player = StartLevel(game);
            var ball = Item<BaseItemController>("Ball");

            Enter(game, player, ball, Vector2.up);

            Assert.Equal(ItemState.WithPlayer, ball.ItemState);
            // Every outline on the item must be on while the player is inside.
            Assert.True(ball.GetComponentInChildren<OutlineConfigurator>().Outlines.All(o => o.enabled));
            Assert.True(game.Logged("item_enter"));
            // The held joystick drives the item now, not the player.
            game.Run(1f);
            // The player stays at the item's root while the view moves more than half a metre away
            // from it.
            Assert.True(Vector3.Distance(ball.transform.position, player.transform.position) < 0.2f);
            Assert.True(Vector3.Distance(ball.transform.position, ball.ItemView.transform.position) > 0.5f);

            // The exit point is read while the view is still where it was driven, before the
            // release.
            var exit = ball.ItemView.ExitPos.position;
            Joystick.ReleaseAll();
            Assert.True(game.RunUntil(() => !player.InItem));
            game.Run(1f);

            Assert.Equal(ItemState.Empty, ball.ItemState);
            Assert.DoesNotContain(ball.GetComponentInChildren<OutlineConfigurator>().Outlines, o => o.enabled);
            // After leaving, the player stands exactly at that exit point.
            Assert.Equal(exit, player.transform.position);
        }

        [Fact]
        public void ADrivenBallRollsIntoAnEnemyKillsItAndBreaksOut()
        {
            using var game = new TestGame();
            var player = StartLevel(game);
            var ball = Item<BaseItemController>("Ball");
            var enemy = EnemyAt(ball, new Vector3(0f, 0f, 4f));

            Enter(game, player, ball, Vector2.up);
            // The enemy sits 4 m ahead; after the kill the ball empties itself with no release.
            Assert.True(game.RunUntil(() => !enemy.IsAlive));

            Assert.True(game.RunUntil(() => ball.ItemState == ItemState.Empty));
        }

        [Fact]
        public void ADrivenStatueShowsItsHintsAndPushesAnEnemyOutOfTheWindow()
        {
            using var game = new TestGame();
            var player = StartLevel(game);
            var statue = Item<BaseItemController>("Statue");
            var enemy = EnemyAt(statue, new Vector3(0f, 0f, 3f));
            // The window is put 2 m beyond the enemy, on the side away from the statue, so pushing
            // up carries the enemy into it.
            Item<WindowItem>("Window").transform.position = enemy.transform.position + new Vector3(0f, 0f, 2f);

            Enter(game, player, statue, Vector2.up);
            Assert.True(statue.transform.Find("StatueHint").gameObject.activeSelf);
            Assert.True(statue.transform.Find("Tutorial/Active").gameObject.activeSelf);
            Assert.False(statue.transform.Find("Tutorial/Idle").gameObject.activeSelf);

            // Unity's equality makes a destroyed enemy compare equal to null, which ends the wait.
            Assert.True(game.RunUntil(() => enemy == null));
            Assert.True(game.Logged("GlassBreaking"));
        }

        [Fact]
        public void ACannonDrivenUpToAnEnemyKillsIt()
        {
            using var game = new TestGame();
            var player = StartLevel(game);
            var cannon = Item<BaseItemController>("Cannon");
            var enemy = EnemyAt(cannon, new Vector3(0f, 0f, 8f));

            Enter(game, player, cannon, Vector2.up);
            // At 8 m away the enemy is still alive half a second in.
            game.Run(0.5f);
            Assert.True(enemy.IsAlive);
            // Its first volley spreads 60° at most (the third and fourth shots turned 30° and 60°).
            game.Run(0.15f);
            // Only the horizontal part of each projectile's velocity is kept, so the angles
            // compare directions on the ground plane.
            var shots = Object.FindObjectsOfType<Content.Scripts.Game.Items.ItemsRealisation.Movable_Objects.Cannon.CannonProjectile>()
                .Select(p => Vector3.Scale(p.GetComponent<Rigidbody>().velocity, new Vector3(1f, 0f, 1f))).ToList();
            Assert.True(shots.Count >= 3);
            // Every pair of shots must be under 62°, so shots at 0°, 30° and 60° pass, with 60° as
            // the widest pair.
            Assert.All(shots, a => Assert.All(shots, b => Assert.True(Vector3.Angle(a, b) < 62f, $"{a} {b}")));
            Assert.True(game.RunUntil(() => !enemy.IsAlive));
            // No line with Exception may have been logged during the run.
            Assert.False(game.Logged("Exception"));
        }

        [Fact]
        public void EachMovableItemGoesWhereTheJoystickPoints()
        {
            using var game = new TestGame();
            var player = StartLevel(game);
            foreach (var name in new[] { "Wheel", "Fan", "Samurai" })
            {
                var item = Item<BaseItemController>(name);
                var start = item.ItemView.transform.position;
                Enter(game, player, item, Vector2.up);
                game.Run(1f);
                // Each item's view must move over half a metre in a second of holding up, and the
                // item name is the failure message.
                Assert.True(Vector3.Distance(start, item.ItemView.transform.position) > 0.5f, name);
                Joystick.ReleaseAll();
                Assert.True(game.RunUntil(() => !player.InItem), name);
                // The player is sent far away after each item so the next Enter starts clear of
                // the last item.
                player.transform.position = new Vector3(200f, 0f, 200f);
                game.Run(0.5f);
            }

        }

        [Fact]
        public void AFridgeTippedTheRightWayFallsAndBreaksAndTheWrongWayOnlyShakes()
        {
            using var game = new TestGame();
            var player = StartLevel(game);
            var fridge = Item<BaseItemController>("Fridge");
            // The fridge sits 1.5 m toward negative x from the enemy, so tipping right falls onto
            // it and tipping left is the wrong way.
            var enemy = EnemyAt(fridge, new Vector3(1.5f, 0f, 0f));

            Enter(game, player, fridge, Vector2.left);
            game.Run(1f);
            Assert.True(fridge.IsActive);
            // Tipped the wrong way, it stays active and upright, within one decimal place of no
            // rotation.
            Assert.Equal(0f, Quaternion.Angle(Quaternion.identity, fridge.transform.rotation), 1);

            // Switching the held direction to right tips it over, and the fall puts the player out
            // by itself.
            Joystick.HoldAll(Vector2.right);
            Assert.True(game.RunUntil(() => !player.InItem));

            Assert.True(Quaternion.Angle(Quaternion.identity, fridge.transform.rotation) > 45f);
            Assert.Equal(ItemState.Empty, fridge.ItemState);
            Assert.False(enemy.IsAlive);
        }

        [Fact]
        public void AWardrobeThatFallsHidesThePlayerBehindItsSprite()
        {
            using var game = new TestGame();
            var player = StartLevel(game);
            var wardrobe = Item<BaseItemController>("Wardrobe");

            Enter(game, player, wardrobe, Vector2.right);
            Assert.True(game.RunUntil(() => player.VisibilityState == PlayerVisibilityState.Invisible));

            // At least one sprite under the hiding view must be enabled, and the player still
            // counts as inside.
            Assert.Contains(wardrobe.GetComponentInChildren<HidingSpriteView>().GetComponentsInChildren<SpriteRenderer>(), r => r.enabled);
            Assert.True(player.InItem);
        }

        [Fact]
        public void TheTvSendsThePlayerOutOfTheOtherTv()
        {
            using var game = new TestGame();
            var player = StartLevel(game);
            var tv = Item<TVController>("TV_A");
            var other = Item<TVController>("TV_B");

            Enter(game, player, tv, Vector2.up);
            // The player leaves TV_A with no release; the joystick is let go only afterwards.
            Assert.True(game.RunUntil(() => !player.InItem));
            Joystick.ReleaseAll();
            game.Run(1f);

            // The player ends at TV_B's exit point.
            Assert.Equal(other.ItemView.ExitPos.position, player.transform.position);
        }

        [Fact]
        public void AWagonRollsAlongItsRailsWhenAGuardWalksIntoIt()
        {
            using var game = new TestGame();
            StartLevel(game);
            var view = Item<WagonController>("Wagon").transform.Find("View");
            var start = view.position;
            // The wagon's view must pass 4 m toward positive z without sliding on x to three
            // decimals, and keep facing forward within 1°.
            Assert.True(game.RunUntil(() => view.position.z > start.z + 4f));
            Assert.Equal(start.x, view.position.x, 3);
            Assert.True(Vector3.Angle(Vector3.forward, view.forward) < 1f, $"faces {view.forward}");

            // Pushed from the other side (the player steps into it from the north), it rolls back south.
            Item<EnemyController>("Guard2").gameObject.SetActive(false);
            game.Run(1f);
            var pushed = view.position;
            // The player is set 0.9 m north of the view.
            Object.FindObjectOfType<PlayerController>().transform.position = pushed + new Vector3(0f, 0f, 0.9f);
            game.Run(1f);
            // The wagon must roll back over half a metre south while still facing forward, moving
            // backward rather than turning.
            Assert.True(view.position.z < pushed.z - 0.5f, $"at {view.position}");
            Assert.True(Vector3.Angle(Vector3.forward, view.forward) < 1f, $"faces {view.forward}");
        }

        [Fact]
        public void ADrivenFanBendsAGuardsPathAwayFromIt()
        {
            using var game = new TestGame();
            var player = StartLevel(game);
            var fan = Item<BaseItemController>("Fan");
            var guard = Item<EnemyController>("Guard");
            // The fan starts 4 m south of the guard, so driving it up blows the guard toward
            // positive z until it passes z 15.
            fan.transform.position = guard.transform.position - new Vector3(0f, 0f, 4f);

            Enter(game, player, fan, Vector2.up);
            Assert.True(game.RunUntil(() => guard.transform.position.z > 15f));
        }

        // The belt carries what stands on its first 2.5 m toward its end, and no farther.
        [Fact]
        public void TheBeltCarriesThePlayerAGuardAndADrivenItemWhileTheyStandOnIt()
        {
            using var game = new TestGame();
            var player = StartLevel(game);
            var belt = Item<TransporterLineController>("Belt");
            var guard = Item<EnemyController>("Guard2");
            // The belt carries Guard2 first, and the wait ends once it is more than 1.5 m toward
            // negative x from the belt.
            Assert.True(game.RunUntil(() => guard.transform.position.x < belt.transform.position.x - 1.5f));

            // The player is placed 0.1 m onto the belt; two seconds later it must be over 2 m
            // along, then stay put for a second beyond the carrying part.
            player.transform.position = belt.transform.position - new Vector3(0.1f, 0f, 0f);
            game.Run(2f);
            var carried = player.transform.position;
            Assert.True(carried.x < belt.transform.position.x - 2f);
            game.Run(1f);
            Assert.Equal(carried, player.transform.position);

            var ball = Item<BaseItemController>("Ball");
            // The ball is set 0.5 m onto the belt and given 0.2 s to settle before the player
            // enters it.
            ball.transform.position = belt.transform.position - new Vector3(0.5f, 0f, 0f);
            game.Run(0.2f);
            var start = ball.ItemView.transform.position;
            Enter(game, player, ball, Vector2.up);
            game.Run(2f);
            var pushed = ball.ItemView.transform.position;
            // While the ball is driven up, the belt still moves its view over half a metre toward
            // negative x.
            Assert.True(pushed.x < start.x - 0.5f);
            game.Run(1f);
            // Once past the carrying part, x holds within 0.1 m while the joystick keeps moving
            // the view north.
            Assert.True(Mathf.Abs(ball.ItemView.transform.position.x - pushed.x) < 0.1f);
            Assert.True(ball.ItemView.transform.position.z > pushed.z + 0.5f);
        }
    }
}
