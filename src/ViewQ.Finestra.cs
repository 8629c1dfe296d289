/*
 * Shows a scaled map in a resizable form. panel1 is the drawing area, panel2 and panel3 carry the
 * grid labels on the left and top, and the two scroll bars move the view. Every drawing step maps
 * a world point to panel pixels as (value - Xmin or Ymin) * scalaX or scalaY + Xoff or Yoff, using
 * fields shared across the partial class. Line picking works in two stages over the shared ipt
 * array. selezioneLinea collects candidates and, when several remain, sets flagMouseDown = 2 to
 * ask for a second search. selezioneLinea1 then shrinks the search square over those survivors
 * until the user confirms one line, which opens Linea_dlg.
 */
using System;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;

using PdfFileWriter;


namespace TorbeVia
{
    public partial class ViewQ : Form
    {
    
    /// <summary>
    /// Runs on every resize. When scalaXY is 1 or less the map fits at the current scale, so both
    /// scroll bars are hidden.
    /// </summary>
    private void ViewQ_SizeChanged(object sender, EventArgs e)
    {
        panel1Size();
        // aggiusta l'area disegno sopo la modifica di grandezza del form
        if (scalaXY <= 1)
        {
            vScrollBar1.Visible = false;
            hScrollBar1.Visible = false;
            
        }
    }

        private void ViewQ_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Close raises FormClosing, so readViewQ is cleared on every close, including one
            // started by the exit button.
            readViewQ = 0;
        }
   
        /// <summary>
        /// Exit button. It resets the selection state shared with the selection methods and
        /// UnioneDialog, releases the off-screen buffer, then closes the form.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
    {
        
        Select_flag = 0;
        isel_selected = 0;
        tipo_selezione = 0; noFilesSelected = 0;  UnioneDialog.callOpenUnione = 0;
        
        // The BufferedGraphics holds an off-screen bitmap. Disposing it and forcing a collection
        // frees that memory now rather than whenever the form itself is collected.
        buffer.Dispose();
        buffer = null;
        GC.Collect();

        Close();

        // attenzione che la mappa delle legende chiude da sola -- bisogna riaprirla
        if (ArchivioSent.ThisForm != null) {
            // After this form closes, the archive form, if it still exists, is brought back to the
            // front.
            ArchivioSent.ThisForm.Activate();
        }
    
        
    }

  
        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            // Only the new value is stored. The repaint waits until the mouse leaves the bar, so
            // dragging does not redraw the map on every tick.
            newY = e.NewValue;
                                
        }

        private void vScrollBar1_MouseLeave(object sender, EventArgs e)
        {
            // oldY holds the offset last painted. The panel is invalidated only when it changed,
            // so scrolling from 120 to 150 and then leaving the bar costs one repaint.
            if (newY != oldY)
            {
                oldY = newY;
                panel1.Invalidate();
            }
        }

        private void hScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            // Same scheme as the vertical bar. The value waits in newX until the mouse leaves.
            newX = e.NewValue;
            
        }
        private void hScrollBar1_MouseLeave(object sender, EventArgs e)
        {
            if (newX != oldX)
            {
                // The repaint happens only when the horizontal offset differs from the one last
                // painted.
                oldX = newX;
                panel1.Invalidate();

            }
        }

        // DISEGNO DELLA RETICOLA  -- (a sinistra) --


        private void panel2_Paint(object sender, PaintEventArgs e)
        {
            // disegna la reticola -----------------------------------------------------
            Pen pen = new Pen(Color.Black, 1);
            float x, y;
            Font ifont = new Font("Arial", 10);

            Int32 Lx = Xmax - Xmin;
            Int32 Ly = Ymax - Ymin;

            Int32 lxx = panel2.Width;
            Int32 lyy = panel2.Height;

            int tmpX = Xoff;
            float tmpscaleX = scalaX;
            // Labels are drawn through a Graphics created on panel2 rather than through
            // e.Graphics. It is disposed at the end of the method together with the font and pen.
            Graphics dc0 = panel2.CreateGraphics();
            Int32 i;
            for (i = 0; i < 20; i++)
            {
                // retic holds at most 20 grid values, and a Y of 0 ends the list early.
                if (retic[i].Y == 0) break;
                y = (retic[i].Y - Ymin) * scalaY + Yoff;
                // A label whose mapped Y falls within 13 px of the top or 5 px of the bottom of
                // the strip is skipped.
                if (y < 13) continue;
                if (y > (lyy - 5)) continue;
                x = 7;
                float xppm = vert[2].Y - vert[1].Y;
                float yppm = retic[i].Y;
                float sYY = scalaY;

                string sx = retic[i].Y.ToString();
                Int32 jx = sx.Length;
                // The label is the value's text without its first two characters. For example,
                // 4512300 is shown as "12300".
                string x1 = sx.Substring(2, jx - 2);
                x1 = x1.Trim();
                x = 9;
                SizeF textSize = new SizeF();
                textSize = dc0.MeasureString(x1, ifont);
                // After the -90° rotation the string runs upward from its origin. Starting half
                // the text width lower centres the label on the grid line.
                y = y + (textSize.Width / 2.0f);
                float angle = -90.0F;

                // The origin is moved to the label point first and then rotated, so the string is
                // drawn at (0,0). The reset before the next label keeps the transforms from piling
                // up.
                dc0.TranslateTransform(x, y);
                dc0.RotateTransform(angle);
                dc0.DrawString(x1, ifont, Brushes.Black, 0, 0);
                dc0.ResetTransform();
            }
            dc0.Dispose();
            ifont.Dispose();
            pen.Dispose();
        }

        // DISEGNO DELLA RETICOLA  -- (in alto) --
        private void panel3_Paint(object sender, PaintEventArgs e)
        {
            // disegna la reticola -----------------------------------------------------
            Pen pen = new Pen(Color.Black, 1);
            float x, y;
            Font ifont = new Font("Arial", 10);

            Int32 llxx = panel3.Width;
            Int32 llyy = panel3.Height;

            Int32 Lx = Xmax - Xmin;
            Int32 Ly = Ymax - Ymin;
            // scx is the pixel X of Xmax. Only grid lines strictly right of Xoff and not beyond
            // scx get a label.
            Int32 scx = Xoff + (int)(Lx * scalaX);
            Int32 resizeX = 0;
            // At scalaXY == 1 the labels are shifted by half the width difference between panel3
            // and panel1. With widths 847 and 807 the shift is 20 px.
            if (scalaXY == 1)
            {
                Int32 tmpX = panel1.Size.Width;
                 resizeX = (panel3.Size.Width - tmpX) / 2;
             }
            
            Graphics dc0 = panel3.CreateGraphics();
            Int32 i;
            for (i = 0; i < 20; i++)
            {
                if (retic[i].X == 0) break;
                x = (retic[i].X - Xmin) * scalaX + Xoff;
                
                if ( (x <= Xoff) || (x > scx)) continue;
                string sx = retic[i].X.ToString();
                Int32 jx = sx.Length;
                // The same two-character trim as the left labels is applied here.
                string x1 = sx.Substring(2, jx - 2);
                // mul is the pixel width of the first grid cell. Adding half of it and subtracting
                // half the text width centres the label in the middle of the cell to the right of
                // its line.
                float mul = (vert[1].X - vert[0].X) * scalaX;
                SizeF textSize = new SizeF();
                textSize = dc0.MeasureString(x1, ifont);
                x = x - (textSize.Width / 2.0f) +(mul/2.0f) + resizeX;
                // Labels sit 20 px above the bottom edge of the top strip.
                y = llyy - 20;
                
               dc0.DrawString(x1, ifont, Brushes.Black, x, y);
            }
            dc0.Dispose();
            ifont.Dispose();
            pen.Dispose();
        }


    // dimensionamento del pannello di disegno 
        public void panel1Size()
        {

            // panel1 takes the client width minus the exit button's width. Its height follows the
            // change in client height from oldSize. With original height 388 and the client
            // growing from 508 to 608, the result is 488.
            Int32 pw1 = ClientSize.Width - button2.Width;
            Int32 ph1 = originalPanel1Size.Height + ClientSize.Height - oldSize.Height;

            Size dim1 = new Size(pw1, ph1);
            panel1.Size = dim1;

            Point pt1 = new Point(0, panel1.Location.Y);
            // This centres panel1. The left margin is half the button width, for example 48 for a
            // 97 px button.
            pt1.X = (ClientSize.Width - pw1) / 2;
            panel1.Location = pt1;


            // bottone EXIT
            Point pt2 = new Point(ClientSize.Width - oldPosX2, button2.Location.Y);
            // The exit button stays oldPosX2 px from the right edge of the client area.
            button2.Location = pt2;

            // vertical ScrollBar
            Point pt3 = new Point(panel1.Location.X + panel1.Size.Width, panel1.Location.Y);
            // The vertical bar is glued to panel1's right edge with the same height. The
            // horizontal bar below is glued to its bottom edge with the same width.
            vScrollBar1.Location = pt3;
            Size dim2 = new Size(vScrollBar1.Size.Width, panel1.Size.Height);
            vScrollBar1.Size = dim2;

            // horizontal Scroll Bar
            Point pt4 = new Point(panel1.Location.X, panel1.Location.Y + panel1.Size.Height);
            hScrollBar1.Location = pt4;
            Size dim3 = new Size(panel1.Size.Width, hScrollBar1.Size.Height);
            hScrollBar1.Size = dim3;

            //trasla le reticole di sinistra
            Int32 ph2 = originalPanel1Size.Height + this.Size.Height - oldSize.Height;
            Size dim4 = new Size(originalPanel2Size.Width, ph2);
            panel2.Size = dim4;

            // The left grid keeps its designed distance to the left of panel1, at panel1's top.
            panel2.Location = new Point(panel1.Location.X - originalPanel1Location.X + originalPanel2Location.X, panel1.Location.Y);

            // trasla reticola superiore
            Int32 pw3 = pw1;
            Size dim5 = new Size(pw3, originalPanel3Size.Height);
            panel3.Size = dim5;

            // The top strip matches panel1's width and X. Vertically it sits just above panel1's
            // original top, independent of the current height.
            panel3.Location = new Point(panel1.Location.X, originalPanel1Location.Y - originalPanel3Size.Height);



        }

        //==============================================================================================================================================================
        /// <summary>
        /// eliminazione dei nodi
        /// </summary> 

        private void elimina_nodi(int[] Xpos, int inum)
        {
            // Removes from shape selected_linea the vertices whose offsets from the shape's first
            // point are listed in Xpos[0..inum). It sorts the offsets, zeroes those points in PL,
            // then compacts the shape's block of PL and updates nVertices.
            int i, j, k, l, lin, n, y, x, o, p, m, iw;
            Int32 s_e1 = vectShapes[selected_linea].pntpL; // numero del primo punto
            Int32 s_e2 = vectShapes[selected_linea].nVertices; // numero di vertici
            int[] isel = new int[inum];
            int[] ipos = new int[inum];

            j = 0;
            //-----------------riordinamento ----

            for (l = 0; l < inum; l++)
            {
                isel[l] = 0;
            }
            // ordinamento dei punti
            for (m = 0; m < inum; m++)
            {
                n = 1;
                // trova il primo punto non ordinato
                n = 0;

                // n is the first unmarked entry. No entry before it can win, so setting o = n when
                // p reaches n never discards a smaller value already found.
                for (; n < inum; n++)
                {
                    if (isel[n] == 0)
                    {
                        j = Xpos[n];
                        break;
                    }
                }

                // trova il punto piu vicino
                o = 0;
                for (p = 0; p < inum; p++)
                {
                    if ((p != n) && (j > Xpos[p]) && (isel[p] == 0))
                    {
                        j = Xpos[p];
                        o = p;
                    }
                    if (p == n) o = p;
                }
                ipos[m] = Xpos[o];
                isel[o] = 1;
            }

            // annullare i punti selezionati
            for (m = 0; m < inum; m++)
            {
                // Each chosen vertex is marked for removal by setting both coordinates to 0.
                iw = s_e1 + ipos[m];
                PL[iw].X = 0;
                PL[iw].Y = 0;
            }
            // compattare i vertici
            k = s_e2;
            i = 0;
            // A point with X == 0 is dropped by shifting every later point of the shape down one
            // slot. Then k shrinks and i steps back so the point just moved in is checked too.
            // With 5 vertices and offsets 1 and 3 zeroed, the old points 0, 2 and 4 end in slots
            // 0..2 and k becomes 3. The slots after the new end keep their old contents.
            for (; i < s_e2; i++)
            {
                if (i == k) break;
                j = s_e1 + i;
                if (PL[j].X == 0)
                {
                    for (lin = i; lin < k - 1; lin++)
                    {
                        j = s_e1 + lin;
                        PL[j] = PL[j + 1];
                    }
                    k--;
                    i--;
                    
                }
            }
            // The number of removed vertices comes from the field deleted_points, not from inum.
            vectShapes[selected_linea].nVertices = s_e2 - deleted_points;
        }
    //==============================================================================================================================================================

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Key values 16 to 18 are Shift, Control and Alt pressed alone, and they are ignored.
            if (e.KeyValue >= 16 && e.KeyValue <= 18) { } // Alt, Shift or Control
            else
            {
                // The modifier is coded 1 for Alt, 2 for Shift and 3 for Control, only when
                // exactly that one key is held. Otherwise it stays 0.
                int modifiers = 0;
                if (e.Modifiers == Keys.Alt) modifiers = 1;
                else if (e.Modifiers == Keys.Shift) modifiers = 2;
                else if (e.Modifiers == Keys.Control) modifiers = 3;
                // Only the Left arrow reaches the message box, which shows the key code, key value
                // and modifier code.
                if (e.KeyCode == Keys.Left)
                {
                    MessageBox.Show("KeyEventArgs   " + e.KeyCode.ToString() + "  " + e.KeyValue.ToString() + "  " + modifiers.ToString());
                }
            }
        }

        // ========================================================================================================================================
        //                                                                  disegna la linea selezionata
        private void drawLinea1(int numID, int opt, BufferedGraphics buffer)
        {

            // Finds the shape by a linear search on numID and draws its vertices into the buffer
            // as a cardinal spline. opt 0 uses the symbol's colour at width 1; any other opt draws
            // it red at width 4.
            Int32 i;

            i = 0;
            for (; i < nShapes; i++)
            {
                if (vectShapes[i].numID == numID) break;
            }
            int n_vertex = vectShapes[i].nVertices;

            // A single vertex gives no curve, and lines whose symbol is not selected are not drawn
            // either.
            if (n_vertex == 1) return;
            Int32 ipt1 = vectShapes[i].pntpL;
            Int32 ipt2 = vectShapes[i].pntSimb;
            if (vectS[ipt2].selected == 0) return;


            Color icolor = new Color();
            float cspess = 0;
            // controlla se la linea è selezionata
            if (opt == 0)
            {
                icolor = vectS[ipt2].icolor;
                cspess = 1;
            }
            else
            {
                icolor = Color.Red;
                cspess = 4;
            }
            
            
                Pen pen = new Pen(icolor, cspess);

                Point[] altPoint = new Point[n_vertex];

                for (Int32 j = 0; j < n_vertex; j++)
                {
                    // This is the world-to-pixel mapping. For example, X 1500 with Xmin 1000,
                    // scalaX 0.5 and Xoff 10 lands at pixel 260.
                    altPoint[j].X = (int)((PL[ipt1].X - Xmin) * scalaX) + Xoff;
                    altPoint[j].Y = (int)((PL[ipt1].Y - Ymin) * scalaY) + Yoff;
                    ipt1 = ipt1 + 1;
                }

                buffer.Graphics.DrawCurve(pen, altPoint);
           

        }
        // ========================================================================================================================================
        //                                                                  disegna la linea che identifica la selezione
        private void drawLinea2(int ipt, int opt, BufferedGraphics buffer)
        {
            // Draws the shape at index ipt, not at an ID, with a pen style read from its symbol.
            // The text before the first '/' of tratto holds comma-separated numbers whose meaning
            // depends on penType. Invisible or unselected symbols and shapes with fewer than two
            // vertices are skipped.
            char[] separatore = { ',', '/' };
            Int32 n_vertex = vectShapes[ipt].nVertices;
            if (n_vertex <= 1) return;

            Int32 ipt1 = vectShapes[ipt].pntpL;
            Int32 ipt2 = vectShapes[ipt].pntSimb;
            if (vectS[ipt2].selected == 0) return;

            string formatto = vectS[ipt2].codice;
            bool toLine = false;
            // Symbols whose code contains "6L000LE" are drawn as straight segments instead of a
            // spline.
            if (formatto.Contains("6L000LE")) toLine = true;

            if (vectS[ipt2].visib == 0) return;
            Color icolor = new Color();
            Color icolor1 = new Color();

            // The opt meaning is the reverse of drawLinea1 here: opt 1 is the symbol's own colour
            // for both pens. Any other value gives red for the line and dark red for the
            // first-vertex marker.
            if (opt == 1)
            {
                icolor = vectS[ipt2].icolor;
                icolor1 = icolor;
            }
            else
            {
                icolor = Color.Red;
                icolor1 = Color.DarkRed;
            }
            string sspes = vectS[ipt2].tratto;
            Int32 type_penna = vectS[ipt2].penType;
            float cspess = 0;
            float[] Ltratto = new float[2];
            float cspess2 = 0;
            float cspess3 = 0;
            // selezione della penna da usare
            Scarpata1 scarpata1 = new Scarpata1();
            Int32 iposp3;
            switch (type_penna)
            {
                case 1:
                    iposp3 = sspes.IndexOf('/');
                    // Plain widths are parsed with the invariant culture, so "2.5/…" gives width
                    // 2.5 whatever the system locale is.
                    cspess = float.Parse(sspes.Substring(0, iposp3), CultureInfo.InvariantCulture);
                    break;

                case 11:
                case 12:
                case 13:
                    iposp3 = sspes.IndexOf('/');
                    string[] substringsx = sspes.Substring(0, iposp3).Split(separatore);

                    // For types 11 to 13 the fields are dash, gap, extra value, width. For
                    // example, "3,1,0.5,2/…" gives dash 3, gap 1, cspess3 0.5 and pen width 2.
                    cspess = float.Parse(substringsx[3], CultureInfo.InvariantCulture);
                    Ltratto[0] = float.Parse(substringsx[0], CultureInfo.InvariantCulture);
                    Ltratto[1] = float.Parse(substringsx[1], CultureInfo.InvariantCulture);
                    cspess3 = float.Parse(substringsx[2], CultureInfo.InvariantCulture);
                    break;

                case 26:
                    iposp3 = sspes.IndexOf('/');
                    string[] substringsx2 = sspes.Substring(0, iposp3).Split(separatore);

                    // Type 26 has five fields: dash, gap, cspess2, cspess3, and the width last.
                    cspess = float.Parse(substringsx2[4], CultureInfo.InvariantCulture);
                    Ltratto[0] = float.Parse(substringsx2[0], CultureInfo.InvariantCulture);
                    Ltratto[1] = float.Parse(substringsx2[1], CultureInfo.InvariantCulture);
                    cspess2 = float.Parse(substringsx2[2], CultureInfo.InvariantCulture);
                    cspess3 = float.Parse(substringsx2[3], CultureInfo.InvariantCulture);
                    break;

                case 33:
                    iposp3 = sspes.IndexOf('/');
                    string[] substringsx1 = sspes.Substring(0, iposp3).Split(separatore);

                    // For type 33 the fields are dash, gap, width.
                    Ltratto[0] = float.Parse(substringsx1[0], CultureInfo.InvariantCulture);
                    Ltratto[1] = float.Parse(substringsx1[1], CultureInfo.InvariantCulture);
                    cspess = float.Parse(substringsx1[2], CultureInfo.InvariantCulture);
                    break;

                case 40:
                case 41:
                    iposp3 = sspes.IndexOf('/');
                    cspess = float.Parse(sspes.Substring(0, iposp3), CultureInfo.InvariantCulture);
                    break;

                case 42:
                    iposp3 = sspes.IndexOf('/');
                    string[] substringsx11 = sspes.Substring(0, iposp3).Split(separatore);

                    // Type 42 reads only the width. A dash of 0 keeps the pen solid, because the
                    // pattern is applied only when the dash length is positive.
                    cspess = float.Parse(substringsx11[0], CultureInfo.InvariantCulture);
                    Ltratto[0] = 0;
                    break;

                case 43:
                case 44:
                case 60:
                    iposp3 = sspes.IndexOf('/');
                    string[] substringsx3 = sspes.Substring(0, iposp3).Split(separatore);

                    // For types 43, 44 and 60 the fields are dash, gap, width.
                    cspess = float.Parse(substringsx3[2], CultureInfo.InvariantCulture);
                    Ltratto[0] = float.Parse(substringsx3[0], CultureInfo.InvariantCulture);
                    Ltratto[1] = float.Parse(substringsx3[1], CultureInfo.InvariantCulture);
                    break;

                default:
                    // Any other type leaves the width at 0, and then nothing at all is drawn for
                    // the line.
                    cspess = 0;
                    break;
            }
            if (cspess != 0)
            {
                Pen pen = new Pen(icolor, cspess);
                Pen pen2 = new Pen(icolor1, cspess);


                // Type 12 gets neither a dash pattern nor vertex markers.
                if (type_penna != 12)
                {
                    if (Ltratto[0] > 0)
                    {
                        pen.DashPattern = Ltratto;
                    }
                }
                Point[] altPoint = new Point[n_vertex];

                for (Int32 j = 0; j < n_vertex; j++)
                {
                    altPoint[j].X = (int)((PL[ipt1].X - Xmin) * scalaX) + Xoff;
                    altPoint[j].Y = (int)((PL[ipt1].Y - Ymin) * scalaY) + Yoff;
                    ipt1 = ipt1 + 1;
                    // Each vertex gets a 4×4 circle with its top-left corner on the point. The
                    // first vertex uses pen2, which is dark red when highlighted, so the line's
                    // start stands out.
                    Rectangle rc1 = new Rectangle(altPoint[j].X, altPoint[j].Y, 4, 4);
                    if (type_penna != 12)
                    {
                        if (j == 0)
                        {
                            buffer.Graphics.DrawEllipse(pen2, rc1);
                        }
                        else
                        {
                            buffer.Graphics.DrawEllipse(pen, rc1);
                        }
                    }
                }

                if (type_penna == 11 || type_penna == 12 || type_penna == 13)
                {
                    // Types 11 to 13 are drawn through Scarpata1, which receives the pen, points,
                    // the parsed dash, gap and width values, the shape index and the type.
                    scarpata1.scarpata(pen, altPoint, cspess, Ltratto[0], Ltratto[1], cspess3, buffer, ipt, type_penna);
                }

                else if (type_penna == 38)
                {
                    Ltratto[0] = cspess2;
                    Ltratto[1] = cspess3 - cspess2;
                    pen.DashPattern = Ltratto;
                    buffer.Graphics.DrawCurve(pen, altPoint);
                }
                else if (toLine)
                {
                    // disegna con DrawLines per evitare interpolazione di DrawCurve
                    buffer.Graphics.DrawLines(pen, altPoint);
                }
                else
                {
                    buffer.Graphics.DrawCurve(pen, altPoint);
                }
                // Type 26 with a positive cspess2 also gets the limiteDiBosco pass after the main
                // line.
                if (type_penna == 26 && cspess2 > 0)
                {
                    scarpata1.limiteDiBosco(pen, altPoint, cspess, Ltratto[0], Ltratto[1], cspess3, cspess2, buffer, ipt);
                }

            }
        }
        
        
    // ========================================================================================================================================
    private void InitializeComponent()
    {
            this.panel1 = new System.Windows.Forms.Panel();
            
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.SuspendLayout();

            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Location = new System.Drawing.Point(52, 92);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(847, 388);
            this.panel1.TabIndex = 0;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            this.panel1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDoubleClick);
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            this.panel1.MouseEnter += new System.EventHandler(this.panel1_MouseEnter);
            this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            this.panel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseUp);

            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(353, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(116, 24);
            this.label1.TabIndex = 1;
            this.label1.Text = "scala mappa";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(35, 24);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(269, 20);
            this.textBox1.TabIndex = 2;
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(475, 26);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(135, 20);
            this.textBox2.TabIndex = 3;

            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(756, 26);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(97, 28);
            this.button2.TabIndex = 5;
            this.button2.Text = "exit";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Location = new System.Drawing.Point(902, 92);
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(15, 387);
            this.vScrollBar1.TabIndex = 8;
            this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
            this.vScrollBar1.MouseLeave += new System.EventHandler(this.vScrollBar1_MouseLeave);
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Location = new System.Drawing.Point(52, 483);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(846, 15);
            this.hScrollBar1.TabIndex = 9;
            this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
            this.hScrollBar1.MouseLeave += new System.EventHandler(this.hScrollBar1_MouseLeave);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.panel2.Location = new System.Drawing.Point(20, 92);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(26, 387);
            this.panel2.TabIndex = 10;
            this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.panel3.Location = new System.Drawing.Point(52, 66);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(847, 26);
            this.panel3.TabIndex = 11;
            this.panel3.Paint += new System.Windows.Forms.PaintEventHandler(this.panel3_Paint);
            // 
            // ViewQ  --------------------------------------------------------------------------------------------------

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.ClientSize = new System.Drawing.Size(943, 508);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.hScrollBar1);
            this.Controls.Add(this.vScrollBar1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;


            this.Name = "ViewQ";
            this.Text = "View";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ViewQ_FormClosing);
            this.SizeChanged += new System.EventHandler(this.ViewQ_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();


    }  // InitializeComponent


        protected override void Dispose(bool disposing)
        {
            // Only managed components are released here, and only when called from Dispose rather
            // than from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
// ==========================================================================================================================

                                     /// <summary>
                                     /// selezione generale
                                     /// </summary>

        private void selezioneLinea(PointF Hit)
        {

            // zona di selezione doppia!

            int isel = 0;
            // ipt stores each candidate as shape index + 1. This lets a negated entry mark a
            // rejected candidate even for shape 0, since -0 could not be told apart from 0.
            int nMaxvect = 200;
            Int32 i, j, k, n, count;
            Int32 ial, jal, kal, lal, sp_e1, sp_e2;
            ipt = new int[nMaxvect];

            // attenzione: se modifichi questa selezione devi anche
            // modoificare il mousedown dove poi passa per selezioneLinea1

            i = 0;
            // The first pass keeps shapes whose bounding box PointA–PointB contains the hit point.
            // It skips shapes with an invisible symbol or with modifica 2 or 5, and sets selected
            // = 1 on every box hit.
            for (; i < nShapes; i++)
            {
                // zona di selezione linee
                Int32 ipt2 = vectShapes[i].pntSimb;
                

                if ((vectS[ipt2].visib == 0) || (vectShapes[i].modifica == 2) || (vectShapes[i].modifica == 5)) continue;
                if (Hit.X < vectShapes[i].PointA.X) continue;
                if (Hit.X > vectShapes[i].PointB.X) continue;
                if (Hit.Y < vectShapes[i].PointA.Y) continue;
                if (Hit.Y > vectShapes[i].PointB.Y) continue;
                vectShapes[i].selected = 1;
                ipt[isel] = i + 1;
                isel++;
                // The search stops at 200 candidates after showing a message.
                if (isel == nMaxvect)
                {
                    MessageBox.Show("superato limite vettore ipt :" + nMaxvect.ToString());
                    break;
                }
            }

            // idiff is half the side of the search square in world units, worth 18 pixels. With
            // scalaX 0.5 it is 36 units, so the square is 72 units wide.
            idiff = (int)(18.0 / scalaX);


            // seleziona i punti della linea che sono all' interno del riquadro
            ial = (int)Hit.X - idiff;
            jal = (int)Hit.Y - idiff;
            kal = (int)Hit.X + idiff;
            lal = (int)Hit.Y + idiff;
            count = 0;


            // seleziona le linee con punti all interno del riquadro
            i = 0;
            // The second pass negates candidates whose symbol is not selected and those with no
            // vertex strictly inside the square. count is the number that survive.
            for (; i < isel; i++)
            {
                int inum = ipt[i];
                if (inum < 0) continue;

                int ls = inum - 1;
                int nVertices = vectShapes[ls].nVertices;
                Int32 ipt2 = vectShapes[ls].pntSimb;
                if (vectS[ipt2].selected == 0)
                {
                    ipt[i] = -inum;
                    continue;
                }
                Int32 sp_e01 = vectShapes[ls].pntpL;
                j = 0;

                // The scan stops at the first vertex inside the square, so j < nVertices means the
                // line was hit.
                for (; j < nVertices; j++)
                {
                    n = 0;
                    if (PL[sp_e01].X > ial && PL[sp_e01].X < kal) n++;
                    if (PL[sp_e01].Y > jal && PL[sp_e01].Y < lal) n++;
                    if (n == 2) break;
                    sp_e01++;
                }
                if (j < nVertices)
                {
                    count = count + 1;
                }
                else
                {
                    ipt[i] = -inum;
                }
            }
            // flagMouseDouble is cleared before every outcome, including when nothing is found.
            flagMouseDouble = 0;
            if (count == 0)
            {
                MessageBox.Show("non trovata nessuna linea che comprenda il punto selezionato - 0");
                return;
            }

            // dc0 is rotated by alpha while the square and the candidate lines are drawn, and
            // reset afterwards.
            dc0.RotateTransform(alpha);

            Int32 ix = (int)((ial - Xmin) * scalaX) + Xoff;
            Int32 iy = (int)((lal - Ymin) * scalaY) + Yoff;
            // The side of the square in pixels is 2 * idiff * scalaX, and it is used for both
            // width and height. With idiff 36 and scalaX 0.5 that is 36 px.
            Int32 idiff2 = (int)(2 * idiff * scalaX);
            
            Rectangle rect = new Rectangle(ix, iy, idiff2, idiff2);
            Pen pen = new Pen(Color.Red, 1);
            dc0.DrawRectangle(pen, rect);

            i = 0;
            for (; i < isel; i++)
            {
                int kpt = ipt[i];
                if (kpt < 0) continue;
                int numID = kpt - 1;
                // Each surviving candidate is drawn with opt 0, converting its stored value back
                // to an index.
                drawLinea(numID, 0);
            }
            dc0.ResetTransform();
            // gestione dei casi 1 e molti
            if (count > 1)
            {
                // With several hits the negated entries stay in ipt. The second search then
                // re-examines only the survivors, up to isel entries.
                isel_selected = isel;
                flagMouseDown = 2; // indica che bisogna fare una seconda ricerca
                return;
            }
            else if (count == 1)
            {
                // la linea trovata era quella cercata?
                string sch = "selezione linea";
                if (MessageBox.Show("è la linea cercata?", sch,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // On Yes the first non-negative entry is taken, which is the only survivor.
                    // Its index is stored in selected_linea and the line dialog opens modally with
                    // Select_flag 2.
                    int numID = 0;
                    i = 0;
                    for (; i < isel; i++)
                    {
                        numID = ipt[i];
                        if (numID >= 0) break;
                    }
                    
                    selected_linea = numID - 1;
                    Select_flag = 2;
                    Linea_dlg dlg1 = new Linea_dlg();
                    
                    dlg1.ShowDialog();
                    isel_selected = 0;
                }
            }
        }

        // =======================================================================================================================================
        // ricerca delle linee in ambito esteso
        private void selezioneLinea1(System.Drawing.Point Hit)
        {

            // This is the second stage, run on the ipt list and count left by selezioneLinea or by
            // an earlier call of this method. The survivors are redrawn with opt 1 before the
            // square shrinks.
            int isel = isel_selected;
            int i, j, k, ial, jal, kal, lal, count = 0;
            int n = 0;
            dc0.RotateTransform(alpha);
            for (int l = 0; l < isel; l++)
            {
                int numID = ipt[l];
                if (numID < 0) continue;
                drawLinea(numID - 1, 1);
            }
            dc0.ResetTransform();
            // Each call shrinks the half-side by 3 pixels' worth of world units. For example, 36
            // becomes 30 at scalaX 0.5, so repeated clicks narrow the search step by step.
            idiff = idiff - (int)(3 / scalaX);

            // seleziona i punti della linea che sono all' interno del riquadro
            ial = Hit.X - idiff;
            jal = Hit.Y - idiff;
            kal = Hit.X + idiff;
            lal = Hit.Y + idiff;
            count = 0;



            // seleziona le linee con almeno un punto all interno del riquadro
            for (int ks = 0; ks < isel; ks++)
            {
                int numID = ipt[ks];
                if (numID < 0) continue;

                
                int ls = numID - 1;
                int nVertices = vectShapes[ls].nVertices;

                Int32 sp_e01 = vectShapes[ls].pntpL;

                Int32 ipt2 = vectShapes[ls].pntSimb;
                j = 0;
                n = 0;
                for (; j < nVertices; j++)
                {
                    n = 0;
                    if (PL[sp_e01].X > ial && PL[sp_e01].X < kal) n++;
                    if (PL[sp_e01].Y > jal && PL[sp_e01].Y < lal) n++;
                    if (n == 2) break;
                    sp_e01++;
                }
                // A line survives only if the scan ended on a vertex that matched on both axes.
                // Otherwise its entry is negated and later calls skip it.
                if (n == 2)
                {
                    count = count + 1;
                }
                else
                {
                    ipt[ks] = -numID;
                }
            }

            if (count == 0)
            {
                // When nothing is left, the selection state is reset so the next click starts a
                // new search.
                MessageBox.Show("non trovata nessuna linea che comprenda il punto selezionato - 1");
                isel_selected = 0;
                tipo_selezione = 0;
                return;
            }


            dc0.RotateTransform(alpha);

            Point Pt2 = new Point();
            Pt2.X = (int)((ial - Xmin) * scalaX) + Xoff;
            // jal + 2 * idiff equals lal, so the square's screen corner is taken from the same
            // world corner as in the first stage. Its side here is 2 * idiff.
            Pt2.Y = (int)((jal + (2 * idiff) - Ymin) * scalaY) + Yoff;
            Size dim2 = new Size(2 * idiff, 2 * idiff);
            Rectangle rect = new Rectangle(Pt2, dim2);
            
            Pen pen = new Pen(Color.Red, 1);
            dc0.DrawRectangle(pen, rect);

            for (int l = 0; l < isel; l++)
            {
                int numID = ipt[l];
                if (numID < 0) continue;
                drawLinea(numID - 1, 0);
            }
            dc0.ResetTransform();
            if (count == 1)
            {
                //  una sola linea 
                // la linea trovata era quella cercata?
                string sch = "selezione linea";
                if (MessageBox.Show("è la linea cercata?", sch,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    int ksel = 0;
                    for (int l = 0; l < isel; l++)
                    {
                        ksel = ipt[l];
                        // The first positive entry is the single survivor.
                        if (ksel > 0) break;
                    }
                    selected_linea = ksel - 1;
                    Select_flag = 2;
                    Linea_dlg dlg1 = new Linea_dlg();
                    DialogResult res = dlg1.ShowDialog();
                    if (res == DialogResult.OK)
                    {

                        panel1.Invalidate();
                        isel_selected = 0;
                    }

                    // After a Yes, flagMouseDown returns to 1 whatever the dialog returns. Only an
                    // OK repaints the map and clears isel_selected.
                    flagMouseDown = 1;
                }

            }
            else if (count > 1)
            {
                // allarga la selezione

                isel_selected = count;


                // The survivors' shape indices are passed as strings in lpt to the list dialog.
                // selElem is then used as the index into lpt to pick the line.
                lpt = new string[count];
                int kct = 0;
                for (int l = 0; l < isel; l++)
                {
                    int numID = ipt[l];
                    if (numID < 0)
                    {
                        continue;
                    }
                    numID = numID - 1;
                    lpt[kct] = numID.ToString();
                    kct = kct + 1;
                }
                InfoDialog10.option = 0;
                InfoDialog10 dlgele = new InfoDialog10();
                DialogResult res = dlgele.ShowDialog();
                if (res == DialogResult.OK)
                {
                    selected_linea = Int32.Parse(lpt[selElem]);
                    Select_flag = 2;
                    Linea_dlg dlg1 = new Linea_dlg();
                    DialogResult res1 = dlg1.ShowDialog();
                    if (res1 == DialogResult.OK)
                    {
                        panel1.Invalidate();
                        isel_selected = 0;
                        tipo_selezione = 0;
                    }
                }
                else
                {
                    // Cancelling the list clears all selection state. flagMouseDown is set to 1 in
                    // both outcomes.
                    isel_selected = 0;
                    tipo_selezione = 0;
                    Select_flag = 0;
                }
                flagMouseDown = 1;
            }

        }


        }

}
