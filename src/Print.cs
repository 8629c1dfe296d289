using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using PdfFileWriter;

namespace TorbeVia
{
    /// <summary>
    /// File > Stampa. With no print area chosen it starts the choice: the view tracks the
    /// rectangle that the user drags on the map (ViewQ.Mouse.cs, TrackPrintArea 1..3). With an area
    /// chosen it asks the scale and the file, and writes the map inside the area to a PDF page
    /// of the area's size at that scale, in millimetres.
    /// </summary>
    public partial class Print : Form
    {
        // Print transform, read also by Scarpata: page (mm) = (map - ViewQ.Xmin) * scalaX + Xorig,
        // with Y upwards as in PDF.
        public static int Xorig, Yorig;
        public static float scalaX, scalaY;

        // Symbol sizes are given in screen pixels: on paper a pixel is 1/96 inch.
        private const float mmPixel = 25.4F / 96;
        private static readonly NumberFormatInfo nfo = new CultureInfo("en-US", false).NumberFormat;
        private static readonly char[] chSep = { ',', '/' };

        public Print()
        {
            InitializeComponent();
        }

        private void Print_Load(object sender, EventArgs e)
        {
            if (MainWindow.formViewQQ == null)
            {
                MessageBox.Show("nessun elemento aperto: aprire prima un elemento");
                Close();
                return;
            }
            // Without a whole rectangle the choice starts again: the next press on the map is its
            // first corner.
            if ((ViewQ.TrackPrintArea != 3) || (ViewQ.tpaPoint1.X == ViewQ.tpaPoint2.X) || (ViewQ.tpaPoint1.Y == ViewQ.tpaPoint2.Y))
            {
                ViewQ.TrackPrintArea = 1;
                MainWindow.bformViewQQ = true;
                MessageBox.Show("trascinare col mouse il rettangolo da stampare, poi scegliere di nuovo Stampa");
                Close();
            }
        }

        // stampa
        private void button1_Click(object sender, EventArgs e)
        {
            int scala;
            if (!Int32.TryParse(textBox1.Text.Trim(), out scala) || (scala <= 0))
            {
                MessageBox.Show("scala non valida");
                return;
            }
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "pdf (*.pdf)|*.pdf";
            sfd.FileName = FormIniz.nameElement + ".pdf";
            if (sfd.ShowDialog() != DialogResult.OK)
                return;
            if (stampa(sfd.FileName, scala) != 0)
                return;
            ViewQ.TrackPrintArea = 0;
            MainWindow.bformViewQQ = true;
            DialogResult = DialogResult.OK;
        }

        // annulla: the chosen area is dropped
        private void button2_Click(object sender, EventArgs e)
        {
            ViewQ.TrackPrintArea = 0;
            MainWindow.bformViewQQ = true;
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>Writes the area tpaPoint1-tpaPoint2 at 1:scala; 0 = ok, 1 = file not written.</summary>
        private int stampa(string fileName, int scala)
        {
            int xa = Math.Min(ViewQ.tpaPoint1.X, ViewQ.tpaPoint2.X);
            int xb = Math.Max(ViewQ.tpaPoint1.X, ViewQ.tpaPoint2.X);
            int ya = Math.Min(ViewQ.tpaPoint1.Y, ViewQ.tpaPoint2.Y);
            int yb = Math.Max(ViewQ.tpaPoint1.Y, ViewQ.tpaPoint2.Y);
            // Map units are metres: at 1:5000 a metre is 0.2 mm. The page is the area itself, so
            // whatever lies outside it falls off the page.
            scalaX = 1000F / scala;
            scalaY = scalaX;
            Xorig = -(int)Math.Round((xa - ViewQ.Xmin) * scalaX);
            Yorig = -(int)Math.Round((ya - ViewQ.Ymin) * scalaY);
            float larg = (xb - xa) * scalaX;
            float alt = (yb - ya) * scalaY;

            PdfDocument doc = new PdfDocument(larg, alt, 72 / 25.4);
            PdfContents c = new PdfContents(new PdfPage(doc));
            // Texts and point symbols are sized for 1:5000, as on screen.
            float fTesto = 5000F / scala;
            linee(c);
            testi(c, fTesto);
            punti(c, fTesto);
            aree(c);

            // 500 m grid and frame
            c.SetColorStroking(Color.Black);
            c.SetLineWidth(0.1);
            for (int j = 0; (j < 20) && (ViewQ.retic[j].X != 0); j++)
                if ((ViewQ.retic[j].X > xa) && (ViewQ.retic[j].X < xb))
                    riga(c, new Point(ViewQ.retic[j].X, ya), new Point(ViewQ.retic[j].X, yb));
            for (int j = 0; (j < 20) && (ViewQ.retic[j].Y != 0); j++)
                if ((ViewQ.retic[j].Y > ya) && (ViewQ.retic[j].Y < yb))
                    riga(c, new Point(xa, ViewQ.retic[j].Y), new Point(xb, ViewQ.retic[j].Y));
            c.SetLineWidth(0.5);
            c.DrawLine(0, 0, larg, 0);
            c.DrawLine(larg, 0, larg, alt);
            c.DrawLine(larg, alt, 0, alt);
            c.DrawLine(0, alt, 0, 0);
            c.DrawText(10, 4, alt - 8, 0, FormIniz.nameElement + "  -  " + ViewQ.IDtavol + "      scala 1:" + scala);

            try
            {
                doc.CreateFile(fileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show("impossibile scrivere " + fileName + ": " + ex.Message);
                return 1;
            }
            return 0;
        }

        private static PointF pagina(Point p)
        {
            return new PointF((p.X - ViewQ.Xmin) * scalaX + Xorig, (p.Y - ViewQ.Ymin) * scalaY + Yorig);
        }

        private static void riga(PdfContents c, Point a, Point b)
        {
            PointF pa = pagina(a), pb = pagina(b);
            c.DrawLine(pa.X, pa.Y, pb.X, pb.Y);
        }

        private static void spezzata(PdfContents c, PointF[] pt)
        {
            for (int k = 0; k < pt.Length - 1; k++)
                c.DrawLine(pt[k].X, pt[k].Y, pt[k + 1].X, pt[k + 1].Y);
        }

        // The print width in mm follows the '/' of tratto and bordo ("1 / 0.13"); 0.13 without it.
        private static float spessore(string tratto)
        {
            float w;
            if (!Single.TryParse(tratto.Substring(tratto.IndexOf('/') + 1), NumberStyles.Float, nfo, out w))
                w = 0.13F;
            return w;
        }

        // Values before the '/' of a symbol descriptor, from screen pixels to mm.
        private static float[] valori(string tratto)
        {
            string[] words = tratto.Substring(0, tratto.IndexOf('/')).Split(chSep);
            float[] v = new float[words.Length];
            for (int i = 0; i < words.Length; i++)
            {
                Single.TryParse(words[i], NumberStyles.Float, nfo, out v[i]);
                v[i] *= mmPixel;
            }
            return v;
        }

        /// <summary>Line symbols, with the skip rules of the screen (ViewQ.Disegno.cs).</summary>
        private void linee(PdfContents c)
        {
            Scarpata danno = new Scarpata();
            for (int jj = 0; jj < ViewQ.nShapes; jj++)
            {
                ViewQ.vShapesL sh = ViewQ.vectShapes[jj];
                if ((sh.modifica == 2) || (sh.modifica == 5) || (sh.modifica == 7) || (sh.nVertices < 2)) { continue; }
                ViewQ.SimbL s = ViewQ.vectS[sh.pntSimb];
                if ((s.selected == 0) || (s.visib == 0)) { continue; }
                PointF[] pt = new PointF[sh.nVertices];
                for (int k = 0; k < sh.nVertices; k++)
                    pt[k] = pagina(ViewQ.PL[sh.pntpL + k]);
                float w = spessore(s.tratto);
                c.SetColorStroking(s.icolor);
                c.SetLineWidth(w);
                float[] v;
                switch (s.penType)
                {
                    case 11:
                    case 12:
                    case 13:
                        // dash, gap, barb spacing, width
                        v = valori(s.tratto);
                        danno.scarpata(c, pt, w, v[0], v[1], v[2], jj, s.penType);
                        break;
                    case 26:
                        // dash, gap, dot diameter, dot spacing, width
                        v = valori(s.tratto);
                        spezzata(c, pt);
                        if (v[2] > 0)
                            danno.limiteDiBosco(c, pt, w, v[0], v[1], v[3], v[2], jj);
                        break;
                    case 33:
                    case 43:
                    case 44:
                    case 60:
                        v = valori(s.tratto);
                        danno.dashLine(c, pt, w, new double[] { v[0], v[1] }, s.penType, jj);
                        break;
                    default:
                        spezzata(c, pt);
                        break;
                }
            }
        }

        /// <summary>Labels, whole, on their anchor, turned by GMrotation.</summary>
        private void testi(PdfContents c, float fTesto)
        {
            for (int jj = 0; jj < ViewQ.nShapesT; jj++)
            {
                ViewQ.vShapesT sh = ViewQ.vectShapesT[jj];
                if ((sh.selected == 0) || (sh.modifica == 2) || (sh.modifica == 5) || (sh.modifica == 7)) { continue; }
                ViewQ.SimbT s = ViewQ.vectT[sh.pntSimb];
                if ((s.selected == 0) || (s.visib == 0)) { continue; }
                PointF p = pagina(sh.XX);
                c.SetColorStroking(s.icolor);
                c.DrawText(s.iFont.Size * fTesto, p.X, p.Y, sh.GMrotation, sh.testo.Trim());
            }
        }

        /// <summary>
        /// Point symbols drawn with lines: type 1 (small circle) and the vector types 61-64 (in
        /// red, as on screen). Bitmap symbols (2-60) are not printed.
        /// </summary>
        private void punti(PdfContents c, float fTesto)
        {
            for (int jj = 0; jj < ViewQ.nShapesP; jj++)
            {
                ViewQ.vShapesP sh = ViewQ.vectShapesP[jj];
                if ((sh.selected == 0) || (sh.modifica == 2) || (sh.modifica == 5) || (sh.modifica == 7)) { continue; }
                ViewQ.SimbP s = ViewQ.vectP[sh.pntSimb];
                if ((s.selected == 0) || (s.visib == 0)) { continue; }
                PointF p = pagina(sh.XX);
                if (s.simbolo == 1)
                {
                    float d = 4 * mmPixel * fTesto;
                    c.SetColorStroking(Color.Black);
                    c.SetLineWidth(mmPixel);
                    c.DrawOval(p.X - d / 2, p.Y - d / 2, d, d, PaintOp.CloseStroke);
                    continue;
                }
                if (s.simbolo <= 60) { continue; }
                // Same angle rule as the screen.
                float ang = -sh.GMrotation;
                if ((ang != 0) && (jj < 61)) { ang = ang + 90; }
                float fact = sh.dimensione;
                if (fact == 0) { fact = s.dimensione; }
                // pen width, size, third value (flag staff, circle height)
                float[] v = valori(s.paramSimb);
                float f = fact / 100 * fTesto;
                float a1 = v[1] * f;
                float a2 = (v.Length > 2) ? v[2] * f : 0;
                c.SetColorStroking(Color.Red);
                c.SetLineWidth(v[0]);
                switch (s.simbolo)
                {
                    case 61: // distanza
                        simbolo(c, p, -ang, new PointF(-a1, 0), new PointF(a1, 0));
                        break;
                    case 62: // croce
                        float cx = a1 * (float)Math.Cos(Math.PI / 6), cy = a1 * (float)Math.Sin(Math.PI / 6);
                        simbolo(c, p, ang, new PointF(-cx, cy), new PointF(cx, -cy));
                        simbolo(c, p, ang, new PointF(-cx, -cy), new PointF(cx, cy));
                        break;
                    case 63: // bandiera
                        simbolo(c, p, ang, new PointF(0, 0), new PointF(-1.5F * a1, -a1), new PointF(-1.5F * a1, -0.333F * a1),
                            new PointF(-a2, -0.333F * a1), new PointF(-a2, 0.333F * a1), new PointF(-1.5F * a1, 0.333F * a1),
                            new PointF(-1.5F * a1, a1), new PointF(0, 0));
                        break;
                    case 64: // cerchio
                        c.DrawOval(p.X - a1 / 2, p.Y - a2 / 2, a1, a2, PaintOp.CloseStroke);
                        break;
                }
            }
        }

        // Polyline given in screen terms around the point (y downwards, turned by ang degrees
        // clockwise), drawn at page point p.
        private static void simbolo(PdfContents c, PointF p, float ang, params PointF[] loc)
        {
            double r = ang * Math.PI / 180;
            PointF[] pt = new PointF[loc.Length];
            for (int i = 0; i < loc.Length; i++)
            {
                double x = loc[i].X * Math.Cos(r) - loc[i].Y * Math.Sin(r);
                double y = loc[i].X * Math.Sin(r) + loc[i].Y * Math.Cos(r);
                pt[i] = new PointF(p.X + (float)x, p.Y - (float)y);
            }
            spezzata(c, pt);
        }

        /// <summary>Area outlines (border types 1 and 5, as on screen) and the beach fill.</summary>
        private void aree(PdfContents c)
        {
            Scarpata danno = new Scarpata();
            for (int jj = 0; jj < ViewQ.nShapesA; jj++)
            {
                ViewQ.vShapesA sh = ViewQ.vectShapesA[jj];
                ViewQ.SimbA s = ViewQ.vectA[sh.pntSimb];
                if ((s.selected == 0) || (sh.modifica == 2) || (sh.modifica == 5) || (sh.modifica == 7) || (s.visib == 0)) { continue; }
                if ((s.codice_bordo != 1) && (s.codice_bordo != 5)) { continue; }
                // ring j covers prtA[j] up to prtA[j+1]
                int[] prtA = new int[sh.nParts + 1];
                if (sh.nParts > 1)
                {
                    string[] words = sh.Parts_string.Split(chSep);
                    for (int j = 0; j < sh.nParts; j++)
                        prtA[j] = Int32.Parse(words[j]);
                }
                prtA[sh.nParts] = sh.nVertices;
                c.SetColorStroking(s.icolor);
                c.SetLineWidth(spessore(s.bordo));
                PointF[] anello = null;
                for (int j = 0; j < sh.nParts; j++)
                {
                    PointF[] pt = new PointF[prtA[j + 1] - prtA[j]];
                    for (int k = 0; k < pt.Length; k++)
                        pt[k] = pagina(ViewQ.PA[sh.pntPA + prtA[j] + k]);
                    spezzata(c, pt);
                    if (j == 0) { anello = pt; }
                }
                if ((s.codice_camp == 1) && (anello.Length > 1))
                {
                    // dash, gap, width, row spacing, row offset
                    float[] v = valori(s.campitura);
                    c.SetLineWidth(v[2]);
                    danno.arenile(c, anello, v[0], v[1], v[3], v[4], jj);
                }
            }
        }
    }
}
