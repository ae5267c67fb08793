/*
 * Runs a two-player split-screen shooter in which a gray middle bar divides the left half (player
 * 1) from the right half (player 2). A countdown timer starts the other timers, and each tick does
 * one job: the movement tick polls held keys, the bullet tick moves bullets and resolves hits, and
 * the enemy tick refills each empty half with one enemy. Two one-second timers take turns, one
 * counting down to the next item spawn and the other counting the picked-up effect's remaining
 * time. Kills open a portal on each side; entering it raises that player's level and rebuilds
 * obstacles, and at level 5 with 15 kills it ends the game. All ticks run on the UI thread and
 * change the shared lists of bullets, enemies, obstacles and held keys.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Ultrasupermegablaster
{
    public partial class Form1 : Form
    {
        // Attribute-----------------------
        private Direction lastDirection1 = Direction.Up;

        /// <summary>
        /// Like lastDirection1 but for player 2: set by each arrow-key move in the movement tick
        /// and used as the bullet direction on Enter, so bullets go Up before any move.
        /// </summary>
        private Direction lastDirection2 = Direction.Up;


        /// <summary>
        /// Every live bullet of both players; entries are added on Space or Enter and taken out
        /// only through DeleteBullet.
        /// </summary>
        private List<Bullet> bullets = new List<Bullet>();

        private List<Enemy> enemies = new List<Enemy>();


        /// <summary>
        /// Keys currently held. KeyDown adds a key only once, so keyboard auto-repeat does not fire
        /// extra bullets, and KeyUp removes it; the 20 ms movement tick polls this list.
        /// </summary>
        private List<Keys> pressedKeys = new List<Keys>();


        /// <summary>
        /// One shared generator for enemy, item and obstacle positions and for item effect choice.
        /// </summary>
        private Random rng = new Random();

        /// <summary>
        /// Starts at 1 and rises by one each time player 1 enters a non-final portal; level 5 is
        /// the final level in Portal.
        /// </summary>
        private int levelP1 = 1;

        private int levelP2 = 1;


        /// <summary>
        /// Whole seconds until the next item spawn, counted down once per 1000 ms tick of
        /// tmr_spawnItem.
        /// </summary>
        private int _nextItemIn = ITEM_SPAWN_INTERVAL;
        /// <summary>
        /// Whole seconds left on the active effect, counted down by tmr_ItemDuration and reset to
        /// ITEM_DURATION in StartDuration and again when the effect ends.
        /// </summary>
        private int _itemDurationRemaining = ITEM_DURATION; // dauer steht fest


        /// <summary>
        /// Obstacle bars on the left half; they block player 1's moves, push left-side enemy spawns
        /// aside and delete bullets whose Left is below GameWidth / 2.
        /// </summary>
        private List<Panel> obstaclesP1 = new List<Panel>();

        private List<Panel> obstaclesP2 = new List<Panel>();


        /// <summary>
        /// Start countdown: the ticks show 2, 1 and 0, and the fourth tick takes it to -1 and
        /// starts the game, so play begins about four seconds after launch.
        /// </summary>
        private int countdown = 3;



        // Konstanten
        /// <summary>
        /// Static, so all figures share a single field size.
        /// </summary>
        public static int GameHeight = 990;
        /// <summary>
        /// Half of this, 960, is the dividing line used to tell the sides apart; the 150-wide
        /// middle bar spans x 885 to 1035.
        /// </summary>
        public static int GameWidth = 1920;

        /// <summary>
        /// Both values are counted in ticks of one-second timers, so they are seconds.
        /// </summary>
        private const int ITEM_SPAWN_INTERVAL = 7;
        private const int ITEM_DURATION = 5;


        // Eigenschaften-------------------

        Player player1;
        Player player2;
        Panel middleBar;

        // Item
        Item itemP1;
        Item itemP2;

        // Boni
        private bool fastBulletP1, bigBulletP1, speedP1;
        /// <summary>
        /// GetRandomItem clears a player's three flags before setting one, so each player has at
        /// most one effect at a time.
        /// </summary>
        private bool fastBulletP2, bigBulletP2, speedP2;

        // Portale
        Panel portalP1, portalP2;

        // Labels
        Label scoreLabel, timeToItemLabel, levelLabel, winLabel, countdownLabel;

        // Timer
        System.Windows.Forms.Timer tmr_Bullet, tmr_Enemy, tmr_Bewegung, tmr_spawnItem, tmr_ItemDuration, tmr_Countdown;




        // Konstruktor---------------------
        public Form1()
        {
            InitializeComponent();
            Text = "Ultrasupermegablaster";
            // Game positions are computed from GameWidth and GameHeight, not from the window's
            // actual client size after maximizing.
            Size = new Size(GameWidth, GameHeight);
            WindowState = FormWindowState.Maximized;// Vollbildmodus

            CreateGameField();          //erstellt das Spielfeld

            // Only the countdown runs at first; the game timers start when it reaches -1.
            tmr_Countdown.Start();
        }




        // Methode-------------------------

        /// <summary>
        /// Erstellt Spiel Elemente
        /// </summary>
        private void CreateGameField()
        {

            // Docked to fill the whole form and added first, so it lies in front of every control
            // added later until the countdown removes it.
            countdownLabel = new Label
            {
                Text = "3", Font = new Font("Impact", 72, FontStyle.Bold),
                BackColor = Color.Gray, ForeColor = Color.Gold, TextAlign = ContentAlignment.MiddleCenter,
                Dock = DockStyle.Fill
            };  
            this.Controls.Add(countdownLabel);


            // Hidden full-form overlay, shown by Portal when a player wins; added early so it lies
            // in front of game elements added later.
            winLabel = new Label
            {
                TextAlign = ContentAlignment.MiddleCenter, Font = new Font("Arial", 50, FontStyle.Bold),
                BackColor = Color.FromArgb(128, Color.Black), ForeColor = Color.Gold, Dock = DockStyle.Fill,
                Visible = false
            };
            this.Controls.Add(winLabel);


            // The three info labels are 140 wide at Left 890, inside the bar's 885 to 1035 span,
            // and stacked at Top 410, 470 and 530 with 10 px gaps.
            levelLabel = new Label
            {
                TextAlign = ContentAlignment.MiddleCenter, Font = new Font("Arial", 9, FontStyle.Bold),
                Height = 50, Width = 140, Top = GameHeight / 2 - 85, Left = GameWidth / 2 - 70,
                ForeColor = Color.Black, BackColor = Color.Gold, Text = $"Level\n P1: {levelP1}  |  P2: {levelP2}"
            };
            this.Controls.Add(levelLabel);


            scoreLabel = new Label
            {
                TextAlign = ContentAlignment.MiddleCenter, Font = new Font("Arial", 9, FontStyle.Bold),
                Height = 50, Width = 140, Top = GameHeight / 2 + 35, Left = GameWidth / 2 - 70,
                ForeColor = Color.Black, BackColor = Color.Gold, Text = $"Score\n P1: 0  |  P2: 0"
            };
            this.Controls.Add(scoreLabel);


            timeToItemLabel = new Label
            {
                TextAlign = ContentAlignment.MiddleCenter, Font = new Font("Arial", 9, FontStyle.Bold),
                Height = 50, Width = 140, Top = GameHeight / 2 - 25, Left = GameWidth / 2 - 70,
                ForeColor = Color.Black, BackColor = Color.Gold, Text = $"Nächstes Item in: \n{ITEM_SPAWN_INTERVAL}"
            };
            this.Controls.Add(timeToItemLabel);




            // Bullets touching this bar are deleted, and MovePlayer clamps each player to one of
            // its edges, so nothing crosses between halves.
            middleBar = new Panel
            {
                Size = new Size(150, GameHeight), Location = new Point(GameWidth / 2 - 75, 0),
                BackColor = Color.Gray
            };
            this.Controls.Add(middleBar);




            // Starts at (460, 810): GameWidth / 4 - 20 centers the 40-wide square on x 480; player
            // 2 likewise starts at 1420, centered on 1440.
            player1 = new Player(GameWidth / 4 - 20, GameHeight - 180, 1);
            this.Controls.Add(player1.Shape);

            player2 = new Player(GameWidth / 4 * 3 - 20, GameHeight - 180, 2);
            this.Controls.Add(player2.Shape);




            // Hidden until Portal opens them; while a side's portal is visible the enemy tick
            // spawns nothing on that side.
            portalP1 = new Panel { Size = new Size(50, 50), BackColor = Color.Purple, Visible = false };
            Controls.Add(portalP1);

            portalP2 = new Panel { Size = new Size(50, 50), BackColor = Color.Purple, Visible = false };
            Controls.Add(portalP2);
        }


        // Events------------------
        /// <summary>
        /// erkennt ob Taste gedrückt wird für Bullets und Spielerbewegung
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            // Acts only on the first KeyDown of a press, so holding a key fires a single bullet
            // until KeyUp removes it.
            if (!pressedKeys.Contains(e.KeyCode))
            {
                pressedKeys.Add(e.KeyCode);

                if (e.KeyCode == Keys.Space)
                {
                    // A 10x10 bullet placed at Right - 25 and Top + 15 starts inside the shooter's
                    // 40x40 square, for example at (475, 825) for player 1 at its start.
                    Bullet bullet1 = new Bullet(player1.Shape.Right - 25, player1.Shape.Top + 15, lastDirection1);

                    // The size is changed after construction, so the top-left corner stays in
                    // place and the bigger bullet grows right and down.
                    if (bigBulletP1) { bullet1.Shape.Size = new Size(20, 20); }
                    // Fast bullets move 20 px per 25 ms tick instead of the 15 set in the Bullet
                    // constructor.
                    if (fastBulletP1) { bullet1.Speed = 20; }

                    bullets.Add(bullet1);
                    // The bullet is held in both the list and Controls; DeleteBullet undoes both.
                    Controls.Add(bullet1.Shape);
                }

                if (e.KeyCode == Keys.Enter)
                {
                    Bullet bullet2 = new Bullet(player2.Shape.Right - 25, player2.Shape.Top + 15, lastDirection2);

                    if (bigBulletP2) { bullet2.Shape.Size = new Size(20, 20); }
                    if (fastBulletP2) { bullet2.Speed = 20; }

                    bullets.Add(bullet2);
                    Controls.Add(bullet2.Shape);
                }
            }
        }


        /// <summary>
        /// Taste wird losgelassen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form1_KeyUp(object sender, KeyEventArgs e)
        {
            pressedKeys.Remove(e.KeyCode);
        }


        /// <summary>
        /// Bewegung Bullet und Treffer erkennung
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tmr_Bullet_Tick(object sender, EventArgs e)
        {
            // Iterates a snapshot because DeleteBullet removes from bullets during the loop, and
            // changing a List inside its own foreach throws.
            foreach (Bullet bullet in bullets.ToList())
            {
                bullet.MoveBullet();

                // The half is chosen by the bullet's current Left against 960, so each bullet is
                // tested only against its own side's obstacles.
                List<Panel> obstacles = bullet.Shape.Left < GameWidth / 2 ? obstaclesP1 : obstaclesP2;

                foreach (Panel obstacle in obstacles)
                {
                    // DeleteBullet can run several times for one bullet in one tick; removing an
                    // absent control or list item, or disposing a shape again, does nothing.
                    if (bullet.Shape.Bounds.IntersectsWith(obstacle.Bounds)) { DeleteBullet(bullet); }
                }

                if (bullet.Shape.Bounds.IntersectsWith(middleBar.Bounds)) { DeleteBullet(bullet); }


                // Bullets leaving the nominal field are deleted, so they do not travel on with no
                // end.
                if (bullet.Shape.Left < 0 || bullet.Shape.Left > GameWidth || bullet.Shape.Top < 0 ||
                    bullet.Shape.Top > GameHeight)
                { DeleteBullet(bullet); }


                // Snapshot again, since a kill removes the enemy from enemies inside the loop.
                foreach (Enemy en in enemies.ToList())
                {
                    // Stops once the bullet is gone, whether an obstacle, the bar, the edge or an
                    // earlier hit removed it, so one bullet damages at most one enemy.
                    if (!bullets.Contains(bullet)) { break; }

                    if (bullet.Shape.Bounds.IntersectsWith(en.Shape.Bounds))
                    {
                        // Pre-decrement: an enemy with Health 3 survives two hits and is removed
                        // on the third, when Health reaches 0.
                        if (--en.Health <= 0)
                        {
                            Controls.Remove(en.Shape);
                            enemies.Remove(en);
                            en.Shape.Dispose();

                            // The kill goes to the side the bullet is on, not to whoever fired it.
                            if (bullet.Shape.Left < GameWidth / 2) { player1.Kills++; }else { player2.Kills++; }

                            scoreLabel.Text = $"Score\n P1: {player1.Kills}  |  P2: {player2.Kills}";

                            // Both portals are rechecked right after a kill so a reached threshold
                            // opens the portal at once; the movement tick repeats this check every
                            // 20 ms.
                            Portal(player1, portalP1, 1);
                            Portal(player2, portalP2, 2);
                        }

                        // Any hit uses up the bullet, whether or not the enemy dies.
                        DeleteBullet(bullet);
                    }
                }
            }
        }


        /// <summary>
        /// Löscht Bullet
        /// </summary>
        /// <param name="bullet"></param>
        private void DeleteBullet(Bullet bullet)
        {
            // Removes the shape from the form and the bullet from the list, then disposes the
            // panel; callers then take the bullet as gone.
            Controls.Remove(bullet.Shape);
            bullets.Remove(bullet);
            bullet.Shape.Dispose();
        }


        /// <summary>
        /// Erstellt und bewegt Gegner
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tmr_Enemy_Tick(object sender, EventArgs e)
        {
            // Records whether any enemy stands on each half, judged by Left against 960.
            bool onLeft = false;
            bool onRight = false;



            foreach (Enemy en in enemies)
            {
                if (en.Shape.Left < GameWidth / 2) onLeft = true; else onRight = true;
            }


            // A side gets a new enemy only when it has none and its portal is hidden, so each half
            // holds at most one enemy from this tick, which runs every 100 ms by the Timer
            // default.
            if (!portalP1.Visible && !onLeft)
            {
                // Left comes from 50 to 809 and Top from 100 to 689, so the 35-wide enemy ends
                // before the bar at 885.
                Enemy en = new Enemy(rng.Next(50, GameWidth / 2 - 150), rng.Next(100, GameHeight - 300));

                // An enemy that lands on an obstacle is moved to the fixed corner (50, 50) instead
                // of being placed again at random.
                if (InObstacle(en.Shape, obstaclesP1))
                {
                    en.Shape.Left = 50;
                    en.Shape.Top = 50;
                }

                enemies.Add(en);
                Controls.Add(en.Shape);
            }


            if (!portalP2.Visible && !onRight)
            {
                // Left comes from 1110 to 1869, so the 35-wide enemy ends inside the 1920 width.
                Enemy en = new Enemy(rng.Next(GameWidth / 2 + 150, GameWidth - 50), rng.Next(100, GameHeight - 300));

                if (InObstacle(en.Shape, obstaclesP2))
                {
                    en.Shape.Left = GameWidth - 100;
                    en.Shape.Top = 50;
                }

                enemies.Add(en);
                Controls.Add(en.Shape);
            }
        }



        /// <summary>
        /// Spielerbewegung und Spielereffekte
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tmr_Bewegung_Tick(object sender, EventArgs e)
        {
            // The keys are checked one after another, so W plus D moves twice per tick,
            // diagonally, and the later key in the order W, S, A, D sets the firing direction.
            if (pressedKeys.Contains(Keys.W)) { player1.MovePlayer(Direction.Up, 1, obstaclesP1, enemies); lastDirection1 = Direction.Up; }

            if (pressedKeys.Contains(Keys.S)) { player1.MovePlayer(Direction.Down, 1, obstaclesP1, enemies); lastDirection1 = Direction.Down; }

            if (pressedKeys.Contains(Keys.A)) { player1.MovePlayer(Direction.Left, 1, obstaclesP1, enemies); lastDirection1 = Direction.Left; }

            if (pressedKeys.Contains(Keys.D)) { player1.MovePlayer(Direction.Right, 1, obstaclesP1, enemies); lastDirection1 = Direction.Right; }



            if (pressedKeys.Contains(Keys.Up)) { player2.MovePlayer(Direction.Up, 2, obstaclesP2, enemies); lastDirection2 = Direction.Up; }

            if (pressedKeys.Contains(Keys.Down)) { player2.MovePlayer(Direction.Down, 2, obstaclesP2, enemies); lastDirection2 = Direction.Down; }

            if (pressedKeys.Contains(Keys.Left)) { player2.MovePlayer(Direction.Left, 2, obstaclesP2, enemies); lastDirection2 = Direction.Left; }

            if (pressedKeys.Contains(Keys.Right)) { player2.MovePlayer(Direction.Right, 2, obstaclesP2, enemies); lastDirection2 = Direction.Right; }


            // Pickup and portal checks come after both players move, so they use this tick's
            // positions.
            PlayerTouchItem();

            Portal(player1, portalP1, 1);
            Portal(player2, portalP2, 2);
        }


        /// <summary>
        /// Spawnzeit Item prüfen, spawnt Item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tmr_SpawnItem_Tick(object sender, EventArgs e)
        {
            // Counts 7 down to 0, one per second; at 0 items appear and the count restarts at 7.
            _nextItemIn--;
            timeToItemLabel.Text = $"Nächstes Item in: \n{_nextItemIn}";
            if (_nextItemIn <= 0)
            {
                SpawnItems();
                _nextItemIn = ITEM_SPAWN_INTERVAL;
                timeToItemLabel.Text = $"Nächstes Item in: \n{_nextItemIn}";
            }
        }



        /// <summary>
        /// Items spawnen
        /// </summary>
        private void SpawnItems()
        {
            // The old item shapes are taken off the form so each half shows only the newest item.
            if (itemP1 != null) { Controls.Remove(itemP1.Shape); }
            if (itemP2 != null) { Controls.Remove(itemP2.Shape); }

            // Player 1's item Left comes from 0 to 864, so the 20-wide item ends before the bar's
            // left edge at 885; player 2's comes from 1035 to 1899.
            int x1 = rng.Next(0, GameWidth / 2 - middleBar.Width / 2 - 20);
            int y1 = rng.Next(0, GameHeight);

            int x2 = rng.Next(GameWidth / 2 + middleBar.Width / 2, GameWidth - 20);
            int y2 = rng.Next(0, GameHeight);

            itemP1 = new Item(x1, y1);
            itemP2 = new Item(x2, y2);

            Controls.Add(itemP1.Shape);
            Controls.Add(itemP2.Shape);

            tmr_spawnItem.Start();
        }



        /// <summary>
        /// Spieler berührt Item
        /// </summary>
        private void PlayerTouchItem()
        {
            // A pickup removes both items, so the other player cannot take one in the same round,
            // then grants a random effect and starts its duration.
            if (itemP1 != null && player1.Shape.Bounds.IntersectsWith(itemP1.Shape.Bounds))
            {
                Controls.Remove(itemP1.Shape);
                if (itemP2 != null) { Controls.Remove(itemP2.Shape); }
                itemP1 = null;
                itemP2 = null;
                GetRandomItem(1);
                // MovePlayer reads the Player's own flag, so the form's speed flag is copied after
                // GetRandomItem has set it.
                player1.IsSpeedActive = speedP1;
                StartDuration();
            }

            // If both players touch their items in one tick, player 1's branch has already set
            // itemP2 to null, so only player 1 gets an effect.
            if (itemP2 != null && player2.Shape.Bounds.IntersectsWith(itemP2.Shape.Bounds))
            {
                if (itemP1 != null) { Controls.Remove(itemP1.Shape); }
                Controls.Remove(itemP2.Shape);
                itemP1 = null;
                itemP2 = null;
                GetRandomItem(2);
                player2.IsSpeedActive = speedP2;
                StartDuration();
            }
        }


        /// <summary>
        /// Anzeige + prüfung wie lange Spielereffekt hält
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tmr_ItemDuration_Tick(object sender, EventArgs e)
        {
            // After five ticks the count falls below 1 and the effect ends; both players are
            // reset, since a pickup stops item spawning and so only one effect runs at a time.
            _itemDurationRemaining--;
            timeToItemLabel.Text = $"Item hält noch: \n{_itemDurationRemaining}";

            if (_itemDurationRemaining < 1)
            {
                StopItemEffect(1);
                player1.IsSpeedActive = false;

                StopItemEffect(2);
                player2.IsSpeedActive = false;

                tmr_ItemDuration.Stop();
                _itemDurationRemaining = ITEM_DURATION;
                _nextItemIn = ITEM_SPAWN_INTERVAL;
                timeToItemLabel.Text = $"Nächstes Item in: \n{_nextItemIn}";
                // Control goes back to the spawn countdown, which starts again from 7.
                tmr_spawnItem.Start();
            }
        }


        /// <summary>
        /// Zufälliges Item geben
        /// </summary>
        /// <param name="playerId"></param>
        private void GetRandomItem(int playerId)
        {
            // Next(1, 4) returns 1, 2 or 3 with equal chance: 1 gives fast bullets, 2 big bullets
            // and 3 speed.
            int getRandom = rng.Next(1, 4);

            if (playerId == 1)
            {
                // Earlier flags are cleared first so the new effect does not add to an old one.
                StopItemEffect(1);

                if (getRandom == 1) fastBulletP1 = true;
                else if (getRandom == 2) bigBulletP1 = true;
                else speedP1 = true;
            }
            else if (playerId == 2)
            {
                StopItemEffect(2);

                if (getRandom == 1) fastBulletP2 = true;
                else if (getRandom == 2) bigBulletP2 = true;
                else speedP2 = true;
            }
        }


        /// <summary>
        /// Wie lange halten Effekte
        /// </summary>
        private void StartDuration()
        {
            // Swaps timers: the spawn countdown pauses while the duration timer runs 5 seconds;
            // _nextItemIn is reset so the later restart begins at 7.
            tmr_spawnItem.Stop();
            _itemDurationRemaining = ITEM_DURATION;
            tmr_ItemDuration.Start();
            timeToItemLabel.Text = $"Item hält noch: \n{_itemDurationRemaining}";

            _nextItemIn = ITEM_SPAWN_INTERVAL;
        }


        /// <summary>
        /// Item Effekt wird gestoppt
        /// </summary>
        /// <param name="player"></param>
        private void StopItemEffect(int player)
        {
            // Clears only the form's flags; callers reset Player.IsSpeedActive themselves.
            if (player == 1)
            {
                fastBulletP1 = false;
                bigBulletP1 = false;
                speedP1 = false;
            }
            if (player == 2)
            {
                fastBulletP2 = false;
                bigBulletP2 = false;
                speedP2 = false;
            }
        }


        /// <summary>
        /// Portal
        /// </summary>
        /// <param name="player"></param>
        /// <param name="portal"></param>
        /// <param name="playerId"></param>
        private void Portal(Player player, Panel portal, int playerId)
        {
            // Kills are never reset, so the thresholds below count total kills: level 1 needs 3,
            // level 2 needs 6 and level 4 needs 12.
            int level = playerId == 1 ? levelP1 : levelP2;



            // The final level needs 15 kills and shows a larger gold portal instead of the purple
            // one.
            if (level == 5)
            {
                if (player.Kills >= 15)
                {
                    // Setup happens only when the portal is hidden, so placement and obstacle
                    // clearing run once per opening, not on every 20 ms check.
                    if (!portal.Visible)
                    {
                        portal.Visible = true;
                        portal.BackColor = Color.Gold; 
                        portal.Size = new Size(80, 80);

                        if (playerId == 1)
                        {
                            // The 80x80 portal spans x 440 to 520, centered on player 1's start
                            // column at 480, with Top 495 - 40 = 455.
                            portal.Left = GameWidth / 4 - 40;

                            // Obstacles are cleared once the portal opens, so the path to it is
                            // free.
                            foreach (Panel block in obstaclesP1) Controls.Remove(block);
                            obstaclesP1.Clear();
                        }
                        else
                        {
                            portal.Left = GameWidth / 4 * 3 - 40;

                            foreach (Panel block in obstaclesP2) Controls.Remove(block);
                            obstaclesP2.Clear();
                        }

                        portal.Top = GameHeight / 2 - 40; 
                    }
                }
            }
            else
            {
                if (player.Kills >= level * 3)
                {
                    if (!portal.Visible)
                    {
                        portal.Visible = true;
                        portal.BackColor = Color.Purple;
                        portal.Size = new Size(50, 50);

                        if (playerId == 1)
                        {
                            // The 50x50 portal spans x 455 to 505 on the player's start column,
                            // with Top 495 - 200 = 295.
                            portal.Left = GameWidth / 4 - 25;

                            foreach (Panel block in obstaclesP1) Controls.Remove(block);
                            obstaclesP1.Clear();
                        }
                        else
                        {
                            portal.Left = GameWidth / 4 * 3 - 25;

                            foreach (Panel block in obstaclesP2) Controls.Remove(block);
                            obstaclesP2.Clear();
                        }

                        portal.Top = GameHeight / 2 - 200;
                    }
                }
            }


            // Entering hides the portal, which also lets the enemy tick spawn on that side again.
            if (portal.Visible && player.Shape.Bounds.IntersectsWith(portal.Bounds))
            {
                portal.Visible = false;

                // This pair of conditions matches only the gold final portal, so entering it ends
                // the game instead of raising the level.
                if (level == 5 && player.Kills >= 15)
                {
                    winLabel.Text = $"Spieler {playerId} hat gewonnen!";
                    winLabel.Visible = true;

                    // All game timers stop, which freezes movement, bullets, enemies and items;
                    // the countdown timer has already stopped.
                    tmr_Bullet.Stop();
                    tmr_Enemy.Stop();
                    tmr_Bewegung.Stop();
                    tmr_spawnItem.Stop();
                    tmr_ItemDuration.Stop();
                }
                else
                {
                    if (playerId == 1)
                    {
                        levelP1++;
                        // The new level's obstacles are built from the increased level, for
                        // example two bars on reaching level 2.
                        CreateObstacles(levelP1, obstaclesP1, 1);
                    }
                    else
                    {
                        levelP2++;
                        CreateObstacles(levelP2, obstaclesP2, 2);
                    }

                    // Sets player 1's start column first and overwrites it for player 2, then
                    // resets Top to the common start height 810.
                    player.Shape.Left = GameWidth / 4 - 20;
                    if (playerId == 2)  player.Shape.Left = GameWidth / 4 * 3 - 20;

                    player.Shape.Top = GameHeight - 180;

                    levelLabel.Text = "Level\n P1: " + levelP1.ToString() + "  |  P2: " + levelP2.ToString();
                }
            }
        }


        /// <summary>
        /// erstellt Obstacles für die Level
        /// </summary>
        /// <param name="level"></param>
        /// <param name="list"></param>
        /// <param name="side"></param>
        private void CreateObstacles(int level, List<Panel> list, int side)
        {
            // Old obstacles are always removed first, so level 1 (level < 2) ends with none.
            foreach (Panel block in list)
            { Controls.Remove(block); }
            list.Clear();


            if (level < 2) { return; }

            // One bar per level: level 2 gets two bars and level 5 gets five.
            int count = level;


            int freeHeight = GameHeight - 300;
            // The bars are spread evenly down a 690-high band; for level 3, spacing is 690 / 4 =
            // 172, giving y 212, 384 and 556.
            int spacing = freeHeight / (count + 1);


            for (int i = 0; i < count; i++)
            {
                int y = 50 + (i + 1) * spacing - 10;

                int x;

                // Left is drawn from 50 to 709 on the left half or from 1035 to 1669 on the right,
                // and each bar is 200x20.
                if (side == 1) { x = rng.Next(50, GameWidth / 2 - 250); }
                else { x = rng.Next(GameWidth / 2 + 75, GameWidth - 250); }


                Panel ob = new Panel
                {
                    Size = new Size(200, 20),
                    BackColor = Color.Black,
                    Location = new Point(x, y)
                };

                Controls.Add(ob);
                list.Add(ob);
            }
        }


        /// <summary>
        /// Prüft ob Panel(p) in einem der Hindernisse in der Liste(obstacles) stecken
        /// </summary>
        /// <param name="p"></param>
        /// <param name="obstacles"></param>
        /// <returns>true false</returns>
        private bool InObstacle(Panel p, List<Panel> obstacles)
        {
            // Returns true if any obstacle overlaps p and false for an empty list.
            bool inside = false;
            foreach (Panel ob in obstacles) if (p.Bounds.IntersectsWith(ob.Bounds)) inside = true;
            return inside;
        }

        /// <summary>
        /// Countdown für Spielstart
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tmr_Countdown_Tick(object sender, EventArgs e)
        {
            // The label is updated before the check, so it briefly reads -1 before being removed.
            countdown--;
            countdownLabel.Text = countdown.ToString();

            if (countdown < 0)
            {
                tmr_Countdown.Stop();
                // Removing the overlay shows the field; tmr_ItemDuration stays off until the first
                // pickup.
                Controls.Remove(countdownLabel);
                tmr_Bullet.Start();
                tmr_Enemy.Start();
                tmr_Bewegung.Start();
                tmr_spawnItem.Start();
            }
        }
    }
}
