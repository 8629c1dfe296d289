/*
 * Lets the user pick a GPS track file, lists its tracks in a grid with the map sheet codes found
 * for their points, and on request cuts the chosen track into per-sheet runs and appends them as
 * line shapes to the shared ViewQ tables. GPS3_Load reads the file twice with XmlReader: first to
 * count trk elements, then to fill the grid, loading each segment's lat/lon into the static
 * GPS.vectG buffer, converting it with UTM and locating every point in the sheet quadrilaterals
 * that readFileQU5000 loads into ivect. skiptrk later reloads just the selected track into the
 * same buffer, and button3_Click walks it, using findFirstElement to pick a sheet and
 * pointInTheElement to extend the run while points stay inside it. findFirstElement must run
 * before pointInTheElement, because it sets the index and codex fields the latter and the callers
 * read. State shared between these methods is GPS.vectG, GPS.nPoints, ivect, findNrec, codex,
 * index and rowSelected.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.IO.Compression;
using System.Data.SqlServerCe;
using System.Globalization;
using System.IO;
namespace TorbeVia
{
    public partial class GPS3 : Form
    {
        /// <summary>
        /// One sheet outline as read from QU_5000: four integer corners in UTM-like units plus its
        /// code and ID.
        /// </summary>
        public struct Find
        {
            /// <summary>
            /// Corners taken in order, so the edges tested are P1-P2, P2-P3, P3-P4 and P4-P1; the
            /// point-in-sheet test expects them to form a convex quadrilateral walked around its
            /// border.
            /// </summary>
            public Point P1,
                         P2,
                         P3,
                         P4;
            /// <summary>
            /// codice is compared against element names and shown in the grid after trimming;
            /// IDtavol is stored trimmed.
            /// </summary>
            public string IDtavol,
                          codice;

        }
        /// <summary>
        /// When 1 at construction time the insert button is hidden; button3_Click resets it to 0.
        /// </summary>
        public static int option;
        /// <summary>
        /// Filled once by readFileQU5000 and then searched by findFirstElement for every point of
        /// every track.
        /// </summary>
        public static Find[] ivect;
        /// <summary>
        /// Grid row last clicked; -1 until a cell is clicked, and a header click also yields -1, so
        /// both buttons then ask for a selection.
        /// </summary>
        int rowSelected= -1;
        /// <summary>
        /// Number of valid entries in ivect, the upper bound of the sheet search.
        /// </summary>
        int findNrec;
        /// <summary>
        /// Position in ivect of the sheet found by the last successful findFirstElement, read by
        /// pointInTheElement.
        /// </summary>
        int index;
        /// <summary>
        /// Trimmed code of the sheet found by the last successful findFirstElement; callers
        /// overwrite it with "0000" when no sheet contains the point.
        /// </summary>
        string codex;
        /// <summary>
        /// Constructing the form shows it immediately, which raises Load and so starts file
        /// selection and parsing.
        /// </summary>
        public GPS3()
        {
            InitializeComponent();         
            // option is read here, before Show, so it has to be set before the constructor is
            // called.
            if (option == 1)
            {
                button3.Visible = false;
            }
            Show();

        }
        /// <summary>
        /// For GPS (Qstarz tracks): the same form, not shown, over the file that GPS has already
        /// chosen and cleaned; soloVerifica hides the insert button.
        /// </summary>
        protected GPS3(bool soloVerifica)
        {
            // The base dialog path is skipped because fileScelto is set, so
            // ElencoFiles.sezioneFound must already point at the file to read.
            InitializeComponent();
            button3.Visible = !soloVerifica;
            fileScelto = true;
        }
        /// <summary>
        /// True when the caller has already chosen the file; GPS3_Load then does not show the file
        /// dialog.
        /// </summary>
        bool fileScelto;

        /// <summary>
        /// Builds the track list; if no file is chosen, or the file has no trk element, the form
        /// closes itself before any grid setup.
        /// </summary>
        private void GPS3_Load(object sender, EventArgs e)
        {
            // InitialDirectory is a static setting on ElencoFiles and is assigned before the
            // dialog object is created.
            ElencoFiles.InitialDirectory = FormIniz.cartellaGPS;
            // The using covers the single if statement; when fileScelto is true the && stops
            // before ShowDialog, so the dialog is created and disposed without being shown.
            using (ElencoFiles win = new ElencoFiles())
            if (!fileScelto && win.ShowDialog() != DialogResult.OK)
            {
                Close();
                return;
            }
            // The path picked in the dialog, or set by the caller, is read from a static field of
            // ElencoFiles.
            string sezioneFileEx = ElencoFiles.sezioneFound;
            string schemafile = FormIniz.cartellaGPS + "gps.xsd";

            XmlSchemaSet sc = new XmlSchemaSet();
            sc.Add(null, schemafile);
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.Schemas = sc;
            // First pass only counts trk (and wpt) start elements, to decide whether there is
            // anything to list.
            XmlReader reader1 = XmlReader.Create(sezioneFileEx, settings);
            int flgTrk = 0;
            string nameof="",
                   descof="";
            string mapx=string.Empty;
            int nTrkseg = 0;
            int nWptn = 0;
            while (reader1.Read())
            {
                XmlNodeType nType = reader1.NodeType; 

                if (nType == XmlNodeType.Element)
                {
                    if (reader1.Name.Equals("trk"))
                        nTrkseg++;

                    if (reader1.Name.Equals("wpt"))
                        nWptn++;
                }
            }
            reader1.Close();
            // With zero trk elements there is nothing to show, so the form closes instead of
            // displaying an empty grid.
            if(nTrkseg == 0)
            {
                MessageBox.Show("non vi sono tracce");
                Close();
                return;
            }
            GPS.vectG = new GPS.GPSpoint[nTrkseg];
            
            // Coordinates in the file use '.' as decimal separator, so they are parsed with en-US
            // number rules whatever the machine culture is.
            NumberFormatInfo provider = new CultureInfo("en-US",false).NumberFormat;
            provider.NumberDecimalDigits = 15;
            // Four columns: track number, name, description and the sheet codes of its points.
            dataGridView1.ColumnCount = 4;
            dataGridView1.Columns[0].HeaderText = "numero";
            dataGridView1.Columns[1].HeaderText =  "    nome";
            dataGridView1.Columns[2].HeaderText = "          descrizione";
            dataGridView1.Columns[3].HeaderText = "      mappa";
            dataGridView1.Columns[0].Width = 45;
            dataGridView1.Columns[1].Width = 300;
            dataGridView1.Columns[2].Width = 500;
            dataGridView1.Columns[3].Width = 200;
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            // Track counter shown in the grid; it is advanced at each closing trk, so it still
            // equals 1 while the first track is being read.
            int nrec = 1;
            flgTrk = 0;
            // Parser state: 1 after name, 2 after desc, so the next text node is captured; 3
            // inside a trkseg, where trkpt elements are read; 0 otherwise.
            int flgTrkseg = 0;
            int ntrkSeg = 0;
            bool firstSeg = true;
            // Capacity of the point buffer; indices 0 to 5999 are usable, and the next point stops
            // loading.
            int maxPoint = 6000;
            GPS.vectG = new GPS.GPSpoint[maxPoint];

            // Second pass does the real work; each closing trkseg converts and maps the points
            // read so far, and each closing trk adds a grid row.
            XmlReader reader = XmlReader.Create(sezioneFileEx, settings);
            while (reader.Read())
            {
                XmlNodeType nType = reader.NodeType; 
                switch (nType)
                {
                    case XmlNodeType.Element:  //  one trk

                        // flgTrk marks that reading is inside a trk, so name, desc and trkseg
                        // outside tracks (for example under wpt) are ignored.
                        if (reader.Name.Equals("trk"))
                            flgTrk = 1;

                        if (flgTrk == 1)
                        {
                            if (reader.Name.Equals("name"))
                                flgTrkseg = 1;

                            if (reader.Name.Equals("desc"))
                                flgTrkseg = 2;

                            // An extensions element before the first trkseg of a track ends
                            // name/desc capture, so text inside extensions is not taken as the
                            // name or description.
                            if (reader.Name.Equals("extensions") & firstSeg)
                                flgTrkseg = 0;

                            // Each trkseg restarts the buffer at index 0 (ntrkSeg becomes -1 and
                            // is incremented before the first store), so a segment overwrites the
                            // points of the previous one.
                            if (reader.Name.Equals("trkseg"))
                            {
                                flgTrkseg = 3;
                                ntrkSeg = -1;
                                firstSeg = false;
                            }

                            // Only trkpt elements with attributes inside a trkseg are stored;
                            // their lat and lon attributes fill the next slot.
                            if (flgTrkseg == 3 &&  
                                reader.Name.Equals("trkpt") &&
                                reader.HasAttributes)
                            {
                                ntrkSeg++;
                                // On overflow the load stops with a message; the rows already
                                // added stay in the grid.
                                if (ntrkSeg >= maxPoint)
                                {
                                    MessageBox.Show("eccessivo numero di punt i" + maxPoint);
                                    return;
                                }
                                  while (reader.MoveToNextAttribute())
                                  {
                                      if (reader.Name.Equals("lat"))
                                      {
                                          GPS.vectG[ntrkSeg].lat = Double.Parse(reader.Value,provider);   
                                      }
                                      if (reader.Name.Equals("lon"))
                                      {
                                          GPS.vectG[ntrkSeg].lon = Double.Parse(reader.Value,provider);     
                                      }
                                  }
                              }
                        }
                        break;
                    // A text node is kept as the name or description only while flgTrkseg still
                    // records which of the two was opened last.
                    case XmlNodeType.Text:
                        if (flgTrkseg == 1)
                        {
                            nameof = reader.Value;
                        }
                        if (flgTrkseg == 2)
                        {
                            descof = reader.Value;
                        }
                        break;
                    case XmlNodeType.EndElement:
                        if (reader.Name.Equals("trk"))
                        {
                            // descof is set to null after every row, so a later track with no desc
                            // element shows the placeholder; the first track starts from an empty
                            // string instead.
                            if (descof == null)
                                descof = "  ***  ";
                            // mapx holds the codes worked out at the last closing trkseg before
                            // this point.
                            string[] row = { nrec.ToString(), nameof, descof,mapx};
                            dataGridView1.Rows.Add(row);
                            flgTrk = 0;
                            descof = null;
                            nrec++;
                        }
                        // End of a segment: the points now in GPS.vectG are converted to UTM and
                        // each one is tagged with the sheet that contains it.
                        if (reader.Name.Equals("trkseg"))
                        {
                            flgTrkseg = 0;
                            firstSeg = true;                         
                            // GPS.nPoints takes the number of points stored, which the loops
                            // below use as their upper bound.
                            GPS.nPoints = ntrkSeg + 1;
                            // conversione in Utm tutta la traccia
                            UTM utmx = new UTM();
                            utmx.geoToUTM();

                            // The sheet table is loaded only while the first track is being read,
                            // before the first lookup; ivect and findNrec then serve all later
                            // tracks and button3_Click, and a load failure ends Load early.
                            if (nrec == 1)
                            {
                                if (readFileQU5000() != 0)
                                    return;
                            }
                            // mapx collects the distinct sheet codes met along the segment, joined
                            // by " / "; for example points in sheets A, A, B give "A / B". The
                            // test is a substring test on the joined text.
                            mapx = string.Empty;
                            int multiMap = 0;
                            for (int pnt = 0; pnt < GPS.nPoints; pnt++)
                            {
                                int ii = findFirstElement(GPS.vectG[pnt].gb_X, GPS.vectG[pnt].gb_Y);
                                if (ii < 0)
                                    codex = "0000";
                                GPS.vectG[pnt].mappa = codex;

                                if (!mapx.Contains(codex))
                                {
                                    if (multiMap > 0)
                                        mapx += " / ";
                                    mapx += codex;
                                    multiMap = 1;
                                }                                   
                            }
                        }
                        break;
                }
            }
            // nrec is one past the last track number, so decrementing gives the count of tracks
            // listed.
            nrec--;
            textBox1.Text = nrec.ToString();
        }

        /// <summary>
        /// Connection to the symbol database, used for the LINE and classi tables; the caller opens
        /// and disposes it.
        /// </summary>
        private SqlCeConnection SetCEConnection()
        {
            string database = @"Data Source=" + FormIniz.cartellaSimbCE + ";";

            SqlCeConnection conn1 = new SqlCeConnection(database);
            return conn1;
        }
        /// <summary>
        /// Reads a colour given as four space-separated byte values into ibyt[0..3] and returns 0
        /// only when exactly four were parsed; for example "255 0 128 64" returns 0, while "1 2 3"
        /// or "1 2 3 4 5" return 1.
        /// </summary>
        private int byteExtract(string wrd, byte[] ibyt)
        {
            char[] delimiterChars = { ' ' };  
            string[] wrds;
            string wordx = wrd.Trim();
            // Four values of at most three digits with three spaces fit in 15 characters, so
            // longer text is rejected before splitting.
            if (wordx.Length > 16)
                return 1; 
            wrds = wordx.Split(delimiterChars);
            int i = 0;
            int x = wrds.Length;
            for(int j = 0; j < x; j++)
            {
                // A fifth value pushes i to 5, so the check below fails and the input counts as
                // malformed.
                if (i > 3)
                {
                    i++;
                    break;
                }
                // A word that is not a number is reported and skipped without advancing i, which
                // leaves the result short of four values.
                try
                {
                    ibyt[i] = byte.Parse(wrds[j]);
                    i++;
                }
                catch (FormatException ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            if (i == 4)
                return 0;
            return 1;
        }
        /// <summary>
        /// Loads every sheet outline of QU_5000 into ivect and sets findNrec. Returns 1 if the
        /// table is empty or cannot be counted. Each sheet needs a code, an ID, and a comma-separated list of eight
        /// integers giving the X,Y pairs of corners P1 to P4.
        /// </summary>
        private int readFileQU5000()
        {
            int nrec = 0;
            // Connects to the sheet-layout database rather than the symbol database.
            using (SqlCeConnection conn = SetCEConnection1())
            {
                conn.Open();
                using (SqlCeCommand cmd = conn.CreateCommand())
                {
                    // The count sizes ivect before the rows are read; the row pass assumes the
                    // table still holds that many rows.
                    cmd.CommandText = "select count(*) from QU_5000";
                    nrec = 0;
                    try
                    {
                        SqlCeDataReader rdr = cmd.ExecuteReader();
                        while (rdr.Read())
                            nrec = rdr.GetInt32(0);
                        if (nrec == 0)
                        {
                            MessageBox.Show("non trovato alcun elemento");
                            return 1;

                        }
                        rdr.Close();
                    }
                    catch (SqlCeException ex)
                    {
                        MessageBox.Show(ex.Message);
                        return 1;
                    }
                    // findNrec is set together with ivect, so findFirstElement never searches past
                    // the allocated entries.
                    ivect = new Find[nrec];
                    findNrec = nrec;
                    cmd.CommandText = "select * from QU_5000";
                    SqlCeDataReader srd = cmd.ExecuteReader();
                    int i = 0;
                    while (srd.Read())
                    {
                        ivect[i].codice = srd.GetString(0).ToString();
                        ivect[i].IDtavol = (srd.GetString(1).ToString()).Trim();
                        // Column 2 holds the corners as "x1,y1,x2,y2,x3,y3,x4,y4", read in that
                        // order into P1 to P4.
                        string wordx = ((srd.GetString(2).ToString()).Trim());
                        char[] delimiterChars = { ',' };
                        string[] wrds = wordx.Split(delimiterChars);
                        ivect[i].P1.X = int.Parse(wrds[0]);
                        ivect[i].P1.Y = int.Parse(wrds[1]);
                        ivect[i].P2.X = int.Parse(wrds[2]);
                        ivect[i].P2.Y = int.Parse(wrds[3]);
                        ivect[i].P3.X = int.Parse(wrds[4]);
                        ivect[i].P3.Y = int.Parse(wrds[5]);
                        ivect[i].P4.X = int.Parse(wrds[6]);
                        ivect[i].P4.Y = int.Parse(wrds[7]);
                        i++;
                    }
                }
                conn.Close();
            }
            return 0;
        }
        /// <summary>
        /// Returns the position of the first sheet in ivect whose quadrilateral contains the UTM
        /// point and stores its trimmed code in codex and its position in index; returns -1 and
        /// leaves both unchanged when no sheet contains it.
        /// </summary>
        private int findFirstElement(int utmX, int utmY)
        {
            int inside, flg, inx;
            int maxx = findNrec;
            inside = 0;
            inx = 0;
            for (inx = 0; inx < maxx; inx++)
            {
                // For edge P1-P2 the line is a*x + b*y + c = 0 with a = y2-y1, b = x1-x2, c =
                // x2*y1 - x1*y2; the sign of d says which side of the edge the point lies on.
                long a = ivect[inx].P2.Y - ivect[inx].P1.Y;
                long b =  ivect[inx].P1.X - ivect[inx].P2.X;
                // Products of coordinates are done in long because UTM values multiplied together
                // can exceed the int range.
                long c = (long)ivect[inx].P2.X * (long)ivect[inx].P1.Y - (long)ivect[inx].P1.X * (long)ivect[inx].P2.Y;
                long d = a * utmX + b * utmY + c; 
                // A point exactly on the first edge gives no side to compare against, so this
                // sheet is skipped for it.
                if (d == 0)
                    continue;
                flg = 1;
                if (d < 0)
                    flg = -1;
                // The remaining three edges must give d of the same sign as the first (or zero);
                // for the square (0,0),(10,0),(10,10),(0,10) the point (5,5) gives -50 on every
                // edge and is inside, while (15,5) gives +50 on P2-P3 and is rejected.
                a = ivect[inx].P3.Y - ivect[inx].P2.Y;
                b = ivect[inx].P2.X - ivect[inx].P3.X ;
                c = (long)ivect[inx].P3.X * (long)ivect[inx].P2.Y - (long)ivect[inx].P2.X * (long)ivect[inx].P3.Y;
                d = a * utmX + b * utmY + c;
                if ((flg == 1 & d < 0) || (flg == -1 & d > 0))
                    continue;
                a = ivect[inx].P4.Y - ivect[inx].P3.Y;
                b = ivect[inx].P3.X - ivect[inx].P4.X;
                c = (long)ivect[inx].P4.X * (long)ivect[inx].P3.Y - (long)ivect[inx].P3.X * (long)ivect[inx].P4.Y;
                d = a * utmX + b * utmY + c;
                if ((flg == 1 & d < 0) || (flg == -1 & d > 0))
                    continue;
                a = ivect[inx].P1.Y - ivect[inx].P4.Y;
                b = ivect[inx].P4.X - ivect[inx].P1.X;
                c = (long)ivect[inx].P1.X * (long)ivect[inx].P4.Y - (long)ivect[inx].P4.X * (long)ivect[inx].P1.Y;
                d = a * utmX + b * utmY + c;
                if ((flg == 1 & d < 0) || (flg == -1 & d > 0))
                    continue;
                // The first matching sheet wins; when sheets overlap, the order of ivect decides
                // which code a point gets.
                inside = 1;
                break;
            }

            // When the loop runs out, inx equals findNrec, so the miss must be handled before
            // ivect[inx] is read.
            if (inside == 0)
                return -1;
            codex = (ivect[inx].codice).Trim(); 
            index = inx;
            return inx;
        }
        /// <summary>
        /// Same side-of-edge test as findFirstElement but only against the sheet at index,
        /// returning 1 inside and 0 outside; it lets the callers extend a run of points that stay
        /// in one sheet.
        /// </summary>
        private int pointInTheElement(int utmX, int utmY)
        {
            int inside = 0;
            int flg;
            // index is set by findFirstElement; calling this before any successful
            // findFirstElement tests sheet 0.
            int inx = index;
            long a = ivect[inx].P2.Y - ivect[inx].P1.Y;
            long b = ivect[inx].P1.X - ivect[inx].P2.X;
            long c = (long)ivect[inx].P2.X * (long)ivect[inx].P1.Y - (long)ivect[inx].P1.X * (long)ivect[inx].P2.Y;
            long d = a * utmX + b * utmY + c;

            // Unlike findFirstElement, a point on the first edge is not skipped here: d = 0 takes
            // flg = 1 and the other edges decide.
            flg = 1;
            if (d < 0)
                flg = -1;
            a = ivect[inx].P3.Y - ivect[inx].P2.Y;
            b = ivect[inx].P2.X - ivect[inx].P3.X;
            c = (long)ivect[inx].P3.X * (long)ivect[inx].P2.Y - (long)ivect[inx].P2.X * (long)ivect[inx].P3.Y;
            d = a * utmX + b * utmY + c;
            if (!((flg == 1 & d < 0) || (flg == -1 & d > 0)))
            {
                a = ivect[inx].P4.Y - ivect[inx].P3.Y;
                b = ivect[inx].P3.X - ivect[inx].P4.X;
                c = (long)ivect[inx].P4.X * (long)ivect[inx].P3.Y - (long)ivect[inx].P3.X * (long)ivect[inx].P4.Y;
                d = a * utmX + b * utmY + c;
                if (!((flg == 1 & d < 0) || (flg == -1 & d > 0)))
                {
                    a = ivect[inx].P1.Y - ivect[inx].P4.Y;
                    b = ivect[inx].P4.X - ivect[inx].P1.X;
                    c = (long)ivect[inx].P1.X * (long)ivect[inx].P4.Y - (long)ivect[inx].P4.X * (long)ivect[inx].P1.Y;
                    d = a * utmX + b * utmY + c;
                    if (!((flg == 1 & d < 0) || (flg == -1 & d > 0)))
                        inside = 1;
                }
            }
            return inside;
        }
        /// <summary>
        /// Connection to the database holding the QU_5000 sheet table.
        /// </summary>
        private SqlCeConnection SetCEConnection1()
        {

            string database = @"Data Source=" + FormIniz.quadroUnioneCE + ";";

            SqlCeConnection conn1 = new SqlCeConnection(database);
            return conn1;
        }
        /// <summary>
        /// Copies the text file at path to path1 line by line, dropping a single leading '-' from
        /// each line and leaving out empty lines; returns 1 if path does not exist and 2 once the
        /// copy is done.
        /// </summary>
        protected int convertFile(string path, string path1)
        {
            if (!File.Exists(path))
            {
                MessageBox.Show("non esiste il file " + path);
                return 1;
            }
            // An existing target file is deleted first, so the output never mixes old and new
            // content.
            if (File.Exists(path1))
                File.Delete(path1);
            StreamReader file = File.OpenText(path);
            StreamWriter writer = new StreamWriter(path1);

            while (!file.EndOfStream)
            {
                string ch = file.ReadLine();
                int n = ch.Length;
                if(n > 0)
                {
                    string chx = ch.Substring(0, 1);
                    string b = string.Empty;
                    if (chx.Equals("-"))
                        b = ch.Substring(1, n - 1);
                    else
                        b = ch;
                    writer.WriteLine(b);
                }
            }
            file.Close();
            writer.Close();
            // 2 is the completion code; 1 is returned only for a missing source.
            return 2; 
        }
        private void dataGridView1_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            rowSelected = e.RowIndex;

        }

        /// <summary>
        /// The exit button just closes the form.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Only the row is kept; the column is ignored, so clicking any cell selects its track.
        /// </summary>
        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            rowSelected = e.RowIndex;
        }

        /// <summary>
        /// Inserts the selected track into the current element(s): reloads its points, finds for
        /// each point the sheet that contains it, and adds one line shape per run of consecutive
        /// points that stays in a sheet belonging to the selection.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (rowSelected < 0)
            {
                MessageBox.Show("selezionare la traccia");
                return;
            }
            // skiptrk loads the selected track's first segment into GPS.vectG and sets
            // GPS.nPoints; the grid row index matches the zero-based order of trk elements in the
            // file.
            string descr = skiptrk(rowSelected);
            int npoints = GPS.nPoints;
            // The reloaded points are converted again, since GPS.vectG now holds this track
            // instead of the last one read by Load.
            UTM utmx = new UTM();
            utmx.geoToUTM();
            int xx,
                yy;
            for (int pnt = 0; pnt < npoints; pnt++)
            {
                xx = GPS.vectG[pnt].gb_X;
                yy = GPS.vectG[pnt].gb_Y;
                // Tags each point with its sheet code, or "0000" when no sheet contains it, as in
                // GPS3_Load.
                int ii = findFirstElement(xx, yy);
                if (ii < 0)
                    codex = "0000";
                GPS.vectG[pnt].mappa = codex;
            }
            descr = string.Empty;
            option = 0;
            string[] sezione = new string[4];
            // With one selected element its name comes from FormIniz.nameElement; otherwise the
            // non-blank names in UnioneDialog.fileUnione are gathered into sezione, which has room
            // for four.
            if (ViewQ.noFilesSelected == 1)
            {
                sezione[0] = FormIniz.nameElement;      // il primo nome degli elementi
                if (sezione[0] == null)
                {
                    MessageBox.Show("selezionare l'elemento in cui inserire il tracciato GPS");
                    return;
                }               
            }
            else
            {
                int isez = 0;
                for (int ifl = 0; ifl < UnioneDialog.noFiles; ifl++)
                {
                    string wkx = UnioneDialog.fileUnione[ifl].Trim();
                    if (wkx == string.Empty)
                        continue;
                    sezione[isez] = wkx;
                    isez++;
                }
            }

            // find Symbol Index
            int indsymB = -1;
            // The line symbol code depends on how many elements are selected; an existing symbol
            // whose code contains it is reused before the database is queried.
            string codicelinea = "5L002SE";
            if (ViewQ.noFilesSelected > 1)
                codicelinea = "5L004SE";
            for (int ins = 0; ins < ViewQ.nSimb; ins++)
            {
                if ((ViewQ.vectS[ins].codice).Contains(codicelinea))
                {
                    indsymB = ins;
                    break;
                }
            }
            // No loaded symbol matches, so one is read from the LINE table and appended to
            // ViewQ.vectS at ViewQ.nSimb.
            if (indsymB == -1)
            {
                string wkx = string.Empty;
                using (SqlCeConnection conn = SetCEConnection())
                {
                    conn.Open();
                    using (SqlCeCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText =
                            "select * from LINE where codice_linea = @codicelinea";
                        // The code is passed as a parameter rather than pasted into the SQL text.
                        cmd.Parameters.AddWithValue("@codicelinea", codicelinea);
                        cmd.CommandType = CommandType.Text;
                        try
                        {
                            SqlCeResultSet rs = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                            if (rs.HasRows)
                            {
                                while (rs.Read())
                                {
                                    // Every returned row is appended at the current end of vectS,
                                    // so indsymB ends up pointing at the last row read.
                                    indsymB = ViewQ.nSimb;      // index symbols to BASE  
                                    ViewQ.vectS[indsymB].codice = rs.GetString(0).ToString();
                                    ViewQ.vectS[indsymB].denom = (rs.GetString(1).ToString()).Trim();
                                    string wrdx = rs.GetString(2).ToString();
                                    string[] wrd;
                                    char[] delimiterChars = { '#' };
                                    // Column 2 holds "penType#tratto": the part before '#' is the
                                    // integer pen type and the part after it is kept as text.
                                    wrd = wrdx.Split(delimiterChars);
                                    ViewQ.vectS[indsymB].penType = int.Parse(wrd[0]);
                                    ViewQ.vectS[indsymB].tratto = wrd[1];
                                    string wordx = rs.GetString(3).ToString();
                                    byte[] ibyt = new byte[4];
                                    // On a malformed colour only a message is shown; the colour is
                                    // still built from whatever bytes were parsed, the others
                                    // staying 0.
                                    if (byteExtract(wordx, ibyt) > 0)
                                    {
                                        MessageBox.Show("errore nel formato dei colori  - " + wordx);
                                    }
                                    // The four bytes are used in the order alpha, red, green,
                                    // blue.
                                    ViewQ.vectS[indsymB].icolor = Color.FromArgb(ibyt[0], ibyt[1], ibyt[2], ibyt[3]);
                                    ViewQ.vectS[indsymB].visib = 1;
                                    ViewQ.vectS[indsymB].selected = 1;
                                    ViewQ.vectS[indsymB].elemento = ViewQ.selectedElement;
                                    ViewQ.nSimb++;
                                    // The first character of the symbol code is used below to look
                                    // up its class.
                                    wkx = (ViewQ.vectS[indsymB].codice).Substring(0, 1);
                                }
                            }
                            else
                            {
                                MessageBox.Show("non si trovano le proprietà per la linea " + codicelinea);
                                return;
                            }
                        }
                        catch (SqlCeException ex)
                        {
                            MessageBox.Show(ex.Message);
                            return;
                        }
                    }
                    conn.Close();
                }
                using (SqlCeConnection conn = SetCEConnection())
                {
                    conn.Open();
                    using (SqlCeCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText =
                            "select * from classi";
                        SqlCeDataReader rs = cmd.ExecuteReader();
                        // The first classi row whose column 0 is contained in that first character
                        // gives the symbol's class.
                        while (rs.Read())
                        {
                            if (wkx.Contains(rs.GetString(0).ToString()))
                            {
                                ViewQ.vectS[indsymB].classe = rs.GetString(1).ToString();
                                break;
                            }
                        }
                    }
                    conn.Close();
                }
            }
            int ncount = 0;
            int ini = 0;
            int indx;
            // inizio loop
            int f;
            // Only the first 18 runs (countstrace 0 to 17) are listed in the summary; once
            // countstrace passes 18 a single ellipsis is added.
            int countstrace = 0;
            int countstracew = 18;
            bool morez = false;
            string strWork = string.Empty;
            string descrx;
            // Single-element case: a run counts only if its sheet code is contained in sezione[0].
            if (ViewQ.noFilesSelected <= 1)
            {
                do
                {
                    xx = GPS.vectG[ini].gb_X;
                    yy = GPS.vectG[ini].gb_Y;

                    // A point outside every sheet ends the insertion at once, keeping shapes
                    // already appended and showing no message.
                    if (findFirstElement(xx, yy) < 0)
                    {
                        return;
                    }
                    // ncount counts runs that fall in the selected element; if it stays 0 the user
                    // is told the track is not inside it.
                    if (sezione[0].Contains(codex))
                        ncount++;
                    // se trova ultimo punto
                    int fin;
                    // fin advances while points stay in the sheet just found, so ini to fin-1 is
                    // one run; fin is the first point outside it or npoints.
                    for (fin = ini + 1; fin < npoints; fin++)
                    {
                        xx = GPS.vectG[fin].gb_X;
                        yy = GPS.vectG[fin].gb_Y;
                        f = pointInTheElement(xx, yy);
                        if (f == 0)
                            break;
                    }
                    // Worked example: 100 points, the first 40 in sheet A and the rest in sheet B,
                    // with only A in the element; the first run gives 40 points and a shape, the
                    // second gives 0 and none, and the loop ends with ini = 100.
                    int npointsf = fin - ini;
                    f = 0;
                    if (sezione[0].Contains(codex))
                        f = 1;
                    if (f == 0)
                        npointsf = 0;
                    if (countstrace < countstracew)
                    {
                        descrx = codex + "  numero punti  : " + npointsf.ToString() + " / " + npoints.ToString();
                        strWork += descrx + "\n\n";
                    }
                    // At countstrace 18 neither a line nor the ellipsis is added; the ellipsis
                    // appears from the twentieth run on.
                    if (countstrace > countstracew && morez == false)
                    {
                        strWork += "  . . . . .";
                        morez = true;

                    }
                    countstrace++;


                    if (npointsf > 0)           // indica frammento con quel simbolo
                    {
                        // write shape
                        int indshape = ViewQ.nShapes;
                        ViewQ.vectShapes[indshape].nVertices = npointsf;
                        ViewQ.vectShapes[indshape].pntSimb = indsymB;
                        // The new shape's points go straight after those of the previous shape in
                        // ViewQ.PL, which requires at least one shape to exist already.
                        int indpL = ViewQ.vectShapes[indshape - 1].pntpL;
                        int nVp = ViewQ.vectShapes[indshape - 1].nVertices;
                        indpL += nVp;
                        ViewQ.vectShapes[indshape].pntpL = indpL;
                        // write vectors  PL - Point List

                        for (int ipL = 0; ipL < npointsf; ipL++)
                        {
                            // The run's UTM points are copied in order into the shared point list.
                            ViewQ.PL[indpL + ipL].X = GPS.vectG[ini + ipL].gb_X;
                            ViewQ.PL[indpL + ipL].Y = GPS.vectG[ini + ipL].gb_Y;
                        }
                        // The shape is marked as modified and Save.modificaLinea is set, so the
                        // new lines are known to need saving.
                        ViewQ.vectShapes[indshape].modifica = 3;
                        ViewQ.vectShapes[indshape].edizione = "3";
                        ViewQ.vectShapesPointAB(indshape);
                        ViewQ.vectShapesQuota(indshape);
                        ViewQ.vectShapesLunghezza(indshape);
                        Save.modificaLinea = 1;

                        // nShapes is advanced only after the shape is filled, and its numID is one
                        // more than that of the previous shape.
                        ViewQ.nShapes++;
                        int nIDn = ViewQ.vectShapes[indshape - 1].numID;
                        ViewQ.vectShapes[indshape].numID = nIDn + 1;

                    }
                    // The next run starts at the first point that left the sheet, so every point
                    // is visited once.
                    ini = fin;
                } while (ini < npoints);
                // In debug mode the count of runs found is logged through FormIniz.track_oper.
                if(FormIniz.opzione_debug == 1)
                {
                    string wrk = "inserite  " + ncount.ToString() + "  linee GARMIN";
                    FormIniz.track_oper("GPS3", wrk);
                }
                // Without any run in the element the form stays open with a message; any shape
                // appended before an early return is not removed.
                if (ncount == 0)
                {
                    MessageBox.Show("l'elemento  " + sezione[0] + " non contiene il tracciato GPS");
                    return;
                }
                // else
                MessageBox.Show(strWork);

            }
            else
            {
                // Multi-element case: same walk as above, but a run counts when its sheet code is
                // in any of the first ViewQ.noFilesSelected names.
                do
                {
                    xx = GPS.vectG[ini].gb_X;
                    yy = GPS.vectG[ini].gb_Y;

                    if (findFirstElement(xx, yy) < 0)
                    {
                        return;
                    }
                    // A run can add more than one to ncount if its code appears in several of the
                    // selected names.
                    for (indx = 0; indx < ViewQ.noFilesSelected; indx++)
                    {
                        if (sezione[indx].Contains(codex))
                            ncount++;
                    }
                    // se trova ultimo punto
                    int fin;
                    for (fin = ini + 1; fin < npoints; fin++)
                    {
                        xx = GPS.vectG[fin].gb_X;
                        yy = GPS.vectG[fin].gb_Y;
                        f = pointInTheElement(xx, yy);
                        if (f == 0)
                            break;
                    }
                    int npointsf = 0;
                    // The run is kept if any selected name contains its sheet code; otherwise
                    // npointsf stays 0 and no shape is written.
                    for (indx = 0; indx < ViewQ.noFilesSelected; indx++)
                    {
                        if (sezione[indx].Contains(codex))
                            npointsf = fin - ini;
                    }

                    if (countstrace < countstracew)
                    {
                        descrx = codex + "  numero punti  : " + npointsf.ToString() + " / " + npoints.ToString();
                        strWork += descrx + "\n\n";
                    }
                    if (countstrace > countstracew && morez == false)
                    {
                        strWork += "  . . . . .";
                        morez = true;

                    }
                    countstrace++;

                    if (npointsf > 0)
                    {
                        // write shape
                        int indshape = ViewQ.nShapes;
                        ViewQ.vectShapes[indshape].nVertices = npointsf;
                        ViewQ.vectShapes[indshape].pntSimb = indsymB;
                        // Same contiguous placement in ViewQ.PL as in the single-element branch.
                        int indpL = ViewQ.vectShapes[indshape - 1].pntpL;
                        int nVp = ViewQ.vectShapes[indshape - 1].nVertices;
                        indpL += nVp;
                        ViewQ.vectShapes[indshape].pntpL = indpL;
                        // write vectors  PL - Point List

                        for (int ipL = 0; ipL < npointsf; ipL++)
                        {
                            ViewQ.PL[indpL + ipL].X = GPS.vectG[ini + ipL].gb_X;
                            ViewQ.PL[indpL + ipL].Y = GPS.vectG[ini + ipL].gb_Y;
                        }
                        ViewQ.vectShapes[indshape].modifica = 3;
                        ViewQ.vectShapes[indshape].edizione = "3";
                        ViewQ.vectShapesPointAB(indshape);
                        ViewQ.vectShapesQuota(indshape);
                        ViewQ.vectShapesLunghezza(indshape);
                        Save.modificaLinea = 1;
                        ViewQ.nShapes++;
                        int nIDn = ViewQ.vectShapes[indshape - 1].numID;
                        ViewQ.vectShapes[indshape].numID = nIDn + 1;

                    }
                    ini = fin;
                } while (ini < npoints);
                if (FormIniz.opzione_debug == 1)
                {
                    string wrk = "inserite  " + ncount.ToString() + "  linee GARMIN";
                    FormIniz.track_oper("GPS3", wrk);
                }
                // Only the first selected name appears in this message.
                if (ncount == 0)
                {
                    MessageBox.Show("gli elemento  " + sezione[0] + " non contengono il tracciato GPS");
                    return;
                }
                // else
                MessageBox.Show(strWork);
            }
            // The map view redraws with the new shapes.
            Close();
            // The main map view is refreshed after the form closes so the new shapes are drawn.
            MainWindow.formViewQQ.Refresh();
        }

        /// <summary>
        /// Shows the name and description of the selected row in a separate, non-modal GPS3_text
        /// window.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (rowSelected < 0)
            {
                MessageBox.Show("selezionare traccia");
                return;
            }
            // The values travel to GPS3_text through its static fields, set before the window is
            // created.
            GPS3_text.name1 = dataGridView1[1, rowSelected].Value.ToString();
            GPS3_text.desc1 = dataGridView1[2, rowSelected].Value.ToString();
            GPS3_text win2 = new GPS3_text();
            // option is assigned after the GPS3_text constructor has run and before the window is
            // shown.
            GPS3_text.option = 0;
            win2.Show();
        }
        /// <summary>
        /// Reloads into GPS.vectG the points of the first trkseg of the trk at zero-based position
        /// nrec, sets GPS.nPoints, and returns that track's desc text, or "" if it has none.
        /// </summary>
        private string skiptrk(int nrec)
        {
            string sezioneFileEx = ElencoFiles.sezioneFound;
            string schemafile = FormIniz.cartellaGPS + "gps.xsd";

            XmlSchemaSet sc = new XmlSchemaSet();
            sc.Add(null, schemafile);
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.Schemas = sc;
            NumberFormatInfo provider = new CultureInfo("en-US",false).NumberFormat;
            provider.NumberDecimalDigits = 15;
            // The file is the one last chosen, read again from ElencoFiles.sezioneFound, and
            // points go into the buffer allocated in GPS3_Load.
            XmlReader reader = XmlReader.Create(sezioneFileEx, settings);
            int nTrk = 0;
            int flgTrk = 0;
            int flgTrkseg = 0;
            int ntrkSeg = 0;
            bool firstSeg = true;
            string nameof = "";
            string descof = "";
            while (reader.Read())
            {
                XmlNodeType nType = reader.NodeType;
                switch (nType)
                {
                    case XmlNodeType.Element:  //  one trk

                        if (reader.Name.Equals("trk"))
                        {
                            // nTrk counts closed trk elements, so it equals nrec exactly while the
                            // wanted track is open; earlier tracks never set flgTrk and are passed
                            // over.
                            if(nTrk == nrec)
                                flgTrk = 1;
                        }

                        if (flgTrk == 1)
                        {
                            if (reader.Name.Equals("name"))
                                flgTrkseg = 1;

                            if (reader.Name.Equals("desc"))
                                flgTrkseg = 2;

                            // As in GPS3_Load, extensions before the first segment stop name/desc
                            // text capture.
                            if (reader.Name.Equals("extensions") & firstSeg)
                                flgTrkseg = 0;

                            if (reader.Name.Equals("trkseg"))
                            {
                                flgTrkseg = 3;
                                ntrkSeg = -1;
                                firstSeg = false;
                            }

                             // Points are stored from index 0, overwriting whatever GPS3_Load left
                             // in the buffer.
                             if( flgTrkseg == 3 &&  
                                 reader.Name.Equals("trkpt") &&
                                 reader.HasAttributes &&
                                 flgTrk == 1)
                             {
                                ntrkSeg++;
                                while (reader.MoveToNextAttribute())
                                {
                                    if (reader.Name.Equals("lat"))
                                    {
                                        GPS.vectG[ntrkSeg].lat = Double.Parse(reader.Value,provider);
                                    }
                                    if (reader.Name.Equals("lon"))
                                    {
                                        GPS.vectG[ntrkSeg].lon = Double.Parse(reader.Value,provider);
                                    }
                                }
                            }
                        }
                        break;
                    // Text is captured only after name or desc of the wanted track, since
                    // flgTrkseg stays 0 before it.
                    case XmlNodeType.Text:
                        if (flgTrkseg == 1)
                        {
                            nameof = reader.Value.ToString();
                        }
                        if (flgTrkseg == 2)
                        {
                            descof = reader.Value.ToString();
                        }
                        break;
                    case XmlNodeType.EndElement:
                        // Advanced at each closing trk, which is what lets the target test at the
                        // opening trk match the next track.
                        if (reader.Name.Equals("trk"))
                        {
                            nTrk++;
                        }
                        if (reader.Name.Equals("trkseg"))
                        {
                            // Closing the first segment of the wanted track fixes the point count
                            // and sets flgTrkseg to -1.
                            if (nTrk == nrec)
                            {
                                flgTrkseg = -1;
                                // ntrkSeg is the last index written, so the count is one more; for
                                // example three trkpt give indices 0 to 2 and nPoints 3.
                                GPS.nPoints = ntrkSeg + 1;
                            }
                        }
                        break;
                }

              
                // The -1 state stops reading right after the first segment of the wanted track, so
                // later segments and tracks are not read.
                if (flgTrkseg == -1)
                        break;
            }
            // The caller receives the desc text of the wanted track, or the empty string it
            // started with if none was found.
            return descof;
        }

    }
} 
