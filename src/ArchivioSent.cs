using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

namespace TorbeVia
{
    /// <summary>
    /// Trail archive: the trails ("sentieri") kept in archivioSentieri.txt of cartellaElementi,
    /// each a list of line segments "elemento / numID ; " of the sheet archives. The form lists
    /// them and adds (ES2_inserisci), deletes, shows notes and photos (NoteForm2), exports to GPX
    /// (Gps4), opens the sheet of a segment and saves.
    /// </summary>
    public partial class ArchivioSent : Form
    {
        public struct Sentiero
        {
            public int numID;
            public string denom;
            public int no_segmenti;
            public string segmento;         // "elemento / numID ; " per ogni segmento
            public Point PointA;            // angolo in basso a sx
            public Point PointB;            // angolo in alto a dx
        }
        public static Sentiero[] elenco;
        public static int numrec;
        public static int max_numrec;
        public static int selected_numID;   // sentiero di NoteForm2
        public static Point[] PL;           // vertici del sentiero esportato (Gps4.SaveFile1)
        public static int ipnt;
        public static Form ThisForm;        // questa finestra finché è aperta

        public ArchivioSent()
        {
            InitializeComponent();
            ThisForm = this;
            leggiArchivio();
            aggiornaElenco();
        }

        private void ArchivioSent_FormClosed(object sender, FormClosedEventArgs e)
        {
            ThisForm = null;
        }

        /// <summary>
        /// Reads the archive: line 1 "N#", then N lines "numID#denom#no_segmenti#segmento#Ax#Ay#Bx#By#".
        /// The list gets 50 free places, so saving (which reads it again) makes room for new trails.
        /// </summary>
        private static void leggiArchivio()
        {
            char[] separator = { '#' };
            string[] words;
            string fileN = FormIniz.cartellaElementi + "archivioSentieri.txt";
            int n = 0;
            StreamReader file = null;
            if (File.Exists(fileN))
            {
                file = File.OpenText(fileN);
                n = int.Parse(file.ReadLine().Split(separator)[0]);
            }
            max_numrec = n + 50;
            elenco = new Sentiero[max_numrec];
            for (int i = 0; i < n; i++)
            {
                words = file.ReadLine().Split(separator);
                elenco[i].numID = int.Parse(words[0]);
                elenco[i].denom = words[1];
                elenco[i].no_segmenti = int.Parse(words[2]);
                elenco[i].segmento = words[3];
                elenco[i].PointA = new Point(int.Parse(words[4]), int.Parse(words[5]));
                elenco[i].PointB = new Point(int.Parse(words[6]), int.Parse(words[7]));
            }
            if (file != null) file.Close();
            numrec = n;
        }

        private void aggiornaElenco()
        {
            dataGridView1.Rows.Clear();
            for (int i = 0; i < numrec; i++)
            {
                dataGridView1.Rows.Add(elenco[i].numID.ToString(), elenco[i].denom, elenco[i].no_segmenti.ToString());
            }
            dataGridView1_SelectionChanged(this, EventArgs.Empty);
        }

        // indice in elenco del sentiero scelto nella tabella, -1 se nessuno
        private int scelto()
        {
            if (dataGridView1.CurrentRow == null)
            {
                MessageBox.Show("scegliere un sentiero");
                return -1;
            }
            return dataGridView1.CurrentRow.Index;
        }

        // segmenti del sentiero scelto
        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            listBox1.Items.Clear();
            if (dataGridView1.CurrentRow == null || dataGridView1.CurrentRow.Index >= numrec) return;
            foreach (string seg in elenco[dataGridView1.CurrentRow.Index].segmento.Split(';'))
            {
                if (seg.Trim().Length > 0) listBox1.Items.Add(seg.Trim());
            }
        }

        // inserimento di un sentiero
        private void button1_Click(object sender, EventArgs e)
        {
            ES2_inserisci ins = new ES2_inserisci();
            if (ins.ShowDialog() == DialogResult.OK) aggiornaElenco();
        }

        // cancellazione del sentiero scelto
        private void button2_Click(object sender, EventArgs e)
        {
            int i = scelto();
            if (i < 0) return;
            if (MessageBox.Show("si vuole cancellare il sentiero " + elenco[i].numID.ToString() + " " + elenco[i].denom + " ?",
                "cancellazione sentiero", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            for (int j = i; j < numrec - 1; j++)
            {
                elenco[j] = elenco[j + 1];
            }
            numrec--;
            aggiornaElenco();
        }

        // note e foto del sentiero scelto: NoteForm2 si mostra da sola
        private void button3_Click(object sender, EventArgs e)
        {
            int i = scelto();
            if (i < 0) return;
            selected_numID = elenco[i].numID;
            new NoteForm2();
        }

        // esportazione GPX del sentiero scelto
        private void button4_Click(object sender, EventArgs e)
        {
            int i = scelto();
            if (i < 0) return;
            if (raccogliVertici(elenco[i].segmento) != 0) return;
            new Gps4().SaveFile1(elenco[i].numID.ToString());
        }

        /// <summary>
        /// Puts in PL/ipnt the vertices of the segments, read from the archives of their sheets;
        /// each segment is turned so that it goes on from the end of the previous one (the first
        /// is turned when the second starts from its beginning). 0 = ok.
        /// </summary>
        private static int raccogliVertici(string segmento)
        {
            List<Point> punti = new List<Point>();
            int nseg = 0;
            foreach (string seg in segmento.Split(';'))
            {
                if (seg.Trim().Length == 0) continue;
                string[] parti = seg.Split('/');
                Point[] pp = leggiSegmento(parti[0].Trim(), int.Parse(parti[1]));
                if (pp == null) return 1;
                if (nseg > 0)
                {
                    Point fine = punti[punti.Count - 1];
                    Point inizio = punti[0];
                    if (nseg == 1 && Math.Min(dist(inizio, pp[0]), dist(inizio, pp[pp.Length - 1])) < Math.Min(dist(fine, pp[0]), dist(fine, pp[pp.Length - 1])))
                    {
                        punti.Reverse();
                        fine = inizio;
                    }
                    if (dist(fine, pp[pp.Length - 1]) < dist(fine, pp[0])) Array.Reverse(pp);
                }
                punti.AddRange(pp);
                nseg++;
            }
            if (punti.Count == 0)
            {
                MessageBox.Show("il sentiero non ha segmenti");
                return 1;
            }
            PL = punti.ToArray();
            ipnt = punti.Count;
            return 0;
        }

        private static double dist(Point a, Point b)
        {
            double x = (double)a.X - b.X;
            double y = (double)a.Y - b.Y;
            return x * x + y * y;
        }

        /// <summary>
        /// Vertices of line numID of the sheet archive elemento: its position in line_dbf.txt gives
        /// the shape in line_shp.txt (same layout that ES2_inserisci reads). null on error.
        /// </summary>
        private static Point[] leggiSegmento(string elemento, int numID)
        {
            char[] separator = { '#' };
            char[] separator3 = { ':', ',', '=' };
            try
            {
                using (ZipArchive archive = ZipFile.OpenRead(FormIniz.cartellaElementi + elemento + ".zip"))
                {
                    StreamReader dbf = new StreamReader(archive.GetEntry("line_dbf.txt").Open());
                    string line = dbf.ReadLine();                   // numero records: N
                    int len = int.Parse(line.Substring(line.IndexOf(':') + 1));
                    int k = -1;
                    for (int i = 0; i < len && k < 0; i++)
                    {
                        if (int.Parse(dbf.ReadLine().Split(separator)[0]) == numID) k = i;
                    }
                    dbf.Close();
                    if (k < 0)
                    {
                        MessageBox.Show("non trovata la linea " + numID.ToString() + " in " + elemento);
                        return null;
                    }
                    StreamReader shp = new StreamReader(archive.GetEntry("line_shp.txt").Open());
                    shp.ReadLine();                                 // Shapefile type
                    shp.ReadLine();                                 // File Bounds
                    for (int i = 0; ; i++)
                    {
                        string[] ss = shp.ReadLine().Split(separator3);     // Shape:i, ArcZ  nVertices=K, nParts=P
                        Point[] pp = new Point[int.Parse(ss[3])];
                        shp.ReadLine();                             // Bounds
                        if (int.Parse(ss[5]) != 1) shp.ReadLine();
                        for (int j = 0; j < pp.Length; j++)
                        {
                            ss = shp.ReadLine().Split(separator3);
                            pp[j] = new Point(int.Parse(ss[0]), int.Parse(ss[1]));
                        }
                        if (i == k)
                        {
                            shp.Close();
                            return pp;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("impossibile leggere la linea " + numID.ToString() + " di " + elemento + ": " + ex.Message);
                return null;
            }
        }

        // apre nella vista l'elemento del segmento scelto
        private void button5_Click(object sender, EventArgs e)
        {
            if (listBox1.SelectedItem == null)
            {
                MessageBox.Show("scegliere un segmento");
                return;
            }
            string seg = listBox1.SelectedItem.ToString();
            FormIniz.apriElemento(seg.Substring(0, seg.IndexOf('/')).Trim());
        }

        // salvataggio dell'archivio, poi riletto
        private void button6_Click(object sender, EventArgs e)
        {
            StreamWriter file = new StreamWriter(FormIniz.cartellaElementi + "archivioSentieri.txt");
            file.WriteLine(numrec.ToString() + "#");
            for (int i = 0; i < numrec; i++)
            {
                file.WriteLine(elenco[i].numID.ToString() + "#" + elenco[i].denom + "#" + elenco[i].no_segmenti.ToString() + "#" +
                    elenco[i].segmento + "#" + elenco[i].PointA.X.ToString() + "#" + elenco[i].PointA.Y.ToString() + "#" +
                    elenco[i].PointB.X.ToString() + "#" + elenco[i].PointB.Y.ToString() + "#");
            }
            file.Close();
            leggiArchivio();
            aggiornaElenco();
            MessageBox.Show("archivio sentieri salvato");
        }

        private void button7_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
