using System;
using System.Drawing;

//base class of the moving figures, pacman and the ghosts
//draws an image at a pixel position and moves it through the 16 pixel tile grid
namespace GDIPac
{
    public abstract class Sprite
    {
        private const int speed = 2; //pixels a tick, a divisor of 16 so that every move meets each tile
        protected Playfield playfield;
        protected Image image;
        protected Direction direction = Direction.None;
        private IntPtr picBoxHandle;
        private int startX;
        private int startY;
        public int PixelsX { get; private set; }
        public int PixelsY { get; private set; }
        public int TileX { get => PixelsX / 16; }
        public int TileY { get => PixelsY / 16; }
        public bool AtTile { get => PixelsX % 16 == 0 && PixelsY % 16 == 0; }

        public Sprite(Playfield playfield, IntPtr picBoxHandle, string imageFile, int startX, int startY)
        {
            this.playfield = playfield;
            this.picBoxHandle = picBoxHandle;
            image = Image.FromFile(imageFile);
            this.startX = startX;
            this.startY = startY;
            Reset();
        }

        //back to the start tile, standing still
        public virtual void Reset()
        {
            PixelsX = startX * 16;
            PixelsY = startY * 16;
            direction = Direction.None;
        }

        //the way to go on from the tile the sprite stands on; None stands still
        protected abstract Direction ChooseDirection();

        public virtual void Move()
        {
            if (AtTile)
                direction = ChooseDirection();
            //redraw the one or two tiles the sprite covers, so it leaves no trail
            playfield.DrawAt(TileX, TileY);
            playfield.DrawAt((PixelsX + 15) / 16, (PixelsY + 15) / 16);
            PixelsX += Util.GetAdjacentX(0, direction) * speed;
            PixelsY += Util.GetAdjacentY(0, direction) * speed;
            Draw();
        }

        public void Draw()
        {
            using (Graphics g = Graphics.FromHwnd(picBoxHandle))
                g.DrawImageUnscaled(image, PixelsX, PixelsY);
        }
    }
}
