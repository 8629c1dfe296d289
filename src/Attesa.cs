using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace TorbeVia
{
    /// <summary>
    /// Wait window that the map view runs with Application.Run on its own thread at each paint.
    /// It shows only when the paint lasts longer than a moment and closes as soon as the paint has
    /// ended (ViewQ.attesaFlag back to 0); then its thread ends. Everything happens on this
    /// thread without messages from outside, which Mono's toolkit does not deliver reliably
    /// between threads.
    /// </summary>
    public class Attesa : Form
    {
        public Attesa()
        {
            Label label1 = new Label();
            label1.Text = "attendere ...";
            label1.Dock = DockStyle.Fill;
            label1.TextAlign = ContentAlignment.MiddleCenter;
            this.Controls.Add(label1);
            this.ClientSize = new Size(180, 50);
            this.FormBorderStyle = FormBorderStyle.None;
            // top left of the screen, away from the map: a window closing over the map would make
            // it paint again, and so start another wait window
            this.StartPosition = FormStartPosition.Manual;
            this.Location = new Point(0, 0);
            this.ShowInTaskbar = false;
            this.TopMost = true;
        }

        protected override void SetVisibleCore(bool value)
        {
            if (!value)
            {
                base.SetVisibleCore(value);
                return;
            }
            // a short paint is over before any window is made
            for (int i = 0; i < 25 && ViewQ.attesaFlag != 0; i++) Thread.Sleep(20);
            if (ViewQ.attesaFlag != 0)
            {
                base.SetVisibleCore(true);
                while (ViewQ.attesaFlag != 0)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
                Dispose();
            }
            // the paint has ended: Application.Run of this thread ends here
            Thread.CurrentThread.Abort();
        }
    }
}
