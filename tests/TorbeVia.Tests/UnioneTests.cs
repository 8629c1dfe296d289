/*
 * Tests for merging two map sheets through the main window menu. Each test prepares sheet data,
 * sometimes edits a database row or a sheet archive first, then runs unisci and checks the static
 * fields that UnioneDialog and ViewQ fill. Because these results live in static fields, every
 * assertion reads the state left by the merge the test has just run.
 */
using System;
using System.Data.SqlServerCe;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using TorbeVia;
using Xunit;

namespace TorbeVia.Tests
{
    public class UnioneTests
    {
        // File > Unione mappe on the open sheet: the dialog gets nw / ne, the view merges at its repaint
        private static ViewQ unisci(string nw, string ne)
        {
            ViewQ v = Ambiente.Apri("047012");
            // The dialog's answer is set up before the menu click that opens it, so the selections
            // and the button press are in place when the dialog appears.
            Ambiente.Rispondi(Ambiente.Dialogo<UnioneDialog>(d =>
            {
                Ambiente.Trova<ComboBox>(d, c => c.Name == "comboBox1").SelectedItem = nw;
                Ambiente.Trova<ComboBox>(d, c => c.Name == "comboBox2").SelectedItem = ne;
                Ambiente.Clic(d, "button1_Click");
            }));
            using (MainWindow mw = new MainWindow())
                Ambiente.Clic(mw, "unioneMappeToolStripMenuItem_Click");
            // Pending messages are processed here so that the repaint, where the merge happens,
            // runs before the caller reads ViewQ's static state.
            Application.DoEvents();
            return v;
        }

        [Fact]
        public void UnioneMappe_caricaIDueElementiInUnQuadro()
        {
            Ambiente.Prepara("047012", "047011");

            ViewQ v = unisci("047011", "047012");

            Assert.Equal(2, UnioneDialog.callOpenUnione);
            Assert.Equal(new[] { "047011", "047012", "", "" }, UnioneDialog.fileUnione);
            Assert.Equal(2, ViewQ.noFilesSelected);
            Assert.Equal(3 + 8, ViewQ.nShapes);
            Assert.Equal(1 + 3, ViewQ.nShapesT);
            Assert.Equal(1 + 3, ViewQ.nShapesP);
            Assert.Equal(1 + 3, ViewQ.nShapesA);
            Assert.Equal(1, ViewQ.no_Waypoints);
            // the frame: south-west corner of 047011, north-east corner of 047012
            Assert.Equal(new System.Drawing.Point(1646000, 5044400), ViewQ.vert[0]);
            Assert.Equal(new System.Drawing.Point(1646000, 5047200), ViewQ.vert[1]);
            Assert.Equal(new System.Drawing.Point(1652400, 5047200), ViewQ.vert[2]);
            Assert.Equal(new System.Drawing.Point(1652400, 5044400), ViewQ.vert[3]);
            Assert.Contains("047011 / 047012", Ambiente.TestoDi(v));
        }

        [Fact]
        public void UnioneMappe_ruotaSulQuadroUnito()
        {
            Ambiente.Prepara("047012", "047011");
            using (SqlCeConnection cn = new SqlCeConnection("Data Source=" + FormIniz.quadroUnioneCE + ";"))
            {
                cn.Open();
                SqlCeCommand cmd = cn.CreateCommand();
                cmd.CommandText = "update QU_5000 set vertici = @v where foglio = '047011'";
                // These are four x,y vertex pairs. The first edge runs from (1646000,5044400) to
                // (1646100,5047200), which leans the sheet by dx 100 over dy 2800.
                cmd.Parameters.AddWithValue("@v", "1646000,5044400,1646100,5047200,1649300,5047200,1649200,5044400");
                cmd.ExecuteNonQuery();
            }

            unisci("047011", "047012");

            // atan2(100, 2800) is about 2.045 degrees, so the expected alpha is about -2.045,
            // compared to four decimal places.
            Assert.Equal(-(float)(180.0 * Math.Atan2(100, 2800) / Math.PI), ViewQ.alpha, 4);
        }

        [Fact]
        public void UnioneMappe_testiConNumIDEdEdizione_eIlFontDelSimbolo()
        {
            Ambiente.Prepara("047012", "047011");
            using (SqlCeConnection cn = new SqlCeConnection("Data Source=" + FormIniz.cartellaSimbCE + ";"))
            {
                cn.Open();
                SqlCeCommand cmd = cn.CreateCommand();
                cmd.CommandText = "update TEXT set parametri = @p where codice_testo = '2T000TO'";
                // The parameter string is the Font's ToString text followed by "#8".
                cmd.Parameters.AddWithValue("@p", new System.Drawing.Font("DejaVu Serif", 8).ToString() + "#8");
                cmd.ExecuteNonQuery();
            }

            unisci("047011", "047012");

            // The four text IDs are not renumbered across sheets, so the value 1 appears twice.
            Assert.Equal(new[] { 1, 1, 2, 3 }, new[] { ViewQ.vectShapesT[0].numID, ViewQ.vectShapesT[1].numID, ViewQ.vectShapesT[2].numID, ViewQ.vectShapesT[3].numID });
            Assert.Equal("1", ViewQ.vectShapesT[3].edizione);
            Assert.Equal("DejaVu Serif", ViewQ.vectT[ViewQ.vectShapesT[0].pntSimb].iFont.Name);
        }

        [Fact]
        public void UnioneMappe_lasciaPostoPerNuoviPunti()
        {
            Ambiente.Prepara("047012", "047011");

            unisci("047011", "047012");

            // The points array has the maximum capacity rather than the loaded count, which leaves
            // room for points added after the merge.
            Assert.Equal(ViewQ.max_nShapesP, ViewQ.vectShapesP.Length);
        }

        [Fact]
        public void UnioneMappe_waypointSenzaImmagineHaQuellaPredefinita()
        {
            Ambiente.Prepara("047011");
            string zip = Ambiente.Archivio("047012");
            using (ZipArchive a = ZipFile.Open(zip, ZipArchiveMode.Update))
            {
                a.GetEntry("Waypoints.txt").Delete();
                using (StreamWriter w = new StreamWriter(a.CreateEntry("Waypoints.txt").Open()))
                    w.Write("1#\n2#2026-05-01#fontana#2;foto1.jpg;foto2.jpg;# #\n");
            }

            unisci("047011", "047012");

            Assert.Equal(1, ViewQ.no_Waypoints);
            Assert.Equal("waypoint.jpg", ViewQ.vectShapesP[1 + 1].immagine);
            // After the merge, the view's file name is the merged sheet file, not either input
            // sheet.
            Assert.Equal(FormIniz.quadroUnione5000, ViewQ.fileName);
        }
    }
}
