/*
 * Part of the ViewQ form that loads map layers and their styling from four numbered sets of text
 * exports and a SQL CE symbol database, and turns double-clicks on panel1 into selections.
 * readFileArea4 fills the shared area arrays: vectA for symbols, vectShapesA for shapes, PA for
 * vertices, plus their counts. It gives each distinct area code default styling, which
 * aggiornaSimboli then overwrites for selected symbols from the LINE, TEXT, AREA and POINT tables,
 * using byteExtract for colors and stringToFont for fonts. RestoreNoteSentieri4 and
 * RestoreWaypoints4 read notes and waypoint details from files indexed 0 to 3; the latter writes
 * into point shapes that must already be in vectShapesP, with per-file counts in PointNR.
 * RestoreFile1 writes empty exports with zero-count headers, and the double-click handler maps
 * screen positions to map coordinates before dispatching on the selection type.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using PdfFileWriter;

namespace TorbeVia
{
	public partial class ViewQ : System.Windows.Forms.Form
    {
		// procedura di lettura fine con conversione lettere accentate -----------------------------------
		public static int readFileArea4(String path)
		{
            // Loads the area layer from two families of exports in path: area_dbf0..3 hold one
            // attribute line per record and area_shp0..3 hold the matching geometry. Both are read
            // in the same order, so record i and shape i line up. Returns 0 on success, or 1 after
            // a message when a header is wrong or the totals differ. A malformed number throws
            // from int.Parse instead, and the finally block still closes any open reader.
            StreamReader data0 = null, data1 = null, data2 = null, data3 = null;
            try
            {
            String path1 = path + "\\area_dbf0.txt";
            data0 = File.OpenText(path1);
            String line = data0.ReadLine();
            // Each dbf file must start with "numero records:". The count is the text after the
            // first colon: for "numero records:     0" that is "     0", which int.Parse accepts
            // despite the spaces, giving 0.
            if (!line.Contains("numero records:"))
            {
                MessageBox.Show("file " + path1 + " non conforme");
                return 1;
            }
            int i1 = line.IndexOf(':');
            i1 = i1 + 1;
            int i2 = line.Length;
            String sx = line.Substring(i1, i2 - i1);
            int n0 = int.Parse(sx);

            path1 = path + "\\area_dbf1.txt";
            data1 = File.OpenText(path1);
            line = data1.ReadLine();
            if (!line.Contains("numero records:"))
            {
                MessageBox.Show("file " + path1 + " non conforme");
                return 1;
            }
            i1 = line.IndexOf(':');
            i1 = i1 + 1;
            i2 = line.Length;
            sx = line.Substring(i1, i2 - i1);
            int n1 = int.Parse(sx);

            path1 = path + "\\area_dbf2.txt";
            data2 = File.OpenText(path1);
            line = data2.ReadLine();
            if (!line.Contains("numero records:"))
            {
                MessageBox.Show("file " + path1 + " non conforme");
                return 1;
            }
            i1 = line.IndexOf(':');
            i1 = i1 + 1;
            i2 = line.Length;
            sx = line.Substring(i1, i2 - i1);
            int n2 = int.Parse(sx);

            path1 = path + "\\area_dbf3.txt";
            data3 = File.OpenText(path1);
            line = data3.ReadLine();
            if (!line.Contains("numero records:"))
            {
                MessageBox.Show("file " + path1 + " non conforme");
                return 1;
            }
            i1 = line.IndexOf(':');
            i1 = i1 + 1;
            i2 = line.Length;
            sx = line.Substring(i1, i2 - i1);
            int n3 = int.Parse(sx);
            //

            int no_recordsA = n0 + n1 + n2 + n3;

            nShapesA = no_recordsA;
            vectShapesA = new vShapesA[no_recordsA];  // dimensiona array di strutture per il numero di shapes
            int i;
            int nA = 0;
            int nv = 0;
            char[] ch1 = new char[] { '#' };
            StreamReader data = data0;
            for (i = 0; i < no_recordsA; i++)
            {
                // Worked example with n0=3, n1=2, n2=0, n3=4: i=0..2 use data0 and i=3..4 use
                // data1. At i=5 both later tests pass, so data3 wins and the empty file 2 is
                // skipped, because the checks run in ascending order.
                if (i >= n0)
                {
                    data = data1;
                }
                if (i >= (n0 + n1))
                {
                    data = data2;
                }
                if (i >= (n0 + n1 + n2))
                {
                    data = data3;
                }
            		line = data.ReadLine();
                // i comandi di sotto leggono dal file dbf  il codice , denominazione classe e elemento forestale
                // che sono sulla stessa linea, separati da #
                String[] stringhe = line.Split(ch1);
            		sx = stringhe[1].Trim();
            		// Each record is written into the candidate slot vectA[nv]. It becomes a new
            		// symbol only if nv is advanced below; otherwise the next record overwrites
            		// the slot.
            		vectA[nv].codice = sx;
            		sx = stringhe[2].Trim();
            		vectA[nv].denom = sx;
            		sx = stringhe[3].Trim();
            		vectA[nv].classe = sx;
            		sx = stringhe[4].Trim();
            		vectA[nv].elemento = sx;
            		vectShapesA[i].elemento = sx;
            		if (i == 0)
            			nv++;
            		else
            		{
            			// Deduplicates on up to the first 8 characters of codice. The loop stops
            			// at the first earlier symbol with that prefix, leaving its index in nA,
            			// or ends with nA == nv, meaning the candidate is new and is kept by
            			// advancing nv. For example, "AB123456x" and "AB123456y" share one symbol.
            			for (nA = 0; nA < nv; nA++)
            			{
            				if ((string.Compare(vectA[nA].codice, 0, vectA[nv].codice, 0, 8) == 0))
            					break;
            			}
            			if (nA == nv)
            			{
            				nv++;
            			}
            		}
            		// pntSimb links each shape to its symbol in vectA: for a new symbol nA equals
            		// the old nv, which is its own slot, and for a repeat it is the matched index.
            		if (i == 0)
            			vectShapesA[i].pntSimb = 0;
            		else
            		vectShapesA[i].pntSimb = nA;
            	}
            data0.Close();
            data1.Close();
            data2.Close();
            data3.Close();

            // Only the nSimbA distinct symbols get these defaults; aggiornaSimboli later replaces
            // fill, border and color with AREA table values for those still marked selected.
            nSimbA = nv;
            nv = 0;
            for (i = 0; i < nSimbA; i++)
            {
                vectA[i].penType = 1;
                vectA[i].penWidth = 1;
                vectA[i].icolor = Color.Black;
                vectA[i].iFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point);
                vectA[i].visib = 1;
                vectA[i].codice_bordo = 1;
                vectA[i].bordo = " 1 / 0.13";
                vectA[i].codice_camp = 0;
                vectA[i].campitura = " ";
                vectA[i].selected = 1;
            }


            // lettura file shp che contiene coordinate aree ------------------------

            path1 = path + "\\area_shp0.txt";
            data0 = File.OpenText(path1);
            line = data0.ReadLine();
            // Each shp header must contain "Shapefile type: PolygonZ". Splitting "Shapefile type:
            // PolygonZ  # of Shape:   0; # of Points:    0" on ':' and ';' gives five pieces, so
            // piece 2 is the shape count and piece 4 the point count.
            if (!line.Contains("Shapefile type: PolygonZ"))
            {
                MessageBox.Show("file area_shp.txt  non conforme");
                return 1;
            }
            char[] ch2 = new char[] { ':', ';' };
            String[] stringhe1 = line.Split(ch2);
            sx = stringhe1[2];
            int nS0 = int.Parse(sx);
            sx = stringhe1[4];
            int nP0 = int.Parse(sx);

            path1 = path + "\\area_shp1.txt";
            data1 =  File.OpenText(path1);
            line = data1.ReadLine();
            if (!line.Contains("Shapefile type: PolygonZ"))
            {
                MessageBox.Show("file area_shp1.txt  non conforme");
                return 1;
            }
            stringhe1 = line.Split(ch2);
            sx = stringhe1[2];
            int nS1 = int.Parse(sx);
            sx = stringhe1[4];
            int nP1 = int.Parse(sx);

            path1 = path + "\\area_shp2.txt";
            data2 =  File.OpenText(path1);
            line = data2.ReadLine();
            if (!line.Contains("Shapefile type: PolygonZ"))
            {
                MessageBox.Show("file area_shp2.txt  non conforme");
                return 1;
            }
            stringhe1 = line.Split(ch2);
            sx = stringhe1[2];
            int nS2 = int.Parse(sx);
            sx = stringhe1[4];
            int nP2 = int.Parse(sx);

            path1 = path + "\\area_shp3.txt";
            data3 =  File.OpenText(path1);
            line = data3.ReadLine();
            if (!line.Contains("Shapefile type: PolygonZ"))
            {
                MessageBox.Show("file area_shp.txt  non conforme");
                return 1;
            }
            stringhe1 = line.Split(ch2);
            sx = stringhe1[2];
            int nS3 = int.Parse(sx);
            sx = stringhe1[4];
            int nP3 = int.Parse(sx);

            int nshapesS = nS0 + nS1 + nS2 + nS3;
            // Vertices from all four files go into one shared array PA, sized to the summed point
            // counts from the headers.
            nPointsA = nP0 + nP1 + nP2 + nP3;
            nShapesA = nshapesS;

            // The shape total must equal the dbf record total so that every attribute record has
            // geometry at the same index.
            if (no_recordsA != nshapesS)
            {
                MessageBox.Show("file area_shp non congruente con dbf: " + no_recordsA.ToString() + "/  " + nshapesS.ToString());
                return 1;
            }

            PA = new Point[nPointsA];
            // Skips the second header line (the file bounds) of each shp file, so every reader is
            // positioned at its first shape.
            line = data0.ReadLine();
            char[] ch3 = new char[] { ':', ',' };
            stringhe1 = line.Split(ch3);

            line = data1.ReadLine();  // scarta linea bounds
            line = data2.ReadLine();
            line = data3.ReadLine();

            int nP;
            int nParts;
            int ipt = 0;
            int ix, iy;
            char[] ch4 = new char[] { ':', ',', '=' };
            data = data0;
            // Uses the same reader switching as the dbf loop, so shape i comes from the same file
            // number as record i.
            for (i = 0; i < no_recordsA; i++)
            {
                if (i >= n0)
                {
                    data = data1;
                }
                if (i >= (n0 + n1))
                {
                    data = data2;
                }
                if (i >= (n0 + n1 + n2))
                {
                    data = data3;
                }
                line = data.ReadLine();
                // The shape header is split on ':', ',' and '='; pieces 1, 3 and 5 are read as a
                // number, the vertex count and the part count.
                stringhe1 = line.Split(ch4);

                sx = stringhe1[1];
                int n = int.Parse(sx);
                sx = stringhe1[3];
                nP = int.Parse(sx);
                sx = stringhe1[5];
                nParts = int.Parse(sx);

                vectShapesA[i].nVertices = nP;
                // pntPA is the offset of this shape's first vertex in PA. Because ipt advances
                // once per vertex, the shape's vertices are PA[pntPA] through PA[pntPA + nVertices
                // - 1].
                vectShapesA[i].pntPA = ipt;

                line = data.ReadLine();
                stringhe1 = line.Split(ch4);

                // The next line holds the bounding box: pieces 1 to 4 become the two corners
                // PointA and PointB.
                vectShapesA[i].PointA.X = int.Parse(stringhe1[1]);
                vectShapesA[i].PointA.Y = int.Parse(stringhe1[2]);
                vectShapesA[i].PointB.X = int.Parse(stringhe1[3]);
                vectShapesA[i].PointB.Y = int.Parse(stringhe1[4]);

                // legge parte se nParts > 1 --------------------
                if (nParts != 1)
                {
                    // Multi-part polygons carry an extra line, and the raw text after its first
                    // colon is kept in Parts_string; single-part shapes get an empty string.
                    line = data.ReadLine();
                    int as1 = line.IndexOf(":", 0);
                    as1++;
                    int as2 = line.Length;
                    vectShapesA[i].nParts = nParts;
                    vectShapesA[i].Parts_string = line.Substring(as1, as2 - as1);
                }
                else
                {
                    vectShapesA[i].nParts = 1;
                    vectShapesA[i].Parts_string = System.String.Empty;
                }


                for (int j = 0; j < nP; j++)
                {
                    line = data.ReadLine();
                    // Each vertex line loses its first four characters, and the first two
                    // remaining pieces become integer X and Y; a coordinate with a decimal point
                    // makes int.Parse throw.
                    sx = line.Substring(4, line.Length - 4);
                    stringhe1 = sx.Split(ch4);
                    ix = int.Parse(stringhe1[0]);
                    iy = int.Parse(stringhe1[1]);
                    PA[ipt].X = ix;
                    PA[ipt].Y = iy;
                    ipt++;
                }
            }
            data0.Close();
            data1.Close();
            data2.Close();
            data3.Close();
            return 0;
            }
            finally
            {
                // also on an early return or a parse error (Close again is harmless)
                if (data0 != null) data0.Close();
                if (data1 != null) data1.Close();
                if (data2 != null) data2.Close();
                if (data3 != null) data3.Close();
            }
        }

        // gestione file lines_shp.txt e lines_dbf.txt ----------------------------

        // create default file of lines

        private static void RestoreFile1(int ipt)
		{

			// create line_dbf.txt -------------------------------------
			String path0path = FormIniz.quadroUnione5000;
			// Writes empty placeholder exports numbered ipt for lines, areas, texts and points,
			// each header with zero counts. File.CreateText replaces existing files. The name is
			// joined to FormIniz.quadroUnione5000 with no separator, so that folder string must
			// already end with one.
			using (StreamWriter outputFile = File.CreateText(path0path + "line_dbf" + ipt.ToString() + ".txt"))
			{
				String ss = "numero records:     0";
				outputFile.WriteLine(ss);
				outputFile.Close();
			}

			// create line_shp.txt -------------------------------------
			using (StreamWriter outputFile = File.CreateText(path0path + "line_shp" + ipt.ToString() + ".txt"))
			{
				// Shp placeholders get a second line because readers skip one bounds line after
				// the header.
				String ss = "Shapefile type: ArcZ  # of Shape:     0; # of Points: 0";
				String ss1 = "File Bounds:       0,        0,        0,        0";
				outputFile.WriteLine(ss);
				outputFile.WriteLine(ss1);
				outputFile.Close();
			}

			// create area_dbf.txt -------------------------------------
			using (StreamWriter outputFile = File.CreateText(path0path + "area_dbf" + ipt.ToString() + ".txt"))
			{
				String ss = "numero records:      0";
				outputFile.WriteLine(ss);
				outputFile.Close();
			}

			// create area_shp.txt -------------------------------------
			using (StreamWriter outputFile = File.CreateText(path0path + "area_shp" + ipt.ToString() + ".txt"))
			{
				// This header passes readFileArea4's "Shapefile type: PolygonZ" check, and its
				// pieces 2 and 4 both parse as 0.
				String ss = "Shapefile type: PolygonZ  # of Shape:   0; # of Points:    0";
				String ss1 = "File Bounds:       0,        0,        0,        0";
				outputFile.WriteLine(ss);
				outputFile.WriteLine(ss1);
				outputFile.Close();
			}


			// create text_dbf.txt -------------------------------------
			using (StreamWriter outputFile = File.CreateText(path0path + "text_dbf" + ipt.ToString() + ".txt"))
			{
				String ss = "numero records:      0";
				outputFile.WriteLine(ss);
				outputFile.Close();
			}

			// create text_shp.txt -------------------------------------
			using (StreamWriter outputFile = File.CreateText(path0path + "text_shp" + ipt.ToString() + ".txt"))
			{
				String ss = "SShapefile type: MultiPointZ  # of Shape:    0; # of Points: 0";
				String ss1 = "File Bounds:       0,        0,        0,        0";
				outputFile.WriteLine(ss);
				outputFile.WriteLine(ss1);
				outputFile.Close();
			}




			// create point_dbf.txt -------------------------------------
			using (StreamWriter outputFile = File.CreateText(path0path + "point_dbf" + ipt.ToString() + ".txt"))
			{
				String ss = "numero records:      0";
				outputFile.WriteLine(ss);
				outputFile.Close();
			}



			// create point_shp.txt -------------------------------------
			using (StreamWriter outputFile = File.CreateText(path0path + "point_shp" + ipt.ToString() + ".txt"))
			{
				String ss = "SShapefile type: MultiPointZ  # of Shape:     0; # of Points: 0";
				String ss1 = "File Bounds:       0,        0,        0,        0";
				outputFile.WriteLine(ss);
				outputFile.WriteLine(ss1);
				outputFile.Close();
			}


		}

		// ------------ gestione file dei simboli linea + testo + area --------------

		private void aggiornaSimboli()
		{
			// Runs one parameterized query per symbol code for each of the four symbol arrays.
			// Column 2 holds '#'-separated style fields and column 3 the color. When several rows
			// match, the last one read wins; codes with no row keep their current values. Any
			// SqlCeException shows its message and ends the whole refresh, leaving later symbols
			// unchanged.
			using (SqlCeConnection conn = SetCEConnection())
			{
				conn.Open();
				for (int i = 0; i < nSimb; i++)
				{
					if (vectS[i].selected != 0)
					{
						String sss = vectS[i].codice.ToString();
						using (SqlCeCommand cmd = conn.CreateCommand())
						{
							cmd.CommandText = "select * from LINE where codice_linea = @codice";
							cmd.Parameters.AddWithValue("@codice", sss);

							try
							{
								SqlCeResultSet queryResults = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
								if (queryResults.HasRows)
								{
									while (queryResults.Read())
									{
										// recupera le descrizioni
										String desc1 = queryResults.GetString(2).ToString();

										String[] stringhe;
										char[] sep1 = new char[] { '#' };
										stringhe = desc1.Split(sep1);
										// Line style: field 0 is an integer pen type, field 1 the
										// stroke text.
										vectS[i].penType = Int32.Parse(stringhe[0]);
										vectS[i].tratto = stringhe[1];

										String desc2 = queryResults.GetString(3).ToString();
										byte[] ibyt = new byte[4];
										// byteExtract fills alpha, red, green and blue in that
										// order for Color.FromArgb. After a format message the
										// color is still built from whatever bytes were parsed,
										// with unfilled ones left at 0.
										if (byteExtract(desc2, ibyt) > 0)
										{
											MessageBox.Show("errore nel formato dei colori  - " + desc2 + " " + i);
										}
										vectS[i].icolor = Color.FromArgb(ibyt[0], ibyt[1], ibyt[2], ibyt[3]);

									}
								}
							}
							catch (SqlCeException sqlexp)
							{
								MessageBox.Show(sqlexp.Message);
								conn.Close();
								return;
							}
						}
					}
				}
				// **************** legge TEXT *************************************

				for (int i = 0; i < nSimbT; i++)
				{
					if (vectT[i].selected != 0)
					{
						String sss = vectT[i].codice.ToString();
						using (SqlCeCommand cmd = conn.CreateCommand())
						{
							cmd.CommandText = "select * from TEXT where codice_testo = @codice";
							cmd.Parameters.AddWithValue("@codice", sss);

							try
							{
								SqlCeResultSet queryResults = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
								if (queryResults.HasRows)
								{
									while (queryResults.Read())
									{
										// recupera le descrizioni
										String desc1 = queryResults.GetString(2).ToString();

										String[] stringhe;
										char[] sep1 = new char[] { '#' };
										stringhe = desc1.Split(sep1);
										// Text style: field 0 is a font description parsed by
										// stringToFont, field 1 the height as a float.
										vectT[i].iFont = stringToFont(stringhe[0].Trim());
										vectT[i].altezza = float.Parse(stringhe[1].Trim());

										String desc2 = queryResults.GetString(3).ToString();
										byte[] ibyt = new byte[4];
										if (byteExtract(desc2, ibyt) > 0)
										{
											MessageBox.Show("errore nel formato dei colori  - " + desc2 + " " + i);
										}
										vectT[i].icolor = Color.FromArgb(ibyt[0], ibyt[1], ibyt[2], ibyt[3]);

									}
								}
							}
							catch (SqlCeException sqlexp)
							{
								MessageBox.Show(sqlexp.Message);
								conn.Close();
								return;

							}
						}

					}
				}
				// ********  legge area **************

				for (int i = 0; i < nSimbA; i++)
				{
					if (vectA[i].selected != 0)
					{
						String sss = vectA[i].codice.ToString();
						using (SqlCeCommand cmd = conn.CreateCommand())
						{
							cmd.CommandText = "select * from AREA where codice_area = @codice";
							cmd.Parameters.AddWithValue("@codice", sss);

							try
							{
								SqlCeResultSet queryResults = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
								if (queryResults.HasRows)
								{
									while (queryResults.Read())
									{
										// recupera le descrizioni
										String desc1 = queryResults.GetString(2).ToString();

										String[] stringhe;
										char[] sep1 = new char[] { '#' };
										stringhe = desc1.Split(sep1);
										// Area style: fill code and fill text, then border code
										// and border text, the same four fields readFileArea4 gave
										// defaults.
										vectA[i].codice_camp = Int32.Parse(stringhe[0]);
										vectA[i].campitura = stringhe[1];
										vectA[i].codice_bordo = Int32.Parse(stringhe[2]);
										vectA[i].bordo = stringhe[3];

										String desc2 = queryResults.GetString(3).ToString();
										byte[] ibyt = new byte[4];
										if (byteExtract(desc2, ibyt) > 0)
										{
											MessageBox.Show("errore nel formato dei colori  - " + desc2 + " " + i);
										}
										vectA[i].icolor = Color.FromArgb(ibyt[0], ibyt[1], ibyt[2], ibyt[3]);
									}
								}
							}
							catch (SqlCeException sqlexp)
							{
								MessageBox.Show(sqlexp.Message);
								conn.Close();
								return;

							}
						}

					}
				}
				// ********   legge point ********************
				// per i POINT effettua la ricerca anche di quelli in stato di NON visibile
				for (int i = 0; i < nSimbP; i++)
				{
					// Unlike the other three loops, points are not filtered by selected, so hidden
					// point symbols are refreshed as well; no color column is read for them.
					String sss = vectP[i].codice.ToString();
					using (SqlCeCommand cmd = conn.CreateCommand())
					{
						cmd.CommandText = "select * from POINT where codice_punto = @codice";
						cmd.Parameters.AddWithValue("@codice", sss);

						try
						{
							SqlCeResultSet queryResults = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
							if (queryResults.HasRows)
							{
								while (queryResults.Read())
								{
									// recupera le descrizioni
									String desc1 = queryResults.GetString(2).ToString();

									String[] stringhe;
									char[] sep1 = new char[] { '#' };
									stringhe = desc1.Split(sep1);
									vectP[i].simbolo = Int32.Parse(stringhe[0]);
									vectP[i].paramSimb = stringhe[1];
									vectP[i].fileName = stringhe[2];
									vectP[i].dimensione = float.Parse(stringhe[3]);

								}
							}
						}
						catch (SqlCeException sqlexp)
						{
							MessageBox.Show(sqlexp.Message);
							conn.Close();
							return;

						}
					}
				}
				conn.Close();
			}
		}

		//------------------------- fine procedura -------------------------

		private int RestoreNoteSentieri4(String path)
		{

			// conta le note contenute nei file notesentieri
			String path1 = String.Empty;
			// Reads trail notes from up to four files, notesentieri0..3.txt, whose names are
			// appended directly to path, so path needs a trailing separator. A first pass sums the
			// counts in the first field of each existing file's first line; a second pass reads
			// that many '#'-separated lines per file. Missing files are skipped, and the method
			// returns 0 in every case.
			char[] ch = new char[] { '#' };
			String[] stringhe;
			int n = 0;
			int j;
			for (j = 0; j < 4; j++)
			{
				path1 = path + "notesentieri" + j.ToString() + ".txt";
				if (File.Exists(path1))
				{
					StreamReader dati = File.OpenText(path1);
					stringhe = dati.ReadLine().Split(ch);
					n = n + int.Parse(stringhe[0]);
					dati.Close();
				}
			}

			// With no notes at all, vectNote and no_noteSentieri are left as they were.
			if (n == 0)
				return 0;


			// alloca array principale
			vectNote = new NoteSentieri[n + 50];
			// vectNote has 50 spare slots beyond n, while no_noteSentieri holds only the loaded
			// count.
			no_noteSentieri = n;

			// carica i dati
			int k;
			int nx;

			k = 0;
			for (j = 0; j < 4; j++)
			{
				path1 = path + "notesentieri" + j.ToString() + ".txt";

				if (File.Exists(path1))
				{
					StreamReader dati = File.OpenText(path1);
					stringhe = dati.ReadLine().Split(ch);
					nx = Int32.Parse(stringhe[0]);

					for (int i = 0; i < nx; i++)
					{
						// recupera i dati

						stringhe = dati.ReadLine().Split(ch);
						int.Parse(stringhe[0]);
						// Line fields: 0 numID, 1 name, 2 note text passed through recuperaCR, 3
						// waypoints, 4 photo.
						vectNote[k].numID = Int32.Parse(stringhe[0]);
						vectNote[k].denom = stringhe[1];
						vectNote[k].note = recuperaCR(stringhe[2]);
						vectNote[k].waypoints = stringhe[3];
						vectNote[k].foto = stringhe[4];
						vectNote[k].num_elemento = j;    // salva il numero di elemento per poter riconoscere il proprietario
						k++;
					}
					dati.Close();
				}

			}
			return 0;
		}



		// procedura di lettura associazione tra waypoint e notesentieri
		private int RestoreWaypoints4(String path)
		{
			// Attaches waypoint details to point shapes already in vectShapesP, counting matched
			// lines in no_Waypoints from zero. Returns 1 after a message at the first numID it
			// cannot find, leaving earlier matches applied; otherwise returns 0.
			no_Waypoints = 0;

			for (int n = 0; n < 4; n++)
			{
				string path1 = path + "waypoints" + n.ToString() + ".txt";
				char[] ch = new char[] { '#' };
				string[] stringhe;
				// apre file del wayPoints.text
				if (File.Exists(path1))
				{
					int imin;
					int imax;

					switch (n)
					{
						// File n may only match its own block of vectShapesP, bounded by the
						// cumulative counts PointNR.n1..n4. For example, with n1=10 and n2=5, file
						// 1 searches indices 10 to 14.
						case 0:
							imin = 0;
							imax = PointNR.n1;
							break;
						case 1:
							imin = PointNR.n1;
							imax = PointNR.n1 + PointNR.n2;
							break;
						case 2:
							imin = PointNR.n1 + PointNR.n2;
							imax = PointNR.n1 + PointNR.n2 + PointNR.n3;
							break;
						case 3:
							imin = PointNR.n1 + PointNR.n2 + PointNR.n3;
							imax = PointNR.n1 + PointNR.n2 + PointNR.n3 + PointNR.n4;
							break;

						default:
							imin = 0;
							imax = 0;
							break;
					}

					StreamReader dati = File.OpenText(path1);

					stringhe = dati.ReadLine().Split(ch);
					int nume = Int32.Parse(stringhe[0]);
					int i1 = 0;
					int j1 = 0;
					int iii = 0;

					for (int i = 0; i < nume; i++)
					{
						stringhe = dati.ReadLine().Split(ch);
						int ii = Int32.Parse(stringhe[0]);

						// cerca il file corrispondente
						iii = stringhe.GetLength(0);

						// Linear search: the first shape in the block with this numID receives the
						// data, so a repeated numID in one file overwrites the same shape.
						for (i1 = imin; i1 < imax; i1++)
						{
							if (vectShapesP[i1].numID == ii)
								break;
						}
						if (i1 == imax)
						{
							MessageBox.Show("errore : non trovato numID  " + ii.ToString() + "  " + path1);
							return 1;
						}

						j1++;
						vectShapesP[i1].data = stringhe[1];
						vectShapesP[i1].testo = recuperaCR(stringhe[2]);
						// A link field of exactly one space is stored as "0;".
						if (stringhe[3] == " ")
							vectShapesP[i1].link = "0;";
						else
							vectShapesP[i1].link = stringhe[3];

						// The image depends on the field count: 5 fields clear it, and 6 fields
						// take field 4, or "waypoint.jpg" when that is blank. Any other count
						// leaves the previous image in place.
						if (iii == 5)
						{
							vectShapesP[i1].immagine = null;
						}
						if (iii == 6)
						{
							string stmp = stringhe[4].Trim();
							if (String.IsNullOrEmpty(stmp))
							{
								stmp = "waypoint.jpg";
							}

							vectShapesP[i1].immagine = stmp;

						}
					}
					dati.Close();
					no_Waypoints += j1;

				}
			}
			return 0;
		}




		// -----------------------------------------------------------

		private SqlCeConnection SetCEConnection()
		{
			// Returns an unopened connection to the database file named in
			// FormIniz.cartellaSimbCE; the caller opens and disposes it, as aggiornaSimboli does
			// with using.
			String s1 = @"Data Source=" + FormIniz.cartellaSimbCE;
			SqlCeConnection myConnection = new SqlCeConnection(s1 + ";");
			return myConnection;
		}
		// -------------- distribuisce bytes --------------
		private static int byteExtract(String wrd, byte[] ibyt)
		{
			// Parses four space-separated byte values into ibyt[0..3] and returns 0 only when
			// exactly four were parsed, otherwise 1. For example, "255 0 128 64" fills 255, 0,
			// 128, 64 and returns 0. Text longer than 16 characters after trimming is rejected at
			// once.
			char[] ch1 = new char[] { ' ' };
			String[] cfrs;
			String wrd1 = wrd.Trim();
			if (wrd1.Length > 16)
				return 1;
			cfrs = wrd1.Split(ch1);

			int i1 = 0;
			int n1 = cfrs.Length;
			for (int i = 0; i < n1; i++)
			{
				// The check runs before parsing, so only indexes 0 to 3 are written. A fifth value
				// pushes i1 to 5 and the method returns 1.
				if (i1 > 3)
				{
					i1++;
					break;
				}
				try
				{
					ibyt[i1] = byte.Parse(cfrs[i]);
					i1++;
				}
				catch (System.FormatException e)
				{
					MessageBox.Show(e.Message);
				}
			}

			if (i1 == 4)
				return 0;
			else
				return 1;
		}
		//******************************
		private Font stringToFont(String ss)
		{
			float ff = 1.0F;
			int index1;
			// The size is the text between "Size=" and the next comma. For example, "...Size=8.25,
			// ..." gives 8.25. With no following comma the size runs to the end, and with no
			// "Size=" the size stays 1.
			index1 = ss.IndexOf("Size=", 0);
			// lunghezza stringa "Size="
			if (index1 > 0)
			{
				// For "Name=Arial, Size=8.25, Units=3", "Size=" is at 12 and the next comma at 21,
				// so ii = 21 - 17 = 4 and Substring(17, 4) is "8.25". Because the test is index1 >
				// 0, a string that starts with "Size=" keeps size 1.
				int ii = (ss + ",").IndexOf(",", index1) - (index1 + 5);
				ff = float.Parse(ss.Substring(index1 + 5, ii));
			}

			// The family is the text between "Name=" and the next comma.
			Font ifont = new Font(ss.Substring(ss.IndexOf("Name=") + 5).Split(',')[0], ff);
			return ifont;
		}
		// ------------- fine procedura ---------------------------

		private void panel1_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// se selezione attiva la elimina
			if (Select_flag != 0)
			{
				// annulla selezione
				Select_flag = 0;
				// A double-click during an active selection only cancels it. It resets the
				// selection type, removes ctx from panel1 if present and repaints. Since
				// tipo_selezione is now 0, later double-clicks reach the default case until a type
				// is set again.
				tipo_selezione = 0;

				if (panel1.Contains(ctx))
					panel1.Controls.Remove(ctx);

				panel1.Invalidate();
				return;
			}

			// coordinate del punto corrente
			PointF punto = new PointF();

			// correzione per formato A3
			PointF punto1 = new PointF();
			// Maps the mouse position to map coordinates by rotating it by -alpha degrees,
			// subtracting Xoff and Yoff, dividing by the scale and adding Xmin and Ymin. For
			// example, with alpha 0, e.X=200, Xoff=50, scalaX=0.5 and Xmin=1000, punto1.X is 150
			// and punto.X is 150/0.5+1000 = 1300.
			double alphac = -alpha * Math.PI / 180;

			punto1.X = (float)(e.X * Math.Cos(alphac) - e.Y * Math.Sin(alphac)) - Xoff;
			punto1.Y = (float)(e.X * Math.Sin(alphac) + e.Y * Math.Cos(alphac)) - Yoff;
			punto.X = punto1.X / scalaX + Xmin;
			punto.Y = punto1.Y / scalaY + Ymin;

			// tipo_selezione picks the handler: 1 area, 2 line, 3 text, 4 point; any other value
			// does nothing.
			switch (tipo_selezione)
			{
				case 1:     // selezione area
					selezioneArea(punto);
					break;
				case 2:
					selezioneLinea(punto);
					break;
				case 4:
					selezionePoint(punto);
					break;
				case 3:
					selezioneTesto(punto);
					break;

				default:
					break;
			}

			flagMouseDouble = 0;
		}


	}
}
