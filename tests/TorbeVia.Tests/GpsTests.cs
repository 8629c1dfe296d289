/*
 * Drives the GPS forms the way a user would: fixture GPX files are copied into the GPS folder,
 * dialog answers are registered in the order the dialogs will appear, and then a form is built or
 * a menu handler is called. GPS1, GPS2 and GPS3 do their work in the constructor according to the
 * static option they read (1 lists, 2 inserts), so the option is always set before construction.
 * Results are checked in the grid rows or in the ViewQ shape arrays and the Save flags. Static
 * union settings that a test changes are restored in a finally block, because later tests see
 * them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using TorbeVia;
using Xunit;

namespace TorbeVia.Tests
{
    /// <summary>
    /// Menus Waypoints and GPS: Garmin and Qstarz files of data/gps (points on the sheets 047011,
    /// 047012 and 047021), the GPX export of a line and the conversion to Gauss-Boaga.
    /// </summary>
    public class GpsTests
    {
        /// <summary>
        /// Copies fixtures from the repository into FormIniz.cartellaGPS, where ElencoFiles lists
        /// them, so each test calls it after Ambiente.Prepara.
        /// </summary>
        private static void copiaGpx(params string[] nomi)
        {
            foreach (string n in nomi)
                File.Copy(Ambiente.Radice + "/tests/TorbeVia.Tests/data/gps/" + n, FormIniz.cartellaGPS + n);
        }

        // answer to ElencoFiles: picks the file in the list and confirms
        private static Func<Form, bool> scegli(string nome)
        {
            // The name must match a list item exactly; button1_Click then confirms the choice as
            // the OK button would.
            return Ambiente.Dialogo<ElencoFiles>(f =>
            {
                Ambiente.Trova<ListBox>(f, l => true).SelectedItem = nome;
                Ambiente.Clic(f, "button1_Click");
            });
        }

        /// <summary>
        /// Reads each cell as a string; a cell holding another type would make the cast throw, and
        /// an empty cell gives null.
        /// </summary>
        private static List<string[]> righe(Form f)
        {
            List<string[]> r = new List<string[]>();
            foreach (DataGridViewRow row in Ambiente.Trova<DataGridView>(f, g => true).Rows)
            {
                string[] celle = new string[row.Cells.Count];
                for (int i = 0; i < celle.Length; i++) celle[i] = (string)row.Cells[i].Value;
                r.Add(celle);
            }
            return r;
        }

        // a private handler of GPS3, also on a GPS
        private static void gestore(GPS3 f, string nome, EventArgs a)
        {
            // The lookup is on typeof(GPS3), so private handlers declared there are found even
            // when f is a derived form; a wrong name makes GetMethod return null and the Invoke
            // throw.
            typeof(GPS3).GetMethod(nome, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { f, a });
        }

        // a click on a row of the GPS3 grid
        private static void selezionaTraccia(GPS3 f, int riga)
        {
            // Column 0 of row riga, as a click on the first cell of that row.
            gestore(f, "dataGridView1_CellClick", new DataGridViewCellEventArgs(0, riga));
        }

        private static void vicino(int x, int y, Point p)
        {
            // A tolerance of one unit absorbs rounding when converted coordinates are stored as
            // integers.
            Assert.InRange(p.X, x - 1, x + 1);
            Assert.InRange(p.Y, y - 1, y + 1);
        }

        [Fact]
        public void UTM_convertePuntoNeiDueSensi()
        {
            // A fresh array holds a single filled point, so nPoints is 1.
            GPS.vectG = new GPS.GPSpoint[6000];
            GPS.nPoints = 1;
            GPS.vectG[0].lat = 45.5;
            GPS.vectG[0].lon = 11.0;
            new UTM().geoToUTM();
            vicino(1656284, 5040462, new Point(GPS.vectG[0].gb_X, GPS.vectG[0].gb_Y));

            // The geographic values are cleared, so UTMtoGeo has to rebuild them from the gb_X and
            // gb_Y values written by geoToUTM.
            GPS.vectG[0].lat = GPS.vectG[0].lon = 0;
            Assert.Equal(0, new UTM().UTMtoGeo());
            Assert.InRange(GPS.vectG[0].lat, 45.5 - 1e-5, 45.5 + 1e-5);
            Assert.InRange(GPS.vectG[0].lon, 11.0 - 1e-5, 11.0 + 1e-5);
        }

        [Fact]
        public void GarminWaypoints_verifica_elencaIWaypointsConIlLoroElemento()
        {
            Ambiente.Prepara();
            copiaGpx("waypoints.gpx");
            Ambiente.Rispondi(scegli("waypoints.gpx"));
            GPS1.option = 1;

            GPS1 g = new GPS1();

            List<string[]> r = righe(g);
            // The fixture holds five waypoints; the fifth shows 0000 instead of an element code.
            Assert.Equal(5, r.Count);
            Assert.Equal(new[] { "1", "2026-05-02T08:10:00Z", "fontana di Torbe", "047012" }, r[0]);
            Assert.Equal("047012", r[2][3]);
            Assert.Equal("047011", r[3][3]);
            Assert.Equal("0000", r[4][3]);
            g.Close();
        }

        [Fact]
        public void GarminWaypoints_inserimento_aggiungeIWaypointsDellElementoAperto()
        {
            Ambiente.Prepara("047012");
            Ambiente.Apri("047012");
            copiaGpx("waypoints.gpx");
            List<string> testi = new List<string>();
            Ambiente.Rispondi(scegli("waypoints.gpx"));
            // Every message box text is collected in testi, so the count of inserted points can be
            // checked.
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK, testi));
            GPS1.option = 2;

            GPS1 g = new GPS1();

            Assert.Contains("inseriti 3 waypoints", testi[0]);
            Assert.False(g.Visible);    // closed once done
            // Only the three waypoints on 047012 are added: nShapesP goes from 3 to 6 and
            // no_Waypoints from 1 to 4.
            Assert.Equal(6, ViewQ.nShapesP);
            Assert.Equal(4, ViewQ.no_Waypoints);
            Assert.Equal(1, Save.modificaWaypoint);
            // The first inserted point follows the three existing ones, at index 3, and uses the
            // waypoint symbol.
            Assert.Equal("5P000WP", ViewQ.vectP[ViewQ.vectShapesP[3].pntSimb].codice.Trim());
            vicino(1650000, 5045000, ViewQ.vectShapesP[3].XX);
            vicino(1652000, 5046800, ViewQ.vectShapesP[5].XX);
            Assert.Equal("bivio per Negrar", ViewQ.vectShapesP[5].testo);
        }

        [Fact]
        public void GarminWaypoints_inserimentoInElementoSenzaPunti_numeraDaUno()
        {
            Ambiente.Prepara("047011");
            // Empty point tables make 047011 open with no points, so numbering cannot follow an
            // existing maximum.
            Ambiente.Sostituisci("047011", "point_dbf.txt", "numero records: 0");
            Ambiente.Sostituisci("047011", "point_shp.txt", "Shapefile type: MultiPointZ  # of Shape: 0; # of Points: 0");
            Ambiente.Apri("047011");
            copiaGpx("waypoints.gpx");
            Ambiente.Rispondi(scegli("waypoints.gpx"));
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK));
            GPS1.option = 2;

            new GPS1();

            Assert.Equal(1, ViewQ.nShapesP);
            Assert.Equal(1, ViewQ.vectShapesP[0].numID);
        }

        [Fact]
        public void GarminWaypoints_fileSenzaWaypoints_loDiceEChiude()
        {
            Ambiente.Prepara();
            copiaGpx("tracce.gpx");
            List<string> testi = new List<string>();
            Ambiente.Rispondi(scegli("tracce.gpx"));
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK, testi));
            GPS1.option = 1;

            GPS1 g = new GPS1();
            // DoEvents processes pending messages, so the form's closing has taken effect before
            // Visible is read.
            Application.DoEvents();

            Assert.Contains("non vi sono waypoints", testi[0]);
            Assert.False(g.Visible);
        }

        [Fact]
        public void GarminTracce_verifica_elencaTracceEdElementiAttraversati()
        {
            Ambiente.Prepara();
            copiaGpx("tracce.gpx");
            Ambiente.Rispondi(scegli("tracce.gpx"));
            GPS3.option = 1;

            GPS3 g = new GPS3();

            List<string[]> r = righe(g);
            // Columns are number, name, description and the elements the track crosses.
            Assert.Equal(new[] { "1", "giro di Torbe", "anello nell'elemento", "047012" }, r[0]);
            // only the last point of the second track is on 047021
            Assert.Equal(new[] { "2", "verso Negrar", "traversata verso est", "047012 / 047021" }, r[1]);
            g.Close();
        }

        [Fact]
        public void GarminTracce_descrizione_mostraNomeEDescrizioneDellaTraccia()
        {
            Ambiente.Prepara();
            copiaGpx("tracce.gpx");
            Ambiente.Rispondi(scegli("tracce.gpx"));
            GPS3.option = 1;
            GPS3 g = new GPS3();
            // Row 1 selects the second track, verso Negrar.
            selezionaTraccia(g, 1);

            Ambiente.Clic(g, "button2_Click");

            // The description form is not modal, so it is looked up among the open forms by name.
            GPS3_text t = (GPS3_text)Application.OpenForms["GPS3_text"];
            string testo = Ambiente.TestoDi(t);
            Assert.Contains("verso Negrar", testo);
            Assert.Contains("traversata verso est", testo);
            Assert.True(Ambiente.Trova<TextBox>(t, x => x.Text == "verso Negrar").ReadOnly);
            t.Close();
            g.Close();
        }

        [Fact]
        public void GarminTracce_inserimento_aggiungeLaTracciaComeLineaConTuttiIPunti()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            // the sheet has no 5L002SE: its slot is empty, as when this is the first sheet opened
            ViewQ.vectS[ViewQ.nSimb] = new ViewQ.SimbL();
            copiaGpx("tracce.gpx");
            Ambiente.Rispondi(scegli("tracce.gpx"));
            GPS3.option = 2;
            GPS3 g = new GPS3();
            selezionaTraccia(g, 0);
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK));

            Ambiente.Clic(g, "button3_Click");

            // One track adds one line, 8 becomes 9, at index 8, with the three track points as its
            // vertices.
            Assert.Equal(9, ViewQ.nShapes);
            ViewQ.vShapesL s = ViewQ.vectShapes[8];
            Assert.Equal("5L002SE", ViewQ.vectS[s.pntSimb].codice.Trim());
            Assert.Equal(3, s.nVertices);
            vicino(1650000, 5046500, ViewQ.PL[s.pntpL]);
            vicino(1651600, 5046900, ViewQ.PL[s.pntpL + 2]);
            Assert.Equal(1, Save.modificaLinea);

            // Counts that are the same after saving and reopening show the new line reached the
            // archive.
            LineeTests.SalvaERiapri(v);

            Assert.Equal(9, ViewQ.nShapes);
            Assert.Equal(3, ViewQ.vectShapes[8].nVertices);
            Assert.Equal("5L002SE", ViewQ.vectS[ViewQ.vectShapes[8].pntSimb].codice.Trim());
        }

        [Fact]
        public void GarminTracce_inserimentoInPiuElementi_segnaLeLineeDaSalvare()
        {
            Ambiente.Prepara("047012");
            Ambiente.Apri("047012");
            copiaGpx("tracce.gpx");
            Ambiente.Rispondi(scegli("tracce.gpx"));
            GPS3.option = 2;
            GPS3 g = new GPS3();
            selezionaTraccia(g, 0);
            // These settings make the insertion act as if 047012 and 047021 were joined; the
            // finally block puts the default values back.
            ViewQ.noFilesSelected = 2;
            UnioneDialog.noFiles = 2;
            UnioneDialog.fileUnione = new[] { "047012", "047021", "", "" };
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK));
            try
            {
                Ambiente.Clic(g, "button3_Click");
            }
            finally
            {
                UnioneDialog.noFiles = 4;
                UnioneDialog.fileUnione = new[] { "", "", "", "" };
            }

            Assert.Equal(9, ViewQ.nShapes);
            // With two elements joined the line gets 5L004SE, not the 5L002SE of the
            // single-element insertion.
            Assert.Equal("5L004SE", ViewQ.vectS[ViewQ.vectShapes[8].pntSimb].codice.Trim());
            Assert.Equal(1, Save.modificaLinea);
        }

        [Fact]
        public void QstarzWaypoints_verifica_puliscePrimaDiElencare()
        {
            Ambiente.Prepara();
            copiaGpx("qstarz_waypoints.gpx");
            Ambiente.Rispondi(scegli("qstarz_waypoints.gpx"));
            GPS2.option = 1;

            GPS2 g = new GPS2();

            List<string[]> r = righe(g);
            Assert.Equal(5, r.Count);
            // The second waypoint keeps number 2, its time, its name and its element.
            Assert.Equal(new[] { "2", "2026-05-02T08:40:00Z", "capitello", "047012" }, r[1]);
            Assert.Equal("047011", r[3][3]);
            g.Close();
        }

        [Fact]
        public void QstarzWaypoints_inserimento_aggiungeIWaypointsDellElementoAperto()
        {
            Ambiente.Prepara("047012");
            Ambiente.Apri("047012");
            copiaGpx("qstarz_waypoints.gpx");
            Ambiente.Rispondi(scegli("qstarz_waypoints.gpx"));
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK));
            GPS2.option = 2;

            new GPS2();

            // As with Garmin waypoints, three points on 047012 take nShapesP from 3 to 6.
            Assert.Equal(6, ViewQ.nShapesP);
            vicino(1651000, 5046000, ViewQ.vectShapesP[4].XX);
        }

        [Fact]
        public void QstarzTracce_verifica_dalMenuElencaLeTracce()
        {
            Ambiente.Prepara();
            copiaGpx("qstarz_tracce.gpx");
            List<string[]> r = null;
            Ambiente.Rispondi(scegli("qstarz_tracce.gpx"));
            // The menu opens GPS modally, so the rows are read and the form is closed from inside
            // the answer.
            Ambiente.Rispondi(Ambiente.Dialogo<GPS>(f => { r = righe(f); f.Close(); }));

            Ambiente.Clic(new MainWindow(), "qstarzVerificaToolStripMenuItem_Click");

            Assert.Equal(3, GPS.option);
            // The Qstarz file holds two tracks, and the second crosses into 047021.
            Assert.Equal(2, r.Count);
            Assert.Equal("047012 / 047021", r[1][3]);
        }

        [Fact]
        public void QstarzTracce_inserimento_dalMenuAggiungeLaLinea()
        {
            Ambiente.Prepara("047012");
            Ambiente.Apri("047012");
            copiaGpx("qstarz_tracce.gpx");
            bool inserisci = false;
            Ambiente.Rispondi(scegli("qstarz_tracce.gpx"));
            Ambiente.Rispondi(Ambiente.Dialogo<GPS>(f =>
            {
                // Records whether the inserisci button is shown when the form is opened from the
                // insertion menu.
                inserisci = Ambiente.Trova<Button>(f, b => b.Text == "inserisci").Visible;
                selezionaTraccia(f, 1);
                // clicked once this answer is over, so that its message box gets the next one
                f.BeginInvoke((Action)(() => gestore(f, "button3_Click", EventArgs.Empty)));
            }));
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK));

            Ambiente.Clic(new MainWindow(), "qstarzInserimentoToolStripMenuItem_Click");

            Assert.True(inserisci);
            Assert.Equal(9, ViewQ.nShapes);
            // the points of "verso Negrar" on 047012: all but the last
            Assert.Equal(4, ViewQ.vectShapes[8].nVertices);
            // The first vertex of the new line is the first point of the track.
            vicino(1649600, 5044800, ViewQ.PL[ViewQ.vectShapes[8].pntpL]);
            Assert.Equal(1, Save.modificaLinea);
        }

        [Fact]
        public void Qstarz_annulla_nonMostraIlModulo()
        {
            Ambiente.Prepara();
            Ambiente.Rispondi(Ambiente.Dialogo<ElencoFiles>(f => f.DialogResult = DialogResult.Cancel));

            // Cancelling the file list ends the handler before any option is set or any GPS form
            // is shown.
            Ambiente.Clic(new MainWindow(), "qstarzVerificaToolStripMenuItem_Click");

            Assert.Equal(0, GPS.option);
            foreach (Form f in Application.OpenForms) Assert.False(f is GPS);
        }

        [Fact]
        public void Gps4_lineaEsportataERiletta_haGliStessiVertici()
        {
            Ambiente.Prepara("047012");
            Ambiente.Apri("047012");
            ViewQ.selected_linea = 0;
            string gpx = FormIniz.cartellaGPS + "linea0.gpx";
            // The save dialog is answered with this path, and the next answer gives the track
            // name.
            Ambiente.Rispondi(Ambiente.NomeFile(gpx));
            Ambiente.Rispondi(Ambiente.Dialogo<GPS3_text>(f =>
            {
                // The angle brackets and ampersand make the export escape them in the GPX name.
                Ambiente.Trova<TextBox>(f, t => t.Name == "textBox1").Text = "Torbe <1> & ritorno";
                Ambiente.Clic(f, "button1_Click");
            }));
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK));
            new Gps4().SaveFile("linea0");
            Assert.Contains("<name>Torbe &lt;1&gt; &amp; ritorno</name>", File.ReadAllText(gpx));

            Ambiente.Rispondi(scegli("linea0.gpx"));
            GPS3.option = 2;
            GPS3 g = new GPS3();
            // Reading the file back turns the entities into the original characters again.
            Assert.Equal("Torbe <1> & ritorno", righe(g)[0][1]);
            selezionaTraccia(g, 0);
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK));
            Ambiente.Clic(g, "button3_Click");

            // The reread line is added at index 8; a loss of at most one unit per coordinate is
            // allowed for the trip through geographic coordinates.
            ViewQ.vShapesL a = ViewQ.vectShapes[0], b = ViewQ.vectShapes[8];
            Assert.Equal(a.nVertices, b.nVertices);
            for (int i = 0; i < a.nVertices; i++)
                vicino(ViewQ.PL[a.pntpL + i].X, ViewQ.PL[a.pntpL + i].Y, ViewQ.PL[b.pntpL + i]);
        }
    }
}
