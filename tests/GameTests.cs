using System;
using Xunit;

namespace GDIPac
{
    public class GameTests
    {
        private MainForm form = new MainForm();
        private Playfield playfield;

        public GameTests()
        {
            playfield = form.playfield;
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
    }
}
