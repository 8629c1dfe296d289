// SCAFFOLD: compile-only placeholder, to be replaced by the real class.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorbeVia
{
    public class UnioneDialog : Form
    {
        public static int callOpenUnione;
        public static int noFiles = 4;
        public static string[] fileUnione = { String.Empty, String.Empty, String.Empty, String.Empty };
    }
}
