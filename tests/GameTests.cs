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
        }

        //presses the key, then runs the timer for the given number of ticks (8 ticks cross a tile)
        private void Drive(Keys key, int ticks)
        {
            form.MainForm_KeyDown(form, new KeyEventArgs(key));
            for (int i = 0; i < ticks; i++)
                form.Timer_Tick(form, EventArgs.Empty);
        }

        private void AssertAt(Sprite sprite, int tileX, int tileY)
        {
            Assert.Equal(new[] { tileX * 16, tileY * 16 }, new[] { sprite.PixelsX, sprite.PixelsY });
        }

        [Fact]
        public void StartLoadsMazeFromMapData()
        {
            int pellets = 0;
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
            Drive(Keys.Left, 80);
            AssertAt(pacman, 1, 12);
        }

        [Fact]
        public void PlayerTurnsAtFirstTileWhereWantedWayIsOpen()
        {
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
            AssertAt(pacman, 11, 3);
        }

        [Fact]
        public void EatingPelletClearsTileAndLowersCount()
        {
            int pellets = playfield.NumPellets;
            Drive(Keys.Left, 8);
            Assert.False(playfield.IsPellet(7, 12));
            Assert.Equal(pellets - 1, playfield.NumPellets);
        }

        [Fact]
        public void EatingLastPelletResetsPlayfield()
        {
            int pellets = playfield.NumPellets;
            playfield.NumPellets = 1;
            Drive(Keys.Left, 8);
            Assert.True(playfield.IsPellet(7, 12));
            Assert.Equal(pellets, playfield.NumPellets);
            AssertAt(pacman, 8, 12);
        }
    }
}
