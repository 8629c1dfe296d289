/*
 * Drives the trail archive archivioSentieri.txt and the forms built on it: deleting and saving
 * records, composing a trail from sheet line segments, showing segment notes and photos, exporting
 * GPX, and listing or merging the open sheet's trails. Each test writes its archive with Archivio,
 * opens ArchivioSent through Apri and clicks buttons by handler name. Modal dialogs are answered
 * by actions queued with Ambiente.Rispondi before the click that opens them. Those actions run
 * inside the dialog, so Esegui catches their exceptions and closes it, and Rilancia throws the
 * stored error once control is back in the test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using TorbeVia;
using Xunit;

namespace TorbeVia.Tests
{
    public class SentieriTests
    {
        /// <summary>
        /// One record: numID, name, segment count, the segments as "sheet / line ; ", then PointA x
        /// and y and PointB x and y, each field ended by '#'.
        /// </summary>
        private const string Anello = "1#anello di Torbe#2#047012 / 4 ; 047012 / 5 ; #1649500#5044700#1652000#5047000#";

        [Fact]
        public void ArchivioSent_cancellaSalvaERiapre_stessoElenco()
        {
            Ambiente.Prepara("047012", "047011");
            Archivio(Anello, "2#strada#1#047012 / 6 ; #1649250#5045400#1652350#5047100#",
                "3#sentiero 4#1#047011 / 3 ; #1646800#5045700#1648800#5045900#");
            // Row 0 is selected first; Apri(1) below reuses the same form through ThisForm and
            // moves to row 1.
            ArchivioSent a = Apri(0);

            // Yes confirms deleting the row-1 record with button2, and OK answers the message
            // shown after button6 saves.
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.Yes));
            Ambiente.Clic(Apri(1), "button2_Click");
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK));
            Ambiente.Clic(a, "button6_Click");
            a.Close();
            // Closing clears ThisForm, so the next Apri builds a new form that reads the file
            // again.
            Assert.Null(ArchivioSent.ThisForm);
            a = Apri(0);

            Assert.Equal(2, ArchivioSent.numrec);
            Assert.Equal(52, ArchivioSent.max_numrec);
            Assert.Equal(2, Ambiente.Trova<DataGridView>(a, g => true).RowCount);
            // The header count drops to 2, and the remaining records keep their numIDs: record 3
            // is not renumbered.
            Assert.Equal(new[] { "2#", Anello, "3#sentiero 4#1#047011 / 3 ; #1646800#5045700#1648800#5045900#" },
                File.ReadAllLines(FormIniz.cartellaElementi + "archivioSentieri.txt"));
            // elenco holds the parsed records in file order.
            ArchivioSent.Sentiero s = ArchivioSent.elenco[0];
            Assert.Equal("anello di Torbe", s.denom);
            Assert.Equal(2, s.no_segmenti);
            Assert.Equal(new Point(1652000, 5047000), s.PointB);
        }

        [Fact]
        public void ES2_inserisci_salva_aggiungeIlSentieroAllArchivio()
        {
            Ambiente.Prepara("047012", "047011");
            // a note of 047012 on numID 3, which on 047011 (no notes file) is "sentiero 4"
            Ambiente.Sostituisci("047012", "notesentieri.txt", "1#", "3#nota di 047012#nota#0;#0;#");
            // -1 leaves the grid selection as it is; button1 below opens the insertion dialog.
            ArchivioSent a = Apri(-1);
            // The answer runs inside ES2_inserisci; through Esegui, a failed assertion closes the
            // dialog and Rilancia reports it later.
            Ambiente.Rispondi(Ambiente.Dialogo<ES2_inserisci>(f => Esegui(f, () =>
            {
                ListBox elementi = Ambiente.Trova<ListBox>(f, l => l.Name == "listBox1");
                elementi.SelectedIndex = elementi.FindString("047012");
                elementi.SelectedIndex = elementi.FindString("047011");
                DataGridView g = Ambiente.Trova<DataGridView>(f, x => true);
                Assert.Equal("sentiero 4", g[2, 0].Value);
                // a pick on another sheet is dropped
                Invoca(f, "dataGridView1_CellClick", new DataGridViewCellEventArgs(0, 0));
                elementi.SelectedIndex = elementi.FindString("047012");
                // only the trails of the sheet clicked last
                Assert.Equal(4, g.RowCount);
                foreach (string n in new[] { "4", "5", "8" })
                    for (int r = 0; r < g.RowCount; r++)
                        if ((string)g[0, r].Value == n) Invoca(f, "dataGridView1_CellClick", new DataGridViewCellEventArgs(0, r));
                Ambiente.Trova<TextBox>(f, t => t.Name == "textBox1").Text = "anello di Torbe";
                Ambiente.Clic(f, "button2_Click");
            })));

            Ambiente.Clic(a, "button1_Click");

            // Throws here if any assertion inside the dialog failed.
            Rilancia();
            Assert.Equal(1, ArchivioSent.numrec);
            ArchivioSent.Sentiero s = ArchivioSent.elenco[0];
            // The first record of an empty archive gets numID 1.
            Assert.Equal(1, s.numID);
            Assert.Equal("anello di Torbe", s.denom);
            Assert.Equal(3, s.no_segmenti);
            Assert.Equal("047012 / 4 ; 047012 / 5 ; 047012 / 8 ; ", s.segmento);
            Assert.Equal(new Point(1648800, 5044700), s.PointA);
            Assert.Equal(new Point(1652000, 5047000), s.PointB);
            Assert.Equal(1, Ambiente.Trova<DataGridView>(a, g => true).RowCount);
            // the sheet is unpacked in Temp beside the work folder, which stays untouched
            Assert.True(File.Exists(Ambiente.Dati + "Temp/line_shp.txt"));
            Assert.Empty(Directory.GetFiles(FormIniz.quadroUnione5000));

            // one short of full: the message, and the form closes
            ArchivioSent.numrec = ArchivioSent.max_numrec - 1;
            bool aperto = false;
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK));
            Ambiente.Rispondi(Ambiente.Dialogo<ES2_inserisci>(f => { aperto = true; f.Close(); }));
            Ambiente.Clic(a, "button1_Click");
            Assert.False(aperto);
        }

        [Fact]
        public void NoteForm2_noteEFotoDelSegmento_senzaToccareLaCartellaDiLavoro()
        {
            Ambiente.Prepara("047012");
            NoteConFoto();
            Archivio("1#anello di Torbe#3#047012 / 4 ; 047012 / 5 ; 047012 / 6 ; #1649500#5044700#1652000#5047000#");
            // A marker file in the work folder; its text must survive for the folder to count as
            // untouched.
            File.WriteAllText(FormIniz.quadroUnione5000 + "line_dbf.txt", "elemento aperto");
            ViewQ.noFilesSelected = 0;
            ArchivioSent a = Apri(0);

            // button3 opens NoteForm2 for the selected record, which is found in OpenForms.
            Ambiente.Clic(a, "button3_Click");
            NoteForm2 n = Application.OpenForms.OfType<NoteForm2>().Single();
            ListBox segmenti = Ambiente.Trova<ListBox>(n, l => true);
            TextBox nota = Ambiente.Trova<TextBox>(n, t => t.Name == "textBox3");
            segmenti.SelectedIndex = 0;
            Ambiente.Clic(n, "button2_Click");

            Assert.Equal("dalla chiesa al passo", nota.Text);
            // waypoint 3 has no photos: the others are still shown
            Assert.Equal("3 ; /foto/chiesa.jpg ; foto1.jpg ; foto2.jpg ; ", Way1.Files);
            Assert.Equal("elemento aperto", File.ReadAllText(FormIniz.quadroUnione5000 + "line_dbf.txt"));
            // noFilesSelected also stays 0.
            Assert.Equal(0, ViewQ.noFilesSelected);

            // a segment without photos, then one without a note: nothing left of the first
            segmenti.SelectedIndex = 1;
            Ambiente.Clic(n, "button2_Click");
            Assert.Equal("dal passo alla cima", nota.Text);
            // "0 ; " is the empty list.
            Assert.Equal("0 ; ", Way1.Files);
            segmenti.SelectedIndex = 0;
            segmenti.SelectedIndex = 2;
            Ambiente.Clic(n, "button2_Click");
            Assert.Equal("", nota.Text);
            Assert.Equal("0 ; ", Way1.Files);
        }

        [Fact]
        public void NoteForm2_tutteLeFoto_raccoglieLeFotoDiOgniSegmento()
        {
            Ambiente.Prepara("047012");
            NoteConFoto();
            Archivio(Anello);
            Ambiente.Clic(Apri(0), "button3_Click");
            NoteForm2 n = Application.OpenForms.OfType<NoteForm2>().Single();

            // The result equals the first segment's list, since the other segment adds no photos.
            Ambiente.Clic(n, "button3_Click");

            Assert.Equal("3 ; /foto/chiesa.jpg ; foto1.jpg ; foto2.jpg ; ", Way1.Files);
        }

        [Fact]
        public void NoteForm2_dopoTutteLeFotoInterrotto_laSceltaDiUnSegmentoMostraLaNota()
        {
            Ambiente.Prepara("047012");
            NoteConFoto();
            // The second segment names sheet 047099, which has no archive; the trail's coordinates
            // are zero.
            Archivio("1#anello#2#047012 / 4 ; 047099 / 1 ; #0#0#0#0#");
            Ambiente.Clic(Apri(0), "button3_Click");
            NoteForm2 n = Application.OpenForms.OfType<NoteForm2>().Single();
            // Two OK answers are queued for the messages shown by the interrupted collection.
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK));
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK));
            Ambiente.Clic(n, "button3_Click");      // 047099.zip is missing: stops at the second segment

            Ambiente.Trova<ListBox>(n, l => true).SelectedIndex = 0;

            Assert.Equal("dalla chiesa al passo", Ambiente.Trova<TextBox>(n, t => t.Name == "textBox3").Text);
        }

        [Fact]
        public void ArchivioSent_esportaGPX_segmentiInFila()
        {
            Ambiente.Prepara("047012");
            Archivio("1#anello#3#047012 / 4 ; 047012 / 5 ; 047012 / 8 ; #0#0#0#0#");
            ArchivioSent a = Apri(0);
            string gpx = Ambiente.Dati + "gps/anello.gpx";
            // The answers go, in order, to the save dialog (the GPX path), to GPS3_text (the
            // description) and to the final message (OK).
            Ambiente.Rispondi(Ambiente.NomeFile(gpx));
            Ambiente.Rispondi(Ambiente.Dialogo<GPS3_text>(f =>
            {
                // The text contains <, > and &, which must be escaped in the XML; reading it back
                // with XDocument shows the file parses and the text round-trips.
                Ambiente.Trova<TextBox>(f, t => t.Name == "textBox2").Text = "dalla chiesa <al passo> & ritorno";
                Ambiente.Clic(f, "button1_Click");
            }));
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK));

            Ambiente.Clic(a, "button4_Click");

            Assert.Equal("dalla chiesa <al passo> & ritorno", System.Xml.Linq.XDocument.Load(gpx).Descendants().First(e => e.Name.LocalName == "desc").Value);

            // ipnt is the number of points gathered, and the file must hold the same number of
            // trkpt elements.
            Assert.Equal(14, ArchivioSent.ipnt);
            Assert.Equal(14, File.ReadAllText(gpx).Split(new[] { "<trkpt " }, StringSplitOptions.None).Length - 1);
            // PL holds the joined points in track order, starting at index 0 with the first point
            // of the first segment.
            Assert.Equal(new Point(1649500, 5044700), ArchivioSent.PL[0]);
            Assert.Equal(new Point(1650800, 5046700), ArchivioSent.PL[6]);
            // segment 8 runs the other way and is turned
            Assert.Equal(new Point(1650200, 5045600), ArchivioSent.PL[10]);
            Assert.Equal(new Point(1648800, 5045700), ArchivioSent.PL[13]);
        }

        [Fact]
        public void ElencoSentieri_ok_evidenziaISentieriScelti()
        {
            Ambiente.Prepara("047012");
            Ambiente.Apri("047012");
            List<string> elencati = new List<string>();
            ViewQ.vectShapes[7].modifica = 7;       // cancellata e salvata: non elencata
            Ambiente.Rispondi(Ambiente.Dialogo<ElencoSentieri>(f => Esegui(f, () =>
            {
                // The items are recorded before any checking, so elencati is exactly what the
                // dialog lists.
                foreach (ListViewItem i in Ambiente.Trova<ListView>(f, l => true).Items) elencati.Add(i.Text);
                Spunta(f, "4", "5");
                Ambiente.Clic(f, "button1_Click");
            })));

            // The menu handler on a new MainWindow opens ElencoSentieri, which the action queued
            // above answers.
            Ambiente.Clic(new MainWindow(), "elencoSentieriToolStripMenuItem_Click");

            Rilancia();
            // Shape 7, marked 7, is left out of the list.
            Assert.Equal(new[] { "4", "5", "6" }, elencati);
            Assert.Equal(2, ElencoSentieri.inum);
            // numSelez holds 3 and 4 for the checked trails 4 and 5; the first becomes
            // selected_linea, with Select_flag 2.
            Assert.Equal(3, ElencoSentieri.numSelez[0, 0]);
            Assert.Equal(4, ElencoSentieri.numSelez[1, 0]);
            Assert.Equal(2, ViewQ.Select_flag);
            Assert.Equal(3, ViewQ.selected_linea);
        }

        [Fact]
        public void ElencoSentieri_unisci_fondeDueSentieriInUnaLinea()
        {
            Ambiente.Prepara("047012");
            Ambiente.Apri("047012");
            Ambiente.Rispondi(Ambiente.Dialogo<ElencoSentieri>(f => Esegui(f, () =>
            {
                Spunta(f, "4", "5");
                // The button3 click is posted with BeginInvoke, so it runs from the dialog's
                // message loop after this answer returns, still wrapped by Esegui.
                f.BeginInvoke((Action)(() => Esegui(f, () => Ambiente.Clic(f, "button3_Click"))));
            })));
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.Yes));   // cancellare i sentieri originari?

            Ambiente.Clic(new MainWindow(), "elencoSentieriToolStripMenuItem_Click");

            Rilancia();
            // There are now nine lines: the merged one is appended at index 8 with numID 9.
            Assert.Equal(9, ViewQ.nShapes);
            ViewQ.vShapesL nuovo = ViewQ.vectShapes[8];
            Assert.Equal(9, nuovo.numID);
            // Ten vertices, the first and last being the same points as PointA and PointB in
            // Anello.
            Assert.Equal(10, nuovo.nVertices);
            Assert.Equal(new Point(1649500, 5044700), ViewQ.PL[nuovo.pntpL]);
            Assert.Equal(new Point(1652000, 5047000), ViewQ.PL[nuovo.pntpL + 9]);
            // After the Yes answer, the two source lines carry modifica 2, and numSelez holds only
            // 8, the merged line's index.
            Assert.Equal(2, ViewQ.vectShapes[3].modifica);
            Assert.Equal(2, ViewQ.vectShapes[4].modifica);
            Assert.Equal(1, ElencoSentieri.inum);
            Assert.Equal(8, ElencoSentieri.numSelez[0, 0]);
        }

        // ---------------------------------------------------------------- helpers

        private static Exception errore;

        /// <summary>Runs a dialog's answer; an error closes the dialog and is thrown by Rilancia.</summary>
        private static void Esegui(Form f, Action azione)
        {
            // Any exception from the answer, a failed Assert included, is stored and the dialog
            // closed, so the modal call returns instead of waiting.
            try { azione(); }
            catch (Exception e) { errore = e; f.Close(); }
        }

        private static void Rilancia()
        {
            // errore is cleared before throwing, so one failure does not also fail later tests.
            Exception e = errore;
            errore = null;
            if (e != null) throw new Exception("errore nel dialogo", e);
        }

        private static void Invoca(object form, string metodo, object args)
        {
            // Looks only at non-public instance methods; the form itself is passed as the sender.
            form.GetType().GetMethod(metodo, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(form, new object[] { form, args });
        }

        private static void Spunta(Form f, params string[] numeri)
        {
            // Sets Checked on every item: true for the listed numbers and false for all others.
            foreach (ListViewItem i in Ambiente.Trova<ListView>(f, l => true).Items)
                i.Checked = numeri.Contains(i.Text);
        }

        /// <summary>The trail archive file with the given records.</summary>
        private static void Archivio(params string[] righe)
        {
            // The first line is the record count followed by '#', for example "2#" for two
            // records, followed by one line per record.
            File.WriteAllLines(FormIniz.cartellaElementi + "archivioSentieri.txt",
                new[] { righe.Length.ToString() + "#" }.Concat(righe));
        }

        /// <summary>
        /// 047012 with data/sentieri/notesentieri.txt: a photo path and two waypoint references,
        /// one of a waypoint without photos.
        /// </summary>
        private static void NoteConFoto()
        {
            // Update mode edits the sheet archive in place. The old notesentieri.txt entry is
            // deleted before the test data file is added under the same name, so only one entry
            // has that name.
            using (ZipArchive z = ZipFile.Open(FormIniz.cartellaElementi + "047012.zip", ZipArchiveMode.Update))
            {
                z.GetEntry("notesentieri.txt").Delete();
                z.CreateEntryFromFile(Ambiente.Radice + "/tests/TorbeVia.Tests/data/sentieri/notesentieri.txt", "notesentieri.txt");
            }
            // Waypoint 2 (fontana) gets two photos and waypoint 3 (bivio) none.
            Ambiente.Sostituisci("047012", "Waypoints.txt", "2#", "2#2026-05-01#fontana#2;foto1.jpg;foto2.jpg;#waypoint.png#", "3#2026-05-01#bivio#0;#");
        }

        /// <summary>Opens the archive form and picks row riga (-1 none).</summary>
        private static ArchivioSent Apri(int riga)
        {
            // Reuses the open form through ThisForm, or else builds a new one.
            ArchivioSent a = ArchivioSent.ThisForm as ArchivioSent ?? new ArchivioSent();
            a.Show();
            // Lets the form load and fill its grid before a row is set.
            Application.DoEvents();
            if (riga >= 0)
            {
                DataGridView g = Ambiente.Trova<DataGridView>(a, x => true);
                // Setting CurrentCell on column 0 selects that row.
                g.CurrentCell = g[0, riga];
            }
            return a;
        }
    }
}
