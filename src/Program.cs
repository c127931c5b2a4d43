/*
 * Runs the game window's message loop on a single-threaded apartment thread.
 */
using System;
using System.Windows.Forms;

namespace GDIPac
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
