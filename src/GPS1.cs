/*
 * Reads the waypoints of a GPX-style file in two passes: the first counts wpt elements to size the
 * shared GPS.vectG array, and the second fills each entry's lat, lon, time and desc. Each waypoint
 * is then tagged with the code of the first QU_5000 element whose quadrilateral contains its
 * gb_X/gb_Y position. When option is 1 the waypoints are only listed in the grid, where clicks
 * show a description. Otherwise, waypoints tagged with the chosen element become point shapes in
 * ViewQ using the 5P000WP symbol, which is loaded from the POINT and classi tables if ViewQ lacks
 * it. All of this runs in the Load handler; the element table lives in the static ivect, and
 * findFirstElement leaves its result in codex and index for pointInTheElement.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;

namespace TorbeVia
{
    public partial class GPS1 : Form
    {
        /// <summary>
        /// Show inside the constructor raises Load, so the whole import or listing runs before the
        /// constructor returns, with fileScelto left false so the file dialog is offered.
        /// </summary>
        public GPS1()
        {
            InitializeComponent();
            this.Show();
        }
        /// <summary>
        /// For GPS2 (Qstarz waypoints): the same form, not shown, over the file that GPS2 has
        /// already chosen and cleaned.
        /// </summary>
        protected GPS1(bool fileScelto)
        {
            InitializeComponent();
            this.fileScelto = fileScelto;
        }
        /// <summary>
        /// When true, Load skips the file dialog and reads the path already left in
        /// ElencoFiles.sezioneFound.
        /// </summary>
        bool fileScelto;
        /// <summary>
        /// Static mode switch read by Load: 1 only lists the waypoints in the grid; any other value
        /// inserts them as point shapes into the element named by FormIniz.nameElement.
        /// </summary>
        public static int option;
        /// <summary>
        /// One QU_5000 element: four corners in order around a quadrilateral, in the same
        /// coordinates as gb_X/gb_Y, plus its sheet id and its code.
        /// </summary>
        public struct Find
        {
            public Point P1;
            public Point P2;
            public Point P3;
            public Point P4;
            public string IDtavol;
            public string codice;
        }
        /// <summary>
        /// Static, so the element table loaded by readFileQU5000 is shared by every instance and
        /// replaced on each load.
        /// </summary>
        public static Find[] ivect;
        /// <summary>
        /// findNrec is the number of loaded elements; index is the element found last by
        /// findFirstElement, which pointInTheElement tests against.
        /// </summary>
        int findNrec, index;
        /// <summary>
        /// Code of the last element found; Load copies it into each waypoint's mappa.
        /// </summary>
        string codex;
        /// <summary>
        /// Grid row last clicked, or -1 before any click or after a header click; it indexes
        /// GPS.vectG directly because rows are added in vectG order.
        /// </summary>
        private int rowSelected = -1;

        private void GPS1_Load(object sender, EventArgs e)
        {
            ElencoFiles.InitialDirectory = FormIniz.cartellaGPS;
            // The using covers only the if; with fileScelto true the && short-circuits, so
            // ShowDialog is never called.
            using (ElencoFiles ef1 = new ElencoFiles())
            if (!fileScelto && ef1.ShowDialog() != DialogResult.OK)
            {
                this.Close(); return;
            }

            // The path comes from the static sezioneFound, set either by the dialog or by whatever
            // prepared the file beforehand.
            string path = ElencoFiles.sezioneFound;
            string FileName = FormIniz.cartellaGPS + "gps.xsd";


            XmlSchemaSet schemas = new XmlSchemaSet();
            schemas.Add(null, FileName);
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.Schemas = schemas;
            // gps.xsd is handed to the reader, but ValidationType stays None, so the file is
            // read without being validated against it.
            XmlReader reader1 = XmlReader.Create(path, settings);
            int mode = 0;
            int point = 0;
            // This pass only counts wpt elements, so GPS.vectG can be sized exactly before the
            // second pass fills it.
            while (reader1.Read())
            {
                XmlNodeType nType = reader1.NodeType;
                if (nType == XmlNodeType.Element && reader1.Name.Equals("wpt"))
                {
                    point++;
                }
            }
            reader1.Close();
            // An empty file closes the form before any grid or ViewQ state is touched.
            if (point == 0)
            {
                MessageBox.Show("non vi sono waypoints");
                this.Close();
                return;
            }
            textBox1.Text = point.ToString(); 
            GPS.vectG = new GPS.GPSpoint[point];
            //lettura nel test file

            CultureInfo culture = new CultureInfo("en-US", false);
            // The en-US NumberFormatInfo makes the decimal separator a point whatever the machine
            // culture; NumberDecimalDigits affects only formatting, not the Parse calls below.
            NumberFormatInfo nfi = culture.NumberFormat;
            nfi.NumberDecimalDigits = (6);

            //formatto  dataGridView
            dataGridView1.ColumnCount = 4;
            dataGridView1.Columns[0].HeaderText = "numero";
            dataGridView1.Columns[1].HeaderText = "    data";
            dataGridView1.Columns[2].HeaderText = "          descrizione";
            dataGridView1.Columns[3].HeaderText = "mappa";

            dataGridView1.Columns[0].Width = 45;
            dataGridView1.Columns[1].Width = 120;
            dataGridView1.Columns[2].Width = 730;
            dataGridView1.Columns[3].Width = 80;

            // The grid can neither gain nor lose rows, which keeps each row index equal to its
            // vectG index for the click handlers.
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;

            // ko starts at -1, so the first wpt moves it to 0; it is the vectG slot that receives
            // every attribute and text until the next wpt.
            int ko = -1;
            point = 0;//
            // mode is a small state machine: 0 outside a waypoint or after its extensions, 1
            // inside a wpt, 2 waiting for the time text, 3 waiting for the desc text. Example: a
            // wpt with time T, desc D and then extensions stores T and D, and ignores any time or
            // desc nested in extensions.
            mode = 0;
            XmlReader reader = XmlReader.Create(path, settings);
            // format reader con punti
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (reader.Name.Equals("wpt"))
                        {
                            point++;
                            ko++;
                            mode = 1;
                            // Attributes other than lat and lon are ignored; a missing one leaves
                            // that coordinate at 0.
                            if (reader.HasAttributes)
                            {
                                while (reader.MoveToNextAttribute())
                                {
                                    if (reader.Name.Equals("lat"))
                                    {
                                        GPS.vectG[ko].lat = double.Parse(reader.Value, nfi);
                                    }
                                    if (reader.Name.Equals("lon"))
                                    {
                                        GPS.vectG[ko].lon = double.Parse(reader.Value, nfi);
                                    }
                                }
                            }
                        }
                        if (reader.Name.Equals("time") && mode == 1)
                        {
                            mode = 2;
                        }
                        if (reader.Name.Equals("desc") && mode == 1)
                        {
                            mode = 3;
                        }
                        // extensions drops mode to 0 until the next wpt, so nothing after it in
                        // the same waypoint is captured.
                        if (reader.Name.Equals("extensions"))
                        {
                            mode = 0;
                        }
                        break;
                    case XmlNodeType.Text:
                        // Only the first text node after a time or desc start tag is kept, and
                        // mode falls back to 1.
                        if (mode == 2)
                        {
                            GPS.vectG[ko].time = reader.Value;
                            mode = 1;
                        }
                        if (mode == 3)
                        {
                            GPS.vectG[ko].desc = reader.Value;
                            mode = 1;
                        }
                        break;
                }
            }
            reader.Close();
            //colloca waypoints geografici

            GPS.nPoints = point;
            // Load itself writes only lat, lon, time and desc; geoToUTM runs after nPoints is set
            // and before gb_X and gb_Y are read below.
            UTM utm = new UTM();
            utm.geoToUTM();
            // legge file QU5000
            int ier = readFileQU5000();
            // If the element table fails to load, the method returns without closing the form,
            // leaving vectG filled but untagged.
            if (ier != 0)
            {
                return;
            }
            // calcola appartenenza ad un elemento
            for (int k = 0; k < point; k++)
            {
                int x = GPS.vectG[k].gb_X;
                int y = GPS.vectG[k].gb_Y;
                // codex is a field: findFirstElement sets it on success, and here it is reset to
                // "0000" on failure, so a point outside every element never inherits the previous
                // point's code.
                int iret = findFirstElement(x, y);
                if (iret < 0)
                {
                    codex = "0000";
                }
                GPS.vectG[k].mappa = codex;
            }

            // List mode fills the grid with 1-based numbers and keeps the form open; nothing is
            // written to ViewQ.
            if (option == 1)
            {
                for (int k = 0; k < point; k++)
                {
                    int i = k + 1;
                    string[] row = new string[] { i.ToString(), GPS.vectG[k].time, GPS.vectG[k].desc, GPS.vectG[k].mappa };
                    dataGridView1.Rows.Add(row);
                }
                return;
            }
              string nameEl = FormIniz.nameElement;
            // A null element name stops here, after tagging, so vectG stays filled but no shapes
            // are added.
            if (nameEl == null)
            {
                MessageBox.Show("selezionare l'elemento in cui inserire i waypoints");
                this.Close();
                return;
            }
            //inserisce nello shapes
            //inserisce nel point simboli set p

            int j = -1;
            string cod = "5P000WP";
            // Looks for an already loaded symbol whose code contains 5P000WP; j becomes its index
            // in ViewQ.vectP, or stays -1.
            for (int k = 0; k < ViewQ.nSimbP; k++)
            {
                if (ViewQ.vectP[k].codice.Contains(cod))
                {
                    j = k;
                    break;
                }
            }
            if (j == -1)
            {
                string clas = string.Empty;
                using (SqlCeConnection myCEConnection = SetCEConnection())
                {
                    myCEConnection.Open();
                    using (SqlCeCommand myCECommand = myCEConnection.CreateCommand())
                    {
                        myCECommand.CommandText = "select * from POINT where codice_punto = '" + cod + "'";
                        myCECommand.CommandType = CommandType.Text;
                        try
                        {
                            SqlCeResultSet res = myCECommand.ExecuteResultSet(ResultSetOptions.Scrollable);
                            if (res.HasRows)
                            {
                                // Each returned row is appended at ViewQ.nSimbP, so with several
                                // rows j ends on the last one appended, and that is the symbol the
                                // shapes use.
                                while (res.Read())
                                {
                                    j = ViewQ.nSimbP;
                                    //codice
                                    ViewQ.vectP[j].codice = res.GetString(0).ToString();
                                    //denominazione
                                    ViewQ.vectP[j].denom = res.GetString(1).ToString().Trim();
                                    //numero simbolo e parametri
                                    string xx = res.GetString(2).ToString();
                                    char[] tab1 = new char[] { '#' };
                                    // Column 2 holds four '#'-separated fields: symbol number,
                                    // symbol parameters, file name and size. For example,
                                    // "12#a#b#2" gives simbolo 12, paramSimb "a", fileName "b" and
                                    // dimensione 2.
                                    string[] tab = xx.Split(tab1);
                                    ViewQ.vectP[j].simbolo = int.Parse(tab[0]);
                                    ViewQ.vectP[j].paramSimb = tab[1];
                                    // nome file
                                    ViewQ.vectP[j].fileName = tab[2];
                                    //parametri per la norma
                                    ViewQ.vectP[j].dimensione = float.Parse(tab[3]);
                                    ViewQ.vectP[j].visib = 1;
                                    ViewQ.vectP[j].selected = 1;
                                    ViewQ.nSimbP++;
                                    // clas is the first character of the symbol code, used below
                                    // to look up the class name.
                                    clas = ViewQ.vectP[j].codice.Substring(0, 1);
                                }
                            }
                            else
                            { MessageBox.Show("non si trovano le proprietà per il simbolo " + cod);
                                return;
                            }

                        }
                        catch (SqlCeException ex)
                        {
                            MessageBox.Show(ex.Message);
                            return;
                        }
                    }
                    myCEConnection.Close();
                }
                //aggiusta clas
                using (SqlCeConnection myCEConnection = SetCEConnection())
                {
                    myCEConnection.Open();
                    using (SqlCeCommand myCECommand = myCEConnection.CreateCommand())
                    {
                        // The scan keeps the first classi row whose first column is found in clas
                        // and copies its second column into classe; with no match, classe is left
                        // as it was.
                        myCECommand.CommandText = "select * from classi";
                        SqlCeDataReader rea = myCECommand.ExecuteReader();
                        while (rea.Read())
                        {
                            if (clas.Contains(rea.GetString(0).ToString()))
                            {
                                ViewQ.vectP[j].classe = rea.GetString(1).ToString();
                                break;
                            }
                        }
                    }
                    myCEConnection.Close();
                }
            }
            // nSimb counts the waypoints actually inserted, for the messages below.
            int nSimb = 0;
            // New numIDs continue on from the last existing point shape, or start at 1 when
            // there is none.
            int idAttr = (ViewQ.nShapesP == 0) ? 1 : ViewQ.vectShapesP[ViewQ.nShapesP - 1].numID + 1;
            string nEl = FormIniz.nameElement;
            // Shapes store the element name cut to its first six characters, so "ABCDEFGH" becomes
            // "ABCDEF".
            if (nEl.Length > 6) nEl = FormIniz.nameElement.Substring(0, 6); 
            for (int k = 0; k < GPS.nPoints; k++)
            {
                bool corr = true;
                // A waypoint is inserted only if its mappa code appears inside the full element
                // name; points that found no element carry "0000" and pass only if the name
                // contains that text.
                if (nameEl.Contains(GPS.vectG[k].mappa) == false) corr = false;
                if (corr == true)
                {
                    int i = ViewQ.nShapesP;
                    // Insertion stops one slot short of max_nShapesP; waypoints already added in
                    // this loop stay in ViewQ.
                    if (i == ViewQ.max_nShapesP - 1)
                    {
                        MessageBox.Show("eccessivo numero di waypoints da aggiugere, procedere al salvataggio");
                        break;
                    }
                    // Each shape takes the next numID, symbol j, the converted coordinates, the
                    // waypoint's desc as text and its time as date, with both rotations zero.
                    ViewQ.vectShapesP[i].numID = idAttr;
                    ViewQ.vectShapesP[i].pntSimb = j;
                    ViewQ.vectShapesP[i].XX.X = GPS.vectG[k].gb_X;
                    ViewQ.vectShapesP[i].XX.Y = GPS.vectG[k].gb_Y;
                    ViewQ.vectShapesP[i].selected = 1;
                    ViewQ.vectShapesP[i].modifica = 3;
                    ViewQ.vectShapesP[i].edizione = 3;
                    ViewQ.vectShapesP[i].elemento = nEl;
                    ViewQ.vectShapesP[i].GMrotation = 0f;
                    ViewQ.vectShapesP[i].rotazione = 0f;
                    ViewQ.vectShapesP[i].testo = GPS.vectG[k].desc;
                    ViewQ.vectShapesP[i].data = GPS.vectG[k].time;
                    ViewQ.nShapesP++;
                    ViewQ.no_Waypoints++;
                    Save.modificaPunto = 1;
                    Save.modificaWaypoint = 1;
                    idAttr++;
                    nSimb++;
                }
            }
            // The trace message is built and sent only when debug is on.
            if (FormIniz.opzione_debug == 1)
            {  
                string mess = "inseriti  " + nSimb.ToString() + " waypoints Garmin";
            FormIniz.track_oper("GPS1", mess);
            }
            // With nothing inserted, the form stays open and the main view is not refreshed.
            if (nSimb == 0)
            {
                MessageBox.Show("nessun waypoint inserito nell'elemento  " + nameEl);
                return;
            }
            else 
            {
            MessageBox.Show("inseriti " + nSimb.ToString() + " waypoints");  }
            // Redraws the main view so the new shapes appear, then closes the form.
            MainWindow.formViewQQ.Refresh();
            this.Close();
        }
        /// <summary>
        /// Connection to the symbol database whose path is FormIniz.cartellaSimbCE.
        /// </summary>
        private SqlCeConnection SetCEConnection()
        {
            return new SqlCeConnection("Data Source=" + FormIniz.cartellaSimbCE + ";");
        }
        /// <summary>
        /// Parses space-separated numbers into the first four slots of ibyt and returns 0 only when
        /// exactly four parse. For example, "10 0 0 1" fills 10, 0, 0, 1 and gives 0, while "1 2 3
        /// 4 5" gives 1. Trimmed text over 16 characters returns 1 at once; a token that fails to
        /// parse shows its message and is skipped, so later tokens move up. ibyt needs at least
        /// four elements.
        /// </summary>
        private int byteExtract(string wrd, byte[] ibyt)
        {
            char[] spl1 = { ' ' };
            string[] row = new string[5];
            string wrd1 = wrd.Trim();
            if (wrd1.Length > 16) return 1;
            row = wrd1.Split(spl1);
            int k = 0;
            for (int j = 0, lun3 = row.Length; j < lun3; j++)
            {
                // A fifth token pushes k to 5, so the check below returns 1.
                if (k > 3) { k++; break; }
                try
                {
                    ibyt[k] = byte.Parse(row[j]);
                    k++;
                }
                catch (FormatException e)
                {
                    MessageBox.Show(e.Message);
                }
            }
            if (k == 4) return 0;
            return 1;
        }
        /// <summary>
        /// Loads every QU_5000 row into ivect; returns 1 with a message when the table is empty, 0
        /// otherwise.
        /// </summary>
        private int readFileQU5000()
        {
            //legge file  quadro unione 5000
            int nrec = 0;
            using (SqlCeConnection myCEConnection = SetCEConnection1())
            {
                myCEConnection.Open();
                using (SqlCeCommand myCECommand = myCEConnection.CreateCommand())
                {
                    //conta i record
                    myCECommand.CommandText = "select count(*) from QU_5000";
                    nrec = 0;
                    SqlCeDataReader xx = myCECommand.ExecuteReader();
                    while (xx.Read())
                    {
                        // count(*) yields a single row, and nrec takes its value.
                        nrec = xx.GetInt32(0);
                    }
                    if (nrec == 0)
                    {
                        MessageBox.Show("non trovato alcun elemento");
                        return 1;
                    }
                    xx.Close();
                    //alloca struttura
                    ivect = new Find[nrec];
                    // findFirstElement loops up to findNrec, so it must equal the number of rows
                    // filled below.
                    findNrec = nrec;
                    //immagazzina struttura
                    myCECommand.CommandText = "select * from QU_5000";
                    SqlCeDataReader xy = myCECommand.ExecuteReader();
                    int nk = 0;
                    while (xy.Read())
                    {
                        //codice elemento
                        ivect[nk].codice = xy.GetString(0).ToString();
                        //id tavoletta
                        ivect[nk].IDtavol = xy.GetString(1).ToString().Trim();

                        // Column 2 holds eight comma-separated integers, the X,Y pairs of P1 to P4
                        // in order. For example, "0,0,10,0,10,10,0,10" gives the square with
                        // corners (0,0), (10,0), (10,10) and (0,10).
                        string str = xy.GetString(2).ToString().Trim();
                        char[] spl1 = { ',' };
                        string[] rok = str.Split(spl1);

                        ivect[nk].P1.X = int.Parse(rok[0]);
                        ivect[nk].P1.Y = int.Parse(rok[1]);
                        ivect[nk].P2.X = int.Parse(rok[2]);
                        ivect[nk].P2.Y = int.Parse(rok[3]);
                        ivect[nk].P3.X = int.Parse(rok[4]);
                        ivect[nk].P3.Y = int.Parse(rok[5]);
                        ivect[nk].P4.X = int.Parse(rok[6]);
                        ivect[nk].P4.Y = int.Parse(rok[7]);
                        nk++;
                    }
                }
                myCEConnection.Close();
            }
            return 0;
        }
        /// <summary>
        /// Returns 0 and sets codex and index for the first element whose quadrilateral holds the
        /// point; otherwise returns -1 and leaves both unchanged. Each edge Pi→Pj gives the line
        /// A·x + B·y + C, with A = yj−yi, B = xi−xj and C = xj·yi − xi·yj. The sign on the first
        /// edge fixes the side, and any later edge with the opposite sign rejects the point, so
        /// either corner order works.
        /// </summary>
        private int findFirstElement(int utmX, int utmY)
        {
            int found;
            int j;
            found = 0;
            for (j = 0; j < findNrec; j++)
                {
                    // The products of coordinates are computed in long so they cannot overflow
                    // int; C casts before multiplying.
                    long A, B, C, d, d1, d2, d3;
                    int i1;
                    //d è il determinante, d1, d2, d3  per trovare da che parte e' il punto rispetto alla retta
                    A = ivect[j].P2.Y - ivect[j].P1.Y;
                    B = ivect[j].P1.X - ivect[j].P2.X;
                    C = (long)ivect[j].P2.X * ivect[j].P1.Y - (long)ivect[j].P1.X * ivect[j].P2.Y;
                    // Example with the square above and the point (5,5): edge P1P2 gives A=0,
                    // B=−10, C=0, so d=−50 and i1=−1. The other three edges give −50 each, so the
                    // point is inside. The point (15,5) gives d1 = 10·15 − 100 = 50 > 0 and is
                    // rejected.
                    d = A * utmX + B * utmY + C;
                    // A point exactly on the P1–P2 line has no side to compare, so that element is
                    // skipped and the search goes on.
                    if (d == 0) continue;
                    i1 = 1;
                    if (d < 0) i1 = -1;
                    // 
                    A = ivect[j].P3.Y - ivect[j].P2.Y;
                    B = ivect[j].P2.X - ivect[j].P3.X;
                    C = (long)ivect[j].P3.X * ivect[j].P2.Y - (long)ivect[j].P2.X * ivect[j].P3.Y;
                    d1 = A * utmX + B * utmY + C;
                    if (i1 == 1 && d1 < 0) continue;
                    if (i1 == -1 && d1 > 0) continue;
                    A = ivect[j].P4.Y - ivect[j].P3.Y;
                    B = ivect[j].P3.X - ivect[j].P4.X;
                    C = (long)ivect[j].P4.X * ivect[j].P3.Y - (long)ivect[j].P3.X * ivect[j].P4.Y;
                    d2 = A * utmX + B * utmY + C;
                    if (i1 == 1 && d2 < 0) continue;
                    if (i1 == -1 && d2 > 0) continue;
                    //
                    A = ivect[j].P1.Y - ivect[j].P4.Y;
                    B = ivect[j].P4.X - ivect[j].P1.X;
                    C = (long)ivect[j].P1.X * ivect[j].P4.Y - (long)ivect[j].P4.X * ivect[j].P1.Y;
                    d3 = A * utmX + B * utmY + C;
                    // A zero on the later edges is accepted, so points on those borders count as
                    // inside.
                    if (i1 == 1 && d3 < 0) continue;
                    if (i1 == -1 && d3 > 0) continue;
                    found = 1;
                    break;
                }
            if (found == 0) return -1;
            ivect[j].IDtavol.Trim();
            codex = ivect[j].codice.Trim();
            // index records the hit for pointInTheElement.
            index = j;
            return 0;
        }
        /// <summary>
        /// Repeats the edge test for the element at index only, returning 1 inside and 0 outside.
        /// Unlike findFirstElement, a point on the P1–P2 line takes i1 = 1 instead of being
        /// skipped, so it is judged by the other three edges alone.
        /// </summary>
        private int pointInTheElement(int utmX, int utmY)
        {
            //verifica se il punto sta o no all'interno dell'elemento
            // attenzione! utmX e utmY sono le coordinate relative dell'elemento
            int res = 0;
            {
                // index is 0 until a successful findFirstElement sets it.
                int j = index;
                long A, B, C, d, d1, d2, d3;
                int i1;
                //d è il determinante, d1, d2, d3  per trovare da che parte e' il punto rispetto alla retta
                A = ivect[j].P2.Y - ivect[j].P1.Y;
                B = ivect[j].P1.X - ivect[j].P2.X;
                C = (long)ivect[j].P2.X * ivect[j].P1.Y - (long)ivect[j].P1.X * ivect[j].P2.Y;
                d = A * utmX + B * utmY + C;
                i1 = 1;
                if (d < 0) i1 = -1;
                // 
                A = ivect[j].P3.Y - ivect[j].P2.Y;
                B = ivect[j].P2.X - ivect[j].P3.X;
                C = (long)ivect[j].P3.X * ivect[j].P2.Y - (long)ivect[j].P2.X * ivect[j].P3.Y;
                d1 = A * utmX + B * utmY + C;
                if (i1 == 1 && d1 < 0) return res;
                if (i1 == -1 && d1 > 0) return res;
                A = ivect[j].P4.Y - ivect[j].P3.Y;
                B = ivect[j].P3.X - ivect[j].P4.X;
                C = (long)ivect[j].P4.X * ivect[j].P3.Y - (long)ivect[j].P3.X * ivect[j].P4.Y;
                d2 = A * utmX + B * utmY + C;
                if (i1 == 1 && d2 < 0) return res;
                if (i1 == -1 && d2 > 0) return res;
                //
                A = ivect[j].P1.Y - ivect[j].P4.Y;
                B = ivect[j].P4.X - ivect[j].P1.X;
                C = (long)ivect[j].P1.X * ivect[j].P4.Y - (long)ivect[j].P4.X * ivect[j].P1.Y;
                d3 = A * utmX + B * utmY + C;
                if (i1 == 1 && d3 < 0) return res;
                if (i1 == -1 && d3 > 0) return res;
                res = 1;
            }
            return res;
        }
        /// <summary>
        /// Connection to the element database holding QU_5000, at FormIniz.quadroUnioneCE.
        /// </summary>
        private SqlCeConnection SetCEConnection1()
        {
            return new SqlCeConnection("Data Source=" + FormIniz.quadroUnioneCE + ";");
        }
        /// <summary>
        /// Copies path to path1 line by line, dropping empty lines and removing one leading '-'
        /// from each line, so "-&lt;wpt&gt;" becomes "&lt;wpt&gt;" and "--x" becomes "-x". Returns
        /// 1 with a message when path is missing and 2 after writing. An existing path1 is deleted
        /// first.
        /// </summary>
        protected int convertFile(string path, string path1)
        {
            //controlla se esiste il file
            if (File.Exists(path) == false)
            {
                MessageBox.Show("non esiste il file " + path);
                return 1;
            }
            //cancella file se esiste
            if (File.Exists(path1))
            {
                File.Delete(path1);
            }
            StreamReader sr = File.OpenText(path);
            StreamWriter sw = new StreamWriter(path1);
            while (!sr.EndOfStream)
            {
                //borra eventuale segno anomalo
                string str = sr.ReadLine();
                int lun = str.Length;
                if (lun > 0)
                {
                    string str2 = str.Substring(0, 1);
                    string str1 = string.Empty;
                    if (str2.Equals("-"))
                    {
                        str1 = str.Substring(1, lun - 1);
                    }
                    else
                    {
                        str1 = str;
                    }
                    sw.WriteLine(str1);
                }
            }
            sr.Close();
            sw.Close();
            return 2;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Only a double click on a row header (column -1) shows the description, taken by row
        /// index from GPS.vectG.
        /// </summary>
        private void dataGridView1_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex == -1 && e.RowIndex >= 0)
            {
                int i = e.RowIndex;
                MessageBox.Show(GPS.vectG[i].desc);
            }
        }

        /// <summary>
        /// Records the row for button2; a click on a column header stores -1.
        /// </summary>
        private void dataGridView1_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            rowSelected = e.RowIndex;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Nothing is shown until a data row has been clicked.
            if (rowSelected < 0) return;
            MessageBox.Show(GPS.vectG[rowSelected].desc);
        }
    }
}
