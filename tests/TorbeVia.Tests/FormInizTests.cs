/*
 * Tests how opening an element archive fills the static state of FormIniz and ViewQ, how element
 * lists are built, how RestoreFiles names restored files and when the Attesa wait form closes. The
 * tests share that static state, so the first four start with Ambiente.Prepara and read counts
 * straight from the static fields.
 */
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TorbeVia;
using Xunit;

namespace TorbeVia.Tests
{
    public class FormInizTests
    {
        [Fact]
        public void ApriElemento_riempieLaVistaDaiFileDellArchivio()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");

            Assert.NotNull(v);
            Assert.Equal("047012.zip", FormIniz.nameSect);
            Assert.Equal("047012", FormIniz.nameElement);
            // One element opened gives one selected file; the shape counts below come from the
            // 047012 fixture archive.
            Assert.Equal(1, ViewQ.noFilesSelected);
            Assert.Equal("Torbe nord-est", ViewQ.IDtavol);
            Assert.Equal(8, ViewQ.nShapes);
            Assert.Equal(3, ViewQ.nShapesT);
            Assert.Equal(3, ViewQ.nShapesP);
            Assert.Equal(3, ViewQ.nShapesA);
            Assert.Equal(1, ViewQ.no_noteSentieri);
            Assert.Equal(1, ViewQ.no_Waypoints);
            // the symbol styles come from the symbol database
            int s = 0;
            while (ViewQ.vectS[s].codice != "5L000SE") s++;
            // The loop above scans vectS for the code; if no entry matched, it would run past the
            // array and fail with an exception rather than an assertion.
            Assert.Equal(33, ViewQ.vectS[s].penType);
        }

        [Fact]
        public void ApriElemento_nonTieneNoteEWaypointsDellElementoPrecedente()
        {
            // Both archives are prepared so that the second Apri can find 047011.
            Ambiente.Prepara("047012", "047011");
            Ambiente.Apri("047012");
            Assert.Equal(1, ViewQ.no_noteSentieri);

            Ambiente.Apri("047011");

            // Counts that fall to zero after opening 047011 show they are reset on each open, not
            // carried over from 047012.
            Assert.Equal(0, ViewQ.no_noteSentieri);
            Assert.Equal(0, ViewQ.no_Waypoints);
        }

        [Fact]
        public void Elenchi_soloGliArchiviDelQuadroUnione_nonOldFile()
        {
            Ambiente.Prepara("047012");
            // The copy has the same content under another name, so the lists below leave it out by
            // name, not by content.
            File.Copy(FormIniz.cartellaElementi + "047012.zip", FormIniz.cartellaElementi + "oldFile.zip");
            FormIniz f = new FormIniz();
            ES2_inserisci es2 = new ES2_inserisci();
            Ambiente.Clic(f, "FormIniz_Load");
            Ambiente.Clic(es2, "ES2_inserisci_Load");

            Assert.Equal(new[] { "047012      Torbe nord-est" }, Ambiente.Trova<ListBox>(f, l => true).Items.Cast<string>());
            Assert.Equal(new[] { "047012      Torbe nord-est" }, Ambiente.Trova<ListBox>(es2, l => l.Name == "listBox1").Items.Cast<string>());
            Assert.Equal(new[] { "", "047012" }, Ambiente.Trova<ComboBox>(new UnioneDialog(), c => true).Items.Cast<string>());
        }

        [Fact]
        public void RestoreFiles_aggiungeIlNumeroDelloSlotAiNomi()
        {
            Ambiente.Prepara();
            string zip = Ambiente.Archivio("047012");

            // Slot 2 is added to each restored name before its extension, so line_dbf.txt becomes
            // line_dbf2.txt.
            Assert.Equal(0, FormIniz.RestoreFiles(zip, 2));

            Assert.True(File.Exists(FormIniz.quadroUnione5000 + "line_dbf2.txt"));
            Assert.True(File.Exists(FormIniz.quadroUnione5000 + "area_shp2.txt"));
            Assert.True(File.Exists(FormIniz.quadroUnione5000 + "notesentieri2.txt"));
            Assert.True(File.Exists(FormIniz.quadroUnione5000 + "waypoints2.txt"));
        }

        [Fact]
        public void Attesa_siChiudeEFinisceIlThreadQuandoIlDisegnoFinisce()
        {
            // Attesa runs on its own thread with its own message loop, so this thread can still
            // change the flag.
            ViewQ.attesaFlag = 1;                       // a paint that lasts
            Thread t = new Thread(() => Application.Run(new Attesa()));
            t.Start();
            // The thread is still alive after 1.5 s, so the form did not close while the flag was
            // 1.
            Thread.Sleep(1500);
            Assert.True(t.IsAlive);

            ViewQ.attesaFlag = 0;                       // the paint ends

            // A successful join means the form noticed the zero flag and ended its message loop
            // within 3 s.
            Assert.True(t.Join(3000));
        }
    }
}
