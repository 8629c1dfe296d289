using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

namespace TorbeVia
{
    /// <summary>
    /// Startup form: holds the settings that every part of the program reads, lists the sheet
    /// archives and opens the chosen one in the map view; its buttons start the index map, the
    /// converters, the trail archive and the symbol table editor.
    /// </summary>
    public partial class FormIniz : Form
    {
        public static string quadroUnione5000;          // cartella di lavoro dell'elemento aperto
        public static string cartellaElementi;          // archivi degli elementi (*.zip)
        public static string cartellaElementi_isolati;
        public static string cartellaGPS;
        public static string bitmapFolder;              // bitmap dei simboli puntuali
        public static string quadroUnioneCE;            // DB quadro unione (QU_5000, QU_10000, QU_25000)
        public static string cartellaSimbCE;            // DB simboli
        public static string quadroUnione;              // immagine del quadro unione
        public static string nameSect = string.Empty;   // nome dell'archivio aperto, es. "047012.zip"
        public static string nameElement;
        public static bool bVeneto;
        public static int opzione_debug;
        public static int opzione_tratteggio;
        public static int opzione_alt;
        public static int optSave;

        static FormIniz()
        {
            quadroUnione5000 = impostazione("quadroUnione5000", true);
            cartellaElementi = impostazione("cartellaElementi", true);
            cartellaElementi_isolati = impostazione("cartellaElementi_isolati", true);
            cartellaGPS = impostazione("cartellaGPS", true);
            bitmapFolder = impostazione("bitmapFolder", true);
            quadroUnioneCE = impostazione("quadroUnioneCE", false);
            cartellaSimbCE = impostazione("cartellaSimbCE", false);
            quadroUnione = impostazione("quadroUnione", false);
            bVeneto = ConfigurationManager.AppSettings["bVeneto"] == "true";
        }

        /// <summary>
        /// Full path of a setting, taken from the current folder; a folder ends with the separator
        /// and is created when absent.
        /// </summary>
        private static string impostazione(string chiave, bool cartella)
        {
            string valore = ConfigurationManager.AppSettings[chiave];
            if (string.IsNullOrEmpty(valore)) return null;
            valore = Path.GetFullPath(valore);
            if (!cartella) return valore;
            if (!valore.EndsWith(Path.DirectorySeparatorChar.ToString()))
                valore = valore + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(valore);
            return valore;
        }

        public FormIniz()
        {
            InitializeComponent();
            comboBox1.SelectedIndex = 1;
        }

        private void FormIniz_Load(object sender, EventArgs e)
        {
            elencoElementi();
        }

        /// <summary>
        /// Debug trace: appends "where: message" to track_oper.log in the work folder.
        /// </summary>
        public static void track_oper(string where, string msg)
        {
            if (opzione_debug != 1) return;
            File.AppendAllText(quadroUnione5000 + "track_oper.log",
                DateTime.Now.ToString("s") + " " + where + ": " + msg + Environment.NewLine);
        }

        /// <summary>
        /// Unpacks the sheet archive of union slot i into the work folder, adding the slot number
        /// to each name: line_dbf{i}.txt ... area_shp{i}.txt, notesentieri{i}.txt, waypoints{i}.txt.
        /// 0 = ok, 1 = error.
        /// </summary>
        public static int RestoreFiles(string zip, int i)
        {
            try
            {
                using (ZipArchive archive = ZipFile.OpenRead(zip))
                {
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        if (!entry.Name.EndsWith(".txt", StringComparison.OrdinalIgnoreCase)) continue;
                        string nome = Path.GetFileNameWithoutExtension(entry.Name).ToLower() + i.ToString() + ".txt";
                        entry.ExtractToFile(quadroUnione5000 + nome, true);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("impossibile eseguire la decompressione di " + zip + ": " + ex.Message);
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Lists the sheet archives of cartellaElementi, each with its name from QU_5000.
        /// </summary>
        private void elencoElementi()
        {
            listBox1.Items.Clear();
            foreach (KeyValuePair<string, string> e in elementiDisponibili()) listBox1.Items.Add(e.Key + "      " + e.Value);
        }

        /// <summary>
        /// The archives of cartellaElementi (name without ".zip") whose sheet QU_5000 holds, with
        /// the sheet name; the others (e.g. the save's backup oldFile.zip) can't be opened.
        /// Empty when the sheet index can't be read.
        /// </summary>
        public static SortedDictionary<string, string> elementiDisponibili()
        {
            SortedDictionary<string, string> elenco = new SortedDictionary<string, string>();
            using (SqlCeConnection cn = new SqlCeConnection("Data Source=" + quadroUnioneCE + ";"))
            {
                try
                {
                    cn.Open();
                }
                catch (SqlCeException ee)
                {
                    MessageBox.Show(ee.Message);
                    return elenco;
                }
                foreach (string elem in Directory.GetFiles(cartellaElementi, "*.zip"))
                {
                    string sezione = Path.GetFileNameWithoutExtension(elem);
                    if (sezione.Length < 6) continue;
                    using (SqlCeCommand cmd = cn.CreateCommand())
                    {
                        cmd.CommandText = "select nome from QU_5000 where foglio = @foglio";
                        cmd.Parameters.AddWithValue("@foglio", sezione.Substring(0, 6));
                        cmd.CommandType = CommandType.Text;
                        SqlCeResultSet rs = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                        while (rs.Read())
                        {
                            elenco[sezione] = rs.GetString(0);
                        }
                    }
                }
                cn.Close();
            }
            return elenco;
        }

        /// <summary>
        /// Opens the archive of cartellaElementi named element (without ".zip") in a new map
        /// view, closing the view already open. 0 = ok.
        /// </summary>
        public static int apriElemento(string element)
        {
            chiudiElemento();
            nameSect = element + ".zip";
            try
            {
                ZipFile.ExtractToDirectory(cartellaElementi + nameSect, quadroUnione5000);
            }
            catch (Exception ex)
            {
                MessageBox.Show("impossibile eseguire la decompressione di " + nameSect + ": " + ex.Message);
                return 1;
            }

            ViewQ v = new ViewQ();
            int iret = v.openView(quadroUnione5000);
            if (iret != 0)
            {
                ViewQ.readViewQ = 0;
                v.Dispose();
                return iret;
            }
            new AggiornaSimboli().aggiornaSimboli();

            v.MdiParent = MainWindow.formMainQQ;
            MainWindow.formViewQQ = v;
            v.FormClosed += delegate { if (MainWindow.formViewQQ == v) MainWindow.formViewQQ = null; };
            v.Show();
            v.WindowState = FormWindowState.Maximized;
            return 0;
        }

        /// <summary>
        /// Closes the open map view and empties the work folder, before another sheet is opened
        /// or converted there.
        /// </summary>
        private static void chiudiElemento()
        {
            if (MainWindow.formViewQQ != null) MainWindow.formViewQQ.Close();
            UnioneDialog.callOpenUnione = 0;
            ViewQ.noElem = 0;
            ViewQ.selectedWaypoint = 0;
            Save.modificaLinea = Save.modificaTesto = Save.modificaPunto = 0;
            Save.modificaArea = Save.modificaWaypoint = Save.modificaNote = 0;
            foreach (string f in Directory.GetFiles(quadroUnione5000))
            {
                File.Delete(f);
            }
        }

        // apre l'elemento scelto nell'elenco
        private void button1_Click(object sender, EventArgs e)
        {
            if (listBox1.SelectedItem == null)
            {
                MessageBox.Show("scegliere un elemento");
                return;
            }
            string item = listBox1.SelectedItem.ToString();
            apriElemento(item.Substring(0, item.IndexOf(' ')));
        }

        // quadro unione: scelta dell'elemento sulla mappa d'insieme
        private void button2_Click(object sender, EventArgs e)
        {
            new QuadroUnione3().ShowDialog();
            if (string.IsNullOrEmpty(Quadro3.elemento_selez)) return;
            if (!File.Exists(cartellaElementi + Quadro3.elemento_selez + ".zip"))
            {
                MessageBox.Show("manca l'archivio dell'elemento " + Quadro3.elemento_selez);
                return;
            }
            apriElemento(Quadro3.elemento_selez);
        }

        // conversione di una cartella di shapefile CTR nell'archivio dell'elemento
        private void button3_Click(object sender, EventArgs e)
        {
            string cartella = sceltaCartella();
            if (cartella == null) return;
            chiudiElemento();
            new convert1().convert(cartella);
            elencoElementi();
        }

        // conversione nel formato precedente (strati AREA, LINE, POINT, TEXT)
        private void button4_Click(object sender, EventArgs e)
        {
            string cartella = sceltaCartella();
            if (cartella == null) return;
            chiudiElemento();
            convert conv = new convert();
            if (conv.convertF(cartella) != 0) return;
            nameSect = Path.GetFileName(cartella.TrimEnd(Path.DirectorySeparatorChar));
            if (conv.splitFiles(cartella) != 0) return;
            if (new Save().SaveFile1(nameElement) == 0) elencoElementi();
        }

        private string sceltaCartella()
        {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                fbd.Description = "cartella degli shapefile";
                if (fbd.ShowDialog() != DialogResult.OK) return null;
                return fbd.SelectedPath.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            }
        }

        // archivio sentieri
        private void button5_Click(object sender, EventArgs e)
        {
            if (ArchivioSent.ThisForm != null)
            {
                ArchivioSent.ThisForm.Activate();
                return;
            }
            ArchivioSent archivio = new ArchivioSent();
            archivio.MdiParent = this.MdiParent;
            archivio.Show();
        }

        // tabella dei simboli: 1 aree, 2 linee, 3 testi, 4 punti
        private void button6_Click(object sender, EventArgs e)
        {
            Simbol.selectedType = comboBox1.SelectedIndex + 1;
            // disposed at once: a Simbol left to the finalizer crashes Mono (its fonts go first)
            using (Simbol simbol = new Simbol()) simbol.ShowDialog();
        }
    }
}
