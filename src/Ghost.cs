using System;
using System.Collections.Generic;
using System.Drawing;

//a ghost: roams at random, is frightened after a power pellet, goes home when eaten
namespace GDIPac
{
    public class Ghost : Sprite
    {
        public enum Mode { Normal, Frightened, GoingHome }
        private const int frightenedTicks = 150;
        private Image[] modeImages = { Image.FromFile("ghost.bmp"), Image.FromFile("ghostScared.bmp"), Image.FromFile("ghostEyes.bmp") };
        private int ticksLeft;
        public Mode GhostMode { get; private set; }

        public Ghost(Playfield playfield, IntPtr picBoxHandle, int startX, int startY)
            : base(playfield, picBoxHandle, "ghost.bmp", startX, startY)
        {
        }

        public override void Reset()
        {
            base.Reset();
            SetMode(Mode.Normal);
        }

        public void SetMode(Mode mode)
        {
            GhostMode = mode;
            image = modeImages[(int)mode];
            ticksLeft = frightenedTicks;
        }

        //a power pellet frightens every ghost that isn't going home
        public void Frighten()
        {
            if (GhostMode != Mode.GoingHome)
                SetMode(Mode.Frightened);
        }

        public override void Move()
        {
            if (GhostMode == Mode.Frightened && --ticksLeft == 0)
                SetMode(Mode.Normal);
            base.Move();
        }

        protected override Direction ChooseDirection()
        {
            if (GhostMode == Mode.GoingHome)
            {
                Direction home = playfield.GetGhostReturnDir(TileX, TileY);
                if (home != Direction.None)
                    return home;
                SetMode(Mode.Normal); //at the home tile
            }
            //a random open way, the ghost door included, but not straight back unless at a dead end
            Direction back = Util.GetReverseDirection(direction);
            List<Direction> ways = new List<Direction>();
            for (Direction way = Direction.North; way < Direction.None; way++)
                if (way != back && !Util.ApplyAdjacentB(playfield.IsWall, TileX, TileY, way))
                    ways.Add(way);
            return ways.Count == 0 ? back : ways[Util.random.Next(ways.Count)];
        }
    }
}
