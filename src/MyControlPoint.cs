// SCAFFOLD: compile-only placeholder, to be replaced by the real class.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorbeVia
{
    public class MyControlPoint : UserControl, IDragDropEnabled
    {
        public Color colore { get; set; }
        public Font myFont { get; set; }
        public float angolo { get; set; }
        public string fileImag { get; set; }
        public int codice { get; set; }
        public bool IsDragging { get; set; }
        public void StoreLocation() { }
        public void DropComplete(bool _successfull) { }
        public void completedDrag(int X, int Y) { }
    }
}
