using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TorbeVia
{
    /// <summary>
    /// Draggable marker for one point symbol on the rotated, scaled map; it draws only when
    /// ViewQ.Select_flag is 4, and on drop it writes the new position back into ViewQ.vectShapesP.
    /// </summary>
    public class MyControlPoint : System.Windows.Forms.UserControl, IDragDropEnabled
    {
        #region Private Variables

        private Color colorPoint;
        private Font MyFont;
        private float angoloP;          //angolo simbolo
        private string fileImagP;       //bitmap del simbolo (percorso completo) o vuoto
        private int codiceP;            //tipo di simbolo (vectP.simbolo)
        private bool m_IsDragging = false;

        #endregion

        private System.ComponentModel.IContainer components = null;

        public MyControlPoint()
        {
            InitializeComponent();
            MyFont = this.Font;
            colorPoint = System.Drawing.Color.Red;
            fileImagP = string.Empty;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // in caso di drag aspetto il rilascio per ridisegnare
            if (!IsDragging)
            {
                if (ViewQ.Select_flag == 4)
                {
                    Graphics g = e.Graphics;
                    Pen pp = new Pen(colorPoint, 1);
                    // simboli da bitmap (tipi 2..60): l'immagine del simbolo riempie il controllo
                    if (!string.IsNullOrEmpty(fileImagP) && File.Exists(fileImagP) && codiceP > 1 && codiceP <= 60)
                    {
                        using (Bitmap b = new Bitmap(fileImagP))
                        {
                            b.MakeTransparent(b.GetPixel(1, 1));
                            g.DrawImage(b, new Rectangle(0, 0, this.ClientSize.Width, this.ClientSize.Height));
                        }
                    }
                    else
                    {
                        // altri simboli: croce al centro
                        int cx = this.ClientSize.Width / 2;
                        int cy = this.ClientSize.Height / 2;
                        g.DrawLine(pp, cx, 2, cx, this.ClientSize.Height - 3);
                        g.DrawLine(pp, 2, cy, this.ClientSize.Width - 3, cy);
                    }
                    g.DrawRectangle(pp, 0, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1);
                    pp.Dispose();
                }
                base.OnPaint(e);
            }
        }

        public float angolo
        {
            get { return angoloP; }
            set { angoloP = value; }
        }
        public string fileImag
        {
            get { return fileImagP; }
            set { fileImagP = value; }
        }
        public int codice
        {
            get { return codiceP; }
            set { codiceP = value; }
        }
        public System.Drawing.Color colore
        {
            get { return colorPoint; }
            set { colorPoint = value; }
        }
        public System.Drawing.Font myFont
        {
            get { return MyFont; }
            set
            {
                if (value != null)
                    MyFont = value;
            }
        }

        public bool IsDragging
        {
            set { m_IsDragging = value; }
            get { return m_IsDragging; }
        }

        public void StoreLocation()
        {
        }

        #region Event Handlers
        public void DropComplete(bool _successfull)
        {
        }

        /// <summary>
        /// Maps the drop point (X, Y) in panel pixels back to map coordinates, as
        /// MyControlTesto.completedDrag does, and marks the selected point as changed (a point
        /// added in this session stays new).
        /// </summary>
        public void completedDrag(int X, int Y)
        {
            Point W, F;
            F = new Point();
            W = new Point();
            double ang = -ViewQ.alpha * 3.141592653589793 / 180;

            W.X = (int)(X * Math.Cos(ang) - Y * Math.Sin(ang)) - ViewQ.Xoff;
            W.Y = (int)(X * Math.Sin(ang) + Y * Math.Cos(ang)) - ViewQ.Yoff;

            F.X = (int)(W.X / ViewQ.scalaX) + ViewQ.Xmin;
            F.Y = (int)(W.Y / ViewQ.scalaY) + ViewQ.Ymin;

            ViewQ.vectShapesP[ViewQ.i_selected].XX.X = F.X;
            ViewQ.vectShapesP[ViewQ.i_selected].XX.Y = F.Y;
            // ho modificato il punto
            if (ViewQ.vectShapesP[ViewQ.i_selected].modifica != (int)Save.statusMod.newItem)
                ViewQ.vectShapesP[ViewQ.i_selected].modifica = (int)Save.statusMod.modified;
            Save.modificaPunto = 1;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MyControlPoint
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.Name = "MyControlPoint";
            this.Size = new System.Drawing.Size(16, 16);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
