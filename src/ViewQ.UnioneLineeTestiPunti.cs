/*
 * Loads three kinds of map features (lines, texts and points) into the form's static arrays. Each
 * kind is split over four pairs of text exports: an attribute listing with '#'-separated records
 * and a geometry listing of shape records. Each reader takes the record count from the header of
 * each attribute file and sizes its shape array with 100 spare slots. It then walks the four files
 * as one sequence, switching readers at the running totals, and folds records into a symbol table
 * keyed by the first 8 characters of their code. The geometry files are read next in the same
 * order, their counts are checked against the attribute counts, and coordinates go into the same
 * entries. The line reader also rebuilds the four corners of the joined sheet from the dialog's
 * selection and derives a rotation angle from them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Globalization;

namespace TorbeVia
{
    public partial class ViewQ : Form
    {
        //-----------------------
        public static int readFileLine4(string path)
        {
            // The per-file counts are cleared first, so an early return leaves zeros for every
            // file not yet counted. The method returns 0 on success and 1 after a message box when
            // a header is rejected or the shape totals disagree.
            LineNR.n1 = 0;
            LineNR.n2 = 0;
            LineNR.n3 = 0;
            LineNR.n4 = 0;

            //************ DBF ******************
            string s = path + "line_dbf0.txt";
            // The first line of each attribute file must contain "numero records:". The count is
            // the text after the first colon, so a header ending in ": 120" gives 120, because
            // Int32.Parse accepts the leading space. The reader stays open so that the record loop
            // below continues from the second line.
            StreamReader s0 = File.OpenText(s);
            string mystr = s0.ReadLine();
            if (!mystr.Contains("numero records:"))
            {
                MessageBox.Show("file " + s + " non conforme");
                return 1;
            }
            int F = mystr.IndexOf(':');
            F = F + 1;
            int L = mystr.Length;
            string s1 = mystr.Substring(F, L - F);
            int n1 = Int32.Parse(s1);
            LineNR.n1 = n1;

            s = path + "line_dbf1.txt";
            StreamReader s2 = File.OpenText(s);
            mystr = s2.ReadLine();
            if (!mystr.Contains("numero records:"))
            {
                MessageBox.Show("file " + s + " non conforme");
                return 1;
            }
            F = mystr.IndexOf(':');
            F = F + 1;
            L = mystr.Length;
            s1 = mystr.Substring(F, L - F);
            int n2 = Int32.Parse(s1);
            LineNR.n2 = n2;

            s = path + "line_dbf2.txt";
            StreamReader s4 = File.OpenText(s);
            mystr = s4.ReadLine();
            if (!mystr.Contains("numero records:"))
            {
                MessageBox.Show("file " + s + " non conforme");
                return 1;
            }
            F = mystr.IndexOf(':');
            F = F + 1;
            L = mystr.Length;
            string s3 = mystr.Substring(F, L - F);
            int n3 = Int32.Parse(s3);
            LineNR.n3 = n3;

            s = path + "line_dbf3.txt";
            StreamReader s6 = File.OpenText(s);
            mystr = s6.ReadLine();
            if (!mystr.Contains("numero records:"))
            {
                MessageBox.Show("file " + s + " non conforme");
                return 1;
            }
            F = mystr.IndexOf(':');
            F = F + 1;
            L = mystr.Length;
            string s5 = mystr.Substring(F, L - F);
            int n4 = Int32.Parse(s5);
            LineNR.n4 = n4;
            // The four counts are handled as one numbering. For example, with 40, 0, 25 and 10
            // records, n is 75 and the array gets 175 slots; records 0 to 39 come from the first
            // file and 40 to 64 from the third.
            int n = n1 + n2 + n3 + n4;

            max_nShapes = n + 100;   // riserva per eventuali aggiunte
            // vectShapes is replaced here, so entries from an earlier load are dropped, and the
            // slots past n keep default values until something fills them.
            vectShapes = new vShapesL[max_nShapes];

            string[] words;
            char[] separators = { '#' };
            // j starts at 0. The first record relies on this for both pntSimb and the tipo lookup,
            // because the search loop is skipped when i is 0.
            int i, j = 0, nSimb = 0, fil = 0;

            StreamReader fj = s0;
            // The three tests run in order, and a later one overrides an earlier one, so an empty
            // file is skipped. With counts 40, 0, 25, 10, at i = 40 both the first and second
            // tests hold and the third file is chosen. fil ends as the 0-based index of the file
            // being read.
            for (i = 0; i < n; i++)
            {
                if (i >= n1)
                {
                    fj = s2;
                    fil = 1;
                }
                if (i >= n1 + n2)
                {
                    fj = s4;
                    fil = 2;
                }
                if (i >= n1 + n2 + n3)
                {
                    fj = s6;
                    fil = 3;
                }

                mystr = fj.ReadLine();
                // Fields after splitting on '#': 0 is the shape id, 1 to 4 are the symbol code,
                // name, class and element, and 6 and 7, when present, are length and elevation as
                // text.
                words = mystr.Split(separators);    //splitta una codifica in Dbf secondo #           
                // vectS[nSimb] is used as a scratch slot. The record's symbol data is always
                // written there, and the slot is kept only if no earlier symbol shares the code
                // prefix; otherwise the next record overwrites it. A kept symbol therefore carries
                // the name, class and element of the first record in its group.
                vectS[nSimb].codice = words[1].Trim();
                vectS[nSimb].denom = words[2].Trim();
                vectS[nSimb].classe = words[3].Trim();
                vectS[nSimb].elemento = words[4].Trim();
                if (i == 0) nSimb++;
                else
                {
                    // Symbols are matched on the first 8 characters of codice only. For example,
                    // with codes A, B and A' where A and A' share 8 leading characters: A takes
                    // slot 0, B finds no match (j ends at 1) and takes slot 1, A' breaks at j = 0
                    // and reuses slot 0. After the loop j is the symbol index for this record in
                    // both the matched and the new case.
                    for (j = 0; j < nSimb; j++)
                    {
                        if (String.Compare(vectS[j].codice, 0, vectS[nSimb].codice, 0, 8) == 0) break;
                    }
                    if (j == nSimb) nSimb++;
                }
                                
                // pntSimb links each shape to its entry in vectS; tipo below is read through the
                // same index j.
                if (i == 0) vectShapes[i].pntSimb = 0;
                else vectShapes[i].pntSimb = j;
                
                string z = words[0].Trim();
                vectShapes[i].numID = Int32.Parse(z);
                // Splitting on '#' yields more than 7 parts only when fields 6 and 7 exist.
                // Shorter records get "0.0" so that the numeric conversion of quota further down
                // still has valid text.
                if (words.Length > 7)
                {
                    vectShapes[i].lunghezza = words[6].Trim();
                    vectShapes[i].quota = words[7].Trim();
                }
                else
                {
                    vectShapes[i].lunghezza = "0.0";
                    vectShapes[i].quota = "0.0";                    
                }                                
                // num_elemento keeps which of the four attribute files (0 to 3) the record came
                // from.
                vectShapes[i].num_elemento = fil;

                // tipo stays 0 unless the symbol code contains one of the listed substrings; the
                // tests run in order, so if a code matched more than one, the last matching test
                // would decide between 1 and 2.
                vectShapes[i].tipo = 0;
                if (vectS[j].codice.Contains("1L000II")) vectShapes[i].tipo = 1;
                if (vectS[j].codice.Contains("1L000CI")) vectShapes[i].tipo = 1;   
                if (vectS[j].codice.Contains("1L000CD")) vectShapes[i].tipo = 2;
                if (vectS[j].codice.Contains("1L000DI")) vectShapes[i].tipo = 2;

            }

            s0.Close();
            s2.Close();
            s4.Close();
            s6.Close();

            // The en-US culture makes '.' the decimal separator regardless of the machine's
            // locale. The cast truncates toward zero, so "123.9" gives 123 and "-4.5" gives -4.
            // Shapes with tipo 0 keep the default altitudine of the freshly allocated array.
            CultureInfo ci = new CultureInfo("en-US");
            for (i = 0; i < n; i++)
            {
                int tip = vectShapes[i].tipo;
                if ((tip == 1) || (tip == 2))
                {
                    double x = System.Convert.ToDouble(vectShapes[i].quota, ci.NumberFormat);
                    vectShapes[i].altitudine = (int)x;
                }
            }

            // Only the first nSimb slots of vectS are meaningful from here on; the reset loop and
            // the bounding-box pass below both use this count.
            ViewQ.nSimb = nSimb;  //aggiorna il numero di carte simbolo

            //----------- gestisce la carta delle unioni ----------
            if (UnioneDialog.callOpenUnione != 3)
            {
                // This block runs only when UnioneDialog.callOpenUnione is not 3. Each corner of
                // vert4 comes from a preferred entry of UnioneDialog.fileUnione and falls back to
                // two others when that entry is empty. A corner with all three candidates empty
                // stays at (0,0).
                Point[] vert4 = new Point[4];
                char[] delimitatore = { ',' };

                // Corner 0 takes values 0 and 1 of coordVertices, trying entries 3, 2 and 0 in
                // turn. The split relies on coordVertices holding comma-separated integers once
                // readQU5000 has been called with the chosen entry.
                selectedElement = UnioneDialog.fileUnione[3];  ///WG
                if (selectedElement != String.Empty)
                {
                    readQU5000(selectedElement);
                    string[] coords = coordVertices.Split(delimitatore);
                    vert4[0].X = int.Parse(coords[0]);
                    vert4[0].Y = int.Parse(coords[1]);
                }
                else
                {
                    selectedElement = UnioneDialog.fileUnione[2]; //WI   
                    if (selectedElement != String.Empty)
                    {
                        readQU5000(selectedElement);
                        string[] coords = coordVertices.Split(delimitatore);
                        vert4[0].X = int.Parse(coords[0]);
                        vert4[0].Y = int.Parse(coords[1]);
                    }
                    else
                    {
                        selectedElement = UnioneDialog.fileUnione[0]; //NE
                        if (selectedElement != String.Empty)
                        {
                            readQU5000(selectedElement);
                            string[] coords = coordVertices.Split(delimitatore);
                            vert4[0].X = int.Parse(coords[0]);
                            vert4[0].Y = int.Parse(coords[1]);
                        }
                    }
                }

                // Corner 1 takes values 2 and 3 of coordVertices, trying entries 0, 1 and 3 in
                // turn.
                selectedElement = UnioneDialog.fileUnione[0]; //NE
                if (selectedElement != String.Empty)
                {
                    readQU5000(selectedElement);
                    string[] coords = coordVertices.Split(delimitatore);
                    vert4[1].X = int.Parse(coords[2]);
                    vert4[1].Y = int.Parse(coords[3]);
                }
                else
                {
                    selectedElement = UnioneDialog.fileUnione[1]; //ES
                    if (selectedElement != String.Empty)
                    {
                        readQU5000(selectedElement);
                        string[] coords = coordVertices.Split(delimitatore);
                        vert4[1].X = int.Parse(coords[2]);
                        vert4[1].Y = int.Parse(coords[3]);
                    }
                    else
                    {
                        selectedElement = UnioneDialog.fileUnione[3]; //WG
                        if (selectedElement != String.Empty)
                        {
                            readQU5000(selectedElement);
                            string[] coords = coordVertices.Split(delimitatore);
                            vert4[1].X = int.Parse(coords[2]);
                            vert4[1].Y = int.Parse(coords[3]);
                        }
                    }
                }

                // Corner 2 takes values 4 and 5 of coordVertices, trying entries 1, 0 and 2 in
                // turn.
                selectedElement = UnioneDialog.fileUnione[1]; //ES
                if (selectedElement != String.Empty)
                {
                    readQU5000(selectedElement);
                    string[] coords = coordVertices.Split(delimitatore);
                    vert4[2].X = int.Parse(coords[4]);
                    vert4[2].Y = int.Parse(coords[5]);
                }
                else
                {
                    selectedElement = UnioneDialog.fileUnione[0]; //NE
                    if (selectedElement != String.Empty)
                    {
                        readQU5000(selectedElement);
                        string[] coords = coordVertices.Split(delimitatore);
                        vert4[2].X = int.Parse(coords[4]);
                        vert4[2].Y = int.Parse(coords[5]);
                    }
                    else
                    {
                        selectedElement = UnioneDialog.fileUnione[2]; //WI   
                        if (selectedElement != String.Empty)
                        {
                            readQU5000(selectedElement);
                            string[] coords = coordVertices.Split(delimitatore);
                            vert4[2].X = int.Parse(coords[4]);
                            vert4[2].Y = int.Parse(coords[5]);
                        }
                    }
                }

                // Corner 3 takes values 6 and 7 of coordVertices, trying entries 2, 3 and 1 in
                // turn.
                selectedElement = UnioneDialog.fileUnione[2]; //WI   
                if (selectedElement != String.Empty)
                {
                    readQU5000(selectedElement);
                    string[] coords = coordVertices.Split(delimitatore);
                    vert4[3].X = int.Parse(coords[6]);
                    vert4[3].Y = int.Parse(coords[7]);
                }
                else
                {
                    selectedElement = UnioneDialog.fileUnione[3]; //WG
                    if (selectedElement != String.Empty)
                    {
                        readQU5000(selectedElement);
                        string[] coords = coordVertices.Split(delimitatore);
                        vert4[3].X = int.Parse(coords[6]);
                        vert4[3].Y = int.Parse(coords[7]);
                    }
                    else
                    {
                        selectedElement = UnioneDialog.fileUnione[1]; //ES
                        if (selectedElement != String.Empty)
                        {
                            readQU5000(selectedElement);
                            string[] coords = coordVertices.Split(delimitatore);
                            vert4[3].X = int.Parse(coords[6]);
                            vert4[3].Y = int.Parse(coords[7]);
                        }
                    }
                }

                // noFilesSelected counts the non-empty entries among the four in fileUnione,
                // giving a value from 0 to 4.
                noFilesSelected = 0;
                for (int ko = 0; ko < 4; ko++)
                {
                    selectedElement = UnioneDialog.fileUnione[ko];
                    if (selectedElement != String.Empty)
                        noFilesSelected++;
                }

                double difx, dify, angle, omega;

                //non tutti quadranti
                if (noFilesSelected == 3)
                {
                    // With exactly three entries selected, corner 2 is pushed right to at least
                    // corner 3's X and corner 0 is pulled left to at most corner 1's X. For
                    // example, corner 2 X = 500 and corner 3 X = 520 makes corner 2 X = 520.
                    if (vert4[2].X < vert4[3].X)
                        vert4[2].X = vert4[3].X;
                    if (vert4[0].X > vert4[1].X)
                        vert4[0].X = vert4[1].X;
                }

                // The corners are copied into the form's vert array, which the angle computation
                // below reads.
                vert[0] = vert4[0];
                vert[1] = vert4[1];
                vert[2] = vert4[2];
                vert[3] = vert4[3];

                // coordVertices is rebuilt from the adjusted corners in the form " 10, 20, 30, 40,
                // 50, 60, 70, 80". It is replaced only after every corner has been read from it
                // through readQU5000, and before computeRet is called.
                coordVertices = " " + vert4[0].X.ToString() + ", " + vert4[0].Y.ToString()
                       + ", " + vert4[1].X.ToString() + ", " + vert4[1].Y.ToString()
                       + ", " + vert4[2].X.ToString() + ", " + vert4[2].Y.ToString()
                       + ", " + vert4[3].X.ToString() + ", " + vert4[3].Y.ToString();
                computeRet();

                // The rotation is computed from the joined corners. Atan2 is called with (dx, dy),
                // so the angle is measured from the Y axis. dx=dy gives 45 degrees and alpha -45;
                // dx=0 with dy>0 gives alpha 0.
                difx = vert[1].X - vert[0].X;
                dify = vert[1].Y - vert[0].Y;
                angle = Math.Atan2(difx, dify);
                // The angle in radians becomes degrees. For example, π/6 gives 30, which makes
                // alpha -30.
                omega = (float)((180.0 * angle) / Math.PI);
                alpha = -(float)omega;
            }
            //------------------------------
            //reset all
            for (i = 0; i < nSimb; i++)
            {
                // Every symbol gets the default pen, colour, dash and visibility, and is marked
                // selected. Because pntSimb is always below nSimb, the bounding-box pass below
                // then includes every shape.
                vectS[i].penType = 1;
                vectS[i].penWidth = 1.0f;
                vectS[i].icolor = Color.Black;
                vectS[i].visib = 1;
                vectS[i].tratto = "1 / 0.13";
                vectS[i].selected = 1;
            }

            //*************  SHP *************
            s = path + "\\line_shp0.txt";
            // Each geometry file must begin with a header containing "Shapefile type: ArcZ". After
            // splitting that line on ':' and ';', field 2 is its shape count and field 4 its point
            // count.
            StreamReader s7 = File.OpenText(s);
            mystr = s7.ReadLine();
            if (!mystr.Contains("Shapefile type: ArcZ"))
            {
                MessageBox.Show("file line_shp.txt  non conforme");
                return 1;
            }
            char[] delimiterl = { ':', ';' };
            string[] words2 = mystr.Split(delimiterl);
            int nShL0 = Int32.Parse(words2[2]);
            int nPtL0 = Int32.Parse(words2[4]);

            s = path + "\\line_shp1.txt";
            StreamReader s9 = File.OpenText(s);
            mystr = s9.ReadLine();
            if (!mystr.Contains("Shapefile type: ArcZ"))
            {
                MessageBox.Show("file line_shp1.txt  non conforme");
                return 1;
            }
            char[] delimiterl1 = { ':', ';' };
            string[] words3 = mystr.Split(delimiterl1);
            int nShL1 = Int32.Parse(words3[2]);
            int nPtL1 = Int32.Parse(words3[4]);

            s = path + "\\line_shp2.txt";
            StreamReader s10 = File.OpenText(s);
            mystr = s10.ReadLine();
            if (!mystr.Contains("Shapefile type: ArcZ"))
            {
                MessageBox.Show("file line_shp.txt  non conforme");
                return 1;
            }
            char[] delimiterl2 = { ':', ';' };
            string[] words4 = mystr.Split(delimiterl2);
            int nShL2 = Int32.Parse(words4[2]);
            int nPtL2 = Int32.Parse(words4[4]);

            s = path + "\\line_shp3.txt";
            StreamReader s12 = File.OpenText(s);
            mystr = s12.ReadLine();
            if (!mystr.Contains("Shapefile type: ArcZ"))
            {
                MessageBox.Show("file line_shp.txt  non conforme");
                return 1;
            }
            char[] delimiterl3 = { ':', ';' };
            string[] words5 = mystr.Split(delimiterl3);
            int nShL3 = Int32.Parse(words5[2]);
            int nPtL3 = Int32.Parse(words5[4]);

            // Only the total shape count is compared with the attribute total; the per-file counts
            // are used afterwards to switch readers at the right records.
            int nP = nPtL0 + nPtL1 + nPtL2 + nPtL3;  //tot punti
            int nS = nShL0 + nShL1 + nShL2 + nShL3;  //tot simboli
            if (n != nS)
            {
                MessageBox.Show("files shp non congruente con dbf: " + (n).ToString() + "/  " + (nS).ToString());
                return 1;
            }

            // PL holds the vertices of all shapes end to end, with 30000 spare points beyond the
            // declared total.
            int dimPL = nP + 30000;  //alloca PL con dim nPtL + buffer
            nShapes = nS;   //assegna il numero di simboli letto in .shp

            PL = new Point[dimPL];


            //legge Bounding Box
            mystr = s7.ReadLine();
            // The second line of the first geometry file is parsed as Xmin, Ymin, Xmax, Ymax.
            // These values survive only when there are no shapes, because the pass below
            // overwrites them from the first shape onward.
            char[] delimiterl44 = { ':', ',' };
            string[] words0 = mystr.Split(delimiterl44);
            Xmin = Int32.Parse(words0[1]);
            Ymin = Int32.Parse(words0[2]);
            Xmax = Int32.Parse(words0[3]);
            Ymax = Int32.Parse(words0[4]);

            int iy, np = 0, k, l, ip, icont= 0;
            char[] delperplin = { ':', ',', '=' };

            //salta riga BBox
            mystr = s9.ReadLine();
            // The second line of the other three files is read and discarded so that each reader
            // is positioned at its first record.
            mystr = s10.ReadLine();
            mystr = s12.ReadLine();

            // Readers switch at the running totals of the geometry shape counts, with the same
            // override rule as the attribute loop.
            fj = s7;
            for (iy = 0; iy < nShapes; iy++)  
            {
                if (iy >= nShL0)
                    fj = s9;
                if (iy >= nShL0 + nShL1)
                    fj = s10;
                if (iy >= nShL0 + nShL1 + nShL2)
                    fj = s12;

                // The record line is split on ':', ',' and '='. Field 1 is taken as k, field 3 as
                // the vertex count ip and field 5 as l. pntpL records where this shape's vertices
                // start in PL.
                mystr = fj.ReadLine(); //Record 1:
                words = mystr.Split(delperplin);
                k = Int32.Parse(words[1]);
                ip = Int32.Parse(words[3]);
                l = Int32.Parse(words[5]);
                vectShapes[iy].nVertices = ip;
                vectShapes[iy].pntpL = np;

                // The next line holds the shape's box: fields 1 and 2 go to PointA and fields 3
                // and 4 to PointB, and the box union below treats them as minimum and maximum
                // corners.
                mystr = fj.ReadLine();    // 1x,2y
                string[] digit = mystr.Split(delperplin);
                vectShapes[iy].PointA.X = Int32.Parse(digit[1]);  
                vectShapes[iy].PointA.Y = Int32.Parse(digit[2]);  
                vectShapes[iy].PointB.X = Int32.Parse(digit[3]);  
                vectShapes[iy].PointB.Y = Int32.Parse(digit[4]);  
                vectShapes[iy].selected = 0;  

                // When l is not 1, one more line is consumed before the vertex lines begin.
                if (l != 1)
                    mystr = fj.ReadLine(); 

                //determina il bouding box delle carte selezionate
                int f = vectShapes[iy].pntSimb;
                // The first selected shape seeds the box and later ones widen it. For example,
                // boxes (0,0)-(10,10) and (5,-3)-(20,8) give Xmin 0, Ymin -3, Xmax 20, Ymax 10.
                if (vectS[f].selected == 1)
                {
                    if (icont == 0)
                    {
                        Xmin = vectShapes[iy].PointA.X; Ymin = vectShapes[iy].PointA.Y;
                        Xmax = vectShapes[iy].PointB.X; Ymax = vectShapes[iy].PointB.Y;
                        icont = 1;
                    }
                    else
                    {
                        if (vectShapes[iy].PointA.X < Xmin)
                            Xmin = vectShapes[iy].PointA.X;
                        if (vectShapes[iy].PointA.Y < Ymin)
                            Ymin = vectShapes[iy].PointA.Y;
                        if (vectShapes[iy].PointB.X > Xmax)
                            Xmax = vectShapes[iy].PointB.X;
                        if (vectShapes[iy].PointB.Y > Ymax)
                            Ymax = vectShapes[iy].PointB.Y;
                    }
                    // icont is tested only against zero, so its value after the increment does not
                    // matter.
                    icont++;
                }
               
                // Each vertex line is "x,y" and is appended to PL. For example, a first shape with
                // 3 vertices fills PL[0] to PL[2], and the next shape then gets pntpL 3.
                for (int m = 0; m < ip; m++)
                {
                    mystr = fj.ReadLine(); 
                    string[] digits = mystr.Split(delperplin);
                    int xc = Int32.Parse(digits[0]);
                    int yc = Int32.Parse(digits[1]);
                    PL[np].X = xc;
                    PL[np].Y = yc;
                    np = np + 1;
                }              
            }
            // readViewQ is set only after every record has been parsed; any earlier return leaves
            // it unchanged.
            readViewQ = 1; //ViewQ data are ready

            s7.Close();
            s9.Close();
            s10.Close();
            s12.Close();

            return 0;
        }



        //text

        public static int readFileText4(string path)
        {            
            // Texts follow the same pattern as lines. The count after the first colon of each
            // attribute header gives the records per file, the four files are read as one
            // sequence, and symbols are shared by their first 8 code characters. The method
            // returns 0 on success and 1 after a message box.
            string s = path + "\\text_dbf0.txt";
            StreamReader s0 = File.OpenText(s);
            string mystr = "";
            mystr = s0.ReadLine();
            if (!mystr.Contains("numero records:"))
            {
                MessageBox.Show("file " + s + " non conforme");
                return 1;
            }
            int F = mystr.IndexOf(':');
            F = F + 1;
            int L = mystr.Length;
            string s1 = mystr.Substring(F, L - F);
            int n1 = Int32.Parse(s1);

            s = path + "\\text_dbf1.txt";
            StreamReader s2 = File.OpenText(s);
            mystr = s2.ReadLine();
            if (!mystr.Contains("numero records:"))
            {
                MessageBox.Show("file " + s + " non conforme");
                return 1;
            }
            F = mystr.IndexOf(':');
            F = F + 1;
            L = mystr.Length;
            s1 = mystr.Substring(F, L - F);
            int n2 = Int32.Parse(s1);

            s = path + "\\text_dbf2.txt";
            StreamReader s4 = File.OpenText(s);
            mystr = s4.ReadLine();
            if (!mystr.Contains("numero records:"))
            {
                MessageBox.Show("file " + s + " non conforme");
                return 1;
            }
            F = mystr.IndexOf(':');
            F = F + 1;
            L = mystr.Length;
            s1 = mystr.Substring(F, L - F);
            int n3 = Int32.Parse(s1);

            s = path + "\\text_dbf3.txt";
            StreamReader s6 = File.OpenText(s);
            mystr = s6.ReadLine();
            if (!mystr.Contains("numero records:"))
            {
                MessageBox.Show("file " + s + " non conforme");
                return 1;
            }
            F = mystr.IndexOf(':');
            F = F + 1;
            L = mystr.Length;
            s1 = mystr.Substring(F, L - F);
            int n4 = Int32.Parse(s1);

            // nShapesT is the total over the four files and controls the geometry loop below;
            // vectShapesT gets 100 spare slots beyond it.
            int n= n1+n2+n3+n4;
            nShapesT = n;
            max_nShapesT = n + 100;   // riserva per eventuali aggiunte
            vectShapesT = new vShapesT[max_nShapesT];

            int i;
            int j = 0, nSimb = 0;
            string[] words;
            char[] separators = { '#' };

            // The en-US number format keeps '.' as the decimal separator for heights and rotations
            // whatever the machine's locale.
            NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;

            StreamReader fj = s0;
            for (i = 0; i < n; i++)
            {
                if (i >= n1)
                {
                    fj = s2;
                }
                if (i >= n1 + n2)
                {
                    fj = s4;
                }
                if (i >= n1 + n2 + n3)
                {
                    fj = s6;
                }

                // Fields after splitting on '#': 0 id, 1 to 4 code, name, class and element, 5
                // edition, 6 the text itself, 7 height, 8 rotation, 9 character count, 10 position
                // code, 11 GMrotation.
                mystr = fj.ReadLine();
                words = mystr.Split(separators);    //splitta secondo #            
                // As in the line reader, vectT[nSimb] is a scratch slot. Edition and height are
                // kept only from the first record of each 8-character code group.
                vectT[nSimb].codice = words[1].Trim();
                vectT[nSimb].denom = words[2].Trim();
                vectT[nSimb].classe = words[3].Trim();
                vectT[nSimb].elemento = words[4].Trim();
                s = words[5].Trim();
                vectT[nSimb].edizione = Int32.Parse(s);
                s = words[7].Trim();
                vectT[nSimb].altezza = Single.Parse(s, nfi);
                // Matching uses the first 8 characters of codice, and j ends as the symbol index
                // whether a match is found or a new slot is kept.
                if (i == 0) nSimb++;
                else
                {
                    for (j = 0; j < nSimb; j++)
                    {
                        if (String.Compare(vectT[j].codice, 0, vectT[nSimb].codice, 0, 8) == 0) break;
                    }
                    if (j == nSimb) nSimb++;
                }

                if (i == 0) vectShapesT[i].pntSimb = 0;
                else vectShapesT[i].pntSimb = j;
                vectShapesT[i].selected = 1;  //carta selezionata per il disegno

                vectShapesT[i].testo = words[6].Trim();  //testo

                s = words[7].Trim();
                vectShapesT[i].altezza = Single.Parse(s, nfi); //h testo
                vectShapesT[i].numID = Int32.Parse(words[0].Trim());
                vectShapesT[i].edizione = words[5].Trim();
                s = words[8].Trim();
                vectShapesT[i].rotazione = Single.Parse(s, nfi);
                s = words[9].Trim();
                vectShapesT[i].ncar_testo = Int32.Parse(s);  //num. caratteri TDN_CAN         
                s = words[10].Trim();
                vectShapesT[i].cod_posiz = Int32.Parse(s);  //posizionamento
                s = words[11].Trim();
                vectShapesT[i].GMrotation = Single.Parse(s, nfi); //rot in GMarkers;
                // modifica starts at 0 for every text; the coordinate loop below sets it again for
                // each entry it fills.
                vectShapesT[i].modifica = 0; //non modificato da program
            }
            nSimbT = nSimb;  //aggiorna il numero di carte simbolo

            //reset di vectT
            nSimb = 0;
            // All text symbols get the default pen, a 6-point Microsoft Sans Serif font,
            // visibility and selection; this loop runs only over the nSimbT slots found above.
            for (i = 0; i < nSimbT; i++)
            {
                vectT[i].penType = 1;  //tipo linea
                vectT[i].penWidth = 1;  //spessore linea
                vectT[i].icolor = Color.Black;  //colore linea
                vectT[i].iFont = new Font("Microsoft Sans Serif", 6f, System.Drawing.FontStyle.Regular ,GraphicsUnit.Point);   //stile testo
                vectT[i].visib = 1;  //carta visibile
                vectT[i].selected = 1;  //seleziona la cata in lettura
            }

            s0.Close();
            s2.Close();
            s4.Close();
            s6.Close();

            // Each text geometry file must declare "Shapefile type: MultiPointZ". Field 2 of its
            // header, split on ':' and ';', must equal that file's own attribute count, so the
            // check is per file.
            s = path + "\\text_shp0.txt";
            StreamReader s7 = File.OpenText(s);
            mystr = s7.ReadLine();
            if (!mystr.Contains("Shapefile type: MultiPointZ"))
            {
                MessageBox.Show("file text_shp.txt  non conforme");
                return 1;
            }
            char[] delimiter1 = { ':', ';' };
            string[] words2 = mystr.Split(delimiter1);
            s = words2[2];
            int ns1 = Int32.Parse(s);
            if (n1 != ns1)
            {
                MessageBox.Show("file shp non congruente con dbf: " + (n).ToString() + "/  " + (n2).ToString());
                return 1;
            }
            // The second line of each geometry file is discarded before its records are read.
            mystr = s7.ReadLine();  //salta la riga Bounding Box, che non serve per vista Q
            s = path + "\\text_shp1.txt";
            StreamReader s8 = File.OpenText(s);
            mystr = s8.ReadLine();
            if (!mystr.Contains("Shapefile type: MultiPointZ"))
            {
                MessageBox.Show("file text_shp1.txt  non conforme");
                return 1;
            }
            char[] delimiter2 = { ':', ';' };
            string[] words3 = mystr.Split(delimiter2);
            s = words3[2];
            int ns2 = Int32.Parse(s);
            if (n2 != ns2)
            {
                MessageBox.Show("file shp1 non congruente con dbf: " + (n).ToString() + "/  " + (n2).ToString());
                return 1;
            }
            mystr = s8.ReadLine();

            s = path + "\\text_shp2.txt";
            StreamReader s9 = File.OpenText(s);
            mystr = s9.ReadLine();
            if (!mystr.Contains("Shapefile type: MultiPointZ"))
            {
                MessageBox.Show("file text_shp2.txt  non conforme");
                return 1;
            }
            char[] delimiter3 = { ':', ';' };
            string[] words4 = mystr.Split(delimiter3);
            s = words4[2];
            int ns3 = Int32.Parse(s);
            if (n3 != ns3)
            {
                MessageBox.Show("file shp2 non congruente con dbf: " + (n).ToString() + "/  " + (n2).ToString());
                return 1;
            }
            mystr = s9.ReadLine();

            s = path + "\\text_shp3.txt";
            StreamReader s11 = File.OpenText(s);
            mystr = s11.ReadLine();
            if (!mystr.Contains("Shapefile type: MultiPointZ"))
            {
                MessageBox.Show("file text_shp3.txt  non conforme");
                return 1;
            }
            char[] delimiter4 = { ':', ';' };
            string[] words5 = mystr.Split(delimiter4);
            s = words5[2];
            int ns4 = Int32.Parse(s);
            if (n4 != ns4)
            {
                MessageBox.Show("file shp non congruente con dbf: " + (n).ToString() + "/  " + (n2).ToString());
                return 1;
            }
            mystr = s11.ReadLine(); //salta riga BBox

            int iy, ip = 0, cont = 0, xc, yc;
            char[] delperplin = { ':', ',', '=' };

            // Readers switch at the running totals of the geometry counts, which match the
            // attribute counts after the checks above.
            fj = s7;
            for (iy = 0; iy < nShapesT; iy++)
            {
                if (iy >= ns1)
                {
                    fj = s8;
                }
                if (iy >= ns1 + ns2)
                    fj = s9;
                if (iy >= ns1 + ns2 + ns3)
                    fj = s11;

                // Field 3 of the record line, split on ':', ',' and '=', is the number of point
                // lines that follow, after one more line that is skipped.
                mystr = fj.ReadLine(); //Record 1:
                words = mystr.Split(delperplin);
                s = words[1];
                int numID = Int32.Parse(s);
                s = words[3];
                ip = Int32.Parse(s);
                s = words[5];
                int np = Int32.Parse(s);

                mystr = fj.ReadLine();    // 1x,2y
                // cont advances once per point line, not once per record. Entries are therefore
                // filled in point order, and record iy lands in entry iy when each record has
                // exactly one point.
                for (i = 0; i < ip; i++)
                {
                    mystr = fj.ReadLine();    // 1x,2y
                    string[] digit = mystr.Split(delperplin);
                    xc = Int32.Parse(digit[0]);  //coordinate orig.testo
                    yc = Int32.Parse(digit[1]);
                    vectShapesT[cont].XX.X = xc; 
                    vectShapesT[cont].XX.Y = yc; 
                    vectShapesT[cont].modifica = 0; 

                    cont++;
                }
            }
            s7.Close();
            s8.Close();
            s9.Close();
            s11.Close();

            return 0;
        }

        /// <summary>
        /// Points follow the same pattern as lines and texts, with counts stored in PointNR. Symbol
        /// slots whose code contains a given substring are hidden, and coordinates are placed in
        /// point order. The method returns 0 on success and 1 after a message box.
        /// </summary>
        public static int readFilePoint4(string path)
        {
            int n1, n2, n3, n4;
            string s = path + "\\point_dbf0.txt";
            StreamReader s0 = File.OpenText(s);
            string mystr = s0.ReadLine();
            if (!mystr.Contains("numero records:"))
            {
                MessageBox.Show("file " + path + " non conforme");
                return 1;
            }
            int F = mystr.IndexOf(':');
            F = F + 1;
            int L = mystr.Length;
            string s1 = mystr.Substring(F, L - F);
            n1 = Int32.Parse(s1);
            PointNR.n1 = n1;
            
            s = path + "\\point_dbf1.txt";
            StreamReader s2 = File.OpenText(s);
            mystr = s2.ReadLine();
            if (!mystr.Contains("numero records:"))
            {
                MessageBox.Show("file " + s + " non conforme");
                return 1;
            }
            F = mystr.IndexOf(':');
            F = F + 1;
            L = mystr.Length;
            s1 = mystr.Substring(F, L - F);
            n2 = Int32.Parse(s1);
            PointNR.n2 = n2;

            s = path + "\\point_dbf2.txt";
            StreamReader s3 = File.OpenText(s);
            mystr = s3.ReadLine();
            if (!mystr.Contains("numero records:"))
            {
                MessageBox.Show("file " + s + " non conforme");
                return 1;
            }
            F = mystr.IndexOf(':');
            F = F + 1;
            L = mystr.Length;
            s1 = mystr.Substring(F, L - F);
            n3 = Int32.Parse(s1);
            PointNR.n3 = n3;

            s = path + "\\point_dbf3.txt";
            StreamReader s4 = File.OpenText(s);
            mystr = s4.ReadLine();
            if (!mystr.Contains("numero records:"))
            {
                MessageBox.Show("file " + s + " non conforme");
                return 1;
            }
            F = mystr.IndexOf(':');
            F = F + 1;
            L = mystr.Length;
            s1 = mystr.Substring(F, L - F);
            n4 = Int32.Parse(s1);
            PointNR.n4 = n4;

            // The total sets nShapesP and the size of vectShapesP, which has 100 spare slots.
            int n = n1 + n2 + n3 + n4;
            nShapesP = n;
            max_nShapesP = n + 100;   // riserva per eventuali aggiunte
            vectShapesP = new vShapesP[max_nShapesP];

            int i;
            int j = 0, nSimb = 0;

            PointNR.n1 = n1;
            PointNR.n2 = n2;
            PointNR.n3 = n3;
            PointNR.n4 = n4;

            string[] words;
            char[] separators = { '#' };

            NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;

            StreamReader fj = s0;
            for (i = 0; i < n; i++)
            {
                if (i >= n1)
                {
                    fj = s2;
                }
                if (i >= n1 + n2)
                {
                    fj = s3;
                }
                if (i >= n1 + n2 + n3)
                {
                    fj = s4;
                }

                mystr = fj.ReadLine();
                // Fields after splitting on '#': 0 id, 1 to 4 code, name, class and element, 5
                // edition, 6 elevation, 7 rotation, 8 size, 9 GMrotation. Decimal fields use the
                // en-US format.
                words = mystr.Split(separators);    //splitta secondo #      
                s = words[1].Trim();
                vectP[nSimb].codice = s;
                s = words[2].Trim();
                vectP[nSimb].denom = s;
                s = words[3].Trim();
                vectP[nSimb].classe = s;
                s = (words[4].Trim());
                vectP[nSimb].elemento = s;
                s = words[8].Trim();
                // As with lines and texts, the symbol's size is kept only from the first record of
                // its 8-character code group, while each shape keeps its own size below.
                vectP[nSimb].dimensione = Single.Parse(s, nfi);

                // j is the symbol index for this record after the search, matched or new; for the
                // first record it keeps its initial 0.
                if (i == 0) nSimb++;
                else
                {
                    for (j = 0; j < nSimb; j++)
                    {
                        if (String.Compare(vectP[j].codice, 0, vectP[nSimb].codice, 0, 8) == 0) break;
                    }
                    if (j == nSimb) nSimb++;
                }

                if (i == 0) vectShapesP[i].pntSimb = 0;
                else vectShapesP[i].pntSimb = j;

                string a = words[0].Trim();
                vectShapesP[i].numID = Int32.Parse(a);
                string a1 = words[4].Trim();
                vectShapesP[i].selected = 1;
                vectShapesP[i].elemento = a1;
                s = words[5].Trim();
                vectShapesP[i].edizione = Int32.Parse(s, nfi);
                s = words[6].Trim();
                vectShapesP[i].quota = Single.Parse(s, nfi);
                s = words[7].Trim();
                vectShapesP[i].rotazione = Single.Parse(s, nfi);
                s = words[8].Trim();
                vectShapesP[i].dimensione = Single.Parse(s, nfi);
                s = words[9].Trim();
                vectShapesP[i].GMrotation = Single.Parse(s, nfi);
            }
            s0.Close();
            s2.Close();
            s3.Close();
            s4.Close();

            nSimbP = nSimb;  //aggiorna il numero di carte simbolo
            //reset di vectP con concessione visib di default per simbol colofone
            nSimb = 0;
            // Every point symbol gets black, a 5-point font, visibility, symbol 1 and selection
            // before the hiding pass below.
            for (i = 0; i < nSimbP; i++)
            {
                vectP[i].icolor = Color.Black;  //colore linea
                vectP[i].iFont = new Font("Microsoft Sans Serif", 5, System.Drawing.FontStyle.Regular, GraphicsUnit.Point);   //stile testo               
                vectP[i].visib = 1;  //carta visibile
                vectP[i].simbolo = 1;
                vectP[i].paramSimb = " ";
                vectP[i].selected = 1;  //seleziona la carte in lettura
            };




            // This pass runs after the defaults, so it can turn visibility off for symbol slots
            // whose code contains the listed substring.
            for (i = 0; i < nSimbP; i++)  //sopprime i sottocodici non disegnabili
            {
                if (vectP[i].codice.Contains("3P000AL")) vectP[i].visib = 0; 
            };

            //************** SHP
            s = path + "\\point_shp0.txt";
            // Each point geometry file must declare "Shapefile type: MultiPointZ". Field 2 of the
            // header, split on ':' and ';', is its record count.
            StreamReader s7 = File.OpenText(s);
            mystr = s7.ReadLine();
            if (!mystr.Contains("Shapefile type: MultiPointZ"))
            {
                MessageBox.Show("file point_shp.txt  non conforme");
                return 1;
            }
            char[] delimiter1 = { ':', ';' };
            s = mystr.Split(delimiter1)[2];
            int ns1 = Int32.Parse(s);

            s = path + "\\point_shp1.txt";
            StreamReader s8 = File.OpenText(s);
            mystr = s8.ReadLine();
            if (!mystr.Contains("Shapefile type: MultiPointZ"))
            {
                MessageBox.Show("file point_shp.txt  non conforme");
                return 1;
            }
            char[] delimiter2 = { ':', ';' };
            s = mystr.Split(delimiter2)[2];
            int ns2 = Int32.Parse(s);

            s = path + "\\point_shp2.txt";
            StreamReader s9 = File.OpenText(s);
            mystr = s9.ReadLine();
            if (!mystr.Contains("Shapefile type: MultiPointZ"))
            {
                MessageBox.Show("file point_shp.txt  non conforme");
                return 1;
            }
            char[] delimiter4 = { ':', ';' };
            s = mystr.Split(delimiter4)[2];
            int ns3 = Int32.Parse(s);

            s = path + "\\point_shp3.txt";
            StreamReader s11 = File.OpenText(s);
            mystr = s11.ReadLine();
            if (!mystr.Contains("Shapefile type: MultiPointZ"))
            {
                MessageBox.Show("file point_shp.txt  non conforme");
                return 1;
            }
            char[] delimiter5 = { ':', ';' };
            s = mystr.Split(delimiter5)[2];
            int ns4 = Int32.Parse(s);

            // Only the total is compared with the attribute total.
            int ns = ns1 + ns2 + ns3 + ns4;
            if (n != ns)
            {
                MessageBox.Show("file shp non congruente con dbf: " + (n).ToString() + "/  " + (ns).ToString());
                return 1;
            }
            nShapesP = n;
            mystr = s7.ReadLine();  //salta riga BBox
            mystr = s8.ReadLine();  //salta riga BBox
            mystr = s9.ReadLine();  //salta riga BBox
            mystr = s11.ReadLine();  //salta riga BBox

            int iy, ip = 0, cont = 0, xc, yc;
            char[] delperplin = { ':', ',', '=' };

            // Readers switch here at the attribute counts n1 to n3 rather than at the geometry
            // counts, so each geometry file must hold as many records as its attribute file for
            // reads to stay aligned.
            fj = s7;
            for (iy = 0; iy < nShapesP; iy++)
            {
                if (iy >= n1)
                    fj = s8;
                if (iy >= n1 + n2)
                    fj = s9;
                if (iy >= n1 + n2 + n3)
                    fj = s11;

                // Field 3 of the record line, split on ':', ',' and '=', is the number of point
                // lines that follow, after one more line that is skipped.
                mystr = fj.ReadLine(); //Record 1:
                words = mystr.Split(delperplin);
                s = words[1];
                int numID = Int32.Parse(s);
                s = words[3];
                ip = Int32.Parse(s);
                s = words[5];
                int np = Int32.Parse(s);

                mystr = fj.ReadLine();    
                // cont advances once per point line, so coordinates fill vectShapesP in point
                // order, and record iy lands in entry iy when each record has one point.
                for (i = 0; i < ip; i++)
                {
                    mystr = fj.ReadLine();   
                    string[] digit = mystr.Split(delperplin);
                    xc = Int32.Parse(digit[0]);  
                    yc = Int32.Parse(digit[1]);
                    vectShapesP[cont].XX.X = xc;  
                    vectShapesP[cont].XX.Y = yc;  

                    cont++;
                }
            }

            s7.Close();
            s8.Close();
            s9.Close();
            s11.Close();

            return 0;
        }
    }
}
