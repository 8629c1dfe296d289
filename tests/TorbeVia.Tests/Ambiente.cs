using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using TorbeVia;
using Xunit;

// Everything in the program is static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TorbeVia.Tests
{
    /// <summary>
    /// Test environment: a temporary copy of the data folders and databases, the FormIniz
    /// settings pointing at it, the sample sheets of data/ as archives, and automatic answers to
    /// the dialogs that the program opens.
    /// </summary>
    public static class Ambiente
    {
        public static string Radice;        // project root
        public static string Dati;          // temporary data folder of the test

        private static readonly List<Func<Form, bool>> risposte = new List<Func<Form, bool>>();
        private static Timer timer;

        /// <summary>New data folder with both databases and the sheet archives named.</summary>
        public static void Prepara(params string[] elementi)
        {
            chiudiTutto();
            risposte.Clear();
            Radice = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(Radice, "dati", "simboli.sql")))
                Radice = Path.GetDirectoryName(Radice.TrimEnd('/'));
            Dati = Path.Combine(Path.GetTempPath(), "torbevia-" + Guid.NewGuid().ToString("N")) + "/";
            foreach (string d in new[] { "lavoro/", "elementi/", "gps/", "simboli/" })
                Directory.CreateDirectory(Dati + d);
            sqlite("simboli");
            sqlite("quadrounione");
            File.Copy(Radice + "/dati/gps/gps.xsd", Dati + "gps/gps.xsd");
            File.Copy(Radice + "/dati/simboli/waypoint.png", Dati + "simboli/waypoint.png");

            FormIniz.quadroUnione5000 = Dati + "lavoro/";
            FormIniz.cartellaElementi = Dati + "elementi/";
            FormIniz.cartellaElementi_isolati = Dati + "elementi/";
            FormIniz.cartellaGPS = Dati + "gps/";
            FormIniz.bitmapFolder = Dati + "simboli/";
            FormIniz.quadroUnioneCE = Dati + "quadrounione.sdf";
            FormIniz.cartellaSimbCE = Dati + "simboli.sdf";
            FormIniz.quadroUnione = Radice + "/dati/Quadro25000.jpg";
            FormIniz.bVeneto = false;
            FormIniz.opzione_debug = FormIniz.opzione_alt = FormIniz.opzione_tratteggio = FormIniz.optSave = 0;
            Save.modificaLinea = Save.modificaTesto = Save.modificaPunto = 0;
            Save.modificaArea = Save.modificaWaypoint = Save.modificaNote = 0;
            ViewQ.Select_flag = ViewQ.tipo_selezione = ViewQ.option_selected = 0;
            foreach (string e in elementi) Archivio(e);
        }

        private static void sqlite(string nome)
        {
            ProcessStartInfo psi = new ProcessStartInfo("sqlite3", Dati + nome + ".sdf");
            psi.UseShellExecute = false;
            psi.RedirectStandardInput = true;
            using (Process p = Process.Start(psi))
            {
                p.StandardInput.Write(File.ReadAllText(Radice + "/dati/" + nome + ".sql"));
                p.StandardInput.Close();
                p.WaitForExit();
            }
        }

        /// <summary>Zips the sample sheet data/&lt;codice&gt; into the archives folder.</summary>
        public static string Archivio(string codice)
        {
            string zip = FormIniz.cartellaElementi + codice + ".zip";
            if (File.Exists(zip)) File.Delete(zip);
            ZipFile.CreateFromDirectory(Radice + "/tests/TorbeVia.Tests/data/" + codice, zip);
            return zip;
        }

        /// <summary>Replaces the file nome of the archive of codice with the given lines.</summary>
        public static void Sostituisci(string codice, string nome, params string[] righe)
        {
            using (ZipArchive z = ZipFile.Open(FormIniz.cartellaElementi + codice + ".zip", ZipArchiveMode.Update))
            {
                z.GetEntry(nome).Delete();
                using (StreamWriter w = new StreamWriter(z.CreateEntry(nome).Open()))
                    foreach (string r in righe) w.WriteLine(r);
            }
        }

        /// <summary>Opens a sheet through FormIniz's own open path and returns the view.</summary>
        public static ViewQ Apri(string codice)
        {
            Assert.Equal(0, FormIniz.apriElemento(codice));
            Application.DoEvents();
            return (ViewQ)MainWindow.formViewQQ;
        }

        /// <summary>
        /// Adds an answer for dialogs opened from now on: the handler gets each open form and
        /// returns true when it has dealt with it (answers are tried in the order given, each
        /// used once).
        /// </summary>
        public static void Rispondi(Func<Form, bool> risposta)
        {
            risposte.Add(risposta);
            if (timer == null)
            {
                timer = new Timer();
                timer.Interval = 100;
                timer.Tick += delegate
                {
                    if (risposte.Count == 0) return;
                    foreach (Form f in FormsAperti())
                    {
                        if (!f.Visible || !f.Modal) continue;
                        if (risposte.Count > 0 && risposte[0](f))
                        {
                            risposte.RemoveAt(0);
                            break;
                        }
                    }
                };
                timer.Start();
            }
        }

        // the wait window of the view opens and closes forms on its own thread meanwhile
        private static List<Form> FormsAperti()
        {
            List<Form> l = new List<Form>();
            for (int i = 0; i < Application.OpenForms.Count; i++)
            {
                try
                {
                    Form f = Application.OpenForms[i];
                    if (!(f is Attesa)) l.Add(f);
                }
                catch (ArgumentOutOfRangeException) { }
            }
            return l;
        }

        /// <summary>Answer to a message box: closes it with the given result.</summary>
        public static Func<Form, bool> Messaggio(DialogResult r, List<string> testi = null)
        {
            return f =>
            {
                if (f.GetType().Name != "MessageBoxForm") return false;
                // Mono keeps the text of a message box in a field, not in a control
                if (testi != null) testi.Add((string)f.GetType().GetField("msgbox_text",
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(f));
                f.DialogResult = r;
                return true;
            };
        }

        /// <summary>Answer to a form of type T: runs the action on it (which sets its result).</summary>
        public static Func<Form, bool> Dialogo<T>(Action<T> azione) where T : Form
        {
            return f =>
            {
                if (!(f is T)) return false;
                azione((T)f);
                return true;
            };
        }

        /// <summary>Answer to an open or save file dialog: types the file name and confirms.</summary>
        public static Func<Form, bool> NomeFile(string percorso)
        {
            return f =>
            {
                if (f.GetType().Name != "DialogForm") return false;
                Trova<ComboBox>(f, c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = percorso;
                // clicked once this answer is over, so that a message the click opens gets its own
                Button b = Trova<Button>(f, x => x.Text == "Save" || x.Text == "Open");
                f.BeginInvoke(new MethodInvoker(b.PerformClick));
                return true;
            };
        }

        /// <summary>All the text of a form and its controls.</summary>
        public static string TestoDi(Control c)
        {
            string s = c.Text;
            foreach (Control x in c.Controls) s += " " + TestoDi(x);
            return s;
        }

        public static T Trova<T>(Control c, Func<T, bool> cond) where T : Control
        {
            foreach (Control x in c.Controls)
            {
                if (x is T && cond((T)x)) return (T)x;
                T y = Trova<T>(x, cond);
                if (y != null) return y;
            }
            return null;
        }

        /// <summary>Runs a private handler of a form, as a click would.</summary>
        public static void Clic(object form, string handler)
        {
            form.GetType().GetMethod(handler, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)
                .Invoke(form, new object[] { form, EventArgs.Empty });
        }

        private static void chiudiTutto()
        {
            if (MainWindow.formViewQQ != null) MainWindow.formViewQQ.Close();
            foreach (Form f in FormsAperti())
                if (f != null && !f.IsDisposed) f.Close();
            Application.DoEvents();
        }
    }
}
