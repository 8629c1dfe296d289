using System;
using System.Windows.Forms;

namespace TorbeVia
{
    static class Program
    {
        /// <summary>
        /// Punto di ingresso: apre la finestra principale.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainWindow());
        }
    }
}
