/*
 * Tests the two-player game on a live Form1 by reaching into its private fields and calling its
 * key and timer handlers directly, so no real time passes and each timer tick is one call. NewGame
 * shows a fresh form for each test, and the using declarations dispose it when the test ends. Get
 * and Set read and replace private state by field name. Tick and Key stand in for timers and the
 * keyboard. Several tests first tick the countdown four times, because the game timers only start
 * after the countdown reaches zero.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// Mono's Windows Forms wants one thread.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ultrasupermegablaster.Tests
{
    /// <summary>
    /// Each test shows a real Form1, as Program does, and drives its private key and timer
    /// handlers by reflection, as the keyboard and the timers would.
    /// </summary>
    public class GameTests
    {
        /// <summary>
        /// Only instance members that are not public are looked up, which covers the form's
        /// handlers and state fields.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// These are the timers the countdown starts; tmr_Countdown and tmr_ItemDuration are
        /// checked separately.
        /// </summary>
        private static readonly string[] GameTimers = { "tmr_Bullet", "tmr_Enemy", "tmr_Bewegung", "tmr_spawnItem" };

        /// <summary>
        /// Runs once, before any test creates a form, because SetCompatibleTextRenderingDefault
        /// must be called before the first window exists.
        /// </summary>
        static GameTests() { ApplicationConfiguration.Initialize(); }

        /// <summary>
        /// Showing the form creates its handle, as Program does before the first keypress or tick.
        /// </summary>
        private static Form1 NewGame()
        {
            var game = new Form1();
            game.Show();
            return game;
        }

        /// <summary>
        /// A misspelled field name makes GetField return null, so the test fails with a
        /// NullReferenceException rather than an assertion message.
        /// </summary>
        private static T Get<T>(Form1 game, string field) => (T)typeof(Form1).GetField(field, Private).GetValue(game);

        private static void Set(Form1 game, string field, object value) => typeof(Form1).GetField(field, Private).SetValue(game, value);

        /// <summary>
        /// Invokes the handler with a null sender, so handlers under test must not depend on which
        /// timer raised them.
        /// </summary>
        private static void Tick(Form1 game, string handler, int times = 1)
        {
            for (int i = 0; i < times; i++)
                typeof(Form1).GetMethod(handler, Private).Invoke(game, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Key-down and key-up go through separate handlers, so a test holds a key by calling Key
        /// once and releases it with down: false.
        /// </summary>
        private static void Key(Form1 game, Keys key, bool down = true) =>
            typeof(Form1).GetMethod(down ? "Form1_KeyDown" : "Form1_KeyUp", Private).Invoke(game, new object[] { null, new KeyEventArgs(key) });

        [Fact]
        public void CountdownShowsThreeToZeroThenStartsTheGameTimers()
        {
            using var game = NewGame();
            var label = Get<Label>(game, "countdownLabel");

            // The label shows each number before the tick that advances it, so four ticks take it
            // from 3 to 0 and then end the countdown.
            foreach (string shown in new[] { "3", "2", "1", "0" })
            {
                Assert.Equal(shown, label.Text);
                Assert.True(game.Controls.Contains(label));
                Assert.DoesNotContain(GameTimers, t => Get<Timer>(game, t).Enabled);
                Tick(game, "tmr_Countdown_Tick");
            }

            // After the fourth tick the countdown label is removed, every game timer is running,
            // and the countdown timer has stopped itself.
            Assert.False(game.Controls.Contains(label));
            Assert.All(GameTimers, t => Assert.True(Get<Timer>(game, t).Enabled));
            Assert.False(Get<Timer>(game, "tmr_Countdown").Enabled);
        }

        [Fact]
        public void HeldKeyMovesItsPlayerOneStepPerTickUntilReleased()
        {
            using var game = NewGame();
            // Each tuple gives a key, the player it moves, and one step of 5 pixels along x or y.
            var moves = new (Keys key, string player, int dx, int dy)[]
            {
                (Keys.W, "player1", 0, -5), (Keys.S, "player1", 0, 5), (Keys.A, "player1", -5, 0), (Keys.D, "player1", 5, 0),
                (Keys.Up, "player2", 0, -5), (Keys.Down, "player2", 0, 5), (Keys.Left, "player2", -5, 0), (Keys.Right, "player2", 5, 0),
            };

            foreach (var (key, player, dx, dy) in moves)
            {
                Panel shape = Get<Player>(game, player).Shape;
                Point start = shape.Location;
                Key(game, key);
                // Two ticks while the key is held and one tick after release give exactly two
                // steps; for example, D from x = 100 should end at 110.
                Tick(game, "tmr_Bewegung_Tick", 2);
                Key(game, key, down: false);
                Tick(game, "tmr_Bewegung_Tick");
                Assert.Equal(new Point(start.X + 2 * dx, start.Y + 2 * dy), shape.Location);
            }
        }

        [Fact]
        public void MovesStopAtTheBarAndFieldEdgesAreUndoneIntoObstaclesAndEnemiesAndDoubleWithSpeed()
        {
            using var game = NewGame();
            Player player1 = Get<Player>(game, "player1"), player2 = Get<Player>(game, "player2");

            // Places the player, holds the key for one tick and releases it, so each call checks
            // exactly one step.
            void Step(Player player, Point from, Keys key, Point expected)
            {
                player.Shape.Location = from;
                Key(game, key);
                Tick(game, "tmr_Bewegung_Tick");
                Key(game, key, down: false);
                Assert.Equal(expected, player.Shape.Location);
            }

            // Player 1 starts 3 pixels before 845, so a full step of 5 would pass that edge; the
            // test expects it to stop at 845. Player 2 is likewise held at 1035.
            Step(player1, new Point(843, 500), Keys.D, new Point(845, 500));
            Step(player2, new Point(1037, 500), Keys.Left, new Point(1035, 500));
            // The remaining steps expect a stop at each field edge: from 2 to 0, from 1878 to
            // 1880, and on the vertical axis from 2 to 0 and from 948 to 950.
            Step(player1, new Point(2, 500), Keys.A, new Point(0, 500));
            Step(player2, new Point(1878, 500), Keys.Right, new Point(1880, 500));
            Step(player1, new Point(100, 2), Keys.W, new Point(100, 0));
            Step(player2, new Point(1500, 948), Keys.Down, new Point(1500, 950));

            // The obstacle's bottom edge is at y = 480, so moving up from 483 to 478 overlaps it
            // and the step is expected to be undone.
            Get<List<Panel>>(game, "obstaclesP1").Add(new Panel { Bounds = new Rectangle(100, 460, 200, 20) });
            Step(player1, new Point(100, 483), Keys.W, new Point(100, 483));
            // Player 2 moving up from 498 toward the enemy placed at y = 460 is expected to stay
            // where it started.
            Get<List<Enemy>>(game, "enemies").Add(new Enemy(1500, 460));
            Step(player2, new Point(1500, 498), Keys.Up, new Point(1500, 498));

            // With speed active, one tick moves 10 instead of 5, from 600 to 610.
            player1.IsSpeedActive = true;
            Step(player1, new Point(100, 600), Keys.S, new Point(100, 610));
        }

        [Fact]
        public void SpaceAndEnterFireOneBulletPerPressInTheLastDirectionMoved()
        {
            using var game = NewGame();
            var bullets = Get<List<Bullet>>(game, "bullets");
            Player player1 = Get<Player>(game, "player1"), player2 = Get<Player>(game, "player2");
            // Player 1 moves right once so that its last direction is Right, while player 2 has
            // not moved.
            Key(game, Keys.D);
            Tick(game, "tmr_Bewegung_Tick");
            Key(game, Keys.D, down: false);

            // The second Space press comes without a release, so it must not fire again; Enter
            // fires once for player 2, giving two bullets.
            Key(game, Keys.Space);
            Key(game, Keys.Space);
            Key(game, Keys.Enter);

            Assert.Equal(2, bullets.Count);
            Bullet shot1 = bullets[0], shot2 = bullets[1];
            // Both shots are expected to start 25 pixels left of the player's right edge and 15
            // pixels below its top.
            Assert.Equal(new Point(player1.Shape.Right - 25, player1.Shape.Top + 15), shot1.Shape.Location);
            Assert.Equal(new Point(player2.Shape.Right - 25, player2.Shape.Top + 15), shot2.Shape.Location);
            Assert.True(game.Controls.Contains(shot1.Shape) && game.Controls.Contains(shot2.Shape));

            Point start1 = shot1.Shape.Location, start2 = shot2.Shape.Location;
            Tick(game, "tmr_Bullet_Tick");
            // Player 1's shot flies right by 15 per tick, and player 2's shot, with no move yet,
            // flies up by 15.
            Assert.Equal(new Point(start1.X + 15, start1.Y), shot1.Shape.Location);
            Assert.Equal(new Point(start2.X, start2.Y - 15), shot2.Shape.Location);

            // Releasing Space re-arms it, so the next press adds a third bullet.
            Key(game, Keys.Space, down: false);
            Key(game, Keys.Space);
            Assert.Equal(3, bullets.Count);
        }

        [Fact]
        public void BulletsEndAtTheBarObstaclesAndFieldEdgeAndPowerUpsMakeThemBigOrFast()
        {
            using var game = NewGame();
            var bullets = Get<List<Bullet>>(game, "bullets");
            // Each bullet is set to end in one tick. From 870 moving right it crosses the bar.
            // From y = 330 moving up by 15 it reaches 315 inside the obstacle that spans y 300 to
            // 320. From y = 5 moving up it leaves the field. Only the bullet moving down at x =
            // 1500 survives.
            Get<List<Panel>>(game, "obstaclesP1").Add(new Panel { Bounds = new Rectangle(100, 300, 200, 20) });
            var flying = new Bullet(1500, 500, Direction.Down);
            bullets.AddRange(new[]
            {
                new Bullet(870, 500, Direction.Right), new Bullet(150, 330, Direction.Up), new Bullet(1500, 5, Direction.Up), flying
            });

            Tick(game, "tmr_Bullet_Tick");
            Assert.Equal(new[] { flying }, bullets);

            Set(game, "bigBulletP1", true);
            Set(game, "fastBulletP2", true);
            Key(game, Keys.Space);
            Key(game, Keys.Enter);
            // The surviving bullet stays at index 0, so the new shots are at indexes 1 and 2.
            Bullet big = bullets[1], fast = bullets[2];
            Assert.Equal(new Size(20, 20), big.Shape.Size);
            int top = fast.Shape.Top;
            Tick(game, "tmr_Bullet_Tick");
            // A fast bullet is expected to move 20 per tick rather than 15, and a big one to be 20
            // by 20.
            Assert.Equal(top - 20, fast.Shape.Top);
        }

        [Fact]
        public void EnemyTickPutsOneEnemyOnEachEmptyHalf()
        {
            using var game = NewGame();
            var enemies = Get<List<Enemy>>(game, "enemies");

            // Two ticks are expected to leave one enemy entirely left of 885 and one entirely
            // right of 1035, each added to the form's controls.
            Tick(game, "tmr_Enemy_Tick", 2);

            Assert.Equal(2, enemies.Count);
            Assert.Single(enemies, e => e.Shape.Right <= 885);
            Assert.Single(enemies, e => e.Shape.Left >= 1035);
            Assert.All(enemies, e => Assert.True(game.Controls.Contains(e.Shape)));
        }

        [Fact]
        public void ThreeHitsKillAnEnemyForThePlayerOfItsHalfAndNoneSpawnsBesideAShownPortal()
        {
            using var game = NewGame();
            var enemies = Get<List<Enemy>>(game, "enemies");
            var bullets = Get<List<Bullet>>(game, "bullets");
            var enemy = new Enemy(300, 300);
            enemies.Add(enemy);

            for (int hit = 1; hit <= 3; hit++)
            {
                // A bullet at (310, 340) moving up is expected to hit the enemy at (300, 300) on
                // the next tick and be removed; the third hit also removes the enemy.
                bullets.Add(new Bullet(310, 340, Direction.Up));
                Tick(game, "tmr_Bullet_Tick");
                Assert.Empty(bullets);
                Assert.Equal(hit < 3, enemies.Contains(enemy));
            }

            // The enemy is on the left half, so the kill goes to player 1 and the score label
            // shows it.
            Assert.Equal(1, Get<Player>(game, "player1").Kills);
            Assert.Equal("Score\n P1: 1  |  P2: 0", Get<Label>(game, "scoreLabel").Text);

            // With player 1's portal shown, an enemy tick is expected to spawn only on the right
            // half, leaving one enemy in total.
            Get<Panel>(game, "portalP1").Visible = true;
            Tick(game, "tmr_Enemy_Tick");
            Assert.Single(enemies, e => e.Shape.Left >= 1035);
            Assert.Single(enemies);
        }

        [Fact]
        public void ItemsSpawnAfterSevenTicksAndAPickupGivesOnePowerUpForFiveTicks()
        {
            using var game = NewGame();
            Tick(game, "tmr_Countdown_Tick", 4);
            var label = Get<Label>(game, "timeToItemLabel");
            var spawnTimer = Get<Timer>(game, "tmr_spawnItem");
            Player player1 = Get<Player>(game, "player1"), player2 = Get<Player>(game, "player2");
            string[] powerUps1 = { "fastBulletP1", "bigBulletP1", "speedP1" }, powerUps2 = { "fastBulletP2", "bigBulletP2", "speedP2" };

            // The spawn handler needs seven ticks before items appear, so after six there is still
            // none.
            Tick(game, "tmr_SpawnItem_Tick", 6);
            Assert.Null(Get<Item>(game, "itemP1"));
            Tick(game, "tmr_SpawnItem_Tick");
            Item item1 = Get<Item>(game, "itemP1"), item2 = Get<Item>(game, "itemP2");
            Assert.True(item1.Shape.Right <= 885 && item2.Shape.Left >= 1035);
            Assert.Equal("Nächstes Item in: \n7", label.Text);

            // Player 1 is put on its item and player 2's item is moved to a corner away from
            // player 2. One movement tick is then expected to remove both items, give player 1
            // exactly one of its three power-ups, and pause spawning.
            item1.Shape.Location = player1.Shape.Location;
            item2.Shape.Location = new Point(1900, 0);
            Tick(game, "tmr_Bewegung_Tick");
            Assert.Null(Get<Item>(game, "itemP1"));
            Assert.Null(Get<Item>(game, "itemP2"));
            Assert.False(game.Controls.Contains(item1.Shape) || game.Controls.Contains(item2.Shape));
            Assert.Single(powerUps1, f => Get<bool>(game, f));
            // When the chosen power-up is speed, the player's own IsSpeedActive flag is expected
            // to match.
            Assert.Equal(Get<bool>(game, "speedP1"), player1.IsSpeedActive);
            Assert.False(spawnTimer.Enabled);
            Assert.Equal("Item hält noch: \n5", label.Text);

            // The power-up lasts five duration ticks. It still holds after four; the fifth clears
            // it, turns speed off, restarts spawning and resets the label to 7.
            Tick(game, "tmr_ItemDuration_Tick", 4);
            Assert.Single(powerUps1, f => Get<bool>(game, f));
            Tick(game, "tmr_ItemDuration_Tick");
            Assert.DoesNotContain(powerUps1, f => Get<bool>(game, f));
            Assert.False(player1.IsSpeedActive);
            Assert.True(spawnTimer.Enabled);
            Assert.Equal("Nächstes Item in: \n7", label.Text);

            // A second round of seven spawn ticks is expected to give player 2 its own power-up,
            // with none for player 1.
            Tick(game, "tmr_SpawnItem_Tick", 7);
            Get<Item>(game, "itemP1").Shape.Location = new Point(0, 0);
            Get<Item>(game, "itemP2").Shape.Location = player2.Shape.Location;
            Tick(game, "tmr_Bewegung_Tick");
            Assert.Single(powerUps2, f => Get<bool>(game, f));
            Assert.DoesNotContain(powerUps1, f => Get<bool>(game, f));
        }

        [Fact]
        public void LevelTimesThreeKillsOpenAPortalThatTakesThePlayerToTheNextLevel()
        {
            using var game = NewGame();
            Player player1 = Get<Player>(game, "player1");
            Panel portal = Get<Panel>(game, "portalP1");
            var obstacles = Get<List<Panel>>(game, "obstaclesP1");
            // A block in player 1's obstacle list is also added to the form, so the test can check
            // that opening the portal removes it from both.
            var block = new Panel();
            obstacles.Add(block);
            game.Controls.Add(block);

            // On level 1, two kills are expected to leave the portal closed and a third to open
            // it, since level times three kills are needed.
            player1.Kills = 2;
            Tick(game, "tmr_Bewegung_Tick");
            Assert.False(portal.Visible);
            player1.Kills = 3;
            Tick(game, "tmr_Bewegung_Tick");
            Assert.True(portal.Visible);
            Assert.Equal(Color.Purple, portal.BackColor);
            Assert.Empty(obstacles);
            Assert.False(game.Controls.Contains(block));

            // Stepping onto the portal is expected to close it, raise player 1 to level 2, move
            // player 1 to (460, 810), and build two new obstacles on the left half.
            player1.Shape.Location = portal.Location;
            Tick(game, "tmr_Bewegung_Tick");
            Assert.False(portal.Visible);
            Assert.Equal("Level\n P1: 2  |  P2: 1", Get<Label>(game, "levelLabel").Text);
            Assert.Equal(new Point(460, 810), player1.Shape.Location);
            Assert.Equal(2, obstacles.Count);
            Assert.All(obstacles, o => Assert.True(o.Right <= 960 && game.Controls.Contains(o)));
        }

        [Fact]
        public void FifteenKillsOnLevelFiveOpenTheGoldPortalThatWinsTheGame()
        {
            using var game = NewGame();
            Tick(game, "tmr_Countdown_Tick", 4);
            Player player2 = Get<Player>(game, "player2");
            Panel portal = Get<Panel>(game, "portalP2");
            // At level 5 the threshold is 15 kills, and the portal is expected to be the gold 80
            // by 80 one instead of purple.
            Set(game, "levelP2", 5);
            player2.Kills = 15;

            Tick(game, "tmr_Bewegung_Tick");
            Assert.True(portal.Visible);
            Assert.Equal(Color.Gold, portal.BackColor);
            Assert.Equal(new Size(80, 80), portal.Size);

            // Entering the gold portal is expected to show the win text and stop every game timer,
            // including the item-duration timer.
            player2.Shape.Location = portal.Location;
            Tick(game, "tmr_Bewegung_Tick");
            Label win = Get<Label>(game, "winLabel");
            Assert.True(win.Visible);
            Assert.Equal("Spieler 2 hat gewonnen!", win.Text);
            Assert.All(GameTimers.Append("tmr_ItemDuration"), t => Assert.False(Get<Timer>(game, t).Enabled));
        }
    }
}
