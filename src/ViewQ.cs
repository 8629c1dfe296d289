/*
 * Loads a sheet's line, text, point and area layers from paired text exports, an attribute (_dbf)
 * file and a geometry (_shp) file, into static arrays shared by all instances. Each reader groups
 * dbf records into a symbol table by the leading characters of codice and elemento, links each
 * shape to its symbol through pntSimb, then reads coordinates after checking that both files hold
 * the same record count. readFileLine queries QU_5000 through readQU5000, whose corner list in
 * coordVertices computeRet turns into vert, retic and the angle alpha. RestoreWaypoints needs
 * vectShapesP from readFilePoint first.
 */
namespace TorbeVia
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlServerCe;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Globalization;
    using System.IO;
    using System.Windows.Forms;

    public partial class ViewQ : Form
    {
        /// <summary>
        /// Comma-separated corner list from the last QU_5000 row read by readQU5000; computeRet
        /// parses its first eight integers. It is reset to empty before each query.
        /// </summary>
        private static string coordVertices = "";
        public static float scalaXY;
        public static int scalaIniziale;
        public static string fileName;
        public static string IDtavol;
        public static bool bOpen1 = false;
        public static bool bOpen4 = false;
        public static int option_selected;
        public static int right_button_option;
        public static int left_button_option;
        public static int TrackPrintArea;
        public static Point tpaPoint1;
        public static Point tpaPoint2;
        public static float Xtrans;
        public static float Ytrans;
        private int oldPosX2;
        private int oldPosY2;
        public static int splitNodo;
        public static bool bES1 = false;
        public static Point ES1_PA;
        public static Point ES1_PB;
        public static bool bES1_first = false;
        public static BufferedGraphics buffer;
        public static BufferedGraphicsContext bufferContext;
        public static Graphics dc0;
        public static int flagCursor = 0;
        public static int attesaFlag = 0;
        private Point originalPanel1Location;
        private Size originalPanel1Size;
        private Point originalPanel2Location;
        private Size originalPanel2Size;
        private Point originalPanel3Location;
        private Size originalPanel3Size;
        private int newY;
        private int oldY;
        private static int newX;
        private static int oldX;
        private IContainer components;
        private Panel panel1;
        private Label label1;
        private TextBox textBox1;
        private TextBox textBox2;
        private Button button2;
        private VScrollBar vScrollBar1;
        private HScrollBar hScrollBar1;
        private Panel panel2;
        private Panel panel3;
        public static int isel_selected;
        public static int selected_linea;
        public static int selected_point;
        public static int old_selected_linea;
        public static int selected_area;
        private static int[] ipt;
        public static string[] lpt;
        private static int idiff;
        public static int newPnt;
        public static int newVertices;
        public static int i_selected;
        public static Point HitM;
        private double[] dPL;
        private double[] Alt;
        private int nVertices;
        private double dquota;
        private double ddperc;
        public static int nSimb;
        public static string selectedElement;
        /// <summary>
        /// One entry per line-layer record, indexed by dbf row and sized with 100 spare slots;
        /// pntpL and nVertices locate each shape's points inside PL.
        /// </summary>
        public static vShapesL[] vectShapes;
        public static int nShapes;
        public static int max_nShapes;
        public static int noElem;
        public static int selElem;
        /// <summary>
        /// Shared vertex pool for all line shapes, stored back to back in file order and sized to
        /// the header's point total plus 15000.
        /// </summary>
        public static Point[] PL;
        public static int max_nPoints;
        public static NoteSentieri[] vectNote;
        public static int no_noteSentieri;
        public static int max_noteSentieri;
        public static int nSimbT;
        public static vShapesT[] vectShapesT;
        public static int nShapesT;
        public static int max_nShapesT;
        public static int nSimbP;
        /// <summary>
        /// Point-layer records: readFilePoint fills attributes by dbf row and coordinates by
        /// running point index, and RestoreWaypoints later adds waypoint data found by numID.
        /// </summary>
        public static vShapesP[] vectShapesP;
        public static int nShapesP;
        public static int max_nShapesP;
        public static int no_Waypoints;
        public static int nSimbA;
        public static vShapesA[] vectShapesA;
        /// <summary>
        /// Vertex pool for area shapes, sized exactly to the point total in the area_shp header;
        /// each shape's pntPA gives its first index.
        /// </summary>
        public static Point[] PA;
        public static int nShapesA;
        public static int nPointsA;
        private Rectangle RectSelect;
        public static int Select_flag;
        /// <summary>
        /// Drawing extent: first the whole layer's box from line_shp's second line, then replaced
        /// by the box of the selected symbols' shapes when noElem is above 1.
        /// </summary>
        public static int Xmin;
        public static int Ymin;
        public static int Xmax;
        public static int Ymax;
        public static int iskip;
        /// <summary>
        /// Rotation in degrees derived from the sheet edge running from vert[0] to vert[1]; set to
        /// zero when FormIniz.bVeneto is true.
        /// </summary>
        public static float alpha;
        public static float Xorig;
        public static float Yorig;
        public static int Xoff;
        public static int Yoff;
        public static float scalaX;
        public static float scalaY;
        private Size oldSize;
        public static int noFilesSelected;
        public static ViewQ.Norec LineNR;
        public static ViewQ.Norec TextNR;
        public static Norec PointNR;
        public static Norec AreaNR;
        public static int tipo_selezione;
        public static int flagMouseDown;
        public static int flagMouseDouble;
        public static int inserimento_modo;
        private Rectangle RcDraw;
        public static int initial_flag;
        public static int deleted_points;
        private int flagMouseMove;

        /// <summary>
        /// Fills vectS, vectShapes, PL, nSimb, nShapes, alpha and the extent fields. Returns 0 on
        /// success and 1 when a header line is wrong or the dbf and shp record counts differ; a
        /// malformed number in any line throws instead.
        /// </summary>
        public static int readFileLine(string path)
        {
            int nindex;
            int idx;
            char[] separador0 = { '#' };

            // nameSect must have at least six characters, since Substring(0, 6) throws otherwise;
            // without a dot neither selectedElement nor nameElement changes. Example: "ABC123.shp"
            // gives selectedElement "ABC123" and nameElement "ABC123".
            nindex = FormIniz.nameSect.ToString().LastIndexOf('.');
            if (nindex >= 0)
            {
                selectedElement = FormIniz.nameSect.ToString().Substring(0, 6);
                FormIniz.nameElement = FormIniz.nameSect.ToString().Substring(0, nindex);
            }


            #region lettura LINE_DBF per costruire strutura vShapesL

            StreamReader file = File.OpenText(path + "line_dbf.txt");
            string buff = file.ReadLine();
            // The first line must read like "numero records: N"; the text after the first colon is
            // the record count, so "numero records: 42" gives 42 because int.Parse accepts the
            // leading space.
            if (!buff.Contains("numero records:"))
            {
                MessageBox.Show("file " + path + " non conforme");
                file.Close();
                return 1;
            }
            nindex = buff.ToString().IndexOf(':');
            nindex++;
            int nindex_f = buff.ToString().Length;
            string nRecord = buff.ToString().Substring(nindex, nindex_f - nindex);
            int no_recordsL = int.Parse(nRecord);
            // Keeps 100 spare slots beyond the record count.
            max_nShapes = no_recordsL + 100;
            vectShapes = new vShapesL[max_nShapes];

            string[] strarr = null;

            int ii = 0;
            int row, k = 0;

            // Each dbf line is split on '#': field 0 numID, 1 codice, 2 denom, 3 classe, 4
            // elemento, 5 edizione, and optionally 6 lunghezza and 7 quota. The record is first
            // written into the candidate symbol slot vectS[ii].
            for (row = 0; row < no_recordsL; row++)
            {
                buff = file.ReadLine();
                strarr = buff.Split(separador0);
                vectS[ii].codice = strarr[1].Trim();
                vectS[ii].denom = strarr[2].Trim();
                vectS[ii].classe = strarr[3].Trim();
                vectS[ii].elemento = strarr[4].Trim();

                // The candidate slot becomes a new symbol only when no earlier symbol matches both
                // codice and elemento in their first 8 characters; otherwise the next record
                // overwrites it.
                if (row == 0)
                {
                    ii++;
                }
                else
                {
                    bool found = false;
                    // After this loop k is the matching symbol's index, or equals the old ii when
                    // none matched, which is the slot just kept as new. Example: with symbols A
                    // and B (ii=2), a record like A stops at k=0; a new C runs to k=2, ii becomes
                    // 3 and k=2 points at C.
                    for (k = 0; k < ii; k++)
                    {
                        int ret1 = string.Compare(vectS[k].codice, 0, vectS[ii].codice, 0, 8);
                        int ret2 = string.Compare(vectS[k].elemento, 0, vectS[ii].elemento, 0, 8);
                        if ((ret1 == 0) && (ret2 == 0))
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        ii++;
                    }
                }

                // Row 0 is linked to symbol 0; k is still 0 there because the search loop did not
                // run.
                if (row == 0)
                {
                    vectShapes[row].pntSimb = 0;
                }
                else
                {
                    vectShapes[row].pntSimb = k;
                }

                vectShapes[row].numID = int.Parse(strarr[0].Trim());
                // Exact match against the six-character selectedElement; the shp loop below resets
                // this flag to 0.
                if (string.Compare(strarr[4].Trim(), selectedElement) == 0)
                {
                    vectShapes[row].selected = 1;
                }
                else
                {
                    vectShapes[row].selected = 0;
                }
                vectShapes[row].edizione = strarr[5];
                // Fewer than eight fields means no length or elevation, so both default to "0.0"
                // and the later Double.Parse still succeeds.
                if (strarr.Length > 7)
                {
                    vectShapes[row].lunghezza = (strarr[6].Trim());
                    vectShapes[row].quota = (strarr[7].Trim());
                }
                else
                {
                    vectShapes[row].lunghezza = "0.0";
                    vectShapes[row].quota = "0.0";
                }

                // inizializzazione
                vectShapes[row].tipo = 0;
                // tipo comes from the row's symbol code; the checks run in order, so a code
                // holding several of these substrings takes the last match, and a code matching
                // none keeps tipo 0.
                if (vectS[k].codice.Contains("1L000II"))
                {
                    vectShapes[row].tipo = 1;  // sentiero
                }
                if (vectS[k].codice.Contains("1L000CI"))
                {
                    vectShapes[row].tipo = 1;  // sentiero
                }
                if (vectS[k].codice.Contains("1L000CD"))
                {
                    vectShapes[row].tipo = 2;  // sentiero allineato
                }
                if (vectS[k].codice.Contains("1L000DI"))
                {
                    vectShapes[row].tipo = 2;  // sentiero allineato
                }
            }


            // calcola sentiero massimo per unione manuale con fori
            int alteMaxCI = 0; // sentieri
            int alteMaxCD = 0; // sentieri allineati 
            for (row = 0; row < no_recordsL; row++)
            {
                if (vectShapes[row].tipo == 1)  //sentiero
                {
                    alteMaxCI++;
                }
                if (vectShapes[row].tipo == 2)  //sentiero allineato
                {
                    alteMaxCD++;
                }
            }

            // conversione in double
            CultureInfo ci = new CultureInfo("en-US");
            // Only tipo 1 and 2 shapes get altitudine; quota is parsed with en-US rules so a '.'
            // decimal works on any machine culture, then truncated toward zero, e.g. "1234.9"
            // becomes 1234.
            for (row = 0; row < no_recordsL; row++)
            {
                if (vectShapes[row].tipo == 1 || vectShapes[row].tipo == 2)
                {
                    double dd = Double.Parse(vectShapes[row].quota, ci.NumberFormat);
                    vectShapes[row].altitudine = (int)dd;
                }
            }

            file.Close();
            #endregion

            // nSimb is the number of distinct symbols found and bounds every pntSimb value.
            nSimb = ii;

            // Outside the bVeneto case the sheet corners come from the database; readQU5000 must
            // run before computeRet because it fills coordVertices.
            if (!FormIniz.bVeneto)
            {
                readQU5000(selectedElement);
                computeRet();

                // ruota con angolo
                double savX = vert[1].X - vert[0].X;
                double savY = vert[1].Y - vert[0].Y;

                // Atan2 receives the X difference first, so the angle is measured from the Y axis.
                // Example: an edge of (100, 100) gives π/4 and alpha -45; a vertical edge (0, 100)
                // gives alpha 0.
                double alfaN = Math.Atan2(savX, savY);

                alpha = (float)-(180.0 * alfaN / Math.PI);
            }
            else
            {
                alpha = 0;
            }

            // Every symbol gets the same default style; a symbol is selected when the first 6
            // characters of its elemento equal selectedElement.
            for (idx = 0; idx < nSimb; idx++)
            {
                vectS[idx].penType = 1;
                vectS[idx].penWidth = 1.0F;
                vectS[idx].icolor = Color.Blue;
                vectS[idx].visib = 1;
                vectS[idx].tratto = "1 / 0.13";
                if (string.Compare(vectS[idx].elemento, 0, selectedElement, 0, 6) == 0)
                {
                    vectS[idx].selected = 1;
                }
                else
                {
                    vectS[idx].selected = 0;
                }
            }


            #region lettura Shapefile LINE_SHP: note 
            // Header split on ':' and ';': field 2 is the shape count and field 4 the total point
            // count; the shape count must equal the dbf record count.
            file = File.OpenText(path + "\\line_shp.txt");
            buff = file.ReadLine();
            if (!buff.Contains("Shapefile type: ArcZ"))
            {
                MessageBox.Show("file line_shp.txt  non conforme");
                file.Close();
                return 1;
            }
            char[] separatore = { ':', ';' };
            strarr = buff.Split(separatore);

            int nshapesS = int.Parse(strarr[2]);
            // Reserves 15000 spare points beyond the file's total.
            max_nPoints = int.Parse((strarr[4])) + 15000;
            nShapes = no_recordsL;
            if (no_recordsL != nshapesS)
            {
                MessageBox.Show("file shp non congruente con dbf: " + no_recordsL + "/  " + nshapesS);
                file.Close();
                return 1;
            }

            PL = new Point[max_nPoints];

            buff = file.ReadLine(); //la seconda riga contiene il box di tutti i punti
            char[] separator = { ':', ',' };
            strarr = buff.Split(separator);
            // After splitting on ':' and ',', fields 1 to 4 are Xmin, Ymin, Xmax and Ymax of the
            // whole layer.
            Xmin = int.Parse(strarr[1]);
            Ymin = int.Parse(strarr[2]);
            Xmax = int.Parse(strarr[3]);
            Ymax = int.Parse(strarr[4]);

            int lengthPL = 0;

            int jj = 0;  // per box secondo shapestype
            //che è PolylineZ quindi non ci i box dei singoli shape
            //ma coordinate X,Y dei rispettivi punti

            char[] shapeSep = { ':', ',', '=' };
            // Each shape is a header line (fields 1, 3 and 5 after splitting on ':', ',' and '='
            // give record number, point count and part count), a box line, one extra line when the
            // part count is not 1, then one line per point.
            for ( int i = 0; i < nShapes; i++)
            {
               buff = file.ReadLine();
               strarr = buff.Split(shapeSep);
               int recNo = int.Parse(strarr[1]);
               int nPoints = int.Parse(strarr[3]); // numero punti forma corrente
               int nParts = int.Parse(strarr[5]);
               vectShapes[i].nVertices = nPoints;
               // Points of shape i start at PL[pntpL]; e.g. shapes of 3 and 5 points get offsets 0
               // and 3, and the next shape starts at 8.
               vectShapes[i].pntpL = lengthPL;

               buff = file.ReadLine(); //la terza riga contiene il box della forma corrente
               strarr = buff.Split(shapeSep);
               vectShapes[i].PointA.X = int.Parse(strarr[1]);
               vectShapes[i].PointA.Y = int.Parse(strarr[2]);
               vectShapes[i].PointB.X = int.Parse(strarr[3]);
               vectShapes[i].PointB.Y = int.Parse(strarr[4]);

               // Clears the flag set from the dbf; the box below tests the symbol's selected flag
               // instead.
               vectShapes[i].selected = 0;

               if (nParts != 1)
               {
                    buff = file.ReadLine(); // lettura dati non utilizzati
               }
               int nindex_S = vectShapes[i].pntSimb;

               // calcolo box di tutti gli elementi selezionati
               if (vectS[nindex_S].selected == 1 && noElem > 1)
               {
                  if (jj == 0)
                  {
                      Xmin = vectShapes[i].PointA.X;
                      Ymin = vectShapes[i].PointA.Y;
                      Xmax = vectShapes[i].PointB.X;
                      Ymax = vectShapes[i].PointB.Y;
                      jj = 1;
                  }
                  else
                  {
                     if (vectShapes[i].PointA.X < Xmin)
                          Xmin = vectShapes[i].PointA.X;
                     if (vectShapes[i].PointA.Y < Ymin)
                          Ymin = vectShapes[i].PointA.Y;
                     if (vectShapes[i].PointB.X > Xmax)
                          Xmax = vectShapes[i].PointB.X;
                     if (vectShapes[i].PointB.Y > Ymax)
                          Ymax = vectShapes[i].PointB.Y;
                  }
                  jj++;
              }

              // Point lines give x and y as fields 0 and 1; later fields are not read. lengthPL
              // keeps counting across shapes.
              for (int j = 0; j < nPoints; j++)
              {
                    buff = file.ReadLine();
                    strarr = buff.Split(shapeSep);
                    int x = int.Parse(strarr[0]);
                    int y = int.Parse(strarr[1]);
                    PL[lengthPL].X = x;
                    PL[lengthPL].Y = y;
                    lengthPL++;
            }
            }  //ciclo i

            file.Close();
            readViewQ = 1;

            #endregion
            return 0;
        }

        /// <summary>
        /// Reads the QU_5000 row whose foglio equals the first six characters of selectedElement,
        /// keeping columns 0 to 2 as name, IDtavol and the corner list. With several rows the last
        /// one wins; with none coordVertices stays empty and computeRet's int.Parse throws. SQL
        /// errors only appear in a message box.
        /// </summary>
        public static void readQU5000(string selectedElement)
        {
            string nomef5 = selectedElement.Substring(0, 6);

            SqlCeConnection cn;
            using (cn = ViewQ.SetCEConnection1())
            {
                cn.Open();
                using (SqlCeCommand cmd = cn.CreateCommand())
                {
                    string str = "select * from QU_5000 WHERE foglio = @foglio";
                    cmd.CommandText = str;
                    cmd.Parameters.AddWithValue("@foglio", nomef5);

                    string nome = string.Empty;
                    coordVertices = string.Empty;

                    try
                    {
                        SqlCeResultSet rs = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                        if (rs.HasRows)
                        {

                            while (rs.Read())
                            {
                                nome = rs.GetString(0).ToString();
                                IDtavol = rs.GetString(1).ToString();
                                coordVertices = rs.GetString(2).ToString();
                            }
                        }
                    }
                    catch (SqlCeException sql)
                    {
                        MessageBox.Show(sql.Message);
                    }
                }
                cn.Close();
            }
        }

        public static void computeRet()
        {
            char[] separator = { ',' };
            // Needs at least eight comma-separated integers, taken in pairs as the X and Y of
            // vert[0] to vert[3].
            string[] strarr = coordVertices.Trim().Split(separator);
            vert[0].X = int.Parse(strarr[0]);
            vert[0].Y = int.Parse(strarr[1]);
            vert[1].X = int.Parse(strarr[2]);
            vert[1].Y = int.Parse(strarr[3]);
            vert[2].X = int.Parse(strarr[4]);
            vert[2].Y = int.Parse(strarr[5]);
            vert[3].X = int.Parse(strarr[6]);
            vert[3].Y = int.Parse(strarr[7]);

            // Diciamo che il più basso come origine...
            int rr = vert[0].X / 500;
            rr = 500*rr;

            int i = 0;
            // At most 20 grid values per axis; the 0 end marker goes at the index where the loop
            // stopped.
            for (i = 0; i < 20; i++)
            {
                rr += 500;
                if (rr > vert[2].X)
                    break;
                retic[i].X = rr;
            }
            retic[i].X = 0;
            // The Y grid uses the same scheme, bounded by vert[1].Y.
            int rrr = vert[0].Y / 500;
            rrr = 500 * rrr;
            for (i = 0; i < 20; i++)
            {
                rrr += 500;
                if (rrr > vert[1].Y)
                    break;
                retic[i].Y = rrr;
            }
            retic[i].Y = 0;
        }

        /// <summary>
        /// Reads text_dbf.txt and text_shp.txt into vectT and vectShapesT with the same symbol
        /// grouping as readFileLine; returns 0, or 1 on a wrong header or mismatched counts.
        /// </summary>
        public static int readFileText(string path)
        {
            int ret = 0;
            int nindex;
            char[] separador0 = { '#' };
            char[] separator = { ':', ';' };
            char[] TShapeSep = { ':', ',', '=' };

            StreamReader file = File.OpenText(path + "\\text_dbf.txt");
            string buff = "";

            buff = file.ReadLine();
            if (!buff.Contains("numero records:"))
            {
                MessageBox.Show("file " + path + " non conforme");
                return 1;
            }
            nindex = buff.IndexOf(':');

            int nindex_f = buff.Length;
            string nRecord = buff.Substring(nindex + 1, nindex_f - nindex - 1);
            int no_recordsT = int.Parse(nRecord);
            max_nShapesT = no_recordsT + 100;
            vectShapesT = new vShapesT[max_nShapesT];

            string[] strarr = null;
            int row, k = 0, nParts;
            // Uses the en-US number format, so heights and rotations with '.' decimals parse the
            // same on any machine culture.
            NumberFormatInfo provider = new NumberFormatInfo();

            provider = new CultureInfo("en-US", false).NumberFormat;
            int ii = 0;
            // Fields: 0 numID, 1 to 4 codice, denom, classe, elemento, 5 edizione, 6 text, 7
            // height, 8 rotation, 9 character count, 10 position code, 11 GMrotation; a line with
            // fewer than 12 fields throws.
            for (row = 0; row < no_recordsT; row++)
            {
                buff = file.ReadLine();
                strarr = buff.Split(separador0);
                vectT[ii].codice = strarr[1].Trim();
                vectT[ii].denom = strarr[2].Trim();
                vectT[ii].classe = strarr[3].Trim();
                vectT[ii].elemento = strarr[4].Trim();
                nRecord = strarr[5].Trim();
                vectT[ii].edizione = int.Parse(nRecord);
                nRecord = strarr[7].Trim();
                vectT[ii].altezza = Single.Parse(nRecord, provider);
                // Same grouping as for lines: k ends at the matching symbol or at the newly kept
                // one.
                if (row == 0)
                {
                    ii++;
                }
                else
                {
                    bool found = false;
                    for (k = 0; k < ii; k++)
                    {
                        int ret1 = string.Compare(vectT[k].codice, 0, vectT[ii].codice, 0, 8);
                        int ret2 = string.Compare(vectT[k].elemento, 0, vectT[ii].elemento, 0, 8);
                        if ((ret1 == 0) && (ret2 == 0))
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        ii++;
                    }
                }

                if (row == 0)
                {
                    vectShapesT[row].pntSimb = 0;
                }
                else
                {
                    vectShapesT[row].pntSimb = k;
                }

                vectShapesT[row].numID = int.Parse(strarr[0].Trim());
                if (string.Compare(strarr[4].Trim(), selectedElement) == 0)
                {
                    vectShapesT[row].selected = 1;
                }
                else
                {
                    vectShapesT[row].selected = 0;
                }

                vectShapesT[row].edizione = strarr[5].Trim();

                vectShapesT[row].testo = strarr[6].Trim();
                nRecord = strarr[7].Trim();
                vectShapesT[row].altezza = Single.Parse(nRecord, provider);

                nRecord = strarr[8].Trim();
                vectShapesT[row].rotazione = Single.Parse(nRecord, provider);

                nRecord = strarr[9].Trim();
                vectShapesT[row].ncar_testo = int.Parse(nRecord);
                nRecord = strarr[10].Trim();
                vectShapesT[row].cod_posiz = int.Parse(nRecord);
                nRecord = strarr[11].Trim();
                vectShapesT[row].GMrotation = Single.Parse(nRecord, provider);
                vectShapesT[row].modifica = 0;
            }
            file.Close();
            nSimbT = ii;

            ii = 0;
            // Each symbol gets its own 6-point font and a black default style; selection compares
            // the first 6 characters of elemento.
            for (int id = 0; id < nSimbT; id++)
            {
                vectT[id].penType = 1;
                vectT[id].penWidth = 1;
                vectT[id].icolor = Color.Black;
                vectT[id].iFont = new Font("Microsoft Sans Serif", 6, FontStyle.Regular, GraphicsUnit.Point);
                vectT[id].visib = 1;
                if (string.Compare(vectT[id].elemento, 0, selectedElement, 0, 6) == 0)
                {
                    vectT[id].selected = 1;
                    ii++;
                }
                else
                {
                    vectT[id].selected = 0;
                }
            }


            #region lettura Shapefile TEXT_SHP: point
            file = File.OpenText(path + "\\text_shp.txt");
            buff = file.ReadLine();
            if (!buff.Contains("Shapefile type: MultiPointZ"))
            {
                MessageBox.Show("file text_shp.txt  non conforme");
                return 1;
            }
            // Only field 2 of the header, the shape count, is used; the box line after it is read
            // and skipped.
            strarr = buff.Split(separator);
            nRecord = strarr[2];
            int nshapesS = int.Parse(nRecord);
            nShapesT = no_recordsT;
            if (no_recordsT != nshapesS)
            {
                MessageBox.Show("file shp non congruente con dbf: " + no_recordsT + "/  " + nshapesS);
                return 1;
            }

            buff = file.ReadLine(); //la seconda riga contiene il box di tutti i punti

            int lpt = 0;

            for (int i = 0; i < nShapesT; i++)
            {
               buff = file.ReadLine();
               strarr = buff.Split(TShapeSep);
               nRecord = strarr[1];
               int recNo = int.Parse(nRecord);
               nRecord = strarr[3];
               int nPoints = int.Parse(nRecord); // numero punti forma corrente
               nRecord = strarr[5];
               nParts = int.Parse(nRecord);

               // The box line of each text shape is skipped.
               buff = file.ReadLine();
               for (int j = 0; j < nPoints; j++)
               {
                    buff = file.ReadLine();
                    strarr = buff.Split(TShapeSep);
                    nRecord = strarr[0];
                    int x = int.Parse(nRecord);
                    nRecord = strarr[1];
                    int y = int.Parse(nRecord);
                    // The running point index lpt, not the shape index, picks the entry, so
                    // coordinates fill vectShapesT in file order; with one point per shape, entry
                    // i receives shape i's position.
                    vectShapesT[lpt].XX.X = x;
                    vectShapesT[lpt].XX.Y = y;
                    vectShapesT[lpt].modifica = 0;
                    lpt++;
                }

            }  //ciclo i

            file.Close();

            #endregion
             return (ret);
        }

        /// <summary>
        /// Reads point_dbf.txt and point_shp.txt into vectP and vectShapesP like readFileText, but
        /// with 200 spare slots; returns 0, or 1 on a wrong header or mismatched counts.
        /// </summary>
        public static int readFilePoint(string path)
        {
            int ret = 0;
            int nindex;
            char[] separador0 = { '#' };

            NumberFormatInfo provider = new NumberFormatInfo();
            provider = new CultureInfo("en-US", false).NumberFormat;

            StreamReader file = File.OpenText(path + "\\point_dbf.txt");
            string buff = "";

            buff = file.ReadLine();
            if (!buff.Contains("numero records:"))
            {
                MessageBox.Show("file " + path + " non conforme");
                return 1;
            }
            nindex = buff.IndexOf(':');

            int nindex_f = buff.Length;
            string nRecord = buff.Substring(nindex + 1, nindex_f - nindex - 1);
            int no_recordsP = int.Parse(nRecord);
            max_nShapesP = no_recordsP + 200; // provisorio
            vectShapesP = new vShapesP[max_nShapesP];
            string[] strarr = null;

            int ii = 0;
            int row, k = 0;
            // Fields: 0 numID, 1 to 4 codice, denom, classe, elemento, 5 edizione, 6 quota, 7
            // rotation, 8 size (stored on both symbol and shape), 9 GMrotation.
            for (row = 0; row < no_recordsP; row++)
            {
                buff = file.ReadLine();
                strarr = buff.Split(separador0);
                nRecord = strarr[1].Trim();
                vectP[ii].codice = nRecord;
                nRecord = strarr[2].Trim();
                vectP[ii].denom = nRecord;
                nRecord = strarr[3].Trim();
                vectP[ii].classe = nRecord;
                nRecord = strarr[4].Trim();
                vectP[ii].elemento = nRecord;
                nRecord = strarr[8].Trim();
                vectP[ii].dimensione = Single.Parse(nRecord, provider);

                // Symbols are grouped on the first 8 characters of codice and elemento, with k
                // left at the symbol for this row.
                if (row == 0)
                {
                    ii++;
                }
                else
                {
                    bool found = false;
                    for (k = 0; k < ii; k++)
                    {
                        int ret1 = string.Compare(vectP[k].codice, 0, vectP[ii].codice, 0, 8);
                        int ret2 = string.Compare(vectP[k].elemento, 0, vectP[ii].elemento, 0, 8);
                        if ((ret1 == 0) && (ret2 == 0))
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        ii++;
                    }
                }

                if (row == 0)
                {
                    vectShapesP[row].pntSimb = 0;
                }
                else
                {
                    vectShapesP[row].pntSimb = k;
                }
 
                vectShapesP[row].numID = int.Parse(strarr[0].Trim());

                string sel = strarr[4].Trim();
                if (string.Compare(sel, selectedElement) == 0)
                {
                    vectShapesP[row].selected = 1;
                }
                else
                {
                    vectShapesP[row].selected = 0;
                }
                // The shape keeps its own elemento besides its symbol link.
                vectShapesP[row].elemento = sel;
                nRecord = strarr[5].Trim();
                vectShapesP[row].edizione = int.Parse(nRecord, provider);
                nRecord = strarr[6].Trim();
                vectShapesP[row].quota = Single.Parse(nRecord, provider);
                nRecord = strarr[7].Trim();
                vectShapesP[row].rotazione = Single.Parse(nRecord, provider);
                nRecord = strarr[8].Trim();
                vectShapesP[row].dimensione = Single.Parse(nRecord, provider);
                nRecord = strarr[9].Trim();
                vectShapesP[row].GMrotation = Single.Parse(nRecord, provider);
            }
            file.Close();
            nSimbP = ii;

            ii = 0;
            // Default symbol style: black, 5-point font, simbolo 0 and a single space as parameter
            // string.
            for (int id = 0; id < nSimbP; id++)
            {
                vectP[id].icolor = Color.Black;
                vectP[id].iFont = new Font("Microsoft Sans Serif", 5, FontStyle.Regular, GraphicsUnit.Point);
                vectP[id].visib = 1;
                vectP[id].simbolo = 0;
                vectP[id].paramSimb = " ";
                if (string.Compare(vectP[id].elemento, 0, selectedElement, 0, 6) == 0)
                {
                    vectP[id].selected = 1;
                    ii++;
                }
                else
                {
                    vectP[id].selected = 0;
                }
            }

            #region lettura Shapefile POINT_SHP: point
            file = File.OpenText(path + "\\point_shp.txt");
            buff = file.ReadLine();
            if (!buff.Contains("Shapefile type: MultiPointZ"))
            {
                MessageBox.Show("file point_shp.txt  non conforme");
                return 1;
            }
            char[] separator = { ':', ';' };
            strarr = buff.Split(separator);
            nRecord = strarr[2];
            int nshapesS = int.Parse(nRecord);
            nShapesP = no_recordsP;
            if (no_recordsP != nshapesS)
            {
                MessageBox.Show("file shp non congruente con dbf: " + no_recordsP + "/  " + nshapesS);
                return 1;
            }

            buff = file.ReadLine(); //la seconda riga contiene il box di tutti i punti

            char[] shapeSep = { ':', ',', '=' };
            int lpt = 0;

            for (int i = 0; i < nShapesP; i++)
            {
                buff = file.ReadLine();
                strarr = buff.Split(shapeSep);
                nRecord = strarr[1];
                int recNo = int.Parse(nRecord);
                nRecord = strarr[3];
                int nPoints = int.Parse(nRecord); // numero punti forma corrente
                nRecord = strarr[5];
                int nParts = int.Parse(nRecord);

                buff = file.ReadLine();
                // As for text, points are stored by the running index lpt, and only x and y are
                // read.
                for (int j = 0; j < nPoints; j++)
                {
                    buff = file.ReadLine();
                    strarr = buff.Split(shapeSep);
                    nRecord = strarr[0];
                    int x = int.Parse(nRecord);
                    nRecord = strarr[1];
                    int y = int.Parse(nRecord);
                    vectShapesP[lpt].XX.X = x;
                    vectShapesP[lpt].XX.Y = y;
                    lpt++;
                }

            }  //ciclo i
            file.Close();

            #endregion
            return (ret);
        }

        /// <summary>
        /// Reads area_dbf.txt and area_shp.txt into vectA, vectShapesA and PA; returns 0, 1 on a
        /// wrong header or mismatched counts, or 2 when a numID is not an integer. Both arrays are
        /// sized exactly, with no spare slots.
        /// </summary>
        public static int readFileArea(string path)
        {
            int nindex;

            StreamReader file = File.OpenText(path + "\\area_dbf.txt");
            string buff = "";

            buff = file.ReadLine();
            if (!buff.Contains("numero records:"))
            {
                MessageBox.Show("file " + path + " non conforme");
                return 1;
            }
            nindex = buff.IndexOf(':');
            nindex++;
            int nindex_f = buff.Length;
            string nRecord = buff.Substring(nindex, nindex_f - nindex);

            int no_recordsA = int.Parse(nRecord);
            vectShapesA = new vShapesA[no_recordsA];

            char[] separador0 = { '#' };
            string[] strarr = null;

            int ii = 0;
            int row, k = 0;

            for (row = 0; row < no_recordsA; row++)
            {
                buff = file.ReadLine();
                strarr = buff.Split(separador0);
                nRecord = strarr[1].Trim();
                vectA[ii].codice = nRecord;
                nRecord = strarr[2].Trim();
                vectA[ii].denom = nRecord;
                nRecord = strarr[3].Trim();
                vectA[ii].classe = nRecord;
                nRecord = strarr[4].Trim();
                vectA[ii].elemento = nRecord;
                vectShapesA[row].elemento = nRecord;
                // Area selection is set here per shape, on the first 6 characters of elemento.
                if (string.Compare(vectShapesA[row].elemento, 0, selectedElement, 0, 6) == 0)
                {
                    vectShapesA[row].selected = 1;
                }
                else
                {
                    vectShapesA[row].selected = 0;
                }

                if (row == 0)
                {
                    ii++;
                }
                else
                {
                    // Unlike the other layers, area symbols are grouped on codice alone, so
                    // records with the same code and different elemento share one symbol.
                    bool found = false;
                    for (k = 0; k < ii; k++)
                    {
                        int ret1 = string.Compare(vectA[k].codice, 0, vectA[ii].codice, 0, 8);
                        if (ret1 == 0)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        ii++;
                    }
                }

                if (row == 0)
                {
                    vectShapesA[row].pntSimb = 0;
                }
                else
                {
                    vectShapesA[row].pntSimb = k;
                }

                nRecord = strarr[0].Trim();
                // A non-integer numID stops reading with return 2 and a message asking to resave
                // the file; the file is closed first.
                try
                {
                   vectShapesA[row].numID = int.Parse(nRecord);
                }
                catch (FormatException)
                {
                   MessageBox.Show("file con formato vecchio; salvare il file per aggiornarlo");
                   file.Close();
                   return 2;
                }

                // identif keeps field 0 as text next to the integer numID.
                nRecord = strarr[0].Trim();
                vectShapesA[row].identif = nRecord;
                vectShapesA[row].edizione = int.Parse(strarr[5].Trim());
                // area and media_Q are parsed with the machine's current culture rather than
                // en-US.
                vectShapesA[row].area = Single.Parse(strarr[6].Trim());
                vectShapesA[row].media_Q = Single.Parse(strarr[7].Trim());
            }
            file.Close();
            nSimbA = ii;

            ii = 0;
            // Default area style: black, 8.25-point font, border code 1 with " 1 / 0.13", and no
            // fill.
            for (int id = 0; id < nSimbA; id++)
            {
                vectA[id].penType = 1;
                vectA[id].penWidth = 1;
                vectA[id].icolor = Color.Black;
                vectA[id].iFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point);
                vectA[id].visib = 1;
                vectA[id].codice_bordo = 1;
                vectA[id].bordo = " 1 / 0.13";
                vectA[id].codice_camp = 0;
                vectA[id].campitura = " ";
                if (string.Compare(vectA[id].elemento, 0, selectedElement, 0, 6) == 0)
                {
                    vectA[id].selected = 1;
                    ii++;
                }
                else
                {
                    vectA[id].selected = 0;
                }
            }


            #region lettura Shapefile AREA_SHP: area
            file = File.OpenText(path + "\\area_shp.txt");
            buff = file.ReadLine();
            if (!buff.Contains("Shapefile type: PolygonZ"))
            {
                MessageBox.Show("file area_shp.txt  non conforme");
                return 1;
            }
            char[] separator = { ':', ';' };
            string[] strarr0 = null;
            strarr0 = buff.Split(separator);
            nRecord = strarr0[2];
            int nshapesS = int.Parse(nRecord);
            nRecord = strarr0[4];
            // Header field 4, the total point count, sizes PA and is kept in nPointsA.
            int npointsS = int.Parse(nRecord);
            nShapesA = no_recordsA;
            nPointsA = npointsS;
            if (no_recordsA != nshapesS)
            {
                MessageBox.Show("file area_shp non congruente con dbf: " + no_recordsA + "/  " + nshapesS);
                return 1;
            }

            PA = new Point[npointsS];
            buff = file.ReadLine(); //la seconda riga contiene il box di tutti i punti
            char[] separa = { ':', ',' };
            strarr0 = buff.Split(separa);

            int lengthPA = 0;
            int nParts;
            int recNo, nPoints;
            char[] shapeSep = { ':', ',', '=' };

           
            for (int i = 0; i < nShapesA; i++)
            {
                buff = file.ReadLine();
                strarr0 = buff.Split(shapeSep);

                nRecord = strarr0[1];
                recNo = int.Parse(nRecord);

                nRecord = strarr0[3];
                nPoints = int.Parse(nRecord); // numero punti forma corrente

                nRecord = strarr0[5];
                nParts = int.Parse(nRecord);

                vectShapesA[i].nVertices = nPoints;
                // Points of area i start at PA[pntPA], counted the same way as pntpL for lines.
                vectShapesA[i].pntPA = lengthPA;

                buff = file.ReadLine(); //la terza riga contiene il box della forma corrente
                strarr0 = buff.Split(shapeSep);
                vectShapesA[i].PointA.X = int.Parse(strarr0[1]);
                vectShapesA[i].PointA.Y = int.Parse(strarr0[2]);
                vectShapesA[i].PointB.X = int.Parse(strarr0[3]);
                vectShapesA[i].PointB.Y = int.Parse(strarr0[4]);

                // A multi-part polygon has an extra line whose text after the first colon is kept
                // as Parts_string; single-part shapes get nParts 1 and an empty string.
                if (nParts > 1)
                {
 
                    buff = file.ReadLine(); // la riga contiene i Parts
                    int inizio, fine;
                    inizio = buff.IndexOf(":", 0);
                    inizio++;
                    fine = buff.Length;

                    vectShapesA[i].nParts = nParts;
                    vectShapesA[i].Parts_string = buff.Substring(inizio, fine - inizio);
                }
                else
                {
                    vectShapesA[i].nParts = 1;
                    vectShapesA[i].Parts_string = string.Empty;
                }

                for (int j = 0; j < nPoints; j++)
                {
                    buff = file.ReadLine();
                    // Each point line drops its first four characters before splitting, then takes
                    // x and y from fields 0 and 1.
                    nRecord = buff.Substring(4, buff.Length-4);
                    strarr0 = nRecord.Split(shapeSep);
                    int x = int.Parse(strarr0[0]);
                    int y = int.Parse(strarr0[1]);
                    PA[lengthPA].X = x;
                    PA[lengthPA].Y = y;

                    lengthPA++;
                }
                
            }  //ciclo i
            
            file.Close();
            #endregion
            return (0);
        }

        /// <summary>
        /// Returns true when QU_5000 has at least one row whose foglio equals elem; a null elem is
        /// sent as an empty string, and an SQL error is shown and gives false.
        /// </summary>
        private static bool ExistElement(string elem)
        {
            bool retVal_ = false;
            SqlCeConnection cn;
            using (cn = ViewQ.SetCEConnection1())
            {
                cn.Open();
                using (SqlCeCommand cmd = cn.CreateCommand())
                {
                    string str = "select nome from QU_5000 WHERE foglio = @foglio";
                    cmd.CommandText = str;
                    cmd.Parameters.AddWithValue("@foglio", elem ?? string.Empty);
                    cmd.CommandType = CommandType.Text;

                    try
                    {
                        SqlCeResultSet rs = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                        if (rs.HasRows)
                        {
                            retVal_ = true;
                        }
                    }
                    catch (SqlCeException sql)
                    {
                        MessageBox.Show(sql.Message);
                    }
                }

                cn.Close();
            }
            return retVal_;
        }


        /// <summary>
        /// Builds a new, unopened connection to the database file named by FormIniz.quadroUnioneCE;
        /// callers open it and dispose it through using.
        /// </summary>
        private static SqlCeConnection SetCEConnection1()
        {
            return
                new SqlCeConnection(
                "Data Source=" +
                FormIniz.quadroUnioneCE + ";"
                );
        }

        /// <summary>
        /// Reads a '#'-separated waypoint file and attaches date, text, link and image name to the
        /// point shapes with matching numID; needs vectShapesP and nShapesP from readFilePoint.
        /// Returns 0, or 1 when a numID has no point shape.
        /// </summary>
        private int RestoreWaypoints(string fileN)
        {
            int ind;
            char[] separador0 = { '#' };
            string[] str;
            StreamReader file = File.OpenText(fileN);

            // Field 0 of the first line is the number of records that follow.
            str = file.ReadLine().Split(separador0);
            int rec_no = int.Parse(str[0]);

            int ret = 0;
            int used_way = 0;
            for (int nr = 0; nr < rec_no; nr++)
            {
                str = file.ReadLine().Split(separador0);
                int ver = int.Parse(str[0]);
                int no_fields = str.GetLength(0);

                // Linear search by numID; ending with ind equal to nShapesP means no match.
                for (ind = 0; ind < nShapesP; ind++)
                {
                    if (vectShapesP[ind].numID == ver)
                        break;
                }
                if (ind == nShapesP)
                {
                    MessageBox.Show("errore : non trovato numID  " + ver);
                    // Marks points and waypoints as modified in Save before stopping; records
                    // already processed keep their new values.
                    Save.modificaPunto = 1;
                    Save.modificaWaypoint = 1;
                    return 1;
                }
                used_way++;

                vectShapesP[ind].data = str[1];
                vectShapesP[ind].testo = recuperaCR(str[2]);
                // A single-space link field is stored as "0;".
                if (str[3] == " "){
                    vectShapesP[ind].link = "0;";
                }else{
                 vectShapesP[ind].link = str[3];
                }

                // Five fields means no image; six means field 4 is the image name, with
                // "waypoint.jpg" when blank. Any other field count leaves immagine unchanged.
                if (no_fields == 5)
                {
                    vectShapesP[ind].immagine = null;
                }

                if (no_fields == 6)
                {
                    string fileO = str[4].Trim();
                    if (String.IsNullOrEmpty(fileO))
                    {
                        fileO = "waypoint.jpg";
                    }
                    vectShapesP[ind].immagine = fileO;
                }
            }
            file.Close();

            // Counts the records matched to a point shape; reached only when every record matched.
            no_Waypoints = used_way;

            return ret;
        }


    }
}
