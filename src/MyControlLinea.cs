using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorbeVia
{
    /// <summary>
    /// Draggable marker for one point of a line; it draws only when ViewQ.Select_flag is 2, and on
    /// drop it moves that point in ViewQ.PL.
    /// </summary>
    public class MyControlLinea : System.Windows.Forms.UserControl, IDragDropEnabled
    {
        #region Private Variables

        private Color colorTextColor;
        private bool m_IsDragging = false;

        #endregion

        private System.ComponentModel.IContainer components;

        public MyControlLinea()
        {
            InitializeComponent();
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // Nothing is drawn during a drag, so the previous image is not repainted until
            // release.
            if (!IsDragging)           //in caso di drag aspetto il rilascio per svuotare l'immagine precedente
                if (ViewQ.Select_flag == 2)
                {
                    Graphics g = e.Graphics;
                    SolidBrush drawBrush = new SolidBrush(Color.Red);
                    Pen pp = new Pen(Color.Red, 1);
                    Point PP = new Point();                                // coordinate dell'origine del controllo
                    PP.X = 0; PP.Y = 0;
                    Rectangle o = new Rectangle(0, 0, 5, 5);
                    g.DrawRectangle(pp, o);
                }
        }
 
        public System.Drawing.Color colore
        {
            get { return colorTextColor; }
            set
            {
                colorTextColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the is dragging property
        /// </summary>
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
        /// Same inverse transform as the text marker: undo the map rotation, subtract the offset,
        /// divide by the scale, add the map minimum.
        /// </summary>
        public void completedDrag(int X, int Y)
        {
            Point W, WW;
            Point F, FF;

            F = new Point();
            W = new Point();
            // X,Y sono le coordate della mappa nella finestra

            // W è la coordinata del punto corrispondente in quanto ruotato intorno a P0
            // alpha è positivo se occorre una rotazione in senso orario
            double ang = -ViewQ.alpha * Math.PI / 180;        // in radianti

            W.X = (int)(X * Math.Cos(ang) - Y * Math.Sin(ang)) - ViewQ.Xoff;
            W.Y = (int)(X * Math.Sin(ang) + Y * Math.Cos(ang)) - ViewQ.Yoff;


            // F è la coordinata fisica
            F.X = (int)(W.X / ViewQ.scalaX) + ViewQ.Xmin;
            F.Y = (int)(W.Y / ViewQ.scalaY) + ViewQ.Ymin;

            
            // A line's points sit together in ViewQ.PL from index pntpL, so point k of the
            // selected line lives at pntpL + k.
            int nxx = ViewQ.vectShapes[ViewQ.selected_linea].pntpL + ViewQ.selected_point;

            ViewQ.PL[nxx].X = F.X;
            ViewQ.PL[nxx].Y = F.Y;
            // An unchanged line (0) becomes modified (1); a new line (3) or one whose vertex
            // count changed (4) keeps its state. Save.modificaLinea flags the unsaved edit.
            if (ViewQ.vectShapes[ViewQ.selected_linea].modifica == 0) ViewQ.vectShapes[ViewQ.selected_linea].modifica = 1;
            // ho modificato la linea
            Save.modificaLinea = 1;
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
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MyControlLinea
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Highlight;
            this.Name = "MyControlLinea";
            this.Size = new System.Drawing.Size(4, 4);
            this.ResumeLayout(false);


        }
        #endregion


    }
}
