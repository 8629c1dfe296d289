// SCAFFOLD: compile-only placeholder, to be replaced by the real class.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorbeVia
{
    public class ArchivioSent : Form
    {
        public struct Sentiero { public int numID; public string denom; public int no_segmenti; public string segmento; public Point PointA, PointB; }
        public static Sentiero[] elenco = new Sentiero[100];
        public static int numrec, max_numrec = 100, selected_numID, ipnt;
        public static Point[] PL;
        public static Form ThisForm;
    }
}
