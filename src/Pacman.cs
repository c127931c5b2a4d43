using System;

//the player's figure: steered by the arrow keys, eats the pellets it reaches
namespace GDIPac
{
    public class Pacman : Sprite
    {
        public Direction WantedDirection { get; set; } = Direction.None;

        public Pacman(Playfield playfield, IntPtr picBoxHandle, int startX, int startY)
            : base(playfield, picBoxHandle, "pacman.bmp", startX, startY)
        {
        }

        //walls and the ghost door stop the player
        private bool IsOpen(Direction way)
        {
            return !Util.ApplyAdjacentB(playfield.IsWall, TileX, TileY, way) && !Util.ApplyAdjacentB(playfield.IsGhostDoor, TileX, TileY, way);
        }

        //turn the wanted way where it is open, else keep on until a wall stops it
        protected override Direction ChooseDirection()
        {
            return IsOpen(WantedDirection) ? WantedDirection : IsOpen(direction) ? direction : Direction.None;
        }

        //eats the pellet on the tile just reached; returns true for a power pellet
        public bool Eat()
        {
            bool power = playfield.IsPowerPellet(TileX, TileY);
            if (!AtTile || !(power || playfield.IsPellet(TileX, TileY)))
                return false;
            playfield.ClearTile(TileX, TileY);
            playfield.DrawAt(TileX, TileY);
            Draw();
            playfield.NumPellets--;
            return power;
        }
    }
}
