/*
 * Draws a movable text label over the rotated map and, when a drag ends, turns the control's
 * window position into physical map coordinates for the selected text shape. Painting depends on
 * shared state in ViewQ: the frame and text appear only when ViewQ.Select_flag is 3 and no drag is
 * in progress. The map rotation ViewQ.alpha is applied before the text's own angle. completedDrag
 * undoes the same rotation, offsets and scales, writes the new point into ViewQ.vectShapesT at
 * ViewQ.i_selected and raises the save flags.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorbeVia
{
    public class MyControlTesto : System.Windows.Forms.UserControl, IDragDropEnabled
    {
        #region Private Variables

        private string Stx;            //testo
        private Color colorTextColor;
        private Font MyFont;
        /// <summary>
        /// Extra rotation of the text in degrees, applied on top of the map rotation; 0 means the
        /// text is drawn unrotated and vertically centred in the control.
        /// </summary>
        private float angoloT;          //angolo testo
        private bool m_IsDragging = false;

        #endregion

        private System.ComponentModel.IContainer components;

        public MyControlTesto()
        {
            InitializeComponent();
            //logical defaults
            MyFont = this.Font;                  // dimensione font
            colorTextColor = System.Drawing.Color.Black;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            if (!IsDragging)           //in caso di drag aspetto il rilascio per svuotare l'immagine precedente
            {
                // In any mode other than 3 nothing is drawn here, and only base painting runs.
                if (ViewQ.Select_flag == 3)
                {
                    Graphics g = e.Graphics;
                    SolidBrush drawBrush = new SolidBrush(colorTextColor);   // colore del testo
                    Font myFont = MyFont;
                    Pen pp = new Pen(Color.Red, 1);            // usato per Contenitore testo
                    bool angolo = false;                       // presenza rotazione di oggetto
                    // The layout width gets 10 extra pixels of room: text measured at 40.5 gives a
                    // box 50.5 wide.
                    float lunghezza = g.MeasureString(Stx, myFont).Width + 1 * 10;   // lunghezza scritta
                    float altezza = g.MeasureString(Stx, myFont).Height;       // altezza scritta
                    altezza = lunghezza;
                    // Everything drawn from here is rotated by the map angle ViewQ.alpha, in
                    // degrees, about the control's top-left corner.
                    g.RotateTransform(ViewQ.alpha);
                    // Five points, the last equal to the first, close the frame 1 pixel inside the
                    // client area; for a 16 by 16 control the corners are (1,1), (14,1), (14,14)
                    // and (1,14).
                    Point[] p = new Point[5];
                    p[0].X = 1;
                    p[0].Y = 1;
                    p[1].X = this.ClientSize.Width - 2;
                    p[1].Y = 1;
                    p[2].X = this.ClientSize.Width - 2;
                    p[2].Y = this.ClientSize.Height - 2;
                    p[3].X = 1;
                    p[3].Y = this.ClientSize.Height - 2;
                    p[4] = p[0];
                    g.DrawLines(pp, p);
                    Rectangle ss = new Rectangle(0, 0, 3, 3);
                    ss.X = p[0].X;
                    ss.Y = p[0].Y;
                    g.DrawRectangle(pp, ss);
                    SolidBrush rr = new SolidBrush(Color.Black);
                    g.FillRectangle(rr, ss);

                    // Each 3 by 3 handle is shifted inward by its own size so it stays inside the
                    // frame; at the top-right corner of a 16 wide control it starts at x = 11.
                    ss.X = p[1].X - ss.Width;
                    ss.Y = p[1].Y;
                    g.DrawRectangle(pp, ss);
                    g.FillRectangle(rr, ss);

                    ss.X = p[2].X - ss.Width;
                    ss.Y = p[2].Y - ss.Height;
                    g.DrawRectangle(pp, ss);
                    g.FillRectangle(rr, ss);

                    ss.X = p[3].X;
                    ss.Y = p[3].Y - ss.Height;
                    g.DrawRectangle(pp, ss);
                    g.FillRectangle(rr, ss);

                    // The sizes are measured again after the map rotation; the earlier altezza =
                    // lunghezza value is overwritten here.
                    lunghezza = g.MeasureString(Stx, myFont).Width + 1 * 10;
                    altezza = g.MeasureString(Stx, myFont).Height;
                    if (angoloT != 0)
                        angolo = true;
                    Point PP = new Point();                                // coordinate dell'origine del controllo
                    PP.X = 0;
                    PP.Y = 0;

                    SizeF se = g.MeasureString(Stx, myFont);

                    // With a text angle, the rotation by angoloT is added to the map rotation and
                    // the text starts at the control origin, without vertical centring.
                    if (angolo)
                    {
                        RectangleF origin = new RectangleF(0, 0, lunghezza, altezza);
                        Rectangle o = new Rectangle(0, 0, 2, 2);
                        g.TranslateTransform(PP.X, PP.Y);        // la traslazione avviene rispetto alla rotazione di tutta la mappa
                        g.RotateTransform(angoloT);
                        g.DrawEllipse(pp, o);
                        g.DrawString(Stx, myFont, drawBrush, origin);
                        g.ResetTransform();

                    }
                    else
                    {
                        RectangleF o = new RectangleF(PP.X, PP.Y, lunghezza, altezza);
                        Rectangle n = new Rectangle(PP.X, PP.Y, 2, 2);

                        g.DrawEllipse(pp, n);

                        // A 16 high control and text 13 high give yy = 8 - 6 = 2; the cast drops
                        // the half pixel.
                        int yy = this.ClientSize.Height / 2 - (int)(altezza / 2);       //    Centratura del testo nel contenitore
                        Rectangle z = new Rectangle(0, yy, (int)lunghezza, (int)altezza);
                        g.DrawString(Stx, myFont, drawBrush, z);

                    }
                    // The brushes and pen made here are disposed, but not the font, which is the
                    // control's stored MyFont.
                    g.ResetTransform();
                    drawBrush.Dispose();
                    pp.Dispose();
                    rr.Dispose();
                }
                base.OnPaint(e);
            }

        }
        public float angolo
        {
            get { return angoloT; }
            set { angoloT = value; }
        }
        public string testo
        {
            get { return Stx; }
            set
            {
                // A null value is ignored and the previous text kept; otherwise a separate copy of
                // the string is stored.
                if (value != null)
                    Stx = String.Copy(value);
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
        public System.Drawing.Font myFont
        {
            get { return MyFont; }
            set
            {
                // A null font is ignored and the current one kept.
                if (value != null)
                    MyFont = value;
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

        /// <summary>
        /// StoreLocation and DropComplete take no action; the position change happens entirely in
        /// completedDrag.
        /// </summary>
        public void StoreLocation()
        {
        }

        #region Event Handlers
        public void DropComplete(bool _successfull)
        {
        }

        /// <summary>
        /// X and Y are the control's map coordinates in the window. With alpha 0, X 100, Y 50 and
        /// Height 16, Y becomes 66; with Xoff 10 and Yoff 6, W is (90, 60); with scale 2 on both
        /// axes and Xmin, Ymin zero, F is (45, 30).
        /// </summary>
        public void completedDrag(int X, int Y)
        {
            Point W, F;
            F = new Point();
            W = new Point();
            //W è la coordinata del punto ruotato intorno a P0, rispetto a F0
            double ang = -ViewQ.alpha * Math.PI / 180;
            // il controllo ha il lato inferiore sul punto del testo (ViewQ.selezioneTesto)
            Y = Y + this.Height;

            // Rotating by minus alpha undoes the map rotation before the window offsets are
            // removed; the int casts truncate.
            W.X = (int)(X * Math.Cos(ang) - Y * Math.Sin(ang)) - ViewQ.Xoff;
            W.Y = (int)(X * Math.Sin(ang) + Y * Math.Cos(ang)) - ViewQ.Yoff;


            // Dividing by the scale and adding the map minimum gives physical coordinates,
            // truncated to whole units.
            F.X = (int)(W.X / ViewQ.scalaX) + ViewQ.Xmin;
            F.Y = (int)(W.Y / ViewQ.scalaY) + ViewQ.Ymin;

            // The new point becomes the selected text's anchor XX.
            ViewQ.vectShapesT[ViewQ.i_selected].XX.X = F.X;
            ViewQ.vectShapesT[ViewQ.i_selected].XX.Y = F.Y;
            // ho modificato il testo (un testo nuovo resta nuovo)
            if (ViewQ.vectShapesT[ViewQ.i_selected].modifica != (int)Save.statusMod.newItem)
                ViewQ.vectShapesT[ViewQ.i_selected].modifica = 1;
            // Save.modificaTesto marks an unsaved text edit.
            Save.modificaTesto = 1;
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
            // MyControlTesto
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.Name = "MyControlTesto";
            this.Size = new System.Drawing.Size(16, 16);
            this.ResumeLayout(false);


        }
        #endregion
    }
}
