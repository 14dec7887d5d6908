// The level props of the shipped levels (issue 14): floor buttons with lasers and bars, keys and doors,
// the wall cannon, the break zone and the hand tutorial, played in the started game's first level.
using System.IO;
using System.Linq;
using System.Reflection;
using Content.Scripts.BaseCharacters.Enemy;
using Content.Scripts.BaseCharacters.Player;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

namespace Tests
{
    public class PropsTests
    {
        /// <summary>
        /// Boots the game, clicks the start button and asserts that a PlayerController appears, so
        /// a level that never spawns one fails here and not later on a null. Half a second more
        /// lets the level's props finish starting before the player found in the scene is returned.
        /// </summary>
        private static PlayerController StartLevel(TestGame game)
        {
            game.Boot();
            game.Click("OnStartGame");
            Assert.True(game.RunUntil(() => Object.FindObjectOfType<PlayerController>() != null));
            game.Run(0.5f);
            return Object.FindObjectOfType<PlayerController>();
        }

        /// <summary>
        /// Returns the first component of type T whose GameObject has exactly this name; First
        /// throws when none matches, so a renamed prop fails at lookup.
        /// </summary>
        private static T Prop<T>(string name) where T : Component =>
            Object.FindObjectsOfType<T>().First(prop => prop.name == name);

        // The player is put at a place (as if he had walked there) and the game runs on a little.
        private static void StepTo(TestGame game, PlayerController player, Vector3 position, float seconds = 0.3f)
        {
            // Setting the transform teleports the player, and the run that follows gives the
            // trigger callbacks time to react to the new position.
            player.transform.position = position;
            game.Run(seconds);
        }

        /// <summary>
        /// Reads the private m_health field of the player's health controller by reflection, so hit
        /// points can be compared before and after a hazard; if that field is renamed, GetField
        /// returns null and the call throws.
        /// </summary>
        private static int Health(PlayerController player) =>
            (int)typeof(PlayerHealthController).GetField("m_health", BindingFlags.Instance | BindingFlags.NonPublic)
                .GetValue(player.GetComponentInChildren<PlayerHealthController>());

        /// <summary>
        /// A laser counts as on only when its Triggers child is active and its particle system is
        /// playing; triggers without running effects read as off.
        /// </summary>
        private static bool LaserOn(LaserController laser) =>
            laser.transform.Find("Triggers").gameObject.activeSelf && laser.GetComponentInChildren<ParticleSystem>().isPlaying;

        [Fact]
        public void AButtonSwitchesTheLaserOffAndThePlayerPassesUnhurt()
        {
            using var game = new TestGame();
            var player = StartLevel(game);
            var laser = Prop<LaserController>("Laser");
            Assert.True(LaserOn(laser));
            var health = Health(player);

            // Standing on the button for the default 0.3 seconds is enough to switch the laser
            // off.
            StepTo(game, player, Prop<ButtonController>("LaserButton").transform.position);
            Assert.False(LaserOn(laser));
            // Passing the laser's centre and then two units beyond it crosses both triggers, and
            // with the laser off no health is lost.
            StepTo(game, player, laser.transform.position);
            StepTo(game, player, laser.transform.position + Vector3.forward * 2);

            Assert.Equal(health, Health(player));
            // Out of toggle mode the button stays down: stepping on it again leaves the laser off.
            StepTo(game, player, Prop<ButtonController>("LaserButton").transform.position);
            Assert.False(LaserOn(laser));
        }

        [Fact]
        public void ALaserThatIsOnHurtsOnlyAPlayerWhoCrossesBothItsTriggers()
        {
            using var game = new TestGame();
            var player = StartLevel(game);
            var laser = Prop<LaserController>("Laser");
            var health = Health(player);

            // Stopping 0.9 units short of the laser does not make a full crossing, and health
            // stays the same.
            StepTo(game, player, laser.transform.position - Vector3.forward * 0.9f);
            Assert.Equal(health, Health(player));

            // Reaching the centre costs exactly one point and logs the laser sound.
            StepTo(game, player, laser.transform.position);
            Assert.Equal(health - 1, Health(player));
            Assert.True(game.Logged("Sounds plays Laser"));

            // Going on two units past the laser costs nothing more, so one crossing hurts only
            // once.
            StepTo(game, player, laser.transform.position + Vector3.forward * 2);
            Assert.Equal(health - 1, Health(player));
        }

        [Fact]
        public void BarsOpenWhileThePlayerStandsOnTheirToggleButtonAndCloseWhenHeStepsOff()
        {
            using var game = new TestGame();
            var player = StartLevel(game);
            var bars = Prop<BarsController>("Bars");
            // Inactive children are included in the search; an enabled obstacle means closed bars
            // that block the nav mesh.
            var obstacle = bars.GetComponentInChildren<NavMeshObstacle>(true);
            var button = Prop<ButtonController>("BarsButton").transform.position;
            var leftFrame = bars.transform.Find("LeftFrame").position;

            // Two on-and-off rounds, with a second at each spot for the bars to move, show that
            // opening and closing repeat rather than latch; three units back is off the button.
            for (int i = 0; i < 2; i++)
            {
                StepTo(game, player, button, 1f);
                Assert.False(obstacle.enabled);
                StepTo(game, player, button + Vector3.back * 3, 1f);
                Assert.True(obstacle.enabled);
            }

            // After the rounds the left frame is back where it started and the Handler's z scale
            // is 1 to three decimals, so each animation returns fully.
            Assert.Equal(leftFrame, bars.transform.Find("LeftFrame").position);
            Assert.Equal(1f, bars.transform.Find("Handler").localScale.z, 3);

            // A button that turns disabled closes the bars it holds open.
            StepTo(game, player, button, 1f);
            // The player is still standing on the button when the argument true is passed, and the
            // obstacle is enabled again within a second.
            bars.AssignItemToButton(true);
            game.Run(1f);
            Assert.True(obstacle.enabled);
        }

        [Fact]
        public void ThePlayerTakesTheKeyAndTheLockedDoorOpensForHim()
        {
            using var game = new TestGame();
            var player = StartLevel(game);
            var door = Prop<DoorController>("Door");
            var hint = door.transform.Find("Hint").gameObject;

            // A second on the key picks it up: the player holds a key, the door's hint shows and
            // no object named Key is left in the scene.
            StepTo(game, player, Prop<KeyController>("Key").transform.position, 1f);
            Assert.True(player.HasKey);
            Assert.True(hint.activeSelf);
            Assert.False(Object.FindObjectsOfType<KeyController>().Any(key => key.name == "Key"));

            // At the door the key is spent: HasKey turns false, the Lock and the hint hide and the
            // door sound is logged.
            StepTo(game, player, door.transform.position, 1f);
            Assert.False(player.HasKey);
            Assert.False(door.transform.Find("Lock").gameObject.activeSelf);
            Assert.False(hint.activeSelf);
            Assert.True(game.Logged("Sounds plays DoorOpen"));
        }

        [Fact]
        public void ALockedDoorStaysShutForAPlayerWithoutAKey()
        {
            using var game = new TestGame();
            var player = StartLevel(game);
            var door = Prop<DoorController>("Door");

            // Without a key the Lock stays active and no open sound plays; a time scale of 1 shows
            // the touch did not pause the game.
            StepTo(game, player, door.transform.position, 1f);

            Assert.True(door.transform.Find("Lock").gameObject.activeSelf);
            Assert.False(game.Logged("Sounds plays DoorOpen"));
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void AWallCannonShotKillsThePlayer()
        {
            using var game = new TestGame();
            var player = StartLevel(game);
            var cannon = Prop<WallCannonController>("WallCannon");

            // Six units along the cannon's forward axis and half a unit lower puts the player in
            // its line of fire; RunUntil waits for his health to run out.
            player.transform.position = cannon.transform.position + cannon.transform.forward * 6 - Vector3.up * 0.5f;
            Assert.True(game.RunUntil(() => !player.GetComponentInChildren<PlayerHealthController>().HasHealth));

            Assert.True(game.Logged("Sounds plays CannonShoot"));
            // Three seconds more show that the player stays dead.
            game.Run(3f);
            Assert.False(player.GetComponentInChildren<PlayerHealthController>().HasHealth);
        }

        [Fact]
        public void AWallCannonShotKillsAnEnemy()
        {
            using var game = new TestGame();
            StartLevel(game);
            var cannon = Prop<WallCannonController>("WallCannon");
            var enemy = Object.FindObjectOfType<EnemyController>();

            // The enemy is put on the same spot; either IsAlive turning false or its object going
            // inactive counts as the kill.
            enemy.transform.position = cannon.transform.position + cannon.transform.forward * 6 - Vector3.up * 0.5f;
            Assert.True(game.RunUntil(() => !enemy.IsAlive || !enemy.gameObject.activeInHierarchy));
        }

        [Fact]
        public void ThePlayerBreaksTheBreakZone()
        {
            using var game = new TestGame();
            var player = StartLevel(game);
            var zone = Prop<BreakZone>("BreakZone");

            // After two seconds on the zone its box collider is off and the renderer's
            // _Transparency has reached 1.
            StepTo(game, player, zone.transform.position, 2f);

            Assert.False(zone.GetComponent<BoxCollider>().enabled);
            Assert.Equal(1f, zone.GetComponentInChildren<Renderer>().material.GetFloat(Shader.PropertyToID("_Transparency")));
        }

        [Fact]
        public void TheHandTutorialHidesOnTheFirstTouch()
        {
            using var game = new TestGame();
            StartLevel(game);
            var hand = Prop<HandTutorial>("HandTutorial");

            // A joystick input with the stick pushed up, held for half a second and then released,
            // counts as the first touch; the hand object must then be inactive.
            Start.Commands.Execute("joystick 0 1", TextWriter.Null);
            game.Run(0.5f);
            Start.Commands.Execute("release", TextWriter.Null);

            Assert.False(hand.gameObject.activeSelf);
        }
    }
}
