/*
 * Tests of line editing on the map view of sheet 047012. They call ViewQ's private mouse and paint
 * handlers through reflection and check the static state those handlers change: the PL vertex
 * array, vectShapes, vectS, the selection fields and Save.modificaLinea. Answers for the dialogs
 * and message boxes are registered with Ambiente.Rispondi before the action that opens them. Mouse
 * turns a map point into the panel1 pixel whose inverse (Mappa) lands closest to it, and returns
 * the map point the handler really received. Every test starts with Prepara and Apri because
 * ViewQ's state is static.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TorbeVia;
using Xunit;

namespace TorbeVia.Tests
{
    /// <summary>
    /// Line editor of the map view (Selezione > Linea, Aggiunta > linea) on sheet 047012:
    /// shape 0 is a 9-vertex contour (numID 1), shape 3 "sentiero 1" (numID 4, 6 vertices),
    /// shape 7 "sentiero 3" (numID 8, 4 vertices, the last).
    /// </summary>
    public class LineeTests
    {
        /// <summary>
        /// Calls an instance method by name, whether public or not. This is how the tests reach
        /// event handlers such as panel1_MouseDown. The arguments must match the handler's
        /// parameters, here always a sender and event args.
        /// </summary>
        private static object Privato(object o, string nome, params object[] arg)
        {
            return o.GetType().GetMethod(nome, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, arg);
        }

        private static Panel Pannello(ViewQ v)
        {
            // The handlers get panel1 as their sender, and the tests also read its size and child
            // controls.
            return (Panel)typeof(ViewQ).GetField("panel1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(v);
        }

        // converts a panel1 pixel to the map as panel1_MouseDown does
        private static Point Mappa(int x, int y)
        {
            // The inverse of the view transform. The pixel is rotated by -alpha degrees, the
            // offsets are removed, then the result is divided by the scale and shifted by
            // Xmin/Ymin. Both int casts truncate, so with scalaX 0.1 about ten map units fall on
            // one pixel.
            double t = -ViewQ.alpha * Math.PI / 180;
            int vx = (int)(x * Math.Cos(t) - y * Math.Sin(t)) - ViewQ.Xoff;
            int vy = (int)(x * Math.Sin(t) + y * Math.Cos(t)) - ViewQ.Yoff;
            return new Point((int)(vx / ViewQ.scalaX) + ViewQ.Xmin, (int)(vy / ViewQ.scalaY) + ViewQ.Ymin);
        }

        /// <summary>Mouse event on panel1 at the pixel nearest to the map point p.</summary>
        private static Point Mouse(ViewQ v, string handler, Point p, MouseButtons b = MouseButtons.Left)
        {
            // The forward transform, used as a first guess: map units go to unrotated pixels
            // through Xmin, scala and Xoff, and are then rotated by +alpha. Truncation can leave
            // this guess a pixel or so off.
            double a = ViewQ.alpha * Math.PI / 180;
            double x = (p.X - ViewQ.Xmin) * ViewQ.scalaX + ViewQ.Xoff;
            double y = (p.Y - ViewQ.Ymin) * ViewQ.scalaY + ViewQ.Yoff;
            int x0 = (int)(x * Math.Cos(a) - y * Math.Sin(a)), y0 = (int)(x * Math.Sin(a) + y * Math.Cos(a));
            Point e = new Point(x0, y0);
            // Searches the 5×5 pixels around the guess for the one whose Mappa lies nearest to p.
            // A later pixel replaces e only if it is strictly nearer, so ties keep the earlier
            // pixel.
            for (int i = x0 - 2; i <= x0 + 2; i++)
                for (int j = y0 - 2; j <= y0 + 2; j++)
                    if (dist(Mappa(i, j), p) < dist(Mappa(e.X, e.Y), p)) e = new Point(i, j);
            Privato(v, handler, Pannello(v), new MouseEventArgs(b, 1, e.X, e.Y, 0));
            // Tests compare vertices with this returned point, not with p, because the handler
            // only ever sees the pixel's map point.
            return Mappa(e.X, e.Y);
        }

        private static double dist(Point a, Point b)
        {
            // Manhattan distance, which is enough for ranking candidate pixels.
            return Math.Abs(a.X - b.X) + Math.Abs(a.Y - b.Y);
        }

        // panel1_Paint into a bitmap: the pixels that are not white
        private static int PixelMappa(ViewQ v)
        {
            // Paints the view the same way panel1_Paint does, then counts non-white pixels on
            // every second column and row. This samples a quarter of the area, so "> 1000" means
            // at least about 4000 coloured pixels in the full image.
            Panel p = Pannello(v);
            using (Bitmap b = new Bitmap(p.Width, p.Height))
            using (Graphics g = Graphics.FromImage(b))
            {
                Privato(v, "panel1_Paint", p, new PaintEventArgs(g, p.ClientRectangle));
                int n = 0;
                for (int x = 0; x < b.Width; x += 2)
                    for (int y = 0; y < b.Height; y += 2)
                        if (b.GetPixel(x, y).ToArgb() != Color.White.ToArgb()) n++;
                return n;
            }
        }

        private static Point Vertice(int linea, int k)
        {
            // PL holds the vertices of all shapes one after another, and a shape's run starts at
            // pntpL. k is not checked against nVertices, so an index past the end reads the next
            // shape's vertices.
            return ViewQ.PL[ViewQ.vectShapes[linea].pntpL + k];
        }

        /// <summary>
        /// Selezione > Linea > tramite identificativo, then the operation in Linea_dlg; then the
        /// answers to what follows while the dialogs close.
        /// </summary>
        private static void Seleziona(int numID, string operazione, params Func<Form, bool>[] poi)
        {
            // The identifier text is set first, and OK is posted with BeginInvoke so it runs once
            // the dialog's modal loop has started. Linea_dlg and the poi answers serve the dialogs
            // that open while dlgIdentificativo closes.
            Ambiente.Rispondi(Ambiente.Dialogo<dlgIdentificativo>(f =>
            {
                Ambiente.Trova<TextBox>(f, t => true).Text = numID.ToString();
                f.BeginInvoke((Action)(() => Ambiente.Clic(f, "button1_Click")));
            }));
            Ambiente.Rispondi(Ambiente.Dialogo<Linea_dlg>(f =>
            {
                Ambiente.Trova<RadioButton>(f, r => r.Text == operazione).Checked = true;
                Ambiente.Clic(f, "button1_Click");
            }));
            foreach (Func<Form, bool> r in poi) Ambiente.Rispondi(r);
            // This ShowDialog is the dialog the first answer fills in, so the whole selection runs
            // inside the call.
            Assert.Equal(DialogResult.OK, new dlgIdentificativo().ShowDialog());
        }

        // the first vertex of the sheet's trails is outside every contour line: lunghezza_sentiero
        // says so twice and leaves length and height as they are
        private static void NessunaCurva()
        {
            // One OK for each of the two messages.
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK));
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK));
        }

        // File > Salvataggio over 047012.zip, then the sheet opened again
        internal static void SalvaERiapri(ViewQ v)
        {
            // A file name, then OK for "overwrite?" and OK for "done". Apri reloads the static
            // ViewQ state from the zip, so any asserts after this call read what was stored, not
            // what was in memory.
            Ambiente.Rispondi(Ambiente.NomeFile(FormIniz.cartellaElementi + "047012.zip"));
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK));     // sovrascrivere?
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK));     // salvataggio completato
            new Save().SaveFile(v);
            Ambiente.Apri("047012");
        }

        /// <summary>
        /// Returns the answer instead of registering it, so a caller can pass it to Seleziona or to
        /// Rispondi. The combo gets the symbol code, textBox1 the name and textBox2 the height.
        /// </summary>
        private static Func<Form, bool> Attributi(string codice, string nome, string quota)
        {
            return Ambiente.Dialogo<SelezLinea>(f =>
            {
                Ambiente.Trova<ComboBox>(f, c => true).Text = codice;
                Ambiente.Trova<TextBox>(f, t => t.Name == "textBox1").Text = nome;
                Ambiente.Trova<TextBox>(f, t => t.Name == "textBox2").Text = quota;
                Ambiente.Clic(f, "button1_Click");
            });
        }

        [Fact]
        public void SelezioneMouse_unaLinea_Linea_dlgImpostaLOperazione()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            Ambiente.Clic(new MainWindow(), "tramiteMouseToolStripMenuItem_Click");
            // Non-zero values are set beforehand so the asserts below show that picking a line
            // resets them.
            ViewQ.splitNodo = 3;
            ViewQ.deleted_points = 2;
            string testo = null;
            // The Yes answer is for a message shown before Linea_dlg.
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.Yes));
            Ambiente.Rispondi(Ambiente.Dialogo<Linea_dlg>(f =>
            {
                testo = Ambiente.TestoDi(f);
                Ambiente.Trova<RadioButton>(f, r => r.Text == "suddivisione linea").Checked = true;
                Ambiente.Clic(f, "button1_Click");
            }));

            Mouse(v, "panel1_MouseDoubleClick", Vertice(7, 1));

            // The dialog shows identifier 8 while selected_linea is 7: on this sheet a shape's
            // index is its numID minus one. The "suddivisione linea" radio gives option_selected
            // 8.
            Assert.Contains("identificativo: 8", testo);
            Assert.Equal(7, ViewQ.selected_linea);
            Assert.Equal(2, ViewQ.Select_flag);
            Assert.Equal(8, ViewQ.option_selected);
            Assert.Equal(0, ViewQ.splitNodo);
            Assert.Equal(0, ViewQ.deleted_points);
        }

        [Fact]
        public void SelezioneMouse_dueLinee_InfoDialog10SceglieLaRiga()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            Ambiente.Clic(new MainWindow(), "tramiteMouseToolStripMenuItem_Click");
            // shape 7 ends on vertex 2 of shape 3: both are near the point
            Point p = new Point(Vertice(3, 2).X - 10, Vertice(3, 2).Y + 10);
            // The answers below are registered after the double-click, so it is the MouseDown at
            // the same point that opens InfoDialog10 and Linea_dlg.
            Mouse(v, "panel1_MouseDoubleClick", p);
            string elenco = null;
            Ambiente.Rispondi(Ambiente.Dialogo<InfoDialog10>(f =>
            {
                // Each row of the list starts with a numID and a space, so "4 " is shape 3 and "8
                // " is shape 7. Choosing row 1 picks shape 7, and selElem records that row.
                ListBox l = Ambiente.Trova<ListBox>(f, x => true);
                elenco = string.Join("|", l.Items.Cast<string>());
                l.SelectedIndex = 1;
                Ambiente.Clic(f, "button1_Click");
            }));
            // OK without changing the radio gives option_selected 1.
            Ambiente.Rispondi(Ambiente.Dialogo<Linea_dlg>(f => Ambiente.Clic(f, "button1_Click")));

            Mouse(v, "panel1_MouseDown", p);

            Assert.StartsWith("4 ", elenco);
            Assert.Contains("|8 ", elenco);
            Assert.Equal(1, ViewQ.selElem);
            Assert.Equal(7, ViewQ.selected_linea);
            Assert.Equal(1, ViewQ.option_selected);
        }

        [Fact]
        public void Identificativo_selezionaLaLinea()
        {
            Ambiente.Prepara("047012");
            Ambiente.Apri("047012");

            // numID 5 selects shape index 4. tipo_selezione 2 marks a selection made by
            // identifier, and "cancellazione vertici" gives option 2.
            Seleziona(5, "cancellazione vertici");

            Assert.Equal(4, ViewQ.selected_linea);
            Assert.Equal(2, ViewQ.Select_flag);
            Assert.Equal(2, ViewQ.tipo_selezione);
            Assert.Equal(2, ViewQ.option_selected);
        }

        [Fact]
        public void SpostamentoVertice_trascinandoLaManiglia()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            Seleziona(4, "spostamento vertice");
            Point prima = Vertice(3, 2);

            // Clicking the vertex puts one MyControlLinea handle on panel1; Single fails if there
            // are none or several.
            Mouse(v, "panel1_MouseDown", prima);
            MyControlLinea h = Pannello(v).Controls.OfType<MyControlLinea>().Single();
            // A drag in the handle's own coordinates from (2,2) to (42,22): 40 px right and 20 px
            // down. This becomes 40/scalaX and 20/scalaY map units, with ±8 of slack for
            // truncation. With scalaX 0.1, for example, the expected shift is 400 ± 8.
            Privato(h, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
            Privato(h, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 42, 22, 0));
            Privato(h, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 42, 22, 0));

            Point dopo = Vertice(3, 2);
            Assert.InRange(dopo.X - prima.X, 40 / ViewQ.scalaX - 8, 40 / ViewQ.scalaX + 8);
            Assert.InRange(dopo.Y - prima.Y, 20 / ViewQ.scalaY - 8, 20 / ViewQ.scalaY + 8);
            // modifica 1 marks an existing line whose geometry changed.
            Assert.Equal(1, ViewQ.vectShapes[3].modifica);
            Assert.Equal(1, Save.modificaLinea);
            // with the handle on it the view still draws the whole map
            Assert.True(PixelMappa(v) > 1000);
        }

        [Fact]
        public void CancellazioneVertici_dueVertici()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            // The vertices and the start of the next shape are captured before editing, to check
            // against afterwards.
            Point[] p = Enumerable.Range(0, 6).Select(k => Vertice(3, k)).ToArray();
            int inizio4 = ViewQ.vectShapes[4].pntpL;
            Seleziona(4, "cancellazione vertici");

            // Two vertices are marked, then the Yes confirms the deletion when the right-click
            // ends the operation.
            Mouse(v, "panel1_MouseDown", p[1]);
            Mouse(v, "panel1_MouseDown", p[3]);
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.Yes));
            Mouse(v, "panel1_MouseDown", p[0], MouseButtons.Right);

            Assert.Equal(4, ViewQ.vectShapes[3].nVertices);
            Assert.Equal(new[] { p[0], p[2], p[4], p[5] }, Enumerable.Range(0, 4).Select(k => Vertice(3, k)));
            // Shape 4 still starts at the same PL slot, so deleting vertices does not shift the
            // records that follow. modifica 4 marks deletion.
            Assert.Equal(inizio4, ViewQ.vectShapes[4].pntpL);
            Assert.Equal(4, ViewQ.vectShapes[3].modifica);
        }

        [Fact]
        public void InserimentoVertice_dopoIlVerticeScelto()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            Point p2 = Vertice(3, 2), p3 = Vertice(3, 3);
            Point[] dopo4 = Enumerable.Range(0, 4).Select(k => Vertice(4, k)).ToArray();
            Seleziona(4, "inserimento vertici");

            // The first click picks vertex 2; the next click places the new vertex after it. The
            // new point is 60 map units to the side of the p2–p3 midpoint so it is not on the
            // segment.
            Mouse(v, "panel1_MouseDown", p2);
            Point nuovo = Mouse(v, "panel1_MouseDown", new Point((p2.X + p3.X) / 2 + 60, (p2.Y + p3.Y) / 2));
            // Yes confirms the insertion. NessunaCurva answers the two messages about the first
            // vertex lying outside every contour.
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.Yes));
            NessunaCurva();
            Mouse(v, "panel1_MouseDown", nuovo, MouseButtons.Right);

            Assert.Equal(7, ViewQ.vectShapes[3].nVertices);
            Assert.Equal(new[] { p2, nuovo, p3 }, Enumerable.Range(2, 3).Select(k => Vertice(3, k)));
            // The 7-vertex line must not spill into shape 4's vertices in PL.
            Assert.Equal(dopo4, Enumerable.Range(0, 4).Select(k => Vertice(4, k)));
        }

        // a trail of two vertices on the 350 m contour line gets a third one: length and height
        // come from the contour line, with too few vertices for the 5-point smoothing
        [Fact]
        public void InserimentoVertice_sentieroDiDueVertici_lunghezzaEQuota()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            // Shape 4's first two PL slots are overwritten with vertices of the contour, and its
            // count is cut to 2. vectShapesPointAB recomputes the line's box for the new vertices.
            Point a = Vertice(1, 1), b = Vertice(1, 3);                // curva 350
            ViewQ.PL[ViewQ.vectShapes[4].pntpL] = a;
            ViewQ.PL[ViewQ.vectShapes[4].pntpL + 1] = b;
            ViewQ.vectShapes[4].nVertices = 2;
            ViewQ.vectShapesPointAB(4);
            Seleziona(5, "inserimento vertici");

            Mouse(v, "panel1_MouseDown", a);
            // The new vertex is placed on a contour vertex. Because the trail now starts on a
            // contour, no NessunaCurva answers are needed.
            Point nuovo = Mouse(v, "panel1_MouseDown", Vertice(1, 2));
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.Yes));
            Mouse(v, "panel1_MouseDown", nuovo, MouseButtons.Right);

            Assert.Equal(new[] { a, nuovo, b }, Enumerable.Range(0, 3).Select(k => Vertice(4, k)));
            Assert.Equal("350", ViewQ.vectShapes[4].quota);
            // The expected length is the rounded sum of the two Euclidean segments, stored as
            // text. For example a=(0,0), nuovo=(3,4), b=(6,8) gives 5+5 = "10".
            Assert.Equal(Math.Round(Math.Sqrt(Math.Pow(nuovo.X - a.X, 2) + Math.Pow(nuovo.Y - a.Y, 2)) + Math.Sqrt(Math.Pow(b.X - nuovo.X, 2) + Math.Pow(b.Y - nuovo.Y, 2))).ToString(),
                ViewQ.vectShapes[4].lunghezza);
        }

        [Fact]
        public void Attributi_codiceNuovoDallaTabellaSimboli()
        {
            Ambiente.Prepara("047012");
            Ambiente.Apri("047012");
            // Linea_dlg's OK repaints the view, and the paint opens SelezLinea for option 4, once
            int aperture = 1;
            Seleziona(4, "modifica attributi", Attributi("5L000MU", "muro a secco", "812"),
                Ambiente.Dialogo<SelezLinea>(f => { aperture++; f.DialogResult = DialogResult.Cancel; }));
            MainWindow.formViewQQ.Refresh();

            // Shape 3 now points to a symbol with the new code. Its penType 1 comes from the
            // symbol table, not from the dialog.
            ViewQ.SimbL s = ViewQ.vectS[ViewQ.vectShapes[3].pntSimb];
            Assert.Equal("5L000MU", s.codice);
            Assert.Equal("muro a secco", s.denom);
            Assert.Equal(1, s.penType);
            Assert.Equal("812", ViewQ.vectShapes[3].quota);
            Assert.Equal(1, ViewQ.vectShapes[3].modifica);
            Assert.Equal(1, Save.modificaLinea);
            // option_selected goes back to 0 once the attributes are applied.
            Assert.Equal(0, ViewQ.option_selected);
            Assert.Equal(1, aperture);
        }

        [Fact]
        public void NuovaLinea_tracciamentoECodice()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            Ambiente.Clic(new MainWindow(), "tracciamentoNuovaLineaToolStripMenuItem_Click");

            // Fixed map coordinates inside the sheet. The points each click actually landed on are
            // kept for comparison.
            Point[] p = new[] { new Point(1649000, 5046500), new Point(1649400, 5046700), new Point(1649800, 5046600) }
                .Select(q => Mouse(v, "panel1_MouseDown", q)).ToArray();
            // The right-click ends the tracing and opens SelezLinea, which this answer fills in.
            Ambiente.Rispondi(Attributi("5L000SE", "sentiero nuovo", "0"));
            Mouse(v, "panel1_MouseDown", p[2], MouseButtons.Right);

            // The new line is appended at index 8 with the next numID, 9. modifica 3 marks a new
            // line, and penType 33 is the table's pen for 5L000SE.
            Assert.Equal(9, ViewQ.nShapes);
            Assert.Equal(3, ViewQ.vectShapes[8].nVertices);
            Assert.Equal(p, Enumerable.Range(0, 3).Select(k => Vertice(8, k)));
            Assert.Equal(9, ViewQ.vectShapes[8].numID);
            Assert.Equal(3, ViewQ.vectShapes[8].modifica);
            Assert.Equal("sentiero nuovo", ViewQ.vectS[ViewQ.vectShapes[8].pntSimb].denom);
            Assert.Equal(33, ViewQ.vectS[ViewQ.vectShapes[8].pntSimb].penType);

            // a vertex moved: the line stays new, is saved and reopens with its vertices
            Seleziona(9, "spostamento vertice");
            Mouse(v, "panel1_MouseDown", p[1]);
            MyControlLinea h = Pannello(v).Controls.OfType<MyControlLinea>().Single();
            Privato(h, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
            Privato(h, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 42, 22, 0));
            Privato(h, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 42, 22, 0));
            // p[1] is read back after the drag, because the exact shift depends on the scale.
            p[1] = Vertice(8, 1);
            Assert.Equal(3, ViewQ.vectShapes[8].modifica);
            SalvaERiapri(v);
            Assert.Equal(9, ViewQ.nShapes);
            Assert.Equal(p, Enumerable.Range(0, 3).Select(k => Vertice(8, k)));
        }

        [Fact]
        public void AmpliamentoUltimaLinea_puntiInCoda()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            Ambiente.Clic(new MainWindow(), "ampliamentoUltimaLineaToolStripMenuItem_Click");
            // The tests call the panel1_MouseEnter handler directly; no real mouse event comes
            // through the handler.
            Privato(v, "panel1_MouseEnter", Pannello(v), EventArgs.Empty);

            // The points go onto the end of the last shape, index 7, which had 4 vertices.
            Point a = Mouse(v, "panel1_MouseDown", new Point(1650500, 5045300));
            Point b = Mouse(v, "panel1_MouseDown", new Point(1650700, 5045100));
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.Yes));
            NessunaCurva();
            Mouse(v, "panel1_MouseDown", b, MouseButtons.Right);

            Assert.Equal(6, ViewQ.vectShapes[7].nVertices);
            Assert.Equal(new[] { a, b }, new[] { Vertice(7, 4), Vertice(7, 5) });
            // the box of the line takes in the new points (Save writes it, the pick filters on it)
            Assert.Equal(new Point(1648800, b.Y), ViewQ.vectShapes[7].PointA);
            Assert.Equal(new Point(b.X, 5045700), ViewQ.vectShapes[7].PointB);
        }

        [Fact]
        public void Suddivisione_treNodi_quattroPartiConIVerticiGiusti()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            Point[] p = Enumerable.Range(0, 9).Select(k => Vertice(0, k)).ToArray();
            Seleziona(1, "suddivisione linea");

            // Nodes at vertices 2, 5 and 7 of the 9 give parts 0–2, 2–5, 5–7 and 7–8. Each node is
            // shared by both neighbouring parts, so the counts are 3, 4, 3 and 2.
            foreach (int k in new[] { 2, 5, 7 }) Mouse(v, "panel1_MouseDown", p[k]);
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.Yes));
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.Yes));
            Mouse(v, "panel1_MouseDown", p[0], MouseButtons.Right);

            // The four parts are appended at indices 8 to 11. Shape 0 stays in the count and is
            // marked with modifica 2.
            Assert.Equal(12, ViewQ.nShapes);
            Assert.Equal(new[] { 3, 4, 3, 2 }, Enumerable.Range(8, 4).Select(i => ViewQ.vectShapes[i].nVertices));
            Assert.Equal(new[] { p[0], p[2], p[5], p[7] }, Enumerable.Range(8, 4).Select(i => Vertice(i, 0)));
            Assert.Equal(2, ViewQ.vectShapes[0].modifica);
        }

        [Fact]
        public void EsportazioneImportazioneTesto_stessiVertici_simboloDallaTabellaSimboli()
        {
            Ambiente.Prepara("047012");
            Ambiente.Apri("047012");
            // the sheet has no 5L000SE symbol: the import takes it from the symbol database
            for (int i = 0; i < ViewQ.nSimb; i++)
                if (ViewQ.vectS[i].codice == "5L000SE") ViewQ.vectS[i].codice = "5L001SE";
            string file = FormIniz.cartellaGPS + "linea.txt";
            ViewQ.selected_linea = 3;
            Ambiente.Rispondi(Ambiente.NomeFile(file));
            // Exports shape 3 (selected_linea) to the file named by the answer.
            ViewQ.esportazione_txt();

            Ambiente.Rispondi(Ambiente.NomeFile(file));
            Ambiente.Clic(new MainWindow(), "importazioneLineaToolStripMenuItem_Click");

            // The file's first line holds the sheet name and the vertex count.
            Assert.Equal("047012 6", File.ReadAllLines(file)[0]);
            Assert.Equal(9, ViewQ.nShapes);
            // The imported line becomes shape 8, with the same six vertices.
            Assert.Equal(Enumerable.Range(0, 6).Select(k => Vertice(3, k)), Enumerable.Range(0, 6).Select(k => Vertice(8, k)));
            ViewQ.SimbL s = ViewQ.vectS[ViewQ.vectShapes[8].pntSimb];
            Assert.Equal("5L000SE", s.codice);
            Assert.Equal(33, s.penType);
            Assert.Equal("6,3,2/ 0.2", s.tratto);
        }

        [Fact]
        public void Salvataggio_eRiapertura_leModificheSonoNellArchivio()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            Point[] p = Enumerable.Range(0, 6).Select(k => Vertice(3, k)).ToArray();
            // Shape 3 loses vertex 4, leaving 5 vertices, and then shape 0 is split at its vertex
            // 4 into two halves of 5.
            Seleziona(4, "cancellazione vertici");
            Mouse(v, "panel1_MouseDown", p[4]);
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.Yes));
            Mouse(v, "panel1_MouseDown", p[0], MouseButtons.Right);
            Seleziona(1, "suddivisione linea");
            Mouse(v, "panel1_MouseDown", Vertice(0, 4));
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.Yes));
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.Yes));
            Mouse(v, "panel1_MouseDown", p[0], MouseButtons.Right);

            SalvaERiapri(v);

            // In memory there are 10 shapes, but after reopening there are 9. The trail is read
            // back at index 2 and the halves at 7 and 8, so the split contour itself is not
            // written.
            Assert.Equal(9, ViewQ.nShapes);
            Assert.Equal(new[] { p[0], p[1], p[2], p[3], p[5] }, Enumerable.Range(0, 5).Select(k => Vertice(2, k)));
            Assert.Equal(new[] { 5, 5 }, new[] { ViewQ.vectShapes[7].nVertices, ViewQ.vectShapes[8].nVertices });
        }

        [Fact]
        public void Salvataggio_lineaRidottaPoiSuddivisaECancellata_recordSeguentiIntegri()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            Point[] p = Enumerable.Range(0, 6).Select(k => Vertice(3, k)).ToArray();
            Point[] dopo = Enumerable.Range(0, 4).Select(k => Vertice(4, k)).ToArray();
            // Shape 3 is cut to 5 vertices and then split at p[2] into p0–p2 and p2, p3, p5, each
            // with 3 vertices.
            Seleziona(4, "cancellazione vertici");
            Mouse(v, "panel1_MouseDown", p[4]);
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.Yes));
            Mouse(v, "panel1_MouseDown", p[0], MouseButtons.Right);
            Seleziona(4, "suddivisione linea");
            Mouse(v, "panel1_MouseDown", p[2]);
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.Yes));
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.Yes));
            Mouse(v, "panel1_MouseDown", p[0], MouseButtons.Right);

            SalvaERiapri(v);

            Assert.Equal(9, ViewQ.nShapes);
            // Shape 4's vertices, now at index 3, come back unchanged. This shows that the records
            // after the shortened and removed line are read intact.
            Assert.Equal(dopo, Enumerable.Range(0, 4).Select(k => Vertice(3, k)));
            Assert.Equal(new[] { 3, 3 }, new[] { ViewQ.vectShapes[7].nVertices, ViewQ.vectShapes[8].nVertices });
        }

        [Fact]
        public void Scarpata_disegnaLeTacche()
        {
            using (Bitmap bmp = new Bitmap(200, 100))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                // Drawing goes into a buffer over the bitmap's graphics, and Render copies it to
                // the bitmap afterwards. scalaXY 1 keeps map units equal to pixels.
                BufferedGraphics buffer = BufferedGraphicsManager.Current.Allocate(g, new Rectangle(0, 0, 200, 100));
                buffer.Graphics.Clear(Color.White);
                ViewQ.scalaXY = 1;
                // A straight horizontal line on row 50 through the middle of the 200×100 image.
                Point[] linea = { new Point(10, 50), new Point(100, 50), new Point(190, 50) };

                new Scarpata1().scarpata(new Pen(Color.Black), linea, 1, 6, 3, 8, buffer, 0, 11);
                buffer.Render(g);
                buffer.Dispose();

                int tacche = 0, sopra = 0;
                // Any pixel with red below 128 counts as drawn. Pixels on row 50 itself are not
                // counted as above the line.
                for (int x = 0; x < 200; x++)
                    for (int y = 0; y < 100; y++)
                        if (bmp.GetPixel(x, y).R < 128)
                        {
                            tacche++;
                            if (y < 50) sopra++;
                        }
                Assert.True(tacche > 20, tacche.ToString());
                // all the ticks, the first and the last too, on the same side of the line
                Assert.Equal(0, sopra);
            }
        }
    }
}
