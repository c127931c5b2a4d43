/*
 * Holds a 17-by-16 tile maze loaded once from a character file, plus a ghost return direction for
 * each tile, and draws it as 16-pixel tiles onto a window handle. The constructor runs its steps
 * in a fixed order: it loads the map, writes a text dump of it, loads the images, and then calls
 * Reset. Reset copies the loaded tiles into the working grid, which drawing and the tile queries
 * read. ClearTile changes only the working grid, so Reset restores every eaten pellet and the
 * pellet count from the loaded copy.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

//class to represent pacman playing field
//maintains image data
//check for collisions and pellet eating
//stores return directions for ghosts
namespace GDIPac
{

    public class Playfield
    {
        /*
        0 empty
        1 ghost door
        2 wall single
        3 wall north
        4 wall south
        5 wall east
        6 wall west
        7 wall north south
        8 wall east west
        9 wall north east
		10 wall north west
        11 wall south east
        12wall south west
        13 wall north south east
        14 wall north south west
        15 wall east west north
        16 wall east west south
        17 pellet
        18 power pellet
        */
        private enum Tile
        {
            /// <summary>
            /// The order of these members gives each tile its code, which must match the codes in
            /// the map file and the image indexes.
            /// </summary>
            empty,
            ghostDoor,
            /// <summary>
            /// wallSingle through wallEWS form one contiguous range, codes 2 to 16, which IsWall
            /// tests by its bounds; adding a member inside or next to that range changes what
            /// counts as a wall.
            /// </summary>
            wallSingle,
            wallN,
            wallS,
            wallE,
            wallW,
            wallNS,
            wallEW,
            wallNE,
            wallNW,
            wallSE,
            wallSW,
            wallNSE,
            wallNSW,
            wallEWN,
            wallEWS,
            /// <summary>
            /// Codes 17 and 18 are the ones counted as pellets at load time; tileImages has 19
            /// slots, one for each code from 0 to 18.
            /// </summary>
            pellet,
            powerPellet
        };

        private const int width = 17;
        private const int height = 16;
        /// <summary>
        /// Working copy of the tile codes, indexed [column, row]; each Reset replaces it with a
        /// fresh copy of playfieldInitData.
        /// </summary>
        private int[,] playfieldData;
        /// <summary>
        /// Direction for each tile, read from the map; a tile whose stored value is out of range
        /// holds None.
        /// </summary>
        private Direction[,] ghostReturnData = new Direction[width, height];
        private int[,] playfieldInitData = new int[width, height]; //one time read, store initial info
        private int initNumPellets;
        /// <summary>
        /// Pellets left in play; Reset sets it back to initNumPellets.
        /// </summary>
        private int numPellets;
        public int NumPellets { get => numPellets; set => numPellets = value; }
        Image[] tileImages = new Image[19];
        /// <summary>
        /// Indexed by the Direction values North to West (0 to 3); None has no image.
        /// </summary>
        Image[] directionImages = new Image[4];
        /// <summary>
        /// Window handle from which DrawAt builds a new Graphics on every call.
        /// </summary>
        private IntPtr picBoxHandle;

        public Playfield(IntPtr picBoxHandle)
        {
            this.picBoxHandle = picBoxHandle;
            LoadMapData();
            OutputMapData();
            LoadImages();
            Reset();
        }

        //read pacman maze format
        private void LoadMapData()
        {
            initNumPellets = 0;
            // Each tile takes two characters in the file: the first character's code is the tile
            // code and the second's is the ghost return direction. Tiles are read row by row with
            // columns inner, so one row uses 34 characters.
            using (StreamReader inFile = new StreamReader("mapdata.dat"))
            {
                for (int row = 0; row < height; row++)
                {
                    for (int col = 0; col < width; col++)
                    {
                        playfieldInitData[col, row] = inFile.Read();
                        if (playfieldInitData[col, row] == (int)Tile.pellet || playfieldInitData[col, row] == (int)Tile.powerPellet)
                            initNumPellets++;
                        // The cast to uint makes any value past None fail the test, including the
                        // -1 that Read returns at end of stream, which becomes a large unsigned
                        // number; for example, a character with code 2 gives East and code 7 gives
                        // None.
                        uint n = (uint)inFile.Read();
                        if (n <= (uint)Direction.None)
                            ghostReturnData[col, row] = (Direction)n;
                        else
                            ghostReturnData[col, row] = Direction.None;
                    }
                }
            } //close stream
        }
        private void OutputMapData()
        {
            // Writes a readable dump to mapdataout.txt: first the tile codes as a grid, then the
            // return directions by name.
            using (StreamWriter outFile = new StreamWriter("mapdataout.txt"))
            {
                for (int row = 0; row < height; row++)
                {
                    for (int col = 0; col < width; col++)
                        if (playfieldInitData[col, row] == (int)Tile.empty)
                            outFile.Write("   ");
                        else if (playfieldInitData[col, row] < 10)
                            outFile.Write(" " + playfieldInitData[col, row].ToString() + " ");
                        else
                            outFile.Write(playfieldInitData[col, row].ToString() + " ");
                    outFile.WriteLine();
                }
                outFile.WriteLine();
                for (int row = 0; row < height; row++)
                {
                    for (int col = 0; col < width; col++)
                        outFile.Write(ghostReturnData[col, row].ToString() + " ");
                    outFile.WriteLine();
                }
            }
        }

        private void LoadImages()
        {
            // Each image sits at the index of its tile code, so DrawAt can index the array with
            // the grid value directly.
            tileImages[(int)Tile.empty] = Image.FromFile("empty.bmp");
            tileImages[(int)Tile.ghostDoor] = Image.FromFile("ghostDoor.bmp");
            tileImages[(int)Tile.wallSingle] = Image.FromFile("wallSingle.bmp");
            tileImages[(int)Tile.wallN] = Image.FromFile("wallN.bmp");
            tileImages[(int)Tile.wallS] = Image.FromFile("wallS.bmp");
            tileImages[(int)Tile.wallE] = Image.FromFile("wallE.bmp");
            tileImages[(int)Tile.wallW] = Image.FromFile("wallW.bmp");
            tileImages[(int)Tile.wallNS] = Image.FromFile("wallNS.bmp");
            tileImages[(int)Tile.wallEW] = Image.FromFile("wallEW.bmp");
            tileImages[(int)Tile.wallNE] = Image.FromFile("wallNE.bmp");
            tileImages[(int)Tile.wallNW] = Image.FromFile("wallNW.bmp");
            tileImages[(int)Tile.wallSE] = Image.FromFile("wallSE.bmp");
            tileImages[(int)Tile.wallSW] = Image.FromFile("wallSW.bmp");
            tileImages[(int)Tile.wallNSE] = Image.FromFile("wallNSE.bmp");
            tileImages[(int)Tile.wallNSW] = Image.FromFile("wallNSW.bmp");
            tileImages[(int)Tile.wallEWN] = Image.FromFile("wallEWN.bmp");
            tileImages[(int)Tile.wallEWS] = Image.FromFile("wallEWS.bmp");
            tileImages[(int)Tile.pellet] = Image.FromFile("pellet.bmp");
            tileImages[(int)Tile.powerPellet] = Image.FromFile("powerPellet.bmp");
            directionImages[(int)Direction.North] = Image.FromFile("n.bmp");
            directionImages[(int)Direction.South] = Image.FromFile("s.bmp");
            directionImages[(int)Direction.East] = Image.FromFile("e.bmp");
            directionImages[(int)Direction.West] = Image.FromFile("w.bmp");
        }

        public void DrawFull()
        {
            // Redraws all 272 tiles, row by row.
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                    DrawAt(x, y);
        }

        public void DrawAt(int x, int y)
        {
            using (Graphics g = Graphics.FromHwnd(picBoxHandle))
                g.DrawImageUnscaled(tileImages[playfieldData[x, y]], x * 16, y * 16);
        }

        public void Reset()
        {
            // Reset creates a new array and fills it element by element from the loaded map, so
            // later ClearTile calls never touch playfieldInitData.
            playfieldData = new int[width, height];
            numPellets = initNumPellets;
            for (int row = 0; row < height; row++)
                for (int col = 0; col < width; col++)
                    playfieldData[col, row] = playfieldInitData[col, row];
        }
        public Direction GetGhostReturnDir(int x, int y)
        {
            return ghostReturnData[x, y];
        }
        public void ClearTile(int x, int y)
        {
            // Sets the working tile to empty; it neither redraws the tile nor changes NumPellets.
            playfieldData[x, y] = (int)Tile.empty;
        }
        public bool IsWall(int x, int y)
        {
            // Returns true for codes 2 through 16 inclusive; the ghost door (1) and the pellets
            // are not walls.
            if (playfieldData[x, y] >= (int)Tile.wallSingle && playfieldData[x, y] <= (int)Tile.wallEWS)
                return true;
            else
                return false;
        }

        public bool IsGhostDoor(int x, int y)
        {
            if (playfieldData[x, y] == (int)Tile.ghostDoor)
                return true;
            else
                return false;
        }

        public bool IsPellet(int x, int y)
        {
            if (playfieldData[x, y] == (int)Tile.pellet)
                return true;
            else
                return false;
        }

        public bool IsPowerPellet(int x, int y)
        {
            if (playfieldData[x, y] == (int)Tile.powerPellet)
                return true;
            else
                return false;
        }
    }
}
