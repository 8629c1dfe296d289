// SCAFFOLD: compile-only placeholder, to be replaced by the real class.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorbeVia
{
    public class GPS : Form
    {
        public static int option;
        public struct GPSpoint { public double lat, lon, ele; public string time, desc, mappa; public int gb_X, gb_Y; }
        public static GPSpoint[] vectG;
        public static int nPoints;
    }
}
