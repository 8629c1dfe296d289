// SCAFFOLD: compile-only placeholder, to be replaced by the real class.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorbeVia
{
    public class ElencoSentieri : Form
    {
        public static int option, inum;
        public static int[,] numSelez = new int[1, 2];
    }
}
