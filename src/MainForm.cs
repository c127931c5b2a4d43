using System;
using System.Drawing;
using System.Windows.Forms;

//the game window: a picture box for the maze and a timer that runs the game
namespace GDIPac
{
    public class MainForm : Form
    {
        private PictureBox pictureBox = new PictureBox();
        private Timer timer = new Timer();
        public Playfield playfield;
        public Pacman pacman;
        public Ghost[] ghosts = new Ghost[4];

        public MainForm()
        {
            Text = "GDIPac";
            ClientSize = new Size(272, 256); //17 x 16 tiles of 16 pixels
            FormBorderStyle = FormBorderStyle.FixedSingle;
            pictureBox.Size = ClientSize;
            Controls.Add(pictureBox);
            playfield = new Playfield(pictureBox.Handle);
            pacman = new Pacman(playfield, pictureBox.Handle, 8, 12);
            for (int i = 0; i < ghosts.Length; i++)
                ghosts[i] = new Ghost(playfield, pictureBox.Handle, 7 + i % 3, 5); //in the ghost house
            KeyDown += MainForm_KeyDown;
            //the box paints through a back buffer that covers what is drawn on its handle meanwhile,
            //so the maze is drawn once that painting is done
            pictureBox.Paint += (sender, e) => BeginInvoke((MethodInvoker)playfield.DrawFull);
            timer.Interval = 40;
            timer.Tick += Timer_Tick;
            timer.Start();
        }

        public void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            //the keys in the order of Direction: North, South, East, West
            int way = Array.IndexOf(new[] { Keys.Up, Keys.Down, Keys.Right, Keys.Left }, e.KeyCode);
            if (way >= 0)
                pacman.WantedDirection = (Direction)way;
        }

        //one step of the game
        public void Timer_Tick(object sender, EventArgs e)
        {
            pacman.Move();
            if (pacman.Eat())
                foreach (Ghost ghost in ghosts)
                    ghost.Frighten();
            if (playfield.NumPellets == 0) //round won: the pellets come back
                NewGame();
            foreach (Ghost ghost in ghosts)
            {
                ghost.Move();
                if (ghost.GhostMode == Ghost.Mode.GoingHome || !Util.IsCollision(pacman, ghost))
                    continue;
                if (ghost.GhostMode == Ghost.Mode.Frightened)
                    ghost.SetMode(Ghost.Mode.GoingHome); //eaten
                else
                {
                    NewGame(); //caught
                    return;
                }
            }
        }

        private void NewGame()
        {
            playfield.Reset();
            playfield.DrawFull();
            pacman.Reset();
            foreach (Ghost ghost in ghosts)
                ghost.Reset();
        }
    }
}
