// SCAFFOLD: compile-only placeholder, to be replaced by the real class.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorbeVia
{
    public static class DragDropHandler
    {
        public static void Initialize() { }
        public static void RegisterControl(Control c, bool parent, bool simple) { }
    }
}
