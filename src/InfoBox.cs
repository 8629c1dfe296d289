// SCAFFOLD: compile-only placeholder, to be replaced by the real class.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorbeVia
{
    public class InfoBox
    {
        public void load() { }
    }
}
