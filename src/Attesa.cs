using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace TorbeVia
{
    /// <summary>
    /// Wait window that the map view runs on its own thread at each paint. It shows only when
    /// the paint lasts longer than a moment, and closes itself as soon as the paint has ended
    /// (ViewQ.attesaFlag back to 0); a short paint ends its thread without opening a window.
    /// </summary>
    public class Attesa : Form
    {
        private System.Threading.Timer timer1;
        private bool finito;
        private int chiuso;

        public Attesa()
        {
            // a short paint is over before any window is made
            for (int i = 0; i < 25 && ViewQ.attesaFlag != 0; i++) Thread.Sleep(20);
            finito = ViewQ.attesaFlag == 0;
            if (finito) return;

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
            if (finito && value)
            {
                // no window is shown: the form is closed at once, which ends Application.Run
                CreateHandle();
                BeginInvoke(new MethodInvoker(Close));
                return;
            }
            base.SetVisibleCore(value);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // the check runs on a pool thread; the close is handed back to this window's thread
            timer1 = new System.Threading.Timer(controlla, null, 50, 50);
        }

        private void controlla(object state)
        {
            if (ViewQ.attesaFlag != 0) return;
            // a later tick may already be running: only one closes the window
            if (Interlocked.Exchange(ref chiuso, 1) != 0) return;
            timer1.Dispose();
            BeginInvoke(new MethodInvoker(Close));
        }
    }
}
