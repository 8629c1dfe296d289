/*
 * Tests TorbeVia's sheet conversions and sheet pickers against small generated data. Ctr writes
 * dBASE and shapefile layers into the temporary folder that Ambiente.Prepara creates. Each test
 * queues answers for the dialogs the code will open, then runs convert1, convert with splitFiles,
 * Extract1 or a FormIniz button handler. It checks the text files written, the archives, and the
 * counts that ViewQ holds once the sheet is reopened. Prepara must come first in every test,
 * because it resets the settings and the static state that the program shares; answers must be
 * queued before the call that opens their dialogs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TorbeVia;
using Xunit;
using Zip;

namespace TorbeVia.Tests
{
    /// <summary>
    /// Every result is read from static fields of ViewQ, FormIniz, Quadro3 and QuadroUnione3, so
    /// each test relies on starting from Prepara's reset.
    /// </summary>
    public class ConversioneTests
    {
        [Fact]
        public void Convert1_cartellaCtr_scriveIFileDiTestoEArchiviaLElemento()
        {
            Ambiente.Prepara();
            // a dot in the folder path, and an element other than 047012
            string cartella = Ctr.Cartella(Ambiente.Dati + "ctr.047011/", "047011");
            // Five answers are queued although a clean run shows only one box. Any extra box, such
            // as an error, is then closed and its text recorded instead of blocking the run, and
            // Assert.Single catches it.
            List<string> testi = new List<string>();
            for (int i = 0; i < 5; i++) Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK, testi));

            Assert.Equal(0, new convert1().convert(cartella));

            Assert.Single(testi);   // "eseguita la conversione", no error box before it
            string lavoro = FormIniz.quadroUnione5000;
            // The expected counts follow from Ctr.Cartella. There are 8 lines: 3 contours, plus
            // one each in ASTEVIA, IDROGRAF, DISCONT, ASTEFLU and VIABILIT. There are 3 texts, 2
            // elevation points, and 3 areas (2 in AREE_TER and 1 in VEGET_A).
            Assert.Equal("numero records: 8", File.ReadLines(lavoro + "line_dbf.txt").First());
            Assert.Equal("numero records: 3", File.ReadLines(lavoro + "text_dbf.txt").First());
            Assert.Equal("numero records: 2", File.ReadLines(lavoro + "point_dbf.txt").First());
            Assert.Equal("numero records: 3", File.ReadLines(lavoro + "area_dbf.txt").First());
            Assert.Contains("# of Shape: 8;", File.ReadLines(lavoro + "line_shp.txt").First());
            Assert.Contains("# of Shape:  3;", File.ReadLines(lavoro + "text_shp.txt").First());
            Assert.Contains("# of Shape:  2;", File.ReadLines(lavoro + "point_shp.txt").First());
            Assert.Contains("# of Shape: 3;", File.ReadLines(lavoro + "area_shp.txt").First());
            // The archive must be named only after the converted element, so no archive of the
            // other sheet code appears.
            Assert.False(File.Exists(FormIniz.cartellaElementi_isolati + "047012.zip"));

            // Reopening the archive through the program's own open path must give back the same
            // counts that the text files report.
            ViewQ v = Ambiente.Apri("047011");
            Assert.Equal(8, ViewQ.nShapes);
            Assert.Equal(3, ViewQ.nShapesT);
            Assert.Equal(2, ViewQ.nShapesP);
            Assert.Equal(3, ViewQ.nShapesA);
        }

        [Fact]
        public void Convert1_codiciNonPrevistiStratoMancanteECampiVuoti_siConverteESiRiapre()
        {
            Ambiente.Prepara();
            string d = Ctr.Cartella(Ambiente.Dati + "ctr/", "047012");
            // This is the corner that Cartella uses for 047012, so the rewritten layers overlay
            // the ones it made.
            int x = 1649200, y = 5044400;
            // in every table a code that the conversion does not know, among known ones
            Ctr.Linee(d, "CURVE", "047012", new[] { "1001", "1099", "1003" }, x, y);
            // a contour with blank numbers (the integer field and the elevation)
            Ctr.Dbf(d + "CURVE.dbf", Ctr.LINEE, new[] { "1", "047012", "CURVE", "1001", "", "", "", "", "", "", "300" },
                new[] { "2", "047012", "CURVE", "1099", "", "", " ", "", "", "", " " },
                new[] { "3", "047012", "CURVE", "1003", "", "", "", "", "", "", "320" });
            // Linee rewrites both the .dbf and the shapes of a layer that Cartella made. ASTEVIA,
            // IDROGRAF, ASTEFLU and VIABILIT now hold 2, 3, 2 and 2 lines, each set including one
            // unknown code.
            Ctr.Linee(d, "ASTEVIA", "047012", new[] { "A217", "A299" }, x + 100, y);
            Ctr.Linee(d, "IDROGRAF", "047012", new[] { "0401", "0499", "0414" }, x + 200, y);
            Ctr.Linee(d, "ASTEFLU", "047012", new[] { "A401", "A499" }, x + 400, y);
            Ctr.Linee(d, "VIABILIT", "047012", new[] { "0217", "0299" }, x + 500, y);
            // Only TESTI.dbf is rewritten here; Cartella's three TESTI point shapes stay, one for
            // each row.
            Ctr.Dbf(d + "TESTI.dbf", Ctr.TESTI,
                new[] { "", "", "", "", "1", "047012", "testo", "1407", "", "", "", "", "", "Casa Torbe", "0" },
                new[] { "", "", "", "", "2", "047012", "testo", "1499", "", "", "", "", "", "Sconosciuto", "0" },
                new[] { "", "", "", "", "3", "047012", "testo", "1416", "", "", "", "", "", "Fontana", "0" });
            // Only the table is rewritten; Cartella's two PUNTI_Q shapes stay. The second row
            // carries the unknown code 1199.
            Ctr.Dbf(d + "PUNTI_Q.dbf", Ctr.PUNTI,
                new[] { "", "", "", "", "1", "047012", "quota", "1102", "", "", "", "", "", "512.4", "0" },
                new[] { "", "", "", "", "2", "047012", "quota", "1199", "", "", "", "", "", "530.1", "0" });
            // AREE_TER keeps Cartella's two squares. VEGET_A is given a second square, so that
            // each of its two rows has a shape.
            Ctr.Dbf(d + "AREE_TER.dbf", Ctr.AREE, new[] { "1", "047012", "roccia", "1301" }, new[] { "2", "047012", "altro", "1399" });
            Ctr.Dbf(d + "VEGET_A.dbf", Ctr.AREE, new[] { "1", "047012", "bosco", "0504" }, new[] { "2", "047012", "altro", "0599" });
            Ctr.Shp(d + "VEGET_A", 15, Ctr.Quadrato(x + 1000, y + 300, 600), Ctr.Quadrato(x + 1800, y + 300, 600));
            // no escarpments in the sheet
            foreach (string f in Directory.GetFiles(d, "DISCONT.*")) File.Delete(f);
            List<string> testi = new List<string>();
            // Eight answers are queued for four expected boxes, so any unexpected box is recorded
            // rather than left open.
            for (int i = 0; i < 8; i++) Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK, testi));

            Assert.Equal(0, new convert1().convert(d));

            // Only the unknown codes of IDROGRAF, ASTEFLU and VIABILIT raise a box, in that order,
            // before the closing message. The unknown contour, text, point and area codes pass
            // without one.
            Assert.Equal(4, testi.Count);
            Assert.Contains("0499", testi[0]);
            Assert.Contains("A499", testi[1]);
            Assert.Contains("0299", testi[2]);
            Assert.Equal("eseguita la conversione", testi[3]);
            Ambiente.Apri("047012");
            // There are 12 lines: 3 contours, 2 in ASTEVIA, 3 in IDROGRAF, 2 in ASTEFLU and 2 in
            // VIABILIT, with none from the deleted DISCONT. The 4 areas are AREE_TER's 2 plus
            // VEGET_A's 2.
            Assert.Equal(12, ViewQ.nShapes);
            Assert.Equal(3, ViewQ.nShapesT);
            Assert.Equal(2, ViewQ.nShapesP);
            Assert.Equal(4, ViewQ.nShapesA);
            // each record in its columns: every feature is of the sheet, the unknown ones without code
            for (int i = 0; i < ViewQ.nShapes; i++) Assert.Equal("047012", ViewQ.vectS[ViewQ.vectShapes[i].pntSimb].elemento);
            for (int i = 0; i < ViewQ.nShapesT; i++) Assert.Equal("047012", ViewQ.vectT[ViewQ.vectShapesT[i].pntSimb].elemento);
            for (int i = 0; i < ViewQ.nShapesP; i++) Assert.Equal("047012", ViewQ.vectP[ViewQ.vectShapesP[i].pntSimb].elemento);
            for (int i = 0; i < ViewQ.nShapesA; i++) Assert.Equal("047012", ViewQ.vectA[ViewQ.vectShapesA[i].pntSimb].elemento);
            // Index 1 is the contour with code 1099 and blank numbers. Its unknown code is kept as
            // an empty code, and its blank elevation reads back as 0.00.
            Assert.Equal("", ViewQ.vectS[ViewQ.vectShapes[1].pntSimb].codice);
            Assert.Equal("0.00", ViewQ.vectShapes[1].quota);
            Assert.Equal("Sconosciuto", ViewQ.vectShapesT[1].testo);
            // The text classes follow the codes 1407, 1499 and 1416; the unknown middle code gets
            // an empty class.
            Assert.Equal(new[] { "EDIFICATO", "", "IDROGRAFIA" }, Enumerable.Range(0, 3).Select(i => ViewQ.vectT[ViewQ.vectShapesT[i].pntSimb].classe));
            Assert.Equal("", ViewQ.vectP[ViewQ.vectShapesP[1].pntSimb].codice);
            // Area 3 is VEGET_A's second row, the unknown 0599, because AREE_TER's two areas are
            // loaded first.
            Assert.Equal("", ViewQ.vectA[ViewQ.vectShapesA[3].pntSimb].codice);
        }

        [Fact]
        public void Extract1_sostituisceLArchivioEsistente()
        {
            Ambiente.Prepara();
            // The archive is placed in the elements folder, outside the folder being zipped, so it
            // is never packed into itself.
            string zip = Ambiente.Dati + "elementi/047011.zip";
            // The old archive holds vecchio.txt, which is then removed from the working folder and
            // replaced there by nuovo.txt.
            File.WriteAllText(FormIniz.quadroUnione5000 + "vecchio.txt", "x");
            ZipFile.CreateFromDirectory(FormIniz.quadroUnione5000, zip);
            File.Delete(FormIniz.quadroUnione5000 + "vecchio.txt");
            File.WriteAllText(FormIniz.quadroUnione5000 + "nuovo.txt", "y");

            // Compressing again must replace the archive, leaving only the current files rather
            // than the old entries plus the new ones.
            Assert.Equal(0, new Extract1().CompressToFile(FormIniz.quadroUnione5000, zip));

            using (ZipArchive a = ZipFile.OpenRead(zip))
                Assert.Equal(new[] { "nuovo.txt" }, a.Entries.Select(e => e.Name).ToArray());
        }

        // the steps of FormIniz's older conversion button
        private static void ConvertiFormatoPrecedente(string cartella)
        {
            convert conv = new convert();
            Assert.Equal(0, conv.convertF(cartella));
            // nameSect gets the folder's last part; for example, .../04701.vecchio/ gives
            // 04701.vecchio. The slash is trimmed first, because GetFileName returns an empty
            // string for a path that ends in one.
            FormIniz.nameSect = Path.GetFileName(cartella.TrimEnd('/'));
            Assert.Equal(0, conv.splitFiles(cartella));
            // The sheet is saved under nameElement, which is the element chosen in InfoDialog2
            // while splitFiles runs.
            Assert.Equal(0, new Save().SaveFile1(FormIniz.nameElement));
        }

        [Fact]
        public void ConvertF_splitFiles_estraeLElementoSceltoNellArchivio()
        {
            Ambiente.Prepara();
            string cartella = Ctr.CartellaVecchia(Ambiente.Dati + "04701.vecchio/");
            List<string> elenco = new List<string>();
            // InfoDialog2 lists the elements found in the older layers. This answer records its
            // rows, selects the second one and confirms.
            Ambiente.Rispondi(Ambiente.Dialogo<InfoDialog2>(f =>
            {
                ListBox l = Ambiente.Trova<ListBox>(f, x => true);
                foreach (object o in l.Items) elenco.Add(o.ToString());
                l.SelectedIndex = 1;
                Ambiente.Trova<Button>(f, b => b.Text == "OK").PerformClick();
            }));

            ConvertiFormatoPrecedente(cartella);

            Assert.Equal(4, elenco.Count);
            // Each row shows the element code and its name.
            Assert.Equal("047012      Torbe nord-est", elenco[1]);
            Assert.Equal("047012", FormIniz.nameElement);
            Ambiente.Apri("047012");
            // LINE rows 2 and 3, AREA row 1, POINT row 1 and TEXT row 1 belong to 047012, hence
            // the counts 2, 1, 1 and 1.
            Assert.Equal(2, ViewQ.nShapes);
            Assert.Equal(1, ViewQ.nShapesT);
            Assert.Equal(1, ViewQ.nShapesP);
            Assert.Equal(1, ViewQ.nShapesA);
        }

        [Fact]
        public void ConvertF_elementoSenzaTesti_scriveGliStratiSeguenti()
        {
            Ambiente.Prepara();
            string cartella = Ctr.CartellaVecchia(Ambiente.Dati + "04701.vecchio/");
            // the only label is in 047011
            Ctr.Dbf(cartella + "TEXT.dbf", "N10 C255 C255 C255 C255 C255 C255 C255 C255 N24 N24 C5 C5 N24",
                new[] { "2", "1T000VD", "VALORE", "OROGRAFIA", "", "", "047011", "1", "300", "130", "0", "3", "2", "0" });
            // There is one point for the single label row left, which lies in 047011.
            Ctr.Shp(cartella + "TEXT", 18, new double[] { 1647500, 5045200 });
            Ambiente.Rispondi(Ambiente.Dialogo<InfoDialog2>(f =>
            {
                // Index 1 selects 047012, which now has no texts at all.
                Ambiente.Trova<ListBox>(f, x => true).SelectedIndex = 1;
                Ambiente.Trova<Button>(f, b => b.Text == "OK").PerformClick();
            }));

            ConvertiFormatoPrecedente(cartella);

            // The archive has no text files but must still hold the area, line and point files: an
            // element without labels must not stop the other layers. The names are sorted
            // ordinally, so the check does not depend on entry order.
            using (ZipArchive a = ZipFile.OpenRead(FormIniz.cartellaElementi + "047012.zip"))
                Assert.Equal(new[] { "area_dbf.txt", "area_shp.txt", "line_dbf.txt", "line_shp.txt", "point_dbf.txt", "point_shp.txt" },
                    a.Entries.Select(e => e.Name).OrderBy(n => n, StringComparer.Ordinal).ToArray());
            // One point and one area of 047012 come from CartellaVecchia's rows.
            Assert.Equal("numero records: 1", File.ReadLines(FormIniz.quadroUnione5000 + "point_dbf.txt").First());
            Assert.Equal("numero records: 1", File.ReadLines(FormIniz.quadroUnione5000 + "area_dbf.txt").First());
        }

        [Fact]
        public void ConversioneFormatoPrecedente_conUnElementoAperto_archiviaSoloLElementoConvertito()
        {
            Ambiente.Prepara("047012");
            // A sheet is open while the older-format conversion runs.
            Ambiente.Apri("047012");
            string cartella = Ctr.CartellaVecchia(Ambiente.Dati + "04701.vecchio/");
            Ambiente.Rispondi(f =>
            {
                // The folder chooser appears as a form whose private owner field holds the
                // FolderBrowserDialog. Forms without that field give null and are passed over.
                if (!(f.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(f) is FolderBrowserDialog d)) return false;
                d.SelectedPath = cartella;
                f.DialogResult = DialogResult.OK;
                return true;
            });
            Ambiente.Rispondi(Ambiente.Dialogo<InfoDialog2>(f =>
            {
                // Index 0 selects 047011, the element other than the open one.
                Ambiente.Trova<ListBox>(f, x => true).SelectedIndex = 0;
                Ambiente.Trova<Button>(f, b => b.Text == "OK").PerformClick();
            }));

            // Runs FormIniz's older-format conversion handler as a click would.
            Ambiente.Clic(new FormIniz(), "button4_Click");

            // The view of the sheet that was open must be closed by the conversion.
            Assert.Null(MainWindow.formViewQQ);
            // The waypoint and trail-note files of the previously open sheet must not end up in
            // the converted element's archive.
            using (ZipArchive a = ZipFile.OpenRead(FormIniz.cartellaElementi + "047011.zip"))
                Assert.DoesNotContain(a.Entries, e => e.Name == "Waypoints.txt" || e.Name == "notesentieri.txt");
            Ambiente.Apri("047011");
            // Only LINE row 1 belongs to 047011.
            Assert.Equal(1, ViewQ.nShapes);
        }

        [Fact]
        public void QuadroUnione_quadranteEdElemento_apreLArchivio()
        {
            // The map click is sent through BeginInvoke, so that the answer returns and is removed
            // from the queue before the click opens Quadro3. The queued Quadro3 answer then
            // handles that dialog.
            Ambiente.Prepara("047012");
            // sheet 047 is the first cell of the third row; its top-left quarter is quarter 4
            Ambiente.Rispondi(Ambiente.Dialogo<QuadroUnione3>(f => f.BeginInvoke(new MethodInvoker(() =>
                f.GetType().GetMethod("panel1_MouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(f, new object[] { f, new MouseEventArgs(MouseButtons.Left, 1, 72 + 10, 14 + 2 * 88 + 10, 0) })))));
            // The element button is found by its Tag, which holds the element code.
            Ambiente.Rispondi(Ambiente.Dialogo<Quadro3>(f => Ambiente.Trova<Button>(f, b => "047012".Equals(b.Tag)).PerformClick()));

            Ambiente.Clic(new FormIniz(), "button2_Click");

            Assert.Equal("0474", Quadro3.codiceTavoletta);
            Assert.Equal("47 IV NO", Quadro3.IDTavoletta);
            Assert.Equal("047012", Quadro3.elemento_selez);
            Assert.Equal(DialogResult.OK, QuadroUnione3.dResult);
            // nameSect is the archive name: the element code plus .zip.
            Assert.Equal("047012.zip", FormIniz.nameSect);
            Assert.NotNull(MainWindow.formViewQQ);
        }

        [Fact]
        public void Quadro3_sezioniEdElementiDelQuadranteNellaGriglia()
        {
            Ambiente.Prepara();
            new QuadroUnione3().Dispose();
            // Sets the quarter code that QuadroUnione3 produced for sheet 047 quarter 4 in the
            // previous test.
            Quadro3.codiceTavoletta = "0474";

            Quadro3 q = new Quadro3();

            Dictionary<string, System.Drawing.Point> pos = new Dictionary<string, System.Drawing.Point>();
            // Buttons are keyed by their Tag, the element code, to read each one's position.
            foreach (Button b in Ambiente.Trova<Panel>(q, x => true).Controls) pos[(string)b.Tag] = b.Location;
            // 16 buttons are 4 sections times 4 elements.
            Assert.Equal(16, pos.Count);
            // sections 01 02 / 05 06, each with elements 1 2 / 3 4
            Assert.Equal(new System.Drawing.Point(0, 0), pos["047011"]);
            Assert.Equal(new System.Drawing.Point(150, 80), pos["047014"]);
            Assert.Equal(new System.Drawing.Point(300, 0), pos["047021"]);
            Assert.Equal(new System.Drawing.Point(0, 160), pos["047051"]);
            // Elements step 150 across and 80 down within a section, and sections step 300 across
            // and 160 down. So 047064 is section 06 at (300, 160) plus element 4 at (150, 80),
            // giving (450, 240).
            Assert.Equal(new System.Drawing.Point(450, 240), pos["047064"]);
            q.Dispose();
        }

        [Fact]
        public void QuadroUnione3_trovaLImmagineNellaCartellaDelleImpostazioni()
        {
            Ambiente.Prepara();
            List<string> testi = new List<string>();
            // This answer stays queued if no box appears, and the second one is added after it. A
            // repeated box below would therefore be answered and recorded too.
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK, testi));
            QuadroUnione3 q = new QuadroUnione3();

            // The Paint handler is called directly with no event args. With the image present, it
            // must show no message.
            q.GetType().GetMethod("panel1_Paint", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(q, new object[] { q, null });
            q.Dispose();

            Assert.Empty(testi);

            // without the image it says so once, not again at every repaint of the panel
            FormIniz.quadroUnione = Ambiente.Dati + "Quadro25000.jpg";
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK, testi));
            q = new QuadroUnione3();
            Panel p = Ambiente.Trova<Panel>(q, x => true);
            // The panel's OnPaint is run twice on an offscreen bitmap, so its Paint handlers run
            // as two repaints would.
            using (System.Drawing.Bitmap b = new System.Drawing.Bitmap(10, 10))
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(b))
                for (int i = 0; i < 2; i++)
                    typeof(Panel).GetMethod("OnPaint", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(p, new object[] { new PaintEventArgs(g, p.ClientRectangle) });
            q.Dispose();

            // There must be exactly one message, whose text is the missing path after two spaces.
            Assert.Equal(new[] { "manca il file  " + FormIniz.quadroUnione }, testi);
        }
    }

    /// <summary>
    /// Small writer of .dbf/.shp/.shx sets: the ten CTR layers of one element for convert1 and the
    /// older AREA/LINE/POINT/TEXT layers for convert.
    /// </summary>
    public static class Ctr
    {
        /// <summary>
        /// Each field spec is a type letter (N numeric, C character) followed by its width, in
        /// column order. In LINEE the N15 column holds the elevation.
        /// </summary>
        public const string LINEE = "N11 C6 C60 C20 C10 C10 N11 N11 C6 C6 N15 C1 C1";
        public const string AREE = "N11 C6 C60 C20 C10 C10 N11 N11 C6 C6 C60 N15 N15";
        public const string TESTI = "C20 C20 N11 N11 N11 C6 C60 C20 C10 C10 N11 N11 C6 C80 N20";
        public const string PUNTI = "C20 C20 N11 N11 N11 C6 C60 C20 C10 C10 N11 N11 C6 N20 N20";

        /// <summary>The ten CTR layers of element elem (corner from QU_5000) in folder dir.</summary>
        public static string Cartella(string dir, string elem)
        {
            Directory.CreateDirectory(dir);
            // Each element has its own corner, so features land inside the element being
            // converted.
            int x = elem == "047011" ? 1646000 : 1649200, y = 5044400;
            // Each further layer starts 100 further east, so lines of different layers never
            // coincide.
            Linee(dir, "CURVE", elem, new[] { "1001", "1002", "1003" }, x, y);
            Linee(dir, "ASTEVIA", elem, new[] { "A217" }, x + 100, y);
            Linee(dir, "IDROGRAF", elem, new[] { "0401" }, x + 200, y);
            Linee(dir, "DISCONT", elem, new[] { "0608" }, x + 300, y);
            Linee(dir, "ASTEFLU", elem, new[] { "A401" }, x + 400, y);
            Linee(dir, "VIABILIT", elem, new[] { "0217" }, x + 500, y);
            Dbf(dir + "TESTI.dbf", TESTI,
                new[] { "", "", "", "", "1", elem, "testo", "1004", "", "", "", "", "", "300", "0" },
                new[] { "", "", "", "", "2", elem, "testo", "1407", "", "", "", "", "", "Casa Torbe", "0" },
                new[] { "", "", "", "", "3", elem, "testo", "1416", "", "", "", "", "", "Fontana", "0" });
            // Shape type 11 is PointZ, with one point for each TESTI row.
            Shp(dir + "TESTI", 11, P(x + 600, y + 600), P(x + 1200, y + 900), P(x + 1800, y + 1500));
            Dbf(dir + "PUNTI_Q.dbf", PUNTI,
                new[] { "", "", "", "", "1", elem, "quota", "1102", "", "", "", "", "", "512.4", "0" },
                new[] { "", "", "", "", "2", elem, "quota", "1102", "", "", "", "", "", "530.1", "0" });
            Shp(dir + "PUNTI_Q", 11, P(x + 900, y + 2000), P(x + 2500, y + 700));
            Dbf(dir + "AREE_TER.dbf", AREE, new[] { "1", elem, "roccia", "1301" }, new[] { "2", elem, "ghiaioni", "1302" });
            // Type 15 is PolygonZ; each square is a single closed ring.
            Shp(dir + "AREE_TER", 15, Quadrato(x + 2000, y + 1800, 300), Quadrato(x + 2500, y + 1800, 200));
            Dbf(dir + "VEGET_A.dbf", AREE, new[] { "1", elem, "bosco", "0504" });
            Shp(dir + "VEGET_A", 15, Quadrato(x + 1000, y + 300, 600));
            return dir;
        }

        // one line per code, going up the element, with elevations 300, 310, ...
        public static void Linee(string dir, string nome, string elem, string[] codici, int x, int y)
        {
            string[][] righe = new string[codici.Length][];
            double[][] forme = new double[codici.Length][];
            for (int i = 0; i < codici.Length; i++)
            {
                // Each row holds the ID from 1, the element, the layer name, the code, six empty
                // columns, and then the elevation 300 + 10·i. The two C1 columns are left blank by
                // Dbf.
                righe[i] = new[] { (i + 1).ToString(), elem, nome, codici[i], "", "", "", "", "", "", (300 + 10 * i).ToString() };
                // Each line has three vertices running east and sits 300 higher than the one
                // before. For i = 1, its y values are y+500, y+900 and y+700.
                forme[i] = new double[] { x + 50, y + 200 + 300 * i, x + 1500, y + 600 + 300 * i, x + 3000, y + 400 + 300 * i };
            }
            Dbf(dir + nome + ".dbf", LINEE, righe);
            // Type 13 is ArcZ, one single-part line per row.
            Shp(dir + nome, 13, forme);
        }

        /// <summary>The older layers LINE, AREA, POINT, TEXT with features of 047011 and 047012.</summary>
        public static string CartellaVecchia(string dir)
        {
            Directory.CreateDirectory(dir);
            // Eight 255-wide columns are shared by every older layer, with the element code in the
            // seventh; each layer then adds its own numeric columns.
            string larghi = "N10 C255 C255 C255 C255 C255 C255 C255";
            // the trail and the first area have a blank number (" ")
            Dbf(dir + "LINE.dbf", larghi + " N24 N24",
                new[] { "1", "1L000CD", "CURVA DI LIVELLO DIRETTRICE", "OROGRAFIA", "", "", "047011", "1", "0", "300" },
                new[] { "2", "1L000CD", "CURVA DI LIVELLO DIRETTRICE", "OROGRAFIA", "", "", "047012", "1", "0", "300" },
                new[] { "3", "5L000SE", "SENTIERO", "VIABILITA", "", "", "047012", "1", " ", "0" });
            Shp(dir + "LINE", 13, new double[] { 1646100, 5045000, 1649000, 5045500 },
                new double[] { 1649300, 5045000, 1652300, 5045500 }, new double[] { 1649300, 5046000, 1652300, 5046800 });
            Dbf(dir + "AREA.dbf", larghi + " N24 N24",
                new[] { "1", "1A000RO", "ROCCIA", "OROGRAFIA", "", "", "047012", "1", " ", "0" },
                new[] { "2", "1A000RO", "ROCCIA", "OROGRAFIA", "", "", "047011", "1", "0", "0" });
            // The squares are in the order of the AREA rows: 047012 first, then 047011.
            Shp(dir + "AREA", 15, Quadrato(1650000, 5045500, 400), Quadrato(1647000, 5045500, 400));
            Dbf(dir + "POINT.dbf", larghi + " N24 N24 N24 N24",
                new[] { "1", "1P000QS", "QUOTA", "OROGRAFIA", "", "", "047012", "1", "0", "0", "80", "0" },
                new[] { "2", "1P000QS", "QUOTA", "OROGRAFIA", "", "", "047011", "1", "0", "0", "80", "0" });
            // Type 18 is MultiPointZ, with one point per record.
            Shp(dir + "POINT", 18, P(1651000, 5046000), P(1647000, 5046000));
            Dbf(dir + "TEXT.dbf", larghi + " C255 N24 N24 C5 C5 N24",
                new[] { "1", "1T000VD", "VALORE", "OROGRAFIA", "", "", "047012", "1", "300", "130", "0", "3", "2", "0" },
                new[] { "2", "1T000VD", "VALORE", "OROGRAFIA", "", "", "047011", "1", "300", "130", "0", "3", "2", "0" });
            Shp(dir + "TEXT", 18, P(1650500, 5045200), P(1647500, 5045200));
            return dir;
        }

        static double[] P(double x, double y) { return new[] { x, y }; }

        public static double[] Quadrato(double x, double y, double l)
        {
            // A closed ring of five vertices: from (x, y) up, across, down and back to the start,
            // which is clockwise as shapefile outer rings are.
            return new[] { x, y, x, y + l, x + l, y + l, x + l, y, x, y };
        }

        /// <summary>dBASE III table: fields "C20 N11 ..." (first one named ID), rows of values.</summary>
        public static void Dbf(string path, string campi, params string[][] righe)
        {
            string[] c = campi.Split(' ');
            // The record length is one deletion-flag byte plus every width; for LINEE that is 1 +
            // 168 = 169.
            int lung = 1 + c.Sum(f => int.Parse(f.Substring(1)));
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                // Version byte 3 (dBASE III without memo) is followed by the three last-update
                // bytes.
                w.Write(new byte[] { 3, 120, 1, 1 });
                w.Write(righe.Length);
                // The header length is the 32-byte header, 32 bytes per field descriptor, and the
                // 0x0D terminator; this gives 449 for LINEE's 13 fields.
                w.Write((short)(33 + 32 * c.Length));
                w.Write((short)lung);
                // Reserved bytes that complete the 32-byte file header.
                w.Write(new byte[20]);
                for (int i = 0; i < c.Length; i++)
                {
                    byte[] nome = new byte[11];
                    // The field name is zero-padded to 11 bytes: ID, then F1, F2 and so on.
                    System.Text.Encoding.ASCII.GetBytes(i == 0 ? "ID" : "F" + i).CopyTo(nome, 0);
                    w.Write(nome);
                    w.Write((byte)c[i][0]);
                    // The four-byte field address, left at 0.
                    w.Write(0);
                    w.Write((byte)int.Parse(c[i].Substring(1)));
                    // The decimal count and reserved bytes are all zero, completing the 32-byte
                    // descriptor.
                    w.Write(new byte[15]);
                }
                w.Write((byte)0x0D);
                foreach (string[] r in righe)
                {
                    // A leading space marks each record as not deleted.
                    w.Write((byte)' ');
                    for (int i = 0; i < c.Length; i++)
                    {
                        int n = int.Parse(c[i].Substring(1));
                        // A missing trailing value becomes empty, so rows may be shorter than the
                        // field list.
                        string v = i < r.Length ? r[i] : "";
                        // Numbers are right-aligned and text left-aligned. An empty number is
                        // written as 0, but a single space pads to an all-blank field, which is
                        // how the tests produce blank numbers.
                        v = c[i][0] == 'N' ? (v == "" ? "0" : v).PadLeft(n) : v.PadRight(n);
                        w.Write(System.Text.Encoding.ASCII.GetBytes(v));
                    }
                }
                // 0x1A is the end-of-file marker.
                w.Write((byte)0x1A);
            }
        }

        /// <summary>.shp and .shx of shape type tipo (11 PointZ, 13 ArcZ, 15 PolygonZ, 18 MultiPointZ).</summary>
        public static void Shp(string nome, int tipo, params double[][] forme)
        {
            // Each entry is a record's content, without the 8-byte record header.
            List<byte[]> rec = new List<byte[]>();
            foreach (double[] f in forme)
            {
                MemoryStream ms = new MemoryStream();
                BinaryWriter w = new BinaryWriter(ms);
                int n = f.Length / 2;
                w.Write(tipo);
                // PointZ holds x and y, then Z and M written as 0.
                if (tipo == 11)
                    foreach (double d in new[] { f[0], f[1], 0, 0 }) w.Write(d);
                else
                {
                    // Other types start with the bounding box. Then come a part count of 1 and a
                    // part start of 0, except in MultiPointZ, which has no parts.
                    foreach (double d in Box(f)) w.Write(d);
                    if (tipo != 18) w.Write(1);
                    w.Write(n);
                    if (tipo != 18) w.Write(0);
                    foreach (double d in f) w.Write(d);
                    // Z and M: ranges and values, all 0
                    w.Write(new byte[2 * (16 + 8 * n)]);
                }
                rec.Add(ms.ToArray());
            }
            // The file's bounding box spans every coordinate of every shape.
            double[] box = Box(forme.SelectMany(f => f).ToArray());
            using (BinaryWriter shp = new BinaryWriter(File.Create(nome + ".shp")))
            using (BinaryWriter shx = new BinaryWriter(File.Create(nome + ".shx")))
            {
                // File lengths are counted in 16-bit words: 50 for the 100-byte header, plus, per
                // record, 4 header words and the content in .shp, or 4 words in .shx. Two PointZ
                // records of 36 bytes (18 words) give 94 and 58.
                Testata(shp, 50 + rec.Sum(r => 4 + r.Length / 2), tipo, box);
                Testata(shx, 50 + 4 * rec.Count, tipo, box);
                // This is each record's offset in .shp in words, starting past the header: 50 for
                // the first, then 72 after an 18-word record.
                int offset = 50;
                for (int i = 0; i < rec.Count; i++)
                {
                    Be(shx, offset);
                    Be(shx, rec[i].Length / 2);
                    // Record numbers start at 1.
                    Be(shp, i + 1);
                    Be(shp, rec[i].Length / 2);
                    shp.Write(rec[i]);
                    offset += 4 + rec[i].Length / 2;
                }
            }
        }

        static double[] Box(double[] f)
        {
            // Even indices are x values and odd indices are y values.
            IEnumerable<double> x = f.Where((v, i) => i % 2 == 0), y = f.Where((v, i) => i % 2 == 1);
            // The order xmin, ymin, xmax, ymax matches the shapefile bounding box.
            return new[] { x.Min(), y.Min(), x.Max(), y.Max() };
        }

        static void Testata(BinaryWriter w, int parole, int tipo, double[] box)
        {
            // File code 9994 and five unused integers, all big-endian.
            Be(w, 9994);
            for (int i = 0; i < 5; i++) Be(w, 0);
            Be(w, parole);
            // Version 1000 and the shape type are little-endian, like the rest of the header.
            w.Write(1000);
            w.Write(tipo);
            foreach (double d in box) w.Write(d);
            // The Z and M ranges are left at 0.
            w.Write(new byte[32]);
        }

        static void Be(BinaryWriter w, int v)
        {
            byte[] b = BitConverter.GetBytes(v);
            // The bytes are reversed into big-endian, the order the shapefile uses for the file
            // code, the lengths and the record headers.
            Array.Reverse(b);
            w.Write(b);
        }
    }
}
