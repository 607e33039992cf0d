using System;
using System.Windows.Forms;

namespace ClienteCAS
{
    static class Program
    {
        /// <summary>Entry point: runs the keyword client window.</summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new Form1());
        }
    }
}
