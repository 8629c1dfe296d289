/*
 * Tests the theme dialogs, the scale dialog, statistics, the altitude click and the help menu on
 * sheet 047012, and the hatching and slope code of Scarpata and Scarpata1 on small synthetic
 * shapes written straight into ViewQ's static arrays. Dialog tests edit the grid row found by
 * symbol code and call the OK handler. They then find the symbol again by code in the matching
 * ViewQ array, because slot positions are not fixed. Paint tests call the private panel1_Paint
 * into a bitmap and count colours. Hatching tests draw through both drawers onto white and require
 * no dark pixel inside a hole.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TorbeVia;
using Xunit;

namespace TorbeVia.Tests
{
    /// <summary>Menus Temi, Scala and Info on an open sheet.</summary>
    public class TemiTests
    {
        private static DataGridView griglia(Form f)
        {
            // The predicate accepts any DataGridView, so each dialog is expected to hold a single
            // grid.
            return Ambiente.Trova<DataGridView>(f, g => true);
        }

        private static int riga(DataGridView g, string codice)
        {
            // Searches column 1 for the code by string comparison; a cell with a null value throws
            // here.
            for (int i = 0; i < g.Rows.Count; i++)
                if (g[1, i].Value.ToString() == codice) return i;
            // Throwing with the code keeps a missing row from turning into an index of -1 later.
            throw new Exception(codice + " non in elenco");
        }

        private static int simbolo(string codice, Func<int, string> cod, int n)
        {
            // The accessor lets one helper search any of the four ViewQ arrays over their first n
            // slots, n being the matching count such as nSimb or nSimbA.
            for (int i = 0; i < n; i++) if (cod(i) == codice) return i;
            throw new Exception(codice);
        }

        [Fact]
        public void LineeDialog_nascondeUnSimbolo()
        {
            Ambiente.Prepara("047012");
            Ambiente.Apri("047012");
            LineeDialog d = new LineeDialog();
            // Column 0 is the visibility check; unchecking 5L000SI must give that symbol visib 0.
            griglia(d)[0, riga(griglia(d), "5L000SI")].Value = false;

            Ambiente.Clic(d, "button1_Click");

            Assert.Equal(DialogResult.OK, d.DialogResult);
            Assert.Equal(0, ViewQ.vectS[simbolo("5L000SI", i => ViewQ.vectS[i].codice, ViewQ.nSimb)].visib);
            // A line symbol left checked keeps visib 1, so the dialog changes only the unchecked
            // row.
            Assert.Equal(1, ViewQ.vectS[simbolo("5L000SE", i => ViewQ.vectS[i].codice, ViewQ.nSimb)].visib);
        }

        [Fact]
        public void AreaDialog_nascondeUnSimbolo()
        {
            Ambiente.Prepara("047012");
            Ambiente.Apri("047012");
            AreaDialog d = new AreaDialog();
            griglia(d)[0, riga(griglia(d), "4A000BO")].Value = false;

            Ambiente.Clic(d, "button1_Click");

            Assert.Equal(0, ViewQ.vectA[simbolo("4A000BO", i => ViewQ.vectA[i].codice, ViewQ.nSimbA)].visib);
        }

        [Fact]
        public void TestoDialog_cambiaIlColore()
        {
            Ambiente.Prepara("047012");
            Ambiente.Apri("047012");
            TestoDialog d = new TestoDialog();
            // Only the cell's back colour is changed; that colour must reach the symbol's icolor.
            griglia(d)[3, riga(griglia(d), "2T000TO")].Style.BackColor = Color.Green;

            Ambiente.Clic(d, "button1_Click");

            Assert.Equal(Color.Green.ToArgb(), ViewQ.vectT[simbolo("2T000TO", i => ViewQ.vectT[i].codice, ViewQ.nSimbT)].icolor.ToArgb());
        }

        [Fact]
        public void PointDialog_cambiaIlColore()
        {
            Ambiente.Prepara("047012");
            Ambiente.Apri("047012");
            PointDialog d = new PointDialog();
            griglia(d)[3, riga(griglia(d), "2P000CH")].Style.BackColor = Color.Red;

            Ambiente.Clic(d, "button1_Click");

            Assert.Equal(Color.Red.ToArgb(), ViewQ.vectP[simbolo("2P000CH", i => ViewQ.vectP[i].codice, ViewQ.nSimbP)].icolor.ToArgb());
        }

        [Fact]
        public void Tratteggio_mostraLeAreeTratteggiate()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            // 1A000RO starts hidden on this sheet, and ticking both boxes must make it visible.
            int ro = simbolo("1A000RO", i => ViewQ.vectA[i].codice, ViewQ.nSimbA);
            Assert.Equal(0, ViewQ.vectA[ro].visib);
            Tratteggio d = new Tratteggio();
            Ambiente.Trova<CheckBox>(d, c => c.Name == "checkBox1").Checked = true;
            Ambiente.Trova<CheckBox>(d, c => c.Name == "checkBox2").Checked = true;

            Ambiente.Clic(d, "button1_Click");
            // Refresh and DoEvents let the view repaint before the flags and visibility are
            // checked.
            v.Refresh();
            Application.DoEvents();

            Assert.Equal(1, FormIniz.opzione_tratteggio);
            Assert.Equal(1, FormIniz.opzione_alt);
            // optSave must read 0 after the dialog.
            Assert.Equal(0, FormIniz.optSave);
            Assert.Equal(1, ViewQ.vectA[ro].visib);
        }

        // panel1_Paint into a bitmap first filled with black: the pixels of each colour
        private static Dictionary<int, int> Colori(ViewQ v)
        {
            // panel1 is read with GetField on ViewQ itself.
            Panel p = (Panel)typeof(ViewQ).GetField("panel1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(v);
            Dictionary<int, int> n = new Dictionary<int, int>();
            using (Bitmap b = new Bitmap(p.Width, p.Height))
            {
                using (Graphics g = Graphics.FromImage(b))
                {
                    // The black background makes any drawn colour stand out in the count.
                    g.Clear(Color.Black);
                    // An exception thrown inside panel1_Paint arrives wrapped in
                    // TargetInvocationException, which the drawing test relies on.
                    typeof(ViewQ).GetMethod("panel1_Paint", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(v, new object[] { p, new PaintEventArgs(g, p.ClientRectangle) });
                }
                for (int x = 0; x < b.Width; x++)
                    for (int y = 0; y < b.Height; y++)
                    {
                        int c = b.GetPixel(x, y).ToArgb();
                        // Maps each ARGB value to its number of pixels, so two paints can be
                        // compared colour by colour.
                        n[c] = n.ContainsKey(c) ? n[c] + 1 : 1;
                    }
            }
            return n;
        }

        // a line style without its '/' part stops that paint, not the later ones
        [Fact]
        public void Disegno_interrottoDaUnoStileSenzaBarra_iSuccessiviDisegnano()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            int strada = simbolo("5L000SI", i => ViewQ.vectS[i].codice, ViewQ.nSimb);
            // A style of just "3" has no '/' part.
            ViewQ.vectS[strada].tratto = "3";

            Assert.Throws<TargetInvocationException>(() => Colori(v));
            // attesaFlag must read 0 after the failed paint.
            Assert.Equal(0, ViewQ.attesaFlag);

            // With the '/' part restored, the next paint runs to the end and leaves white pixels
            // on the black background.
            ViewQ.vectS[strada].tratto = "3 / 0.35";
            Assert.True(Colori(v).ContainsKey(Color.White.ToArgb()));
        }

        // an area border with decimals, on a machine with Italian settings: the same map as in English
        [Fact]
        public void BordoAreaConDecimali_ugualeConImpostazioniItaliane()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            // The border value has decimals; under it-IT the decimal separator is a comma, so
            // reading "2.5" or "0.13" with the current culture would change the drawing.
            ViewQ.vectA[simbolo("4A000ED", i => ViewQ.vectA[i].codice, ViewQ.nSimbA)].bordo = "2.5 / 0.13";
            System.Globalization.CultureInfo prima = System.Threading.Thread.CurrentThread.CurrentCulture;
            Dictionary<int, int> en, it;
            try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                en = Colori(v);
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("it-IT");
                it = Colori(v);
            }
            finally
            {
                // The culture is restored even if a paint throws, so later tests run under the
                // original culture.
                System.Threading.Thread.CurrentThread.CurrentCulture = prima;
            }

            // xUnit compares dictionaries entry by entry, so both cultures must give the same
            // pixel count for every colour.
            Assert.Equal(en, it);
        }

        // area 0 made of the given rings (the first the outline, then the holes), drawn 1:1 on the view
        private static void area(params Point[][] anelli)
        {
            // Rings are concatenated into PA, and Parts_string lists each ring's start index
            // followed by a comma. For example, two rings of five points give "0,5," and nVertices
            // 10.
            List<Point> pa = new List<Point>();
            string parti = "";
            foreach (Point[] a in anelli)
            {
                parti += pa.Count + ",";
                pa.AddRange(a);
            }
            ViewQ.PA = pa.ToArray();
            ViewQ.vectShapesA = new[] { new ViewQ.vShapesA { nVertices = pa.Count, nParts = anelli.Length, Parts_string = parti } };
            // Zero origin and offset with scale 1 place each map point on the pixel with the same
            // coordinates.
            ViewQ.Xmin = ViewQ.Ymin = ViewQ.Xoff = ViewQ.Yoff = 0;
            ViewQ.scalaX = ViewQ.scalaY = 1;
        }

        private static Point[] rettangolo(int x0, int y0, int x1, int y1)
        {
            // Five points, the last one closing the ring back on the first corner.
            return new[] { new Point(x0, y0), new Point(x1, y0), new Point(x1, y1), new Point(x0, y1), new Point(x0, y0) };
        }

        // the hatching of area 0 by both drawers (Graphics and BufferedGraphics): dark pixels inside r
        private static void senzaTratteggio(Rectangle r, Action<Graphics> scarpata, Action<BufferedGraphics> scarpata1)
        {
            // Pass 0 gives the buffer's Graphics to the Graphics drawer, and pass 1 gives the
            // whole buffer to the BufferedGraphics drawer. Each pass starts from a fresh white
            // 400×300 bitmap.
            for (int n = 0; n < 2; n++)
                using (Bitmap b = new Bitmap(400, 300))
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.Clear(Color.White);
                    using (BufferedGraphics buf = BufferedGraphicsManager.Current.Allocate(g, new Rectangle(0, 0, 400, 300)))
                    {
                        buf.Graphics.Clear(Color.White);
                        if (n == 0) scarpata(buf.Graphics); else scarpata1(buf);
                        // Render copies the buffer into the bitmap, so the pixels read below are
                        // those the drawer produced.
                        buf.Render(g);
                    }
                    // A pixel with red below 128 counts as dark. Any dark pixel inside r fails the
                    // pass, and the message names the drawer and the count.
                    int neri = 0;
                    for (int x = r.Left; x < r.Right; x++)
                        for (int y = r.Top; y < r.Bottom; y++)
                            if (b.GetPixel(x, y).R < 128) neri++;
                    Assert.True(neri == 0, (n == 0 ? "Scarpata " : "Scarpata1 ") + neri);
                }
        }

        // beach hatching with a comb-shaped hole and a square one on the same rows, dash grid right of the holes
        [Fact]
        public void Arenile_lasciaVuotiIBuchi()
        {
            Ambiente.Prepara();
            // The comb's top edge runs from (20,30) to (144,30). The loop, from i 15 down to 0,
            // adds 16 teeth from x 20+8i to 24+8i that reach y 100, with 4-unit gaps back up to y
            // 40. The ring closes at (20,30).
            List<Point> pettine = new List<Point> { new Point(20, 30), new Point(144, 30) };
            for (int i = 15; i >= 0; i--)
            {
                pettine.Add(new Point(24 + 8 * i, 100));
                pettine.Add(new Point(20 + 8 * i, 100));
                if (i > 0) { pettine.Add(new Point(20 + 8 * i, 40)); pettine.Add(new Point(16 + 8 * i, 40)); }
            }
            pettine.Add(new Point(20, 30));
            // The outline spans almost the whole bitmap, and the square hole from (200,50) to
            // (300,90) shares the comb's rows.
            area(rettangolo(10, 10, 390, 290), pettine.ToArray(),
                new[] { new Point(200, 90), new Point(200, 50), new Point(300, 50), new Point(300, 90), new Point(200, 90) });
            Pen p = new Pen(Color.Black);
            // The vertex count passed to the drawers is the whole of PA, all three rings.
            int nv = ViewQ.PA.Length;

            // Only the inside of the square hole is checked, inset 3 units at the left and top and
            // 2 at the right and bottom.
            senzaTratteggio(Rectangle.FromLTRB(203, 53, 298, 88),
                g => new Scarpata().arenile1(g, p, nv, 6, 4, 7, 47, 0, 0),
                b => new Scarpata1().arenile1(b, p, nv, 6, 4, 7, 47, 0, 0));
        }

        // fixed-angle rock hatching: a slanted one around a hole, a printed one, one on a U-shaped outline
        [Fact]
        public void Roccia22_lasciaVuotiIlBucoEFuori()
        {
            Ambiente.Prepara();
            Pen p = new Pen(Color.Black);
            // The checked rectangle sits 4 units inside the 100–200 hole on each side.
            Rectangle buco = Rectangle.FromLTRB(104, 104, 196, 196);
            area(rettangolo(20, 20, 280, 280), rettangolo(100, 100, 200, 200));

            senzaTratteggio(buco,
                g => new Scarpata().roccia22(g, p, 10, 6, 4, 7, 30, 0, 0),
                b => new Scarpata1().roccia22(b, p, 10, 6, 4, 7, 30, 0, 0));

            // printed 1:1 while the view shows the map at half scale
            ViewQ.scalaX = ViewQ.scalaY = 0.5f;
            // The view is at 0.5 while Print has origin 0 and scale 1. The calls below differ from
            // the view case in the value 0 where 30 stood and in the last argument, 1.
            Print.Xorig = Print.Yorig = 0;
            Print.scalaX = Print.scalaY = 1;
            senzaTratteggio(buco,
                g => new Scarpata().roccia22(g, p, 10, 6, 4, 7, 0, 0, 1),
                b => new Scarpata1().roccia22(b, p, 10, 6, 4, 7, 0, 0, 1));

            // the hole in the right arm: nothing between the arms
            area(new[] { new Point(20, 20), new Point(120, 20), new Point(120, 200), new Point(180, 200), new Point(180, 20),
                new Point(280, 20), new Point(280, 280), new Point(20, 280), new Point(20, 20) }, rettangolo(200, 60, 260, 140));
            // The outline's arms span x 20–120 and 180–280, joined below y 200. The checked gap, x
            // 124–176 and y 24–196, lies between the arms and outside the area, while the hole
            // sits in the right arm.
            senzaTratteggio(Rectangle.FromLTRB(124, 24, 176, 196),
                g => new Scarpata().roccia22(g, p, 14, 6, 4, 7, 0, 0, 0),
                b => new Scarpata1().roccia22(b, p, 14, 6, 4, 7, 0, 0, 0));
        }

        // slope of a rock area between the 400 contour (the first line of the sheet) and the 300 one,
        // with a contour of elevation 0 across it
        [Fact]
        public void Roccia_laPendenzaIgnoraLaCurvaSenzaQuota()
        {
            Ambiente.Prepara();
            List<Point> anello = new List<Point>();
            // The ring is a 100 by 20 rectangle from y 10 to 30, with a vertex every 20 units on
            // its long sides.
            for (int x = 0; x <= 100; x += 20) anello.Add(new Point(x, 10));
            for (int x = 100; x >= 0; x -= 20) anello.Add(new Point(x, 30));
            anello.Add(new Point(0, 10));
            area(anello.ToArray());
            List<Point> pl = new List<Point>();
            ViewQ.vectShapes = new ViewQ.vShapesL[3];
            string[] quote = { "400", "300", "0" };
            // The contours run along y 40 (400), y 0 (300) and y 20 (0), from x -60 to 160. Each
            // ends with an extra point at x 160, at y -10, 50 and 50. The 0 contour also starts
            // with (-60,0), so it crosses the middle of the area.
            int[] yCurva = { 40, 0, 20 }, yFine = { -10, 50, 50 };
            for (int c = 0; c < 3; c++)
            {
                int inizio = pl.Count;
                if (c == 2) pl.Add(new Point(-60, 0));
                for (int x = -60; x <= 160; x += 10) pl.Add(new Point(x, yCurva[c]));
                pl.Add(new Point(160, yFine[c]));
                List<Point> v = pl.GetRange(inizio, pl.Count - inizio);
                // pntpL is the contour's first index in PL. PointA and PointB hold its box from x
                // -60 to 160, between the lowest and highest Y of its own vertices.
                ViewQ.vectShapes[c] = new ViewQ.vShapesL { pntSimb = 0, nVertices = v.Count, pntpL = inizio, quota = quote[c],
                    PointA = new Point(-60, v.Min(q => q.Y)), PointB = new Point(160, v.Max(q => q.Y)) };
            }
            ViewQ.PL = pl.ToArray();
            // Every contour's pntSimb is 0, so the code given to vectS[0] applies to all three.
            ViewQ.vectS[0].codice = "1L000CI";
            ViewQ.nShapes = 3;

            foreach (Type t in new[] { typeof(Scarpata), typeof(Scarpata1) })
            {
                // The first argument is area index 0. Invoke writes the method's second,
                // by-reference value back into arg[1].
                object[] arg = { 0, 0.0 };
                t.GetMethod("calcolo_inclinazione", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Activator.CreateInstance(t), arg);
                // Both classes must give Atan2(20,100), about 0.1974, to six decimals, whatever
                // the 0 contour crossing the area.
                Assert.Equal(Math.Atan2(20, 100), (double)arg[1], 6);
            }
        }

        // Temi > Modifica codici on a sheet without labels runs through
        [Fact]
        public void ModificaCodici_suElementoSenzaTesti()
        {
            Ambiente.Prepara("047012");
            // The label files are rewritten with zero records and zero shapes, so the sheet opens
            // with no text symbols, as the assert below confirms.
            Ambiente.Sostituisci("047012", "text_dbf.txt", "numero records:      0");
            Ambiente.Sostituisci("047012", "text_shp.txt", "Shapefile type: MultiPointZ  # of Shape:    0; # of Points: 0", "File Bounds: 0, 0, 0, 0");
            Ambiente.Apri("047012");
            Assert.Equal(0, ViewQ.nSimbT);

            // The test passes if the menu handler returns without throwing, and the window is
            // disposed afterwards.
            using (MainWindow mw = new MainWindow())
                Ambiente.Clic(mw, "modificaCodiciToolStripMenuItem_Click");
        }

        [Fact]
        public void AltraScala_imposta1a3500()
        {
            Ambiente.Prepara("047012");
            Ambiente.Apri("047012");
            AltraScala d = new AltraScala();
            // 3500 is typed as the scale denominator.
            Ambiente.Trova<TextBox>(d, t => true).Text = "3500";

            Ambiente.Clic(d, "button1_Click");

            Assert.Equal(DialogResult.OK, d.DialogResult);
            // The expected value uses the same float division, so an exact comparison holds.
            Assert.Equal(ViewQ.scalaIniziale / 3500F, ViewQ.scalaXY);
        }

        [Fact]
        public void AltraScala_rifiutaUnValoreNonNumerico()
        {
            Ambiente.Prepara("047012");
            Ambiente.Apri("047012");
            float prima = ViewQ.scalaXY;
            List<string> testi = new List<string>();
            AltraScala d = new AltraScala();
            Ambiente.Trova<TextBox>(d, t => true).Text = "abc";
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK, testi));

            Ambiente.Clic(d, "button1_Click");

            Assert.Contains("scala non valida", testi[0]);
            Assert.NotEqual(DialogResult.OK, d.DialogResult);
            // After the refusal scalaXY is unchanged.
            Assert.Equal(prima, ViewQ.scalaXY);
        }

        [Fact]
        public void Stat_contaGliOggettiDellElementoAperto()
        {
            Ambiente.Prepara("047012");
            List<string> testi = new List<string>();
            // The first load runs before any sheet is open, so its message is testi[0], and the
            // message after Apri is testi[1].
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK, testi));
            new stat().load();
            Ambiente.Apri("047012");
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK, testi));

            new stat().load();

            Assert.Contains("nessun elemento aperto", testi[0]);
            // The counts are those of sheet 047012 as prepared.
            Assert.Contains("linee: 8", testi[1]);
            Assert.Contains("vertici delle linee: 48", testi[1]);
            Assert.Contains("waypoints: 1", testi[1]);
        }

        // the left click in altitude mode on a vertex of the first contour line (300 m)
        [Fact]
        public void ComputeAlt1_mostraLaQuotaDellaCurvaVicina()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            List<string> testi = new List<string>();
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK, testi));

            // The point is in map coordinates, near a vertex of the sheet's first contour line.
            typeof(ViewQ).GetMethod("compute_Alt1", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(v, new object[] { new Point(1651925, 5044806) });

            Assert.Contains("quota 300", testi[0]);

            // a vertex of the 350 m line 35 m to the east at the click's level: the 300 m vertex,
            // 4 m to the south, is nearer
            ViewQ.PL[ViewQ.vectShapes[1].pntpL + 7] = new Point(1651960, 5044810);
            ViewQ.vectShapes[1].PointA.Y = 5044800;
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK, testi));
            typeof(ViewQ).GetMethod("compute_Alt1", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(v, new object[] { new Point(1651925, 5044810) });

            // The nearer vertex decides: 4 units to the 300 m vertex against 35 to the moved 350 m
            // vertex.
            Assert.Contains("quota 300", testi[1]);
        }

        [Fact]
        public void Guida_senzaManuale_loDiceInveceDiFermarsi()
        {
            Ambiente.Prepara();
            // The working directory is switched to the data folder and restored in finally, so
            // later tests keep the original directory.
            string cartella = Environment.CurrentDirectory;
            List<string> testi = new List<string>();
            try
            {
                Environment.CurrentDirectory = Ambiente.Dati;
                Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK, testi));
                Ambiente.Clic(new MainWindow(), "aiutoToolStripMenuItem_Click");
            }
            finally
            {
                Environment.CurrentDirectory = cartella;
            }

            // The message names the missing manual file, and the handler returns instead of
            // throwing.
            Assert.Contains("TorbeVia Manuale Utenti.doc", testi[0]);
        }
    }
}
