/*
 * Handles selecting, highlighting and inserting map objects on the ViewQ form: line shapes whose
 * vertices sit in PL, point symbols, texts, and areas whose vertices sit in PA. Hit positions are
 * in map units and are tested against windows sized as pixel counts divided by scalaX. Highlights
 * are drawn on dc0 with the transform (value - Xmin/Ymin) * scale + Xoff/Yoff, usually under the
 * alpha rotation. Results and pending states pass between clicks and dialogs through shared fields
 * such as Select_flag, selected_linea, selected_area, i_selected, isel_selected, ipt, lpt and
 * idiff. Inserted points are first appended after the last shape in PL, and inserimentoLinea2 then
 * splices them into the chosen line.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Globalization;
using System.Data.SqlServerCe;


namespace TorbeVia
{
	public partial class ViewQ : System.Windows.Forms.Form
	{
		//***********************
		private void drawLinea(int ipt, int opt)
		{   
			// Draws line shape ipt on dc0. opt 1 uses the symbol's own color; any other value
			// draws in red, with the first vertex in dark red. Width and dash values come from the
			// symbol's tratto string, split on ',' or '/', taking only the text before the first
			// '/'. The field layout depends on penType. Nothing is drawn for a single-vertex
			// shape, a symbol that is not selected or not visible, or a width that stays 0.
			char[] delimiterP1 = { ',', '/' };
			string[] fields;
			// The en-US format makes parsing expect '.' as the decimal separator whatever the
			// machine culture is.
			NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;
			int i, j;

			int nVertices = vectShapes[ipt].nVertices;

			if (nVertices == 1) return;

			// pntpL is the index in PL of this shape's first vertex, and its nVertices points
			// follow one after another.
			int pnt = vectShapes[ipt].pntpL;
			int pntSimb = vectShapes[ipt].pntSimb;
			if (vectS[pntSimb].selected == 0) return;

			string codice = vectS[pntSimb].codice;
			bool line = false;
			// Symbols whose code contains this marker are drawn as straight polylines. All others
			// go through DrawCurve as a smoothed spline.
			if (codice.Contains("6L000LE")) line = true;

			if (vectS[pntSimb].visib == 0) return;

			Color color;
			Color color2;
			color = default(Color);
			if (opt == 1)
			{
				// da quello che e arrivato dal menu toprow
				color = vectS[pntSimb].icolor;
				color2 = color;
			}
			else
			{
				// quello PARAMETRICO < == ( SELEZIONE )   
				color = Color.Red;
				color2 = Color.DarkRed;

			}

			string tratto = vectS[pntSimb].tratto;
			int penType = vectS[pntSimb].penType;

			float width = 0;
			float woff = 0;
			float woff1 = 0;
			float[] pattern = new float[2];


			Scarpata scarp = new Scarpata();

			int posBarra;
			// Example for penType 11 with tratto "4,2,1,3/...": pattern becomes {4,2}, woff 1 and
			// width 3. Types with no case keep width 0 and are not drawn at all.
			switch (penType)
			{
				default: width = 0; break;

				case 1:                                   // 1
					posBarra = tratto.IndexOf('/');
					width = float.Parse(tratto.Substring(0, posBarra), nfi);
					break;


				case 11: case 12: case 13:       // 11
					posBarra = tratto.IndexOf('/');
					fields = tratto.Substring(0, posBarra).Split(delimiterP1);
					width = float.Parse(fields[3], nfi);
					pattern[0] = float.Parse(fields[0], nfi);
					pattern[1] = float.Parse(fields[1], nfi);
					woff = float.Parse(fields[2], nfi);
					break;

				case 26:                          // 26
					posBarra = tratto.IndexOf('/');
					fields = tratto.Substring(0, posBarra).Split(delimiterP1);
					width = float.Parse(fields[4], nfi);
					pattern[0] = float.Parse(fields[0], nfi);
					pattern[1] = float.Parse(fields[1], nfi);
					woff1 = float.Parse(fields[2], nfi);
					woff = float.Parse(fields[3], nfi);
					break;

				case 33:                          // 33
					posBarra = tratto.IndexOf('/');
					fields = tratto.Substring(0, posBarra).Split(delimiterP1);
					pattern[0] = float.Parse(fields[0], nfi);
					pattern[1] = float.Parse(fields[1], nfi);
					width = float.Parse(fields[2], nfi);
					break;

				case 40: case 41:             // 40
					posBarra = tratto.IndexOf('/');
					width = float.Parse(tratto.Substring(0, posBarra), nfi);
					break;

				case 42:                              // 42
					posBarra = tratto.IndexOf('/');
					fields = tratto.Substring(0, posBarra).Split(delimiterP1);
					width = float.Parse(fields[0], nfi);
					pattern[0] = 0;
					break;

				case 43: case 44: case 60:             // 43
					posBarra = tratto.IndexOf('/');
					fields = tratto.Substring(0, posBarra).Split(delimiterP1);
					width = float.Parse(fields[2], nfi);
					pattern[0] = float.Parse(fields[0], nfi);
					pattern[1] = float.Parse(fields[1], nfi);
					break;

			}
			// Returning here also skips the vertex rings.
			if (width == 0) return;

			Pen pen1 = new Pen(color, width);
			Pen pen2 = new Pen(color2, width);
			// penType 12 keeps a solid pen. For the others the dash is set only when its first
			// entry is positive, so styles that leave pattern at zero stay solid.
			if ((penType != 12) && pattern[0] > 0) pen1.DashPattern = pattern;

			
			Point[] pp = new Point[nVertices];

			for (i = 0; i < nVertices; i++)
			{
				// Converts map coordinates to panel pixels by offsetting with Xmin/Ymin, scaling,
				// then shifting by Xoff/Yoff. Every drawing method here uses the same formula.
				pp[i].X = (int)((PL[pnt].X - Xmin) * scalaX) + Xoff;
				pp[i].Y = (int)((PL[pnt].Y - Ymin) * scalaY) + Yoff;
				pnt = pnt + 1;
				Rectangle r1 = new Rectangle(pp[i].X, pp[i].Y, 4, 4);
				if (penType == 12) { }
				else
				{
					// Each vertex gets a 4x4 ring with its top-left corner on the vertex. The
					// first ring uses pen2, so in selection mode the start of the line stands out.
					// penType 12 gets no rings.
					if (i == 0) dc0.DrawEllipse(pen2, r1);
					else        dc0.DrawEllipse(pen1, r1);
				}
			}
			
			   if (penType == 11 || penType == 12 || penType == 13)
			{
				// Types 11 to 13 are drawn entirely by Scarpata.scarpata, using the parsed pattern
				// and offset.
				scarp.scarpata(pen1, pp, width, pattern[0], pattern[1], woff, dc0, ipt, penType);
			}
			else if (penType == 38)
			{
				pattern[0] = woff1;
				pattern[1] = woff-woff1;
				pen1.DashPattern = pattern;
				dc0.DrawCurve(pen1, pp);
			}
			else if (line) dc0.DrawLines(pen1, pp);
			else dc0.DrawCurve(pen1, pp);

			if (penType == 26)
			{
				// For type 26, a positive third tratto field adds a second pass through
				// limiteDiBosco over the line already drawn.
				if (woff1 > 0) scarp.limiteDiBosco(pen1, pp, width, pattern[0], pattern[1], woff, woff1, dc0,ipt);
			}
		}

		// SELEZIONE/INSERIMENTO ITEM

		private void compute_Alt1(Point Hit)
		{
			// compute_Alt gives -1 after telling why no contour line was found
			double quota = compute_Alt(Hit);
			if (quota < 0) return;
			MessageBox.Show("quota " + quota.ToString() + " m", "altitudine");
		}

		/// <summary>
		/// Draws a red cross centered on Hit, given in map units, under the alpha rotation. imeter
		/// turns 15 pixels into map units: with scalaX 0.5 it is 30 units, which gives 15-pixel
		/// horizontal arms. The vertical arm is scaled by scalaY, so it is 15 pixels only when the
		/// two scales have the same size.
		/// </summary>
		private void drawSquare(Point Hit)
		{
			int imeter = (int)(15f / scalaX);

			int xa = Hit.X - imeter;
			int ya = Hit.Y - imeter;
			int xb = Hit.X + imeter;
			int yb = Hit.Y + imeter;
			// The rotation applies only between this call and ResetTransform, so later drawing on
			// dc0 is not rotated.
			dc0.RotateTransform(alpha);
			Point P1, P2;
			P1 = default(Point);
			P2 = default(Point);
			P1.X = (int)((xa - Xmin) * scalaX) + Xoff;
			P1.Y = (int)((Hit.Y - Ymin) * scalaY) + Yoff;
			P2.X = (int)((xb - Xmin) * scalaX) + Xoff;
			P2.Y = (int)((Hit.Y - Ymin) * scalaY) + Yoff;

			Pen pen1 = new Pen(Color.Red, 3f);
			dc0.DrawLine(pen1, P1, P2);

			P1.X = (int)((Hit.X - Xmin) * scalaX) + Xoff;
			P1.Y = (int)((ya - Ymin) * scalaY) + Yoff;
			P2.X = (int)((Hit.X - Xmin) * scalaX) + Xoff;
			P2.Y = (int)((yb - Ymin) * scalaY) + Yoff;
			dc0.DrawLine(pen1, P1, P2);
			dc0.ResetTransform();
		}

		/// <summary>
		/// Draws the same red cross, but Hit is taken as pixel coordinates and drawn straight onto
		/// buffer.Graphics, with fixed 15-pixel arms and no rotation.
		/// </summary>
		private void drawSquare1(Point Hit)
		{
			int imeter = 15;

			int xa = Hit.X - imeter;
			int ya = Hit.Y - imeter;
			int xb = Hit.X + imeter;
			int yb = Hit.Y + imeter;
			Point P1, P2;
			P1 = default(Point);
			P2 = default(Point);
			P1.X = xa;
			P1.Y = Hit.Y;
			P2.X = xb;
			P2.Y = Hit.Y;
			
			Pen pen1 = new Pen(Color.Red, 3f);
			buffer.Graphics.DrawLine(pen1, P1, P2);

			P1.X = Hit.X;
			P1.Y = ya;
			P2.X = Hit.X;
			P2.Y = yb;
			buffer.Graphics.DrawLine(pen1, P1, P2);
			dc0.ResetTransform();
		}
		/// <summary>
		/// Finds the first vertex of the selected line that lies strictly inside a window of 10
		/// pixels on each axis around Hit. The window is converted to map units and kept in the
		/// shared idiff. A match on the first or the last vertex returns 0, like a miss, so only
		/// inner vertices are returned. On success a cross is drawn at Hit.
		/// </summary>
		private int selezioneNodo(Point Hit)
		{
			int ipt = selected_linea;
			int nVertices = vectShapes[ipt].nVertices;
			int pnt = vectShapes[ipt].pntpL;
			int pntSimb = vectShapes[ipt].pntSimb;
			idiff = (int)(10.0 / scalaX);
			int Xa = Hit.X - idiff;
			int Ya = Hit.Y - idiff;
			int Xb = Hit.X + idiff;
			int Yb = Hit.Y + idiff;
			int ii;

			for (ii = 0; ii < nVertices; ii++)
			{
				int k = 0;
				if (PL[pnt].X > Xa && PL[pnt].X < Xb) k++;
				if (PL[pnt].Y > Ya && PL[pnt].Y < Yb) k++;
				if (k == 2) break;
				pnt++;
			}
			if (ii >= nVertices-1) return 0;                       // non trovato nessuno
			if (ii == 0) return 0;

			drawSquare(Hit);
			return ii;            // punto trovato
		}
		/// <summary>
		/// Finds the first vertex of the selected line within 6 map units of Hit, with no scaling
		/// by scalaX. It stores the index in selected_point and outlines the vertex with a red
		/// 12x12 square. Returns 1 on a match, and 0 on a miss or a single-vertex line.
		/// </summary>
		private int selectCircle(Point Hit)
		{
			int ipt = selected_linea;
			int nVertices = vectShapes[ipt].nVertices;
			if (nVertices == 1) return 0;

			int pnt = vectShapes[ipt].pntpL;
			int pntSimb = vectShapes[ipt].pntSimb;
			idiff = 6;
			int Xa = Hit.X - idiff;
			int Ya = Hit.Y - idiff;
			int Xb = Hit.X + idiff;
			int Yb = Hit.Y + idiff;
			int i;

			for (i = 0; i < nVertices; i++)
			{
				int k = 0;
				if (PL[pnt].X > Xa && PL[pnt].X < Xb) k++;
				if (PL[pnt].Y > Ya && PL[pnt].Y < Yb) k++;
				if (k == 2) break;
				pnt++;
			}
			if (i >= nVertices) return 0;                       // non trovato nessuno
			selected_point = i;
			Point P1;

			P1 = default(Point);
			// Subtracting idiff moves the corner so that, before rotation, the square is centered
			// on the vertex.
			P1.X = (int)((PL[pnt].X - Xmin) * scalaX) + Xoff - idiff;
			P1.Y = (int)((PL[pnt].Y - Ymin) * scalaY) + Yoff - idiff;

			// The corner is rotated by hand: with beta = -alpha, the matrix (cos, sin / -sin, cos)
			// turns the point by +alpha around the origin, matching the rotated map.
			double beta = -alpha * Math.PI / 180.0;
			Point P2 = default(Point);
			P2.X = (int)((P1.X) * Math.Cos(beta) + P1.Y * Math.Sin(beta));
			P2.Y = (int)(-(P1.X) * Math.Sin(beta) + P1.Y * Math.Cos(beta));


			Size size1 = new Size(2 * idiff, 2 * idiff);
			Rectangle circle1 = new Rectangle(P2, size1);
			Pen penr = new Pen(Color.Red, 1.0f);
			dc0.DrawRectangle(penr, circle1);
			return 1;            // punto trovato
		}

		/// <summary>
		/// Does the same search and drawing as selectCircle, but outlines in blue. A miss returns
		/// -1, so callers can tell a miss from a single-vertex line (0).
		/// </summary>
		private int selectCircle1(Point Hit)
		{
			int ipt = selected_linea;
			int nVertices = vectShapes[ipt].nVertices;
			if (nVertices == 1) return 0;

			int pnt = vectShapes[ipt].pntpL;
			int pntSimb = vectShapes[ipt].pntSimb;
			idiff = 6;
			int Xa = Hit.X - idiff;
			int Ya = Hit.Y - idiff;
			int Xb = Hit.X + idiff;
			int Yb = Hit.Y + idiff;
			int i;

			for (i = 0; i < nVertices; i++)
			{
				int k = 0;
				if (PL[pnt].X > Xa && PL[pnt].X < Xb) k++;
				if (PL[pnt].Y > Ya && PL[pnt].Y < Yb) k++;
				if (k == 2) break;
				pnt++;
			}
			if (i >= nVertices) return -1;                       // non trovato nessuno
			selected_point = i;
			Point P1;

			P1 = default(Point);
			P1.X = (int)((PL[pnt].X - Xmin) * scalaX) + Xoff - idiff;
			P1.Y = (int)((PL[pnt].Y - Ymin) * scalaY) + Yoff - idiff;

			double beta = -alpha * Math.PI / 180.0;
			Point P2 = default(Point);
			P2.X = (int)((P1.X) * Math.Cos(beta) + P1.Y * Math.Sin(beta));
			P2.Y = (int)(-(P1.X) * Math.Sin(beta) + P1.Y * Math.Cos(beta));


			Size size1 = new Size(2 * idiff, 2 * idiff);
			Rectangle circle1 = new Rectangle(P2, size1);
			Pen pen1 = new Pen(Color.Blue, 1.0f);
			dc0.DrawRectangle(pen1, circle1);
			return 1;            // punto trovato
		}

		/// <summary>
		/// Adds the clicked point Hit to the points being inserted and marks it with a cross.
		/// newPnt 0 means no insertion is running. It then starts at the slot right after the last
		/// shape's vertices in PL and restarts newVertices from 0. Example: a last shape with pntpL
		/// 120 and 8 vertices gives slot 128.
		/// </summary>
		private void inserimentoLinea(Point Hit)
		{
			drawSquare(Hit);
			if (newPnt == 0)
			{
				// get last index of nShapes
				if (inserimento_modo == 1)
				{
					// Only mode 1 writes a new shape descriptor, so only mode 1 checks the shape
					// limit and sets pntpL for vectShapes[nShapes].
					if (nShapes == max_nShapes)
					{
						MessageBox.Show("numero eccessivo di linee inserite; procedere al salvataggio");
						error_flag = 1;
						return;
					}

					int ipt = nShapes - 1;                     // get last index
					int nVertices1 = vectShapes[ipt].nVertices;
					newPnt = vectShapes[ipt].pntpL + nVertices1;
					// svuota tutti gli altri descrittori
					newVertices = 0;
					// assegna il primo puntatore descrittore
					vectShapes[nShapes].pntpL = newPnt;
				}
				if (inserimento_modo == 2)
				{
					int ipt = nShapes - 1;                     // get last index
					int nVertices1 = vectShapes[ipt].nVertices;
					newPnt = vectShapes[ipt].pntpL + nVertices1;
					newVertices = 0;
				}

				if (inserimento_modo == 3)
				{
					int ipt = nShapes - 1;                     // get last index
					int nVertices1 = vectShapes[ipt].nVertices;
					newPnt = vectShapes[ipt].pntpL + nVertices1;
					newVertices = 0;
				}
			}


			//**************************************
			PL[newPnt].X = Hit.X;
			PL[newPnt].Y = Hit.Y;
			newPnt++;
			newVertices++;

			// The limit is tested after the point is stored and counted. Reaching max_nPoints
			// raises error_flag and asks the user to save.
			if (newPnt == max_nPoints)
			{
				MessageBox.Show("numero eccessivo di punti inseriti; procedere al salvataggio");
				error_flag = 1;
				return;
			}
		}

		/// <summary>
		/// Prepares insertion at the end of the last shape. It sets Select_flag to 2, makes that
		/// shape selected_linea, draws a cross on its last vertex and sets insert_point to its
		/// vertex count. Example: pntpL 120 and 8 vertices point j at PL[127].
		/// </summary>
		private void inserimentoLinea1()
		{
			// in inserisciLineaDlg.cs e' stato restituito codice = 1  quando siamo in coda alla linea
			Select_flag = 2;
			int ipt = nShapes - 1;
			int nVertices1 = vectShapes[ipt].nVertices;
			int j = vectShapes[ipt].pntpL + nVertices1 -1;      //punta al valore finale
			Point Hit;
			Hit = default(Point);

			Hit.X = PL[j].X;
			Hit.Y = PL[j].Y;
			drawSquare(Hit);
			selected_linea = ipt;
			insNodiDlg.insert_point = nVertices1;         // insert point = nvertices
		}

		/// <summary>
		/// Moves the points collected by inserimentoLinea, which sit right after the last shape in
		/// PL, into selected_linea at position insert_point. They are copied aside first because
		/// the shift below runs over their slots.
		/// </summary>
		private void inserimentoLinea2()
		{
			// array of Points punti inseriti
			// copia in appoggio le coordinate dei punti inseriti
			if (newVertices == 0) return;

			// calcola il vettore dei nuovi punti
			Point[] newPoints = new Point[newVertices];
			int ipt = nShapes - 1;                     // get last index
			int nVertices1 = vectShapes[ipt].nVertices;
			int j = vectShapes[ipt].pntpL + nVertices1;
			for (int k = 0; k < newVertices; k++)
			{
				newPoints[k] = PL[j];
				j++;
			}

			int n1 = vectShapes[ipt].pntpL + nVertices1 + newVertices - 1;
			int ii = insNodiDlg.insert_point;
			int n = vectShapes[selected_linea].pntpL + ii;
			// Moves the block from the insert position to the last collected point up by
			// newVertices. It walks from the top down so no point is overwritten before it is
			// copied. Example: selected line pntpL 40, insert_point 5, last shape pntpL 120 with 8
			// vertices and 3 new points give n 45 and n1 130. PL[45..130] moves to PL[48..133],
			// and the new points fill PL[45..47].
			for (int i1 = n1; i1 >= n; i1--) PL[i1 + newVertices] = PL[i1];
			for (int i1 = 0; i1 < newVertices; i1++) PL[i1 + n] = newPoints[i1];

			vectShapes[selected_linea].nVertices = vectShapes[selected_linea].nVertices + newVertices;

			// Every shape after the selected one had its vertices moved up by the same count, so
			// its pntpL follows. If the selected line is the last shape, the loop does nothing.
			for (int i = selected_linea + 1; i <= ipt; i++)
				vectShapes[i].pntpL = vectShapes[i].pntpL + newVertices;

			// riquadro della linea: lunghezza_sentiero non lo aggiorna se manca una curva di livello
			vectShapesPointAB(selected_linea);
			// ricalcola la lunghezza
			lunghezza_sentiero();
		}


		//**********************
		private void selezioneTesto(PointF Hit)
		{
			//***********************************************************
			int neighborhood = (int)(20.0f / scalaX);
			// Picks the first text whose anchor XX lies strictly within 20 pixels, in map units,
			// of Hit. It compares squared distances, so no square root is needed. For example,
			// scalaX 0.5 gives radius 40 and limit 1600. When scalaX exceeds 20 the radius
			// truncates to 0 and no text matches.
			int nh = neighborhood * neighborhood;
			int diffX = 0;
			int diffY = 0;

			int i;
			for (i = 0; i < nShapesT; i++)
			{
				diffX = vectShapesT[i].XX.X - (int)Hit.X;
				diffY = vectShapesT[i].XX.Y - (int)Hit.Y;
				if ((diffX * diffX + diffY * diffY) < nh) break;
			}
			if (i < nShapesT)
			{
				// On a hit, Select_flag 3 records a text selection and panel1 becomes a drop
				// target. A red MyControlTesto overlay is then placed over the text for dragging,
				// and ctx keeps it.
				i_selected = i;
				Select_flag = 3;
				DragDropHandler.RegisterControl(panel1, true, true);
				int pntSimb = vectShapesT[i].pntSimb;

				SolidBrush brush = new SolidBrush(vectT[pntSimb].icolor);
				System.Drawing.Font hFont = vectT[pntSimb].iFont;
				float gmRotation = -vectShapesT[i].GMrotation;
				string testo = vectShapesT[i].testo;
				float w = 16 + dc0.MeasureString(testo, hFont).Width;
				float h = 6 + dc0.MeasureString(testo, hFont).Height;

				MyControlTesto testo1 = new MyControlTesto();
				testo1.Parent = panel1;
				testo1.Visible = true;

				testo1.colore = Color.Red;
				testo1.myFont = hFont;
				testo1.angolo = gmRotation;

				// The width is overwritten with the height, so the overlay is h by h whatever the
				// text length.
				w = h; 
				Size testoSize = new Size((int)w, (int)h);
				Point testoPoint = new Point(0, 0);
				double t1x = (vectShapesT[i].XX.X - Xmin) * scalaX + Xoff;
				double t1y = (vectShapesT[i].XX.Y - Ymin) * scalaY + Yoff;
				// ruotato di +alpha come la mappa (MyControlTesto.completedDrag ruota di -alpha)
				double tAl = alpha * Math.PI / 180.0;
				testoPoint.X = (int)(t1x * Math.Cos(tAl) - t1y * Math.Sin(tAl));
				testoPoint.Y = (int)(t1x * Math.Sin(tAl) + t1y * Math.Cos(tAl));

				// Lifting by h puts the overlay's bottom edge at the anchor's screen position.
				testoPoint.Y = testoPoint.Y - (int)h;

				testo1.Location = testoPoint;
				testo1.Size = testoSize;
				testo1.testo = testo;
				DragDropHandler.RegisterControl(testo1, false, false);
				ctx = testo1;
				return;
			}
			MessageBox.Show("nessun oggetto selezionato");
			return;

		}


		/// <summary>
		/// Clears any text selection, leaves Hit in the shared HitM field and opens SelezTesto. The
		/// panel is repainted only when the dialog ends with OK.
		/// </summary>
		private void selezioneTesto1(Point Hit)
		{
			i_selected = -1;
			HitM = Hit;
			SelezTesto selezTesto = new SelezTesto();
			if (selezTesto.ShowDialog() == DialogResult.OK) panel1.Invalidate();
		}
		

		/// <summary>
		/// Collects in the shared ipt array up to 50 visible point symbols, skipping simbolo 0,
		/// that lie within 20 pixels of Hit. It uses the same squared-distance test as
		/// selezioneTesto and stops with a message at the 50th match.
		/// </summary>
		private void selezionePoint(PointF Hit)
		{
			int nsel = 0;
			int max_i = 50;
			ipt = new int[max_i];

			//***********************************************************
			int neighborhood = (int)(20.0f / scalaX);
			int nh = neighborhood * neighborhood;
			int diffX = 0;
			int diffY = 0;

			for (int i = 0; i < nShapesP; i++)
			{
				int pnt = vectShapesP[i].pntSimb;
				if (vectP[pnt].visib == 0) continue;
				if (vectP[pnt].simbolo == 0) continue;
				diffX = vectShapesP[i].XX.X - (int)Hit.X;
				diffY = vectShapesP[i].XX.Y - (int)Hit.Y;
				if ((diffX * diffX + diffY * diffY) < nh)
				{
					ipt[nsel] = i;
					nsel++;
					if (nsel == max_i)
					{
						MessageBox.Show("superato limite vettore ipt :" + max_i.ToString()); break;
					}
				}
			}
			if (nsel == 0)
			{
				MessageBox.Show("nessun oggetto selezionato");
				return;
			}
			// With several matches, the candidate indices go as strings into lpt and InfoDialog10
			// runs with option 1. The choice is read back through selElem. Cancelling clears
			// isel_selected, tipo_selezione and Select_flag.
			if (nsel > 1)
			{
				isel_selected = nsel;
				lpt = new string[nsel];
				  

				int k = 0;
				for (int i = 0; i < nsel; i++)
				{
					int j = ipt[i];
					if (j < 0) continue;
					lpt[k] = j.ToString();
					k++;
				}
				InfoDialog10.option = 1;
				InfoDialog10 infoDialog1 = new InfoDialog10();

				if (infoDialog1.ShowDialog() == DialogResult.OK)
				{
					i_selected = int.Parse(lpt[selElem]);
				}
				else
				{
					isel_selected = 0;
					tipo_selezione = 0;
					Select_flag = 0;
					return;
				}
			}
			if (nsel == 1)
			{
				i_selected = ipt[0];
			}
			//basterebbe selezionare l'elemento vicino senza mettersi in modalità selezioneTesto
			// a questo punto la selezioneTesto e' spostata su selezionePoint
			// cosi posso trattare in modo similare l'uscita dal move

			Select_flag = 4;
			// Select_flag 4 marks a point selection. The overlay is a red 16x16 MyControlPoint
			// carrying the symbol code, font, rotation and image path for dragging.
			int pntSimb = vectShapesP[i_selected].pntSimb;

			int simbolo =vectP[pntSimb].simbolo;
			DragDropHandler.RegisterControl(panel1, true, true);

			SolidBrush brush = new SolidBrush(vectP[pntSimb].icolor);
			System.Drawing.Font hFont = vectP[pntSimb].iFont;
			float gmRotation = -vectShapesP[i_selected].GMrotation;
			string file = vectP[pntSimb].fileName;
			string fileImag = string.Empty;
			// fileImag stays empty when the symbol has no file name. Otherwise it is bitmapFolder
			// followed by the trimmed name.
			if (!string.IsNullOrEmpty(file))
			{
				file = file.Trim();

				fileImag = FormIniz.bitmapFolder;
				fileImag += file;
				string c = vectP[pntSimb].fontDescr;
			}


			float w = 16;
			float h = 16;

			MyControlPoint point1 = new MyControlPoint();
			point1.Parent = panel1;
			point1.Visible = true;

			point1.colore = Color.Red;
			point1.myFont = hFont;
			point1.angolo = gmRotation;
			point1.fileImag = fileImag;
			point1.codice = simbolo;

			w = h;
			Size pointSize = new Size((int)w, (int)h);
			Point pointPoint = new Point(0, 0);

			// The overlay's corner is the symbol's screen position rotated by +alpha around the
			// origin. Unlike the text overlay it is not lifted, so its top-left sits on the point.
			double betaa = (alpha * Math.PI / 180.0);
			double sinAl = Math.Sin(betaa);
			double cosAl = Math.Cos(betaa);

			double p1x = (vectShapesP[i_selected].XX.X - Xmin) * scalaX + Xoff;
			double p1y = (vectShapesP[i_selected].XX.Y - Ymin) * scalaY + Yoff;

			double R1x = p1x * cosAl - p1y * sinAl;
			double R1y = p1x * sinAl + p1y * cosAl;

			pointPoint.X = (int)R1x;
			pointPoint.Y = (int)R1y;


			point1.Location = pointPoint;
			point1.Size = pointSize;

			DragDropHandler.RegisterControl(point1, false, false);
			ctx = point1;
		}

		/// <summary>
		/// Works like selezioneTesto1 for point symbols, with SelezPoint.iniz set to 1 before the
		/// dialog is created.
		/// </summary>
		private void selezionePoint1(Point Hit)
		{
			i_selected = -1;
			HitM = Hit;
			SelezPoint.iniz = 1;
			SelezPoint selezPoint = new SelezPoint();
			if (selezPoint.ShowDialog() == DialogResult.OK) panel1.Invalidate();
		}

		/// <summary>
		/// First click of area selection. Pass one keeps visible areas whose box PointA..PointB
		/// contains Hit, edges included, and sets their selected flag. Pass two keeps those whose
		/// symbol is selected and visible and that have a vertex strictly within 18 pixels of Hit
		/// on both axes. Survivors are drawn in red with the window outline. One survivor is
		/// offered for confirmation; several wait for a second click in selezioneArea1.
		/// </summary>
		private void selezioneArea(PointF Hit)
		{
			int nsel = 0;
			int max_i = 200;
			ipt = new int[max_i];

			int Xa;
			int Ya;
			int Xb;
			int Yb;
			int ii;
			int i1, k;
			Rectangle circle1;
			Pen penr;
			int kk;

			//******************************************
			// trova tutte le aree interessate
			for (int i = 0; i < nShapesA; i++)
			{
				int pntSimb1 = vectShapesA[i].pntSimb;
				if (vectA[pntSimb1].visib == 0) continue;

				if (Hit.X < vectShapesA[i].PointA.X) continue;
				if (Hit.X > vectShapesA[i].PointB.X) continue;
				if (Hit.Y < vectShapesA[i].PointA.Y) continue;
				if (Hit.Y > vectShapesA[i].PointB.Y) continue;
				
				vectShapesA[i].selected = 1;
								ipt[nsel] = i;
				nsel++;
				if (nsel == max_i)
				{
					MessageBox.Show("superato limite vettore ipt :" + max_i.ToString()); 
					break;
				}
			}

			// //*************************************
			idiff = (int)(18.0 / scalaX);
			Xa = (int)(Hit.X - idiff);
			Ya = (int)(Hit.Y - idiff);
			Xb = (int)(Hit.X + idiff);
			Yb = (int)(Hit.Y + idiff);

			int nVertices;
			int pnt;
			int pntSimb;
			int m = 0;

			for (int i = 0; i < nsel; i++)
			{
				int mj = ipt[i];
				if (mj < 0) continue;
				nVertices = vectShapesA[mj].nVertices;
				pnt = vectShapesA[mj].pntPA;
				pntSimb = vectShapesA[mj].pntSimb;
				// Indices that are rejected are stored as -index - 1 so they are skipped later while
				// their slot stays in place; area 0 becomes -1.
				if (vectA[pntSimb].selected == 0) { ipt[i] = -mj - 1; continue; }
				if (vectA[pntSimb].visib == 0) { ipt[i] = -mj - 1; continue; }
				for (ii = 0; ii < nVertices; ii++)
				{
					int k1 = 0;
					if (PA[pnt].X > Xa && PA[pnt].X < Xb) k1++;
					if (PA[pnt].Y > Ya && PA[pnt].Y < Yb) k1++;
					if (k1 == 2) break;
					pnt++;
				}
				if (ii < nVertices) m++;
				else                ipt[i] = -mj - 1;

			}
			//*******************************************************
			if (m == 0)
			{
				MessageBox.Show("non trovata nessuna area che comprenda il punto selezionato");
				panel1.Invalidate();
				return;
			}
			//***************************
			dc0.RotateTransform(alpha);
			// The window outline has its corner at Xa, Yb and a side of 2*idiff used directly as
			// pixels. It is drawn under the same rotation as the areas.
			i1 = (int)((Xa - Xmin) * scalaX) + Xoff;
			k = (int)((Yb - Ymin) * scalaY) + Yoff;
			circle1 = new Rectangle(i1, k, 2*idiff, 2*idiff);
			penr = new Pen(Color.Red, 1.0f);
			dc0.DrawRectangle(penr, circle1);

			for (int i = 0; i < nsel; i++)
			{
				kk = ipt[i];
				if (kk < 0) continue;
				drawArea(kk,0);
			}
			dc0.ResetTransform();

			//*********************************
			if (m > 1)
			{
				// nsel, not m, is kept, because the ipt slots of rejected areas stay in place as
				// negative entries and the second pass must walk all of them.
				isel_selected = nsel;


				// idiff is reset to 10 pixels in map units, and selezioneArea1 shrinks it by
				// another 3 pixels. For example, scalaX 0.5 gives 20 and then 14.
				idiff = (int)(10.0 / scalaX);
				return;
			}
			if (m == 1)
			{
				string message = "selezione area";
				// On Yes, the first non-negative entry of ipt is the single survivor. It becomes
				// selected_area with Select_flag 1. On No only a repaint happens.
				if (MessageBox.Show("è l'area cercata?", message, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					int jj = 0;
					for (int i = 0; i < nsel; i++)
					{
						jj = ipt[i];
						if (jj >= 0) break;
					}
					selected_area = jj;
					Select_flag = 1;
					panel1.Invalidate();
					isel_selected = 0;
					return;
				}
				else panel1.Invalidate();
			}

		}

			/// <summary>
			/// Second click after selezioneArea left several candidates. The red highlights are
			/// first redrawn in each area's own color. The survivors are then retested with the
			/// smaller idiff around the new Hit, marking rejected slots negative as before.
			/// </summary>
			private void selezioneArea1(Point Hit)
		{
			int nsel = isel_selected;

			dc0.RotateTransform(alpha);
			//******************
			int kk;
			for (int i = 0; i < nsel; i++)
			{
				kk = ipt[i];
				if (kk < 0) continue;
				drawArea(kk, 1);
			}
			dc0.ResetTransform();

			//******************************************
			// idiff for neighborhood
			idiff -= (int)(3.0 / scalaX);
			int Xa = Hit.X - idiff;
			int Ya = Hit.Y - idiff;
			int Xb = Hit.X + idiff;
			int Yb = Hit.Y + idiff;
			int kz = 0;
			for (int i = 0; i < nsel; i++)
			{
				int mj = ipt[i];
				if (mj < 0) continue;
				int nVertices = vectShapesA[mj].nVertices;
				int pnt = vectShapesA[mj].pntPA;
				int pntSimb = vectShapesA[mj].pntSimb;
				if (vectA[pntSimb].selected == 0) { ipt[i] = -mj - 1; continue; }
				if (vectA[pntSimb].visib == 0) { ipt[i] = -mj - 1; continue; }
				int ii; 
				for (ii = 0; ii < nVertices; ii++)
				{
					int k1 = 0;
					if (PA[pnt].X > Xa && PA[pnt].X < Xb) k1++;
					if (PA[pnt].Y > Ya && PA[pnt].Y < Yb) k1++;
					if (k1 == 2) break;
					pnt++;
				}
				if (ii < nVertices) kz++;
				else                ipt[i] = -mj - 1;

			}
			//*******************************************************
			if (kz == 0)
			{
				MessageBox.Show("non trovata nessuna linea che comprenda il punto selezionato - 2");
				isel_selected = 0;
				tipo_selezione = 0;
				panel1.Invalidate();
				return;
			}
			//***************************
			dc0.RotateTransform(alpha);
			Point P1;
			P1 = default(Point);
			P1.X = (int)((Xa - Xmin) * scalaX) + Xoff;
			P1.Y = (int)((Yb - Ymin) * scalaY) + Yoff;
			Size size1 = new Size(2 * idiff, 2 * idiff);
			Rectangle circle1 = new Rectangle(P1, size1);
			Pen penr = new Pen(Color.Red, 1.0f);
			dc0.DrawRectangle(penr, circle1);

			for (int i = 0; i < nsel; i++)
			{
				kk = ipt[i];
				if (kk < 0) continue;
				drawArea(kk,0);
			}
			dc0.ResetTransform();

			//*********************************
			if (kz == 1)
			{
				// A single survivor is confirmed as in selezioneArea. Answering Yes sets
				// selected_area and Select_flag 1.
				string message = "selezione linea";
				if (MessageBox.Show("è la linea cercata?", message, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					int jj = 0;
					for (int i = 0; i < nsel; i++)
					{
						jj = ipt[i];
						if (jj >= 0) break;
					}
					selected_area = jj;
					Select_flag = 1;
					panel1.Invalidate();
					isel_selected = 0;
				}
			}
			if (kz > 1)
			{
				// Several survivors are listed through lpt with InfoDialog10 option 2. OK selects
				// the entry at selElem; cancel clears the selection state.
				isel_selected = kz;
				lpt = new string[kz];


				int k = 0;
				for (int i = 0; i < nsel; i++)
				{
					int j = ipt[i];
					if (j < 0) continue;
					lpt[k] = j.ToString();
					k++;
				}
				InfoDialog10.option = 2;
				InfoDialog10 infoDialog1 = new InfoDialog10();

				if (infoDialog1.ShowDialog() ==
					DialogResult.OK)
				{
					selected_area = int.Parse(lpt[selElem]);
					Select_flag = 1;
					panel1.Invalidate();
					isel_selected = 0;
					tipo_selezione = 0;
				}
				else
				{
					isel_selected = 0;
					tipo_selezione = 0;
					Select_flag = 0;
					panel1.Invalidate();
					return;
				}
			}
		}

		//*******************************************
		private void drawArea(int ipt, int opt)
		{
			// Outlines area ipt on dc0, each part separately. parts holds each part's start offset
			// within the area's PA range, followed by a final entry n. One part gives {0, n};
			// several are read from Parts_string, so "0,10,25" with n 40 gives {0,10,25,40}. opt 1
			// uses the symbol's own color; other values draw in red.
			char[] delimiterP1 = { ',', '/' };
			string[] fields;
			NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;
			int i, j, k;

			int n = vectShapesA[ipt].nVertices;
			int pnt = vectShapesA[ipt].pntPA;


			int NPARTS = vectShapesA[ipt].nParts;
			int[] parts = new int[NPARTS + 1];
			if (NPARTS == 1)
			{
				parts[0] = 0;
				parts[1] = n;
			}
			else
			{
				fields = vectShapesA[ipt].Parts_string.Split(delimiterP1);
				for (i = 0; i < NPARTS; i++) parts[i] = int.Parse(fields[i]);
				parts[NPARTS] = n;
			}


			int pntSimb = vectShapesA[ipt].pntSimb;
			if (vectA[pntSimb].selected == 0) return;
			if (vectA[pntSimb].visib == 0) return;
			Color color;
			color = default(Color);
			if (opt == 1)
			{
				// da quello che e arrivato dal menu toprow
				color = vectA[pntSimb].icolor;
			}
			else
			{
				// quello PARAMETRICO < == ( SELEZIONE )   
				color = Color.Red;

			}

			int penType = vectA[pntSimb].codice_bordo;
			string bordo = vectA[pntSimb].bordo;
			float[] pattern = new float[2];
			int posBarra;
			float width = 0.0f;




			// codice_bordo 1 reads the width before '/'. Code 5 reads dash, gap and width:
			// "3,2,1.5/..." gives pattern {3,2} and width 1.5. Other codes, or a width of 0, draw
			// nothing.
			switch (penType)
			{
				default: width = 0; break;
				case 1:                                   // 1
					posBarra = bordo.IndexOf('/');
					width = float.Parse(bordo.Substring(0, posBarra), nfi);
					break;

				case 5:
					posBarra = bordo.IndexOf('/');
					fields = bordo.Substring(0, posBarra).Split(delimiterP1);
					width = float.Parse(fields[2], nfi);
					pattern[0] = float.Parse(fields[0], nfi);
					pattern[1] = float.Parse(fields[1], nfi);
					break;

			}
			if (width == 0) return;
			// Red selection outlines come out one pixel wider than the normal border, so 1.5
			// becomes 2.5. A symbol color equal to Color.Red is widened as well.
			if (color == Color.Red) width = width + 1;
			Pen pen1 = new Pen(color, width);


			if (pattern[0] > 0) pen1.DashPattern = pattern;

			Point[] pp = new Point[1];
			for ( j = 0; j < NPARTS; j++)
			{
				pnt = vectShapesA[ipt].pntPA + parts[j];
				int namp = parts[j + 1] - parts[j];
				pp = new Point[namp];
				for ( i = 0; i < namp; i++)
				{
					pp[i].X = (int)((PA[pnt].X - Xmin) * scalaX) + Xoff;
					pp[i].Y = (int)((PA[pnt].Y - Ymin) * scalaY) + Yoff;
					Rectangle r1 = new Rectangle(pp[i].X, pp[i].Y, 4, 4);

					dc0.DrawEllipse(pen1, r1);
					// The first vertex of every part gets an extra 8x8 ring, showing where each
					// part starts.
					if (i == 0)
					{
						Rectangle r11 = new Rectangle(pp[i].X, pp[i].Y, 8, 8);
						dc0.DrawEllipse(pen1, r11);


					}
					pnt = pnt + 1;
				}
				// DrawCurve draws an open spline, so a closing segment back to the first vertex
				// appears only if the part repeats that vertex.
				dc0.DrawCurve(pen1, pp);
			}
		}

	}
}
