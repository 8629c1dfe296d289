// SCAFFOLD: compile-only placeholder, to be replaced by the real class.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorbeVia
{
    public class GPS3_text : Form
    {
        public static string name1, desc1;
        public static int option;
    }
}
