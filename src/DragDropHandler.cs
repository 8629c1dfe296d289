using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TorbeVia
{
    /// <summary>
    /// Moves the drag handles of the map view (line vertex, text, point symbol) with the mouse
    /// inside their container and, on release, hands the new position to the handle's
    /// completedDrag and repaints the map. Plain mouse events, no OLE drag and drop.
    /// </summary>
    public static class DragDropHandler
    {
        private static List<Control> registrati;
        private static Point presa;     // punto del controllo in cui è stato preso

        public static void Initialize()
        {
            if (registrati == null) registrati = new List<Control>();
        }

        /// <summary>
        /// Registers a container (parent true: the view, panel1) or a drag handle (parent false),
        /// which must be IDragDropEnabled. A control already registered is left as it is.
        /// </summary>
        public static void RegisterControl(Control _ctrl, bool _parent, bool _simple)
        {
            Initialize();
            if (registrati.Contains(_ctrl)) return;
            if (!_parent && !(_ctrl is IDragDropEnabled))
                throw new ControlInterfaceException(_ctrl.GetType().Name + " non implementa IDragDropEnabled");
            registrati.Add(_ctrl);
            _ctrl.Disposed += delegate { registrati.Remove(_ctrl); };
            if (_parent) return;

            _ctrl.MouseDown += new MouseEventHandler(ctrl_MouseDown);
            _ctrl.MouseMove += new MouseEventHandler(ctrl_MouseMove);
            _ctrl.MouseUp += new MouseEventHandler(ctrl_MouseUp);
        }

        private static void ctrl_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            IDragDropEnabled h = (IDragDropEnabled)sender;
            h.StoreLocation();
            h.IsDragging = true;
            presa = e.Location;
        }

        private static void ctrl_MouseMove(object sender, MouseEventArgs e)
        {
            Control c = (Control)sender;
            if (!((IDragDropEnabled)sender).IsDragging) return;
            Point p = new Point(c.Left + e.X - presa.X, c.Top + e.Y - presa.Y);
            Rectangle r = c.Parent.ClientRectangle;
            p.X = Math.Max(r.Left, Math.Min(r.Right - c.Width, p.X));
            p.Y = Math.Max(r.Top, Math.Min(r.Bottom - c.Height, p.Y));
            c.Location = p;
        }

        private static void ctrl_MouseUp(object sender, MouseEventArgs e)
        {
            IDragDropEnabled h = (IDragDropEnabled)sender;
            if (!h.IsDragging) return;
            Control c = (Control)sender;
            h.IsDragging = false;
            h.DropComplete(true);
            h.completedDrag(c.Left, c.Top);
            c.Invalidate();
            c.Parent.Invalidate();
        }
    }
}
