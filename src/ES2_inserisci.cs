/*
 * Lets the user build a new trail record from segments of one 1:5000 map sheet and append it to
 * ArchivioSent. On load it lists the sheet zip archives in FormIniz.cartellaElementi that have a
 * row in the QU_5000 table of the SQL CE database. Picking a sheet extracts its archive into a
 * Temp folder, reads its line tables into the static symbol, shape and vertex arrays, and lists
 * the trail shapes in the grid. Clicking grid rows collects shape numbers in numSelez, which the
 * panel paint draws over the map in thick dark red. Saving writes name, segment list and bounding
 * box into the next ArchivioSent.elenco slot, increments numrec and closes with DialogResult.OK.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Data.SqlServerCe;
using System.IO.Compression;

namespace TorbeVia
{
    /// <summary>
    /// The handlers share state through fields: readFileLine fills vectS, vectShapes, PL and the
    /// extent, and panel1_Paint sets the scale, offsets and dc0 that drawLinea reuses, so a sheet
    /// must be selected before painting shows anything or saving finds shapes.
    /// </summary>
    public class ES2_inserisci : Form
    {
        /// <summary>
        /// One line of notesentieri.txt as read by RestoreNoteSentieri; numID ties it to a shape's
        /// numID, and elencoSent shows its denom in place of the symbol name.
        /// </summary>
        public struct NoteSentieri
        {
            public int numID;               // numID
            public string denom;            // denom
            public string note;             // note
            public string waypoints;        // waypoints
            public string foto;             // foto
            public int num_elemento;        // numero dell'elemento
        }
        
        /// <summary>
        /// Number of picks held in numSelez; set to 0 on load, on every sheet change and by
        /// button3, and capped at maxNumSelez by dataGridView1_CellClick.
        /// </summary>
        int inumSel;
        /// <summary>
        /// panel1_Paint draws nothing while this is false; it becomes true once a sheet is
        /// selected.
        /// </summary>
        bool bDraw;
        /// <summary>
        /// Shape numIDs picked in the grid, in click order; only the first inumSel entries are
        /// valid, and a row clicked twice appears twice.
        /// </summary>
        int[] numSelez = new int[maxNumSelez];
        /// <summary>
        /// display sets it to a Temp folder and empties it before each extraction; the data file
        /// paths are built by appending names to it, so it ends with a backslash.
        /// </summary>
        string newpath;                         // directory per operare clonata da FormIniz.quadroUnione5000 in FASE 2
        /// <summary>
        /// At most the first 6 characters of the chosen sheet name, used as the foglio key by
        /// readQU5000.
        /// </summary>
        string selectedElement;                 // elemento 5000 selezionato
        /// <summary>
        /// Full path of the chosen sheet's zip archive, built by listBox1_SelectedIndexChanged and
        /// extracted by display.
        /// </summary>
        string sezioneFound;                        
        /// <summary>
        /// Sheet name before the first space of the list item; button2_Click writes it in front of
        /// every picked segment number.
        /// </summary>
        string sezioneFound1;                        
        /// <summary>
        /// Count of distinct symbols that readFileLine placed in vectS.
        /// </summary>
        static int nSimb;
        /// <summary>
        /// One entry per line_dbf.txt record in file order; the records of line_shp.txt are matched
        /// to these by position.
        /// </summary>
        static vShapesL[] vectShapes;
        int nShapes;
        /// <summary>
        /// Vertices of all shapes stored back to back; a shape's points run from PL[pntpL] to
        /// PL[pntpL + nVertices - 1].
        /// </summary>
        static Point[] PL;
        /// <summary>
        /// Symbol table with one slot per distinct 8-character code prefix, up to max_SimbTb
        /// entries.
        /// </summary>
        SimbL[] vectS = new SimbL[max_SimbTb];
        /// <summary>
        /// Caps the picks per trail; numSelez is sized from it.
        /// </summary>
        static int maxNumSelez = 20;
        static int max_SimbTb = 300;
        /// <summary>
        /// Eight comma-separated integers, the x,y pairs of the four corners, parsed by computeRet.
        /// </summary>
        string coordVertices;                    // coordinate vertici del QU 5000
        /// <summary>
        /// Reticle coordinates from computeRet: multiples of 500 inside the sheet, an X list and a
        /// Y list, each ended by a 0.
        /// </summary>
        Point[] retic = new Point[20];
        /// <summary>
        /// Sheet corners from coordVertices; the edge vert[0] to vert[1] gives the rotation angle,
        /// and vert[2].X and vert[1].Y bound the reticle.
        /// </summary>
        Point[] vert = new Point[4];
        /// <summary>
        /// Second column of the QU_5000 row read by readQU5000.
        /// </summary>
        string IDtavol;
        /// <summary>
        /// Number of valid entries in vectNote; display sets it to 0 before reading notes, so a
        /// sheet without a notes file matches no note.
        /// </summary>
        int no_noteSentieri;
        private static NoteSentieri[] vectNote;
        /// <summary>
        /// selected is 1 when fixSimboli marks the code as shown; only then are shapes of this
        /// symbol drawn, listed in the grid and counted in the extent.
        /// </summary>
        private struct SimbL
        {
            public string codice;						// codice
            public string denom;                        // nome
            public float penWidth;
            public Color icolor;                        // colore
            public int selected;
        }
        /// <summary>
        /// numID is the dbf record number used by the grid and the picks, pntSimb indexes vectS,
        /// pntpL and nVertices locate the points in PL, and PointA/PointB are the box read from
        /// line_shp.txt.
        /// </summary>
        private struct vShapesL
        {
            public int numID;			    // numID
            public int pntSimb;				// puntatore al simbolo
            public int nVertices;			// n° vertici
            public int pntpL;					// puntatore  a "PL[]"	
            public Point PointA;					// estremo in alto a sx
            public Point PointB;					// estremo in basso a dx
            public int selected;			// 0 = non esposto
            public string quota;                // quota
            public int tipo;                    // 0 = altro, 1/2 = curve di livello
            public int altitudine;              // solo per tipo=1/2 (curve di livello)
        }
        /// <summary>
        /// Extent in map units: first the header box of line_shp.txt, then replaced by the union of
        /// the boxes of shown shapes when any exist; panel1_Paint scales from it.
        /// </summary>
        private static int Xmin;
        private static int Ymin;
        private static int Xmax;
        private static int Ymax;
        /// <summary>
        /// Rotation in degrees applied to the panel drawing, derived in readFileLine from the
        /// vert[0] to vert[1] edge.
        /// </summary>
        private static float alpha;
        /// <summary>
        /// Screen position of map point (Xmin, Ymin): the left edge and 98% of the panel height.
        /// </summary>
        private static int Xoff;
        private static int Yoff;
        /// <summary>
        /// Set by each paint to one common scale; scalaY is its negative so that larger map Y goes
        /// up on screen.
        /// </summary>
        private static float scalaX;
        private static float scalaY;
        /// <summary>
        /// Graphics of the latest paint, still rotated while drawLinea draws the picked shapes on
        /// it.
        /// </summary>
        Graphics dc0;
 
        private IContainer components;
        private Label label1;
        private TextBox textBox1;
        private ListBox listBox2;
        private Button button3;
        private DataGridView dataGridView1;
        private Panel panel1;
        private Button button1;
        private ListBox listBox1;
        private Button button2;

        /// <summary>
        /// Only builds the controls; the sheet list is filled by ES2_inserisci_Load.
        /// </summary>
        public ES2_inserisci()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Fills listBox1 with each sheet archive that QU_5000 knows, as "sheet      description",
        /// and clears the draw and pick state.
        /// </summary>
        private void ES2_inserisci_Load(object sender, EventArgs e)
        {
            SqlCeConnection cn;
            SqlCeCommand cmd;
            String[] elementoComp;
            int indComp;
            String fileDaCercare;
            String sezione;
            String sezione1;
            String descrizione;
            int indiceSeparatore;
            SqlCeResultSet rs;

            // The archive array holds at most max_numrec entries; the form closes one short of the
            // end, so the new record written by button2_Click at index numrec stays in range.
            if (ArchivioSent.numrec == (ArchivioSent.max_numrec - 1))
            {
                MessageBox.Show("procedere al salvataggio dei sentieri prima di aggiungere un altro");
                Close();
                return;
            }

            fileDaCercare = "*.zip";

            // GetFileSystemEntries returns full paths, so the file name is whatever follows the
            // last directory separator.
            elementoComp = Directory.GetFileSystemEntries(FormIniz.cartellaElementi, fileDaCercare);
            // One connection serves the queries of all archives and is disposed by the using
            // block.
            cn = SetCEConnection();
            using (cn)
            {
                cn.Open();

                // cicla sul numero di sezioni
                foreach (String elem in elementoComp)
                {
                    sezione = String.Empty;
                    indComp = elem.LastIndexOf(Path.DirectorySeparatorChar);
                    int fln = elem.Length;
                    // Entries whose name part (from the last separator to the end) is longer than
                    // 13 characters are skipped; the name is cut to the first 6 characters below,
                    // so a name under 6 characters would throw here.
                    if ((fln - indComp) > 14) continue;
                    indComp++;
                    // Example: "...\123456.zip" gives sezione "123456.zip" and the foglio key
                    // sezione1 "123456".
                    if (indComp > 0) sezione = elem.Substring(indComp, (fln - indComp));
                    sezione1 = sezione.Substring(0, 6);

                    using (cmd = cn.CreateCommand())
                    {
                        // Parameterised query on the 6-character sheet number.
                        cmd.CommandText = "select nome from QU_5000 where foglio = @foglio";
                        cmd.Parameters.AddWithValue("@foglio", sezione1);
                        cmd.CommandType = CommandType.Text;

                        try
                        {
                            rs = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                            if (rs.HasRows)
                            {
                                while (rs.Read())
                                {
                                    // The label is built from the row: the extension is cut at the
                                    // first '.', then the description follows six spaces, e.g.
                                    // "123456.zip" with nome "Valle" gives "123456      Valle".
                                    descrizione = rs.GetString(0).ToString();
                                    indiceSeparatore = sezione.IndexOf(".");
                                    if (indiceSeparatore > 0) sezione = sezione.Substring(0, indiceSeparatore);
                                    sezione = sezione + "      " + descrizione;
                                }
                                // Only a sheet that QU_5000 holds is listed (not e.g. oldFile.zip).
                                listBox1.Items.Add(sezione);
                            }
                        }
                        catch (SqlCeException ee)
                        {
                            // A failed query is reported and only that archive is skipped; the
                            // loop goes on with the next one.
                            MessageBox.Show(ee.Message);
                            continue;
                        }
                    }
                }
                cn.Close();
            }
            // Nothing is drawn and no pick is held until a sheet is chosen.
            bDraw = false;
            inumSel = 0;
        }
        /// <summary>
        /// Builds, without opening, a connection to the SQL CE file named by
        /// FormIniz.quadroUnioneCE; callers open it and dispose it in a using block.
        /// </summary>
        private SqlCeConnection SetCEConnection()
        {
            SqlCeConnection cnn = new SqlCeConnection("Data Source=" + FormIniz.quadroUnioneCE + ";");
            return cnn;
        }
        /// <summary>
        /// Loads the chosen sheet. The text before the first space is the sheet name, e.g. "123456
        /// Valle" gives "123456" and the archive cartellaElementi + "123456.zip"; the parts are
        /// joined directly, so cartellaElementi must end with a separator.
        /// </summary>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            string item = listBox1.SelectedItem.ToString();
            int indice = item.IndexOf(' ',0);
            string element;
            element = item.Substring(0, indice);
            sezioneFound1 = element;
            sezioneFound = FormIniz.cartellaElementi;
            sezioneFound = sezioneFound + element + ".zip";
            // selectedElement keeps at most 6 characters, the foglio key of QU_5000.
            if (element.Length > 6)
            {
                element = element.Substring(0, 6);
            }
  
            selectedElement = element;
            bDraw = true;
            // Picks belong to one sheet, so they are emptied as by button3.
            inumSel = 0;
            listBox2.Items.Clear();
            // display runs before elencoSent because the grid is built from vectS, vectShapes and
            // vectNote, which display fills.
            display();
            panel1.Invalidate();
            elencoSent();
        }
        /// <summary>
        /// Extracts the chosen archive into Temp and reads its files into the shape tables and
        /// notes, then repaints; any failing step returns early.
        /// </summary>
        private void display()
        {
            string destDir;
            int rr;

            destDir = FormIniz.quadroUnione5000;

            // newpath is the folder "Temp" beside the work folder quadroUnione5000, e.g.
            // "C:\Maps\QU\" gives "C:\Maps\Temp\".
            newpath = Path.GetDirectoryName(Path.GetDirectoryName(destDir));
            newpath = newpath + "\\" + "Temp" +"\\";

            // ZipFile.ExtractToDirectory throws when a target file already exists, so an existing
            // Temp folder is emptied of the previous sheet's files first.
            if (!Directory.Exists(newpath))
            {
                Directory.CreateDirectory(newpath);
            }
            else
            {
                String[] fileToDelete;
                fileToDelete = Directory.GetFileSystemEntries(newpath, "*.*");
                foreach (String elem in fileToDelete)
                {
                    File.Delete(elem);
                }
            }

            // Each step returns 0 on success; a nonzero result ends display before later steps
            // read missing data.
            rr = RestoreFiles(sezioneFound);                            // decomprime i dati del 5000

            if (rr != 0) return;
            rr = readFileLine();                                        // legge i file del componente

            if (rr != 0) return;

            string fileNotes;
            
            fileNotes = newpath + "notesentieri.txt";                   // note sentieri

            // When the notes file is missing rr keeps the 0 from readFileLine and no note is
            // listed, so those of a previous sheet are not used.
            no_noteSentieri = 0;
            if (File.Exists(fileNotes))
            {
                rr = RestoreNoteSentieri(fileNotes);        
            }
            if (rr != 0)
            {
                MessageBox.Show("impossibile leggere il file " + fileNotes);
                return;
            }

            bDraw = true;
            // The repaint draws the newly loaded sheet.
            panel1.Invalidate();
        }
        /// <summary>
        /// Returns 0 when the archive was extracted into newpath and 1 otherwise; the name is only
        /// checked for containing ".zip", and any extraction exception is reported and turned into
        /// 1.
        /// </summary>
        private int RestoreFiles(string fileName)
        {
            int rr = 0;
            if (fileName.Contains(".zip"))
            {
                try
                {
                    ZipFile.ExtractToDirectory(fileName, newpath);
                }
                catch {
                    MessageBox.Show("impossibile eseguire la decompressione");
                    MessageBox.Show(newpath + "  " + fileName);
                    rr = 1;
                }
            }
            else
            {
                MessageBox.Show("file " + fileName + "non idoneo");
                rr = 1;
            }
            return rr;
        }
        /// <summary>
        /// Reads notesentieri.txt, '#'-separated: the first field of the first line is the count N,
        /// then N lines numID#denom#note#waypoints#foto. The array gets 50 slots beyond N, and the
        /// method returns 0 when every line is read.
        /// </summary>
        private int RestoreNoteSentieri(String fileN)
        {
            Char[] separator = { '#' };
            String[] lineS;
            int ll;
            StreamReader file1 = File.OpenText(fileN);
            lineS = file1.ReadLine().Split(separator);
           ll = Int32.Parse(lineS[0]);
           vectNote = new NoteSentieri[ll + 50];
           no_noteSentieri = ll;
            for (int ii = 0; ii < ll; ii++)
            {
                lineS = file1.ReadLine().Split(separator);
                vectNote[ii].numID = Int32.Parse(lineS[0]);
                vectNote[ii].denom = lineS[1];
                // Notes pass through recuperaCR to get their line breaks back.
                vectNote[ii].note = recuperaCR(lineS[2]);

                vectNote[ii].waypoints = lineS[3];
                vectNote[ii].foto = lineS[4];
            }
            file1.Close();
            return 0;
        }
        /// <summary>
        /// Returns ss with every character of code 374 turned into '\n' and each of code 375 into
        /// '\r'; notes are read one per line, so this is how a note gets its line breaks. Other
        /// characters keep their order.
        /// </summary>
        private string recuperaCR(string ss)
        {
            Char[] cc;
            int len = ss.Length;
            cc = ss.ToCharArray();
            string rr;
            for (int ii = 0; ii < len; ii++)
            {
                if (cc[ii] == (char)374) cc[ii] = '\n';
                if (cc[ii] == (char)375) cc[ii] = '\r';
            }
            rr = string.Empty;
            for (int jj = 0; jj < len; jj++)
            {
                rr = rr + cc[jj].ToString();
            }
            return rr;
        }
        /// <summary>
        /// Reads line_dbf.txt and line_shp.txt from newpath into vectS, vectShapes, PL and the
        /// extent, calling fixSimboli, readQU5000 and computeRet on the way. Returns 0, or 1 after
        /// a message when a header is wrong or the two files disagree on the shape count.
        /// </summary>
        private int readFileLine()
        {
            string filePath;
            string line;
            Char[] separator = { '#' };
            Char[] separator1 = { ':', ';' };
            Char[] separator2 = { ':', ',' };
            Char[] separator3 = { ':', ',', '=' };
            String[] ss;
            int lengthLine;
            int i;
            int len;

            filePath = newpath;

            // line_dbf.txt starts with "numero records:N"; the number after the colon sizes
            // vectShapes.
            StreamReader file = File.OpenText(filePath + "line_dbf.txt");
            line = file.ReadLine();
            if (!line.Contains("numero records:"))
            {
                MessageBox.Show("file " + filePath + " non conforme");
                return 1;
            }
            i = line.IndexOf(':');
            i++;
            lengthLine = line.Length;
            len = Int32.Parse(line.Substring(i, lengthLine - i));
            nShapes = len;
            vectShapes = new vShapesL[nShapes];
            int j = 0;
            int ii = 0;
            // Each record is '#'-separated: field 0 numID, 1 code, 2 name, 7 quota.
            for (i = 0; i < len; i++)
            {
                line = file.ReadLine();
                ss = line.Split(separator);
                // Code and name are written into slot ii, the next free symbol slot; when the code
                // proves a duplicate, the next record simply overwrites that slot.
                vectS[ii].codice = ss[1].Trim();      // codice
                vectS[ii].denom = ss[2].Trim();      // nome 
                
                vectS[ii].penWidth = 1.0f;           // larghezza penna

                // definisce il simbolo da utilizzare

                if (i == 0)
                {
                    ii++;
                }
                else
                {
                    // A record reuses symbol j when the first 8 characters of its code match;
                    // otherwise j ends equal to ii and the tentative slot becomes a new symbol.
                    // Example: codes A, B, A give pntSimb 0, 1, 0 and nSimb 2.
                    for (j = 0; j < ii; j++)
                    {
                        if (String.Compare(vectS[j].codice, 0, vectS[ii].codice, 0, 8) == 0) break;
                    }
                    if (j == ii) ii++;
                }
                if (i == 0)
                {
                    vectShapes[i].pntSimb = 0;
                }
                else
                {
                    vectShapes[i].pntSimb = j;
                }

                vectShapes[i].numID = Int32.Parse(ss[0].Trim());
                vectShapes[i].quota = ss[7].Trim();
                vectShapes[i].tipo = 0;
                // tipo is 1 for codes 1L000II or 1L000CI and 2 for 1L000CD or 1L000DI, checked on
                // the shape's symbol j.
                if (vectS[j].codice.Contains("1L000II")) vectShapes[i].tipo = 1;
                if (vectS[j].codice.Contains("1L000CI")) vectShapes[i].tipo = 1;
                if (vectS[j].codice.Contains("1L000CD")) vectShapes[i].tipo = 2;
                if (vectS[j].codice.Contains("1L000DI")) vectShapes[i].tipo = 2;
            }

            // Only contour shapes get an altitude; quota is parsed with '.' as decimal point and
            // truncated, e.g. "412.75" gives 412.
            CultureInfo culture = new CultureInfo("en-US");
            for (i = 0; i < len; i++)
            {
                int kk = vectShapes[i].tipo;
                if (kk != 1 && kk != 2) continue;
                double dd = double.Parse(vectShapes[i].quota, culture.NumberFormat);
                vectShapes[i].altitudine = (int)dd;
            }
            
            //n shapes
            file.Close();
            //  n Simboli
            nSimb = ii;
            // fixSimboli needs nSimb set here; readQU5000 fills coordVertices, which computeRet
            // parses into vert before the angle below reads it.
            fixSimboli();

            // values of Quadro 5000
            readQU5000(selectedElement);
            computeRet();
            // coordinate vertici
            double dx, dy, grad;
            dx = vert[1].X - vert[0].X;
            dy = vert[1].Y - vert[0].Y;
            // Math.Atan2(dx, dy) measures the edge vert[0] to vert[1] from the Y axis: dx 0 gives
            // 0 degrees, and dx equal to a positive dy gives 45 and alpha -45.
            grad = Math.Atan2(dx, dy);
            alpha = -(float)(180.0d * grad / Math.PI);

            //--------------------------------------------------------------------
            // leggiamo il file line_shp.txt
            
            StreamReader file1 = File.OpenText(filePath+ "\\"+ "line_shp.txt");
            // The header split on ':' and ';' gives the shape count in field 2 and the point count
            // in field 4; the shape count must equal the dbf record count because records are
            // paired by position.
            line = file1.ReadLine();
            if (!line.Contains("Shapefile type: ArcZ"))
            {
                MessageBox.Show("file line_shp.txt  non conforme");
                return 1;
            }
            ss = line.Split(separator1);
            int NumShap = Int32.Parse(ss[2]);            // numero di linee
            int NumPunt = Int32.Parse(ss[4]);            // numero di punti
            if (len != NumShap)
            {
                MessageBox.Show("file shp non congruente con dbf: " + len.ToString() + "/  " + NumShap.ToString());
                return 1;
            }
            // PL gets 1000 spare points beyond the header's point count.
            PL = new Point[NumPunt+1000];                        // buffer per punti  di tutte le linee

            // rettangolo circoscritto
            line = file1.ReadLine();
            // Second line: the overall box, Xmin Ymin Xmax Ymax in fields 1 to 4.
            ss = line.Split(separator2);
            Xmin = Int32.Parse(ss[1]);
            Ymin = Int32.Parse(ss[2]);
            Xmax = Int32.Parse(ss[3]);
            Ymax = Int32.Parse(ss[4]);

            int n1 = 0;
            int i_selected = 0;
            int ix;
            int numVert;
            int istLinea;
            // Per shape: a line whose fields 1, 3 and 5 (split on ':', ',' and '=') give line
            // number, vertex count and part value, then its box line, one more line when the part
            // value is not 1, then one "x,y" line per vertex.
            for (ii = 0; ii < len; ii++)
            {
                line = file1.ReadLine();                  //  numero = , vertices = , istLinea shape =
                ss = line.Split(separator3);
                istLinea = Int32.Parse(ss[1]);
                numVert = Int32.Parse(ss[3]);
                ix = Int32.Parse(ss[5]);

                vectShapes[ii].nVertices = numVert;
                // pntpL is the running count n1 of points read so far, so shapes sit back to back
                // in PL.
                vectShapes[ii].pntpL = n1;                    // lista vertici
                // cornice
                line = file1.ReadLine();
                ss = line.Split(separator3);
                vectShapes[ii].PointA.X = Int32.Parse(ss[1]);
                vectShapes[ii].PointA.Y = Int32.Parse(ss[2]);
                vectShapes[ii].PointB.X = Int32.Parse(ss[3]);
                vectShapes[ii].PointB.Y = Int32.Parse(ss[4]);
                vectShapes[ii].selected = 1;
                if (ix != 1)                       // lettura multipart shape
                {
                    line = file1.ReadLine();
                }
                int iii = vectShapes[ii].pntSimb;
                // Only shapes of shown symbols (selected 1 after fixSimboli) widen the bounding
                // box; the others are marked not shown.
                if (vectS[iii].selected > 0)
                {
                    // i_selected 0 means no shown shape seen yet, so the first one replaces the
                    // header box instead of widening it.
                    if (i_selected == 0)
                    {
                        Xmin = vectShapes[ii].PointA.X;
                        Ymin = vectShapes[ii].PointA.Y;
                        Xmax = vectShapes[ii].PointB.X;
                        Ymax = vectShapes[ii].PointB.Y;
                        i_selected = 1;
                    }
                    else
                    {
                        if (vectShapes[ii].PointA.X < Xmin)
                            Xmin = vectShapes[ii].PointA.X;
                        if (vectShapes[ii].PointA.Y < Ymin)
                            Ymin = vectShapes[ii].PointA.Y;
                        if (vectShapes[ii].PointB.X > Xmax)
                            Xmax = vectShapes[ii].PointB.X;
                        if (vectShapes[ii].PointB.Y > Ymax)
                            Ymax = vectShapes[ii].PointB.Y;
                    }
                    i_selected++;
                }
                else
                {
                    vectShapes[ii].selected = 0;
                }
                for (j = 0; j < numVert; j++)
                {
                    line = file1.ReadLine();              //  vertices req
                    ss = line.Split(separator3);
                    int xx = Int32.Parse(ss[0]);
                    int yy = Int32.Parse(ss[1]);
                    PL[n1].X = xx;
                    PL[n1].Y = yy;
                    n1++;
                }
            }
            file1.Close();
            return 0;
        }
        /// <summary>
        /// Draws the sheet frame and each shown shape, then the picks on top. The extent is fitted
        /// into the middle 96% of the panel with the smaller of the two axis ratios, keeping the
        /// aspect. Example: a 350x350 panel gives 336 pixels; an extent 2000x1000 gives ratios
        /// 0.168 and 0.336, so the scale is 0.168 and Y uses -0.168.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            int ii;
            int jj;

            if (!bDraw) return;
            Point PTmin = new Point();
            Point PTmax = new Point();

            PTmin.X = (2 * panel1.Size.Width) / 100;
            PTmin.Y = (2 * panel1.Size.Height) / 100;

            PTmax.X = (98 * panel1.Size.Width) / 100;
            PTmax.Y = (98 * panel1.Size.Height) / 100;
            
            ii = Xmax - Xmin;
            jj = Ymax - Ymin;
            scalaX = (float)(PTmax.X - PTmin.X) / ii;
            scalaY = (float)(PTmax.Y - PTmin.Y) / jj;
            float scalaC;
            if (scalaX < scalaY)
            {
                scalaC = scalaX;
            }
            else
            {
                scalaC = scalaY;
            }
            scalaX = scalaC;
            scalaY = -scalaC;
            Graphics dc= panel1.CreateGraphics();
            dc.Clear(Color.White);
            dc0 = dc;
            //-----------contorno
            Pen pen1 = new Pen(Color.Black, 1.0f);
            Xoff = 0;
            // Map Ymin lands at 98% of the panel height, and larger Y goes up because scalaY is
            // negative.
            Yoff = PTmax.Y;
            // The frame uses the positive scalaX for both sides, the same value as the shapes'
            // common scale.
            Rectangle r = new Rectangle(Xoff, Yoff - (int)(jj * scalaX), (int)(ii * scalaX), (int)(jj * scalaX));
            dc.DrawRectangle(pen1, r);

            //-------------------------- sentieri
            dc.RotateTransform(alpha);
            for (ii = 0; ii < nShapes; ii++)
            {
                int n2 = vectShapes[ii].pntSimb;

                if (vectS[n2].selected == 0) continue;
                int NV = vectShapes[ii].nVertices;
                // DrawCurve needs at least two points, so single-point shapes are skipped.
                if (NV <= 1) continue;
                int i1 = vectShapes[ii].pntpL;
                Color c = vectS[n2].icolor;
                float f = vectS[n2].penWidth;
                Pen p = new Pen(c, f);
                p.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                Point[] pp = new Point[NV];
                for (jj = 0; jj < NV; jj++)
                {
                    pp[jj].X = (int)((PL[i1].X - Xmin) * scalaX) + Xoff - 2;
                    pp[jj].Y = (int)((PL[i1].Y - Ymin) * scalaY) + Yoff + 4;
                    i1++;
                }
                dc.DrawCurve(p, pp);
            }
            if (inumSel > 0)
            {
                for (ii = 0; ii < inumSel; ii++)
                {
                    // Picks are drawn after the base lines so their thick stroke lies over them.
                    drawLinea(numSelez[ii], 1);
                }
            }
            // The transform is cleared before the next paint.
            dc.ResetTransform();
        }
        /// <summary>
        /// Reads the QU_5000 row for the first 6 characters of the sheet name; with several rows
        /// the last one wins. Column 1 goes to IDtavol and column 2 to coordVertices, which is
        /// emptied first so a sheet without a row does not keep the previous corners.
        /// </summary>
        private void readQU5000(String selectedElement)
        {
            SqlCeConnection cn;
            SqlCeCommand cmd;
            string sezione1;

            sezione1 = selectedElement.Substring(0, 6);     // numero di foglio

            cn = SetCEConnection();
            using (cn)
            {
                cn.Open();
                using (cmd = cn.CreateCommand())
                {
                    cmd.CommandText = "select * from QU_5000 WHERE foglio = @foglio";
                    cmd.Parameters.AddWithValue("@foglio", sezione1);
                    string numero;
                    numero = string.Empty;
                    coordVertices = string.Empty;
                    try
                    {
                        SqlCeResultSet rs = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                        if (rs.HasRows)
                        {
                            while (rs.Read())
                            {
                                numero = rs.GetString(0).ToString();
                                IDtavol = rs.GetString(1).ToString();
                                coordVertices = rs.GetString(2).ToString();
                            }
                        }
                    }
                    catch (SqlCeException ee)
                    {
                        MessageBox.Show(ee.Message);
                    }
                }
                cn.Close();
            }
        }
        /// <summary>
        /// Lists in dataGridView1 each shown shape whose symbol code contains one of seven trail
        /// codes, with its numID, its code and a name.
        /// </summary>
        private void elencoSent()
        {
            int no;
            int NCodice;
            string codicestring;
            string stringIDsent;
            string codiceSent;
            bool bsel;
            // calcola numero sentieri
            no = 0;
            // The grid is emptied first; this pass only counts trail shapes, so a sheet without any
            // gives a message and an empty grid.
            dataGridView1.Rows.Clear();
            for (int ii = 0; ii < nShapes; ii++)
            {
                int n2 = vectShapes[ii].pntSimb;
                if (vectS[n2].selected == 0) continue;
                if (vectS[n2].codice.Contains("5L000MU"))
                    no++;
                if (vectS[n2].codice.Contains("5L000SE"))
                        no++;
                if (vectS[n2].codice.Contains("5L000SI"))
                    no++;
                if (vectS[n2].codice.Contains("5L001SE"))       // sentieri vecchi
                    no++;
                if (vectS[n2].codice.Contains("5L002SE"))       // tavole ardesiache
                    no++;
                if (vectS[n2].codice.Contains("5L003SE"))       // sentieri digitali
                    no++;
                if (vectS[n2].codice.Contains("5L004SE"))       // Itinerari esartei
                    no++;
            }
            // Only no == 0 is tested, so a shape counted twice by overlapping codes changes
            // nothing.
            if (no == 0)
            {
                MessageBox.Show("non vi sono sentieri");
                return;
            }
            dataGridView1.ColumnCount = 3;
            dataGridView1.Columns[0].HeaderText = "numero";
            dataGridView1.Columns[1].HeaderText = "codice";
            dataGridView1.Columns[2].HeaderText = "denom. sentiero";
            dataGridView1.Columns[0].Width = 50;
            dataGridView1.Columns[1].Width = 80;
            dataGridView1.Columns[2].Width = 195;
            // Users cannot add or delete rows, so every row maps to a loaded shape.
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;

            for (int ii = 0; ii < nShapes; ii++)
            {
                int n2 = vectShapes[ii].pntSimb;
                if (vectS[n2].selected == 0) continue;
                bsel = false;
                if (vectS[n2].codice.Contains("5L000MU"))
                {
                    bsel = true;
                }
                if (vectS[n2].codice.Contains("5L000SE"))
                {
                     bsel = true;
                }
                if (vectS[n2].codice.Contains("5L000SI"))
                {
                    bsel = true;
                }
                if (vectS[n2].codice.Contains("5L001SE"))
                {
                    bsel = true;
                }
                if (vectS[n2].codice.Contains("5L002SE"))
                {
                    bsel = true;
                }
                if (vectS[n2].codice.Contains("5L003SE"))
                {
                    bsel = true;
                }
                if (vectS[n2].codice.Contains("5L004SE"))
                {
                    bsel = true;
                }
                
                if (!bsel) continue;
                // The name is the symbol's name unless a note with the same numID supplies one;
                // the first matching note wins.
                codiceSent = vectS[n2].denom;
                NCodice = vectShapes[ii].numID;
                for (int jj = 0; jj < no_noteSentieri; jj++)
                {
                    if (vectNote[jj].numID == NCodice)
                    {
                        codiceSent = vectNote[jj].denom;
                        break;
                    }
                }
                codicestring = NCodice.ToString();  
                stringIDsent = vectS[n2].codice.ToString();
                string[] row = new string[] { codicestring, stringIDsent, codiceSent };
                dataGridView1.Rows.Add(row);
            }
        }
        /// <summary>
        /// Adds the numID in column 0 of the clicked row to the picks; header clicks (RowIndex -1)
        /// and clicks beyond maxNumSelez are ignored, and Invalidate makes panel1_Paint draw the
        /// new pick.
        /// </summary>
        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;
            if (inumSel >= maxNumSelez) return;
            string item = dataGridView1[0, e.RowIndex].Value.ToString();
            numSelez[inumSel] = Int32.Parse(item);
            inumSel++;

            listBox2.Items.Add(item);
            panel1.Invalidate();
        }
        /// <summary>
        /// Drops every pick and the typed name, then repaints without highlights.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            textBox1.Text = string.Empty; 
            listBox2.Items.Clear();
            inumSel = 0;
            panel1.Invalidate();
        }
        /// <summary>
        /// Closes without writing to ArchivioSent.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }
 
        /// <summary>
        /// Writes the new trail into ArchivioSent.elenco[numrec] and increments numrec. numID is
        /// one more than the previous record's, or 1 for an empty archive.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            int ir = ArchivioSent.numrec;
            //------------
            int nn = 0;
            if (ArchivioSent.numrec > 0)
            {
                nn = ArchivioSent.elenco[ArchivioSent.numrec - 1].numID;
            }
            nn++;
            ArchivioSent.elenco[ir].numID = nn;
            string ds = "sentiero";
            // An empty name field gives the name "sentiero".
            if (!string.IsNullOrEmpty(textBox1.Text))
            {
                ds = textBox1.Text;
            }
            ArchivioSent.elenco[ir].denom = ds;
            // salvataggio sentieri selezionati
            ArchivioSent.elenco[ir].no_segmenti = inumSel;
            string segmenti;
            segmenti = string.Empty;
            // Example: sheet "123456" with picks 17 and 42 gives "123456 / 17 ; 123456 / 42 ; ".
            for (int jj = 0; jj < inumSel; jj++)
            {
                segmenti = segmenti + sezioneFound1 + " / " + numSelez[jj].ToString().Trim() + " ; ";
            }
            ArchivioSent.elenco[ir].segmento = segmenti;
            Point ptmin;
            Point ptmax;
            
            ptmin = new Point(0, 0);
            ptmax = new Point(0, 0);
            // Each pick is looked up by numID; the first sets min and max from both corners, later
            // ones widen min with PointA and max with PointB. With no picks the box stays
            // (0,0)-(0,0).
            for (int jj = 0; jj < inumSel; jj++)
            {
                int jk = 0;
                for (jk = 0; jk < nShapes; jk++)
                {
                    if (vectShapes[jk].numID == numSelez[jj]) break;
                }
                if (jj == 0)
                {
                    ptmin.X = vectShapes[jk].PointA.X;
                    if (ptmin.X > vectShapes[jk].PointB.X)  ptmin.X = vectShapes[jk].PointB.X;
                    ptmin.Y = vectShapes[jk].PointA.Y;
                    if (ptmin.Y > vectShapes[jk].PointB.Y) ptmin.Y = vectShapes[jk].PointB.Y;
                    ptmax.X = vectShapes[jk].PointB.X;
                    if (ptmax.X < vectShapes[jk].PointA.X) ptmax.X = vectShapes[jk].PointA.X;
                    ptmax.Y = vectShapes[jk].PointB.Y;
                    if (ptmax.Y < vectShapes[jk].PointA.Y) ptmax.Y = vectShapes[jk].PointA.Y;
                }
                else
                {
                    if (ptmin.X > vectShapes[jk].PointA.X) ptmin.X = vectShapes[jk].PointA.X;
                    if (ptmin.Y > vectShapes[jk].PointA.Y)ptmin.Y = vectShapes[jk].PointA.Y;
                    if (ptmax.X < vectShapes[jk].PointB.X) ptmax.X = vectShapes[jk].PointB.X;
                    if (ptmax.Y < vectShapes[jk].PointB.Y) ptmax.Y = vectShapes[jk].PointB.Y;
                }
            }
            ArchivioSent.elenco[ir].PointA = ptmin;
            ArchivioSent.elenco[ir].PointB = ptmax;
       
            // numrec grows only after the slot is filled, so elenco[numrec - 1] is the record just
            // written.
            ArchivioSent.numrec ++;

            // DialogResult.OK tells the caller a record was added.
            DialogResult = DialogResult.OK;
            Close();
        }
        /// <summary>
        /// Parses coordVertices as eight comma-separated integers, the x,y of vert[0] to vert[3],
        /// then fills retic with multiples of 500 above vert[0], up to vert[2].X in X and vert[1].Y
        /// in Y.
        /// </summary>
        private void computeRet()
        {
            int xx;
            int yy;

            string cord;
            cord = coordVertices.Trim();

            Char[] separator = { ',' };
            String[] ss;
            ss = cord.Split(separator);
            vert[0].X = Int32.Parse(ss[0]);
            vert[0].Y = Int32.Parse(ss[1]);

            vert[1].X = Int32.Parse(ss[2]);
            vert[1].Y = Int32.Parse(ss[3]);

            vert[2].X = Int32.Parse(ss[4]);
            vert[2].Y = Int32.Parse(ss[5]);

            vert[3].X = Int32.Parse(ss[6]);
            vert[3].Y = Int32.Parse(ss[7]);

            // Integer division rounds down to a multiple of 500, e.g. 1230 gives 1000.
            xx = vert[0].X / 500;
            xx = 500 * xx;
            int jj = 0;
            // Example: vert[0].X 1230 and vert[2].X 2600 store 1500, 2000 and 2500, break at jj 3,
            // and retic[3].X becomes 0.
            for (jj = 0; jj < 20; jj++)
            {
                xx = xx + 500;
                if (xx > vert[2].X) break;
                else
                {
                    retic[jj].X = xx;
                }
            }
            // The 0 marks the end of the X list.
            retic[jj].X = 0;

            yy = vert[0].Y / 500;
            yy = 500 * yy;
            for (jj = 0; jj < 20; jj++)
            {
                yy = yy + 500;
                if (yy > vert[1].Y) break;
                else
                {
                    retic[jj].Y = yy;
                }
            }
            // The 0 marks the end of the Y list.
            retic[jj].Y = 0;
        }
        /// <summary>
        /// Marks which symbols are drawn and listed: codes 1L000CD and 1L000DI in black, the seven
        /// trail codes in red, every other code hidden; shows a message when none qualifies.
        /// </summary>
        private void fixSimboli()
        {
            int nq;
            for (int ii = 0; ii < nSimb; ii++)         // curva normale
            {
                // Each flag is cleared first because vectS is reused from sheet to sheet.
                vectS[ii].selected = 0;
                if (vectS[ii].codice.Contains("1L000CD"))
                {
                    vectS[ii].selected = 1;
                    vectS[ii].icolor = Color.Black;
                }
                if (vectS[ii].codice.Contains("1L000DI"))
                {
                    vectS[ii].selected = 1;
                    vectS[ii].icolor = Color.Black;
                }
                if (vectS[ii].codice.Contains("5L000SI"))
                {
                    vectS[ii].selected = 1;
                    vectS[ii].icolor = Color.Red;
                }
                if (vectS[ii].codice.Contains("5L000SE"))
                {

                    vectS[ii].selected = 1;
                    vectS[ii].icolor = Color.Red;
                }
                if (vectS[ii].codice.Contains("5L000MU"))
                {
                    vectS[ii].selected = 1;
                    vectS[ii].icolor = Color.Red;
                }
                if (vectS[ii].codice.Contains("5L001SE"))
                {

                    vectS[ii].selected = 1;
                    vectS[ii].icolor = Color.Red;
                }
                if (vectS[ii].codice.Contains("5L002SE"))
                {

                    vectS[ii].selected = 1;
                    vectS[ii].icolor = Color.Red;
                }
                if (vectS[ii].codice.Contains("5L003SE"))
                {

                    vectS[ii].selected = 1;
                    vectS[ii].icolor = Color.Red;
                }
                if (vectS[ii].codice.Contains("5L004SE"))
                {

                    vectS[ii].selected = 1;
                    vectS[ii].icolor = Color.Red;
                }
            }

            nq = 0;
            for (int ii = 0; ii < nSimb; ii++)
            {
                if (vectS[ii].selected == 1)
                    nq++;
            }
            if (nq == 0)
            {
                MessageBox.Show("non trovate curve di livello");
            }
        }
        /// <summary>
        /// Draws shape numID on dc0 with the scale and offsets of the current paint; opt 0 uses the
        /// symbol's color at width 1, any other value dark red at width 4. It must run inside
        /// panel1_Paint, after dc0 and the scale are set.
        /// </summary>
        private void drawLinea(int numID, int opt)
        {
            int jj = 0;
            for (jj = 0; jj < nShapes; jj++)
            {
                if (vectShapes[jj].numID == numID) break;
            }
            int NV = vectShapes[jj].nVertices;
            // A single-point shape or a hidden symbol draws nothing.
            if (NV == 1) return;
            int i1 = vectShapes[jj].pntpL;
            int n2 = vectShapes[jj].pntSimb;
            if (vectS[n2].selected == 0) return;

            Color c = new Color();
            float p = 0;

            if (opt == 0)
            {
                c = vectS[n2].icolor;
                p = 1.0f;
            }
            else
            {
                c = Color.DarkRed;
                p = 4.0f;
            }

            Pen p1 = new Pen(c, p);
            Point[] pp = new Point[NV];
            for (jj = 0; jj < NV; jj++)
            {
                pp[jj].X = (int)((PL[i1].X - Xmin) * scalaX) + Xoff;
                pp[jj].Y = (int)((PL[i1].Y - Ymin) * scalaY) + Yoff;
                i1++;
            }
            dc0.DrawCurve(p1, pp);
        }
        /// <summary>
        /// Disposes the components container when disposing, then lets the base form release the
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates and places the controls and wires the handlers: Load, listBox1 selection, grid
        /// cell click, panel paint, and the reset, exit and save buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.listBox2 = new System.Windows.Forms.ListBox();
            this.button3 = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.button2 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(32, 472);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(121, 13);
            this.label1.TabIndex = 45;
            this.label1.Text = "denominazione  sentiero";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(32, 488);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(234, 20);
            this.textBox1.TabIndex = 44;
            // 
            // listBox2
            // 
            this.listBox2.FormattingEnabled = true;
            this.listBox2.Location = new System.Drawing.Point(86, 293);
            this.listBox2.Name = "listBox2";
            this.listBox2.Size = new System.Drawing.Size(121, 160);
            this.listBox2.TabIndex = 38;
            // 
            // button3
            // 
            this.button3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button3.Location = new System.Drawing.Point(386, 450);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(100, 35);
            this.button3.TabIndex = 37;
            this.button3.Text = "reset";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(672, 35);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(279, 344);
            this.dataGridView1.TabIndex = 35;
            this.dataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellClick);
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(296, 35);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(350, 350);
            this.panel1.TabIndex = 34;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.Location = new System.Drawing.Point(774, 450);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 35);
            this.button1.TabIndex = 33;
            this.button1.Text = "exit";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(32, 35);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(234, 238);
            this.listBox1.TabIndex = 32;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            // 
            // button2
            // 
            this.button2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button2.Location = new System.Drawing.Point(588, 450);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(100, 35);
            this.button2.TabIndex = 47;
            this.button2.Text = "salva";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // ES2_inserisci
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(983, 542);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.listBox2);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.listBox1);
            this.Name = "ES2_inserisci";
            this.Text = "ES2_inserisci";
            this.Load += new System.EventHandler(this.ES2_inserisci_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
