/*
 * Checks the game through a real MainForm, calling its key and timer handlers directly so that
 * each call is one exact step. The playfield and player are taken from the form, and every test
 * reads tile and pixel positions after a given number of ticks. The shared random source is
 * reseeded, so the ghosts' choices repeat from run to run.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace GDIPac
{
    public class GameTests
    {
        private MainForm form = new MainForm();
        private Playfield playfield;
        private Pacman pacman;

        public GameTests()
        {
            playfield = form.playfield;
            pacman = form.pacman;
            //repeatable ghosts; with this seed none crosses the player's way in the player's tests
            Util.random = new Random(7);
        }

        private void Tick()
        {
            // One call moves and feeds the player, then moves each ghost and settles its
            // collision.
            form.Timer_Tick(form, EventArgs.Empty);
        }

        //presses the key, then runs the timer for the given number of ticks (8 ticks cross a tile)
        private void Drive(Keys key, int ticks)
        {
            // The key only sets the wanted direction, which stays in force on every later tick.
            form.MainForm_KeyDown(form, new KeyEventArgs(key));
            for (int i = 0; i < ticks; i++)
                Tick();
        }

        private void AssertAt(Sprite sprite, int tileX, int tileY)
        {
            // Pixels are compared rather than tiles, so the sprite must stand exactly on the tile,
            // not partway across it.
            Assert.Equal(new[] { tileX * 16, tileY * 16 }, new[] { sprite.PixelsX, sprite.PixelsY });
        }

        [Fact]
        public void StartLoadsMazeFromMapData()
        {
            int pellets = 0;
            // The grid is 17 x 16 tiles, matching the form's 272 x 256 pixel client area.
            for (int x = 0; x < 17; x++)
                for (int y = 0; y < 16; y++)
                {
                    if (x == 0 || y == 0 || x == 16 || y == 15)
                        Assert.True(playfield.IsWall(x, y));
                    if (playfield.IsPellet(x, y) || playfield.IsPowerPellet(x, y))
                        pellets++;
                }
            Assert.Equal(pellets, playfield.NumPellets);
            //from the bottom left corner, the return directions lead through the door to the home tile
            int tileX = 1, tileY = 14, steps = 0;
            // A return direction of None marks the home tile, which ends the walk.
            for (Direction way; (way = playfield.GetGhostReturnDir(tileX, tileY)) != Direction.None; steps++)
            {
                tileX = Util.GetAdjacentX(tileX, way);
                tileY = Util.GetAdjacentY(tileY, way);
                Assert.False(playfield.IsWall(tileX, tileY));
            }
            Assert.Equal(new[] { 8, 5, 20 }, new[] { tileX, tileY, steps });
        }

        [Fact]
        public void PlayerRunsAlongCorridorAndStopsAtWall()
        {
            // The player starts at (8, 12); 80 ticks of 2 pixels cover 10 tiles, more than the 7
            // it takes to reach x = 1, so it must stand at the wall.
            Drive(Keys.Left, 80);
            AssertAt(pacman, 1, 12);
        }

        [Fact]
        public void PlayerTurnsAtFirstTileWhereWantedWayIsOpen()
        {
            // After the first tick the player is 2 pixels off (8, 12), so its next choice comes at
            // (7, 12): 7 more ticks reach that tile and 8 after that reach (7, 11).
            Drive(Keys.Left, 1);
            Drive(Keys.Up, 15);
            AssertAt(pacman, 7, 11);
        }

        [Fact]
        public void PlayerCannotEnterGhostDoor()
        {
            Drive(Keys.Left, 32);
            Drive(Keys.Up, 56);
            Drive(Keys.Right, 32);
            //Down is wanted while passing over the door at (8, 3)
            Drive(Keys.Down, 40);
            // The player keeps going East over the door and ends at (11, 3).
            AssertAt(pacman, 11, 3);
        }

        [Fact]
        public void EatingPelletClearsTileAndLowersCount()
        {
            int pellets = playfield.NumPellets;
            // Eight ticks cross one tile, and Eat runs after Move in the same tick, so the pellet
            // at (7, 12) is eaten on the last tick.
            Drive(Keys.Left, 8);
            Assert.False(playfield.IsPellet(7, 12));
            Assert.Equal(pellets - 1, playfield.NumPellets);
        }

        [Fact]
        public void EatingLastPelletResetsPlayfield()
        {
            int pellets = playfield.NumPellets;
            // A count of 1 makes this pellet the last, so the tick that eats it starts a new game
            // and the player, already moved, is put back on its start tile.
            playfield.NumPellets = 1;
            Drive(Keys.Left, 8);
            Assert.True(playfield.IsPellet(7, 12));
            Assert.Equal(pellets, playfield.NumPellets);
            AssertAt(pacman, 8, 12);
        }

        [Fact]
        public void GhostsStayOutOfWallsAndLeaveHouse()
        {
            bool[] left = new bool[4];
            for (int tick = 0; tick < 2000; tick++)
            {
                Tick();
                for (int i = 0; i < 4; i++)
                {
                    Ghost ghost = form.ghosts[i];
                    // Both tiles a ghost overlaps are checked, the same pair Sprite.Move redraws.
                    Assert.False(playfield.IsWall(ghost.TileX, ghost.TileY) || playfield.IsWall((ghost.PixelsX + 15) / 16, (ghost.PixelsY + 15) / 16));
                    left[i] |= ghost.TileY < 4;
                }
            }
            Assert.DoesNotContain(false, left);
        }

        [Fact]
        public void PowerPelletFrightensGhostsAndEatenGhostGoesHome()
        {
            Drive(Keys.Left, 56);
            Drive(Keys.Down, 16);
            Assert.All(form.ghosts, ghost => Assert.Equal(Ghost.Mode.Frightened, ghost.GhostMode));
            //the ghosts are kept frightened until one runs into the player and has gone home
            Ghost eaten = null;
            int[] last = null;
            // The loop ends once the eaten ghost is no longer going home, or after 5000 ticks.
            for (int tick = 0; tick < 5000 && (eaten == null || eaten.GhostMode == Ghost.Mode.GoingHome); tick++)
            {
                // Each Frighten restarts the 150-tick countdown, so no ghost turns normal and
                // catches the player; a ghost going home ignores it.
                foreach (Ghost ghost in form.ghosts)
                    ghost.Frighten();
                // The position is taken before the tick, so it holds where the ghost stood when it
                // turned normal and moved on.
                if (eaten != null)
                    last = new[] { eaten.PixelsX, eaten.PixelsY };
                Tick();
                eaten = eaten ?? Array.Find(form.ghosts, ghost => ghost.GhostMode == Ghost.Mode.GoingHome);
            }
            //it turned normal on the home tile
            Assert.Equal(Ghost.Mode.Normal, eaten.GhostMode);
            Assert.Equal(new[] { 8 * 16, 5 * 16 }, last);
        }

        [Fact]
        public void TouchingNormalGhostStartsNewGame()
        {
            int pellets = playfield.NumPellets;
            Drive(Keys.Left, 8);
            // Only a new game restores the count, here after a normal ghost catches the player.
            for (int tick = 0; tick < 5000 && playfield.NumPellets < pellets; tick++)
                Tick();
            Assert.True(playfield.IsPellet(7, 12));
            AssertAt(pacman, 8, 12);
            // Timer_Tick returns right after NewGame, so no sprite moves again and each one is
            // still on its start tile.
            for (int i = 0; i < 4; i++)
                AssertAt(form.ghosts[i], 7 + i % 3, 5);
        }
    }
}
