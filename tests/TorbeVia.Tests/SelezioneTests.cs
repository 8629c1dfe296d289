/*
 * Exercises selection, editing and insertion of map elements in ViewQ. It calls ViewQ's private
 * mouse handlers through reflection at pixel positions computed from map coordinates, then drags
 * the handle controls that ViewQ places on panel1. Dialogs and message boxes opened by these
 * actions are answered by queuing responses with Ambiente.Rispondi before the call that shows
 * them, so the queued answers must follow the order in which the view asks. View state is static
 * on ViewQ, so each test starts from Ambiente.Prepara and Ambiente.Apri. Most tests end by saving
 * the sheet archive, reopening it and checking that the static arrays hold the edited values.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TorbeVia;
using Xunit;

namespace TorbeVia.Tests
{
    /// <summary>
    /// Selezione / Aggiunta elementi in the map view: point symbols, texts, areas, waypoints,
    /// through the view's own mouse handlers and dialogs.
    /// </summary>
    public class SelezioneTests
    {
        /// <summary>
        /// Instance members of either visibility, so the same flags reach handlers such as
        /// panel1_MouseDoubleClick, the panel1 field and Control's protected OnMouse* and OnPaint
        /// methods.
        /// </summary>
        private const BindingFlags P = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        // map point -> panel1 pixel, as the view draws it (scaled, then rotated by alpha)
        private static Point Schermo(Point m)
        {
            // Map units become unrotated pixels: the offset from the view's minimum is scaled,
            // then shifted by the view offset.
            double x = (m.X - ViewQ.Xmin) * ViewQ.scalaX + ViewQ.Xoff;
            double y = (m.Y - ViewQ.Ymin) * ViewQ.scalaY + ViewQ.Yoff;
            // alpha is in degrees, and the point is rotated about the panel origin. For example,
            // with alpha 90 an unrotated (100, 0) lands at (0, 100) after truncation.
            double a = ViewQ.alpha * Math.PI / 180;
            // The (int) casts truncate toward zero, so a point can land up to a pixel off; this is
            // one reason the position assertions allow a pixel or two of slack.
            return new Point((int)(x * Math.Cos(a) - y * Math.Sin(a)), (int)(x * Math.Sin(a) + y * Math.Cos(a)));
        }

        private static void Mouse(ViewQ v, string handler, MouseButtons b, Point s)
        {
            // Sends v itself as the sender, with one click and zero wheel delta. The handler name
            // must match a ViewQ method, or GetMethod returns null and the Invoke call fails.
            typeof(ViewQ).GetMethod(handler, P).Invoke(v, new object[] { v, new MouseEventArgs(b, 1, s.X, s.Y, 0) });
            // Pumps pending window messages so that repaints and other work posted by the handler
            // are done before the caller reads state.
            Application.DoEvents();
        }

        private static Panel Pannello(ViewQ v)
        {
            // panel1 is the drawing surface whose child controls are the selection handles the
            // tests look for.
            return (Panel)typeof(ViewQ).GetField("panel1", P).GetValue(v);
        }

        // drags a handle by (dx, dy) pixels with the mouse
        private static void Trascina(Control h, int dx, int dy)
        {
            // Calls Control's protected OnMouseDown/Move/Up on the handle so that its overrides
            // and subscribed handlers run as for real input; the coordinates are in the handle's
            // own client space.
            Action<string, int, int> ev = (m, x, y) =>
                typeof(Control).GetMethod(m, P).Invoke(h, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
            ev("OnMouseDown", 3, 3);
            // Move and up share the end point, so the handle sees a displacement of exactly (dx,
            // dy) from its press at (3, 3).
            ev("OnMouseMove", 3 + dx, 3 + dy);
            ev("OnMouseUp", 3 + dx, 3 + dy);
            Application.DoEvents();
        }

        private static T Ctl<T>(Form f, string nome) where T : Control
        {
            return Ambiente.Trova<T>(f, c => c.Name == nome);
        }

        // File > Salvataggio over the sheet's archive, then the sheet is opened again
        private static ViewQ SalvaERiapri(ViewQ v)
        {
            // Three answers are queued in the order Save asks for them: the archive name in
            // cartellaElementi, Yes to overwrite, then OK to the completion message. A different
            // order would hand each dialog the wrong answer.
            Ambiente.Rispondi(Ambiente.NomeFile(FormIniz.cartellaElementi + "047012.zip"));
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.Yes));   // sovrascrivere?
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK));    // salvataggio completato
            new Save().SaveFile(v);
            // Reopening reloads the static ViewQ arrays from the archive, so callers assert on
            // ViewQ rather than on the returned view.
            return Ambiente.Apri("047012");
        }

        private static int Simbolo(string codice)
        {
            // Linear search for the index of a symbol code in vectP, which callers use as a combo
            // box index; the tests thus take the combo to list symbols in vectP order. A code
            // absent from vectP makes k run past the end and the indexing throw.
            int k = 0;
            while (ViewQ.vectP[k].codice != codice) k++;
            return k;
        }

        [Fact]
        public void Simbolo_selezionatoETrascinato_cambiaPosizioneESiSalva()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            Point prima = ViewQ.vectShapesP[2].XX;          // chiesa
            // In these tests selection type 4 is used for point symbols, 3 for texts and 1 for
            // areas, and after a hit Select_flag takes the same number.
            ViewQ.tipo_selezione = 4;
            Mouse(v, "panel1_MouseDoubleClick", MouseButtons.Left, Schermo(prima));
            Assert.Equal(4, ViewQ.Select_flag);
            Assert.Equal(2, ViewQ.i_selected);

            // Single() fails unless the selection placed exactly one point handle on the panel.
            MyControlPoint h = Pannello(v).Controls.OfType<MyControlPoint>().Single();
            Trascina(h, 20, 10);

            Point dopo = ViewQ.vectShapesP[2].XX;
            // A 20-pixel drag must move X by 20 pixels' worth of map units, with one pixel of
            // slack on each side: 19/scalaX to 21/scalaX.
            Assert.InRange(dopo.X - prima.X, 19 / ViewQ.scalaX, 21 / ViewQ.scalaX);
            // The bounds are written high-to-low because scalaY is negative, so a 10-pixel
            // downward drag lowers Y. For example, with scalaY = -0.5 the range is -22 to -18 map
            // units.
            Assert.InRange(dopo.Y - prima.Y, 11 / ViewQ.scalaY, 9 / ViewQ.scalaY);
            // modifica 1 is the value for a moved existing symbol, unlike 3 for the inserted
            // shapes below; Save.modificaPunto is the class-wide flag for point changes.
            Assert.Equal(1, ViewQ.vectShapesP[2].modifica);
            Assert.Equal(1, Save.modificaPunto);
            // con il simbolo ancora selezionato la mappa mostra la chiesa (cerchio 4x4) al nuovo posto
            Point n = Schermo(dopo);
            // Two rows are tried because the truncating pixel conversion can put the circle one
            // row lower, and R below 100 asks for a dark pixel.
            using (Bitmap b = Mappa(v))
                Assert.True(Colore(b, n.X + 2, n.Y, c => c.R < 100) || Colore(b, n.X + 2, n.Y + 1, c => c.R < 100));

            SalvaERiapri(v);
            // Exact equality holds because the saved position is in whole map units and comes back
            // unchanged.
            Assert.Equal(dopo, ViewQ.vectShapesP[2].XX);
        }

        [Fact]
        public void Simbolo_attributiModificati_restanoDopoIlSalvataggio()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            ViewQ.tipo_selezione = 4;
            // Point 0 is selected first. The SelezPoint answer is queued afterwards, since the
            // dialog only appears on the right-button press at (5, 5) below.
            Mouse(v, "panel1_MouseDoubleClick", MouseButtons.Left, Schermo(ViewQ.vectShapesP[0].XX));
            Ambiente.Rispondi(Ambiente.Dialogo<SelezPoint>(f =>
            {
                // textBox1 ends up as quota and textBox2 as rotazione, as the asserts after
                // reopening show; 500.25 is exact in float, so Assert.Equal with 500.25f holds.
                Ctl<TextBox>(f, "textBox1").Text = "500.25";
                Ctl<TextBox>(f, "textBox2").Text = "45";
                Ambiente.Clic(f, "button1_Click");
            }));
            Mouse(v, "panel1_MouseDown", MouseButtons.Right, new Point(5, 5));
            Assert.Equal(1, ViewQ.vectShapesP[0].modifica);

            SalvaERiapri(v);
            Assert.Equal(500.25f, ViewQ.vectShapesP[0].quota);
            Assert.Equal(45f, ViewQ.vectShapesP[0].rotazione);
            // The combo box is left alone, so the symbol code must still be the original one.
            Assert.Equal("3P000QU", ViewQ.vectP[ViewQ.vectShapesP[0].pntSimb].codice);
        }

        [Fact]
        public void SimboloEWaypointInseriti_conDueFoto_cheIlClicMostra()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            string foto1 = Ambiente.Dati + "foto1.png";
            // This file is never created, so the second photo is a missing file.
            string foto2 = Ambiente.Dati + "manca.jpg";
            // An 8x8 blank PNG is enough for the photo viewer to load an image.
            using (Bitmap b = new Bitmap(8, 8)) b.Save(foto1);
            Point p1 = new Point(1651500, 5046700), p2 = new Point(1649800, 5045200);

            // Aggiunta elementi > simbolo: una chiesa
            ViewQ.tipo_selezione = 4; ViewQ.Select_flag = 0; ViewQ.inserimento_modo = 1;
            // Select_flag 0 and inserimento_modo 1 are set first so that the next left press
            // inserts rather than selects. The SelezPoint answer picks the symbol by its code.
            Ambiente.Rispondi(Ambiente.Dialogo<SelezPoint>(f =>
            {
                Ctl<ComboBox>(f, "comboBox1").SelectedIndex = Simbolo("2P000CH");
                Ambiente.Clic(f, "button1_Click");
            }));
            Mouse(v, "panel1_MouseDown", MouseButtons.Left, Schermo(p1));
            // e un waypoint con due foto
            ViewQ.tipo_selezione = 4; ViewQ.Select_flag = 0; ViewQ.inserimento_modo = 1;
            // The same three values are set again, as each insertion starts from them.
            Ambiente.Rispondi(Ambiente.Dialogo<SelezPoint>(f =>
            {
                Ctl<ComboBox>(f, "comboBox1").SelectedIndex = Simbolo("5P000WP");
                // textBox5 becomes the waypoint's testo, which is checked after reopening.
                Ctl<TextBox>(f, "textBox5").Text = "sorgente";
                Ctl<ListBox>(f, "listBox1").Items.Add(foto1);
                Ctl<ListBox>(f, "listBox1").Items.Add(foto2);
                Ambiente.Clic(f, "button1_Click");
            }));
            Mouse(v, "panel1_MouseDown", MouseButtons.Left, Schermo(p2));

            // Five point shapes means the two inserted ones take indices 3 and 4, and the waypoint
            // count grows to 2.
            Assert.Equal(5, ViewQ.nShapesP);
            Assert.Equal(2, ViewQ.no_Waypoints);
            // modifica 3 marks a newly inserted shape.
            Assert.Equal(3, ViewQ.vectShapesP[4].modifica);
            Point q = ViewQ.vectShapesP[3].XX;
            Assert.InRange(q.X - p1.X, -2 / ViewQ.scalaX, 2 / ViewQ.scalaX);
            // link holds the photo count and then each path, each followed by ';'. Two photos give
            // "2;<foto1>;<foto2>;".
            Assert.Equal("2;" + foto1 + ";" + foto2 + ";", ViewQ.vectShapesP[4].link);

            // clic sul waypoint: le foto una alla volta, quella mancante col suo nome
            ViewQ.tipo_selezione = 4;
            // The double-click selects the new waypoint at index 4, and the left press that
            // follows opens the photo viewer, which is found in OpenForms.
            Mouse(v, "panel1_MouseDoubleClick", MouseButtons.Left, Schermo(ViewQ.vectShapesP[4].XX));
            Assert.Equal(4, ViewQ.i_selected);
            Mouse(v, "panel1_MouseDown", MouseButtons.Left, new Point(5, 5));
            Foto foto = Application.OpenForms.OfType<Foto>().Single();
            // The first photo is shown: its image is set and the label names foto1.
            Assert.NotNull(Ctl<PictureBox>(foto, "pictureBox1").Image);
            Assert.Contains(foto1, Ctl<Label>(foto, "label1").Text);
            // button2 steps to the second photo. That file is missing, so there is no image, and
            // the label shows "2 / 2" followed by the path.
            Ambiente.Clic(foto, "button2_Click");
            Assert.Null(Ctl<PictureBox>(foto, "pictureBox1").Image);
            Assert.Contains("2 / 2   " + foto2, Ctl<Label>(foto, "label1").Text);
            // The viewer is closed before saving so that it does not stay open for the rest of the
            // test.
            foto.Close();

            SalvaERiapri(v);
            Assert.Equal(5, ViewQ.nShapesP);
            Assert.Equal(2, ViewQ.no_Waypoints);
            // After the round trip, the inserted symbol keeps its exact position and code, and the
            // waypoint keeps its text and both paths.
            Assert.Equal(q, ViewQ.vectShapesP[3].XX);
            Assert.Equal("2P000CH", ViewQ.vectP[ViewQ.vectShapesP[3].pntSimb].codice);
            Assert.Equal("sorgente", ViewQ.vectShapesP[4].testo);
            Assert.Equal("2;" + foto1 + ";" + foto2 + ";", ViewQ.vectShapesP[4].link);
        }

        [Fact]
        public void Testo_trascinatoSullaMappaRuotata_siSpostaDelTrattoESiSalva()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            // Rotates the map by 10 degrees; Refresh repaints so that the view and Schermo use the
            // same angle.
            ViewQ.alpha = 10;
            v.Refresh();
            Point prima = ViewQ.vectShapesT[0].XX;          // "Torbe"
            ViewQ.tipo_selezione = 3;
            Mouse(v, "panel1_MouseDoubleClick", MouseButtons.Left, Schermo(prima));
            Assert.Equal(3, ViewQ.Select_flag);
            Assert.Equal(0, ViewQ.i_selected);

            // Single() needs exactly one text handle on the panel.
            Trascina(Pannello(v).Controls.OfType<MyControlTesto>().Single(), 30, 0);

            // 30 pixel lungo x dello schermo = 30 pixel ruotati di -alpha sulla mappa
            double a = -10 * Math.PI / 180;
            Point dopo = ViewQ.vectShapesT[0].XX;
            // cos(-10°) ≈ 0.985, so 30 pixels give about 29.5 pixels along map x, checked within
            // 27.5 to 31.5 pixels' worth of map units.
            Assert.InRange(dopo.X - prima.X, (30 * Math.Cos(a) - 2) / ViewQ.scalaX, (30 * Math.Cos(a) + 2) / ViewQ.scalaX);
            // sin(-10°) ≈ -0.174, about -5.2 pixels. As with point Y, the bounds are swapped
            // because scalaY is negative; with scalaY = -1 the range is 3.2 to 7.2 map units.
            Assert.InRange(dopo.Y - prima.Y, (30 * Math.Sin(a) + 2) / ViewQ.scalaY, (30 * Math.Sin(a) - 2) / ViewQ.scalaY);
            Assert.Equal(1, Save.modificaTesto);

            SalvaERiapri(v);
            Assert.Equal(dopo, ViewQ.vectShapesT[0].XX);
        }

        [Fact]
        public void Testo_modificato_restaDopoIlSalvataggio()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            ViewQ.tipo_selezione = 3;
            // Selects text 1; its SelezTesto answer is consumed by the right-button press at (5,
            // 5).
            Mouse(v, "panel1_MouseDoubleClick", MouseButtons.Left, Schermo(ViewQ.vectShapesT[1].XX));
            Ambiente.Rispondi(Ambiente.Dialogo<SelezTesto>(f =>
            {
                Ctl<TextBox>(f, "textBox1").Text = "Monte Baldo";
                // textBox3 holds the rotation, read back as GMrotation 15.
                Ctl<TextBox>(f, "textBox3").Text = "15";
                Ambiente.Clic(f, "button1_Click");
            }));
            Mouse(v, "panel1_MouseDown", MouseButtons.Right, new Point(5, 5));
            Assert.Equal(1, Save.modificaTesto);

            SalvaERiapri(v);
            Assert.Equal("Monte Baldo", ViewQ.vectShapesT[1].testo);
            Assert.Equal(15f, ViewQ.vectShapesT[1].GMrotation);
            // Text 0 keeps its content, showing that the edit reached only the selected text.
            Assert.Equal("Torbe", ViewQ.vectShapesT[0].testo);
        }

        [Fact]
        public void Testo_inserito_restaDopoIlSalvataggio()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            Point p = new Point(1651800, 5046800);
            // Sets insertion mode for texts: type 3, nothing selected and inserimento_modo 1. The
            // left press then places the new text at p.
            ViewQ.tipo_selezione = 3; ViewQ.Select_flag = 0; ViewQ.inserimento_modo = 1;
            Ambiente.Rispondi(Ambiente.Dialogo<SelezTesto>(f =>
            {
                Ctl<TextBox>(f, "textBox1").Text = "Malga";
                Ambiente.Clic(f, "button1_Click");
            }));
            Mouse(v, "panel1_MouseDown", MouseButtons.Left, Schermo(p));
            // There are three texts before, so the new one is at index 3, and its x must lie
            // within two pixels of the click.
            Assert.Equal(4, ViewQ.nShapesT);
            Assert.InRange(ViewQ.vectShapesT[3].XX.X - p.X, -2 / ViewQ.scalaX, 2 / ViewQ.scalaX);
            // spostato subito dopo l'inserimento: resta un testo nuovo
            ViewQ.tipo_selezione = 3;
            Mouse(v, "panel1_MouseDoubleClick", MouseButtons.Left, Schermo(ViewQ.vectShapesT[3].XX));
            Trascina(Pannello(v).Controls.OfType<MyControlTesto>().Single(), 10, 10);
            // After the drag the text still carries 3, the inserted-shape mark also expected for
            // inserted points.
            Assert.Equal(3, ViewQ.vectShapesT[3].modifica);
            Point q = ViewQ.vectShapesT[3].XX;

            SalvaERiapri(v);
            // There are still four texts after reopening, so the moved new text was saved once, at
            // its moved position.
            Assert.Equal(4, ViewQ.nShapesT);
            Assert.Equal("Malga", ViewQ.vectShapesT[3].testo);
            Assert.Equal(q, ViewQ.vectShapesT[3].XX);
        }

        [Fact]
        public void Area_selezionataEModificata_restaDopoIlSalvataggio()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            ViewQ.tipo_selezione = 1;
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.Yes));      // è l'area cercata?
            // Double-clicks the second vertex of area 0; pntPA indexes area 0's vertices within
            // the shared array PA.
            Mouse(v, "panel1_MouseDoubleClick", MouseButtons.Left, Schermo(ViewQ.PA[ViewQ.vectShapesA[0].pntPA + 1]));
            Assert.Equal(0, ViewQ.selected_area);
            Assert.Equal(1, ViewQ.Select_flag);
            // Area 2's symbol index is used as the combo index, so area 0 gets that symbol, whose
            // code after reopening is 4A000ED.
            int edificio = ViewQ.vectShapesA[2].pntSimb;
            Ambiente.Rispondi(Ambiente.Dialogo<SelezArea>(f =>
            {
                Ctl<ComboBox>(f, "comboBox1").SelectedIndex = edificio;
                // textBox1 sets edizione to 2.
                Ctl<TextBox>(f, "textBox1").Text = "2";
                Ambiente.Clic(f, "button1_Click");
            }));
            Mouse(v, "panel1_MouseDown", MouseButtons.Right, new Point(5, 5));
            Assert.Equal(1, Save.modificaArea);

            SalvaERiapri(v);
            Assert.Equal("4A000ED", ViewQ.vectA[ViewQ.vectShapesA[0].pntSimb].codice);
            Assert.Equal(2, ViewQ.vectShapesA[0].edizione);
            // Area 1's code and area 2's edizione are unchanged, showing that only area 0 was
            // edited.
            Assert.Equal("1A000RO", ViewQ.vectA[ViewQ.vectShapesA[1].pntSimb].codice);
            Assert.Equal(1, ViewQ.vectShapesA[2].edizione);
        }

        [Fact]
        public void Area_sceltaDallElenco_eQuellaDellaRiga()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            // l'area 2 con gli stessi vertici dell'area 0: due candidate nello stesso punto
            ViewQ.vectShapesA[2].pntPA = ViewQ.vectShapesA[0].pntPA;
            ViewQ.vectShapesA[2].PointA = ViewQ.vectShapesA[0].PointA;
            ViewQ.vectShapesA[2].PointB = ViewQ.vectShapesA[0].PointB;
            Point s = Schermo(ViewQ.PA[ViewQ.vectShapesA[0].pntPA + 1]);
            ViewQ.tipo_selezione = 1;
            Mouse(v, "panel1_MouseDoubleClick", MouseButtons.Left, s);
            // isel_selected is the number of candidate areas at the point, 2 here.
            Assert.Equal(2, ViewQ.isel_selected);

            // The list dialog's answer picks row 1 through the static ViewQ.selElem and closes
            // with OK; the left press at the same point then resolves the choice.
            Ambiente.Rispondi(Ambiente.Dialogo<InfoDialog10>(f => { ViewQ.selElem = 1; f.DialogResult = DialogResult.OK; }));
            Mouse(v, "panel1_MouseDown", MouseButtons.Left, s);

            // lpt lists the candidate area indices in order, "0" then "2", so row 1 is area 2.
            Assert.Equal(new[] { "0", "2" }, ViewQ.lpt);
            Assert.Equal(2, ViewQ.selected_area);
        }

        // area 0 as a candidate whose vertices are all far from the click: the area chosen is the
        // one with the vertex, at the first click and at the second one that narrows two candidates
        [Fact]
        public void Area_0SenzaVerticiVicini_nonVieneScelta()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            // l'edificio (area 2) spostato dentro il riquadro del bosco (area 0), lontano dai suoi vertici
            Size d = new Size(-400, 1050);
            for (int k = 0; k < ViewQ.vectShapesA[2].nVertices; k++) ViewQ.PA[ViewQ.vectShapesA[2].pntPA + k] += d;
            ViewQ.vectShapesA[2].PointA += d;
            ViewQ.vectShapesA[2].PointB += d;
            ViewQ.tipo_selezione = 1;
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.Yes));      // è l'area cercata?
            // The click is 10 map units from area 2's first vertex along each axis.
            Mouse(v, "panel1_MouseDoubleClick", MouseButtons.Left, Schermo(ViewQ.PA[ViewQ.vectShapesA[2].pntPA] + new Size(10, 10)));
            Assert.Equal(2, ViewQ.selected_area);

            // l'area 2 con i primi due vertici dell'area 0: al secondo clic, sul terzo vertice, resta l'area 0
            v = Ambiente.Apri("047012");
            ViewQ.vectShapesA[2].pntPA = ViewQ.vectShapesA[0].pntPA;
            // Area 2 keeps only two vertices, the first two of area 0, so area 0's third vertex is
            // not part of area 2.
            ViewQ.vectShapesA[2].nVertices = 2;
            ViewQ.vectShapesA[2].PointA = ViewQ.vectShapesA[0].PointA;
            ViewQ.vectShapesA[2].PointB = ViewQ.vectShapesA[0].PointB;
            // Select_flag is reset so that the double-click starts a new selection.
            ViewQ.tipo_selezione = 1; ViewQ.Select_flag = 0;
            Mouse(v, "panel1_MouseDoubleClick", MouseButtons.Left, Schermo(ViewQ.PA[ViewQ.vectShapesA[0].pntPA + 1]));
            Assert.Equal(2, ViewQ.isel_selected);
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.Yes));      // è la linea cercata?
            Mouse(v, "panel1_MouseDown", MouseButtons.Left, Schermo(ViewQ.PA[ViewQ.vectShapesA[0].pntPA + 2]));
            Assert.Equal(0, ViewQ.selected_area);
        }

        // rows of b with text ink (red) between the marker's frame and corner squares
        private static int RigheTesto(Bitmap b, int y0, int y1)
        {
            // Counts the rows from y0 to y1 inclusive that hold a pixel whose red exceeds its
            // green by more than 60. The break counts each row once, and x skips 5 pixels at each
            // side. With ink only in rows 10 to 20, the result is 11.
            int n = 0;
            for (int y = y0; y <= y1; y++)
                for (int x = 5; x < b.Width - 5; x++)
                    if (Colore(b, x, y, c => c.R > c.G + 60)) { n++; break; }
            return n;
        }

        [Fact]
        public void Testo_selezionato_ilSegnapostoScriveIlTestoUnaVolta()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            ViewQ.alpha = 0;
            ViewQ.tipo_selezione = 3;
            Mouse(v, "panel1_MouseDoubleClick", MouseButtons.Left, Schermo(ViewQ.vectShapesT[0].XX));   // "Torbe", angolo 0
            MyControlTesto t = Pannello(v).Controls.OfType<MyControlTesto>().Single();

            // b receives the handle's own painting. r, three times as tall, receives a single
            // DrawString of the same text and font in its middle band, so nothing is cut off.
            using (Bitmap b = new Bitmap(t.Width, t.Height))
            using (Bitmap r = new Bitmap(t.Width, 3 * t.Height))
            {
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.Clear(Color.White);
                    // OnPaint is called directly with the handle's client rectangle, so b shows
                    // exactly what the control paints.
                    typeof(MyControlTesto).GetMethod("OnPaint", P).Invoke(t, new object[] { new PaintEventArgs(g, t.ClientRectangle) });
                }
                using (Graphics g = Graphics.FromImage(r))
                {
                    g.Clear(Color.White);
                    g.DrawString(t.testo, t.myFont, Brushes.Red, 0, t.Height);
                }
                // All rows of r are counted, but only rows 2 to Height-3 of the handle, leaving
                // out its frame. A second copy of the text, offset vertically, would add rows and
                // break the equality.
                Assert.Equal(RigheTesto(r, 0, r.Height - 1), RigheTesto(b, 2, b.Height - 3));
            }
        }

        // a vector symbol (punto quotato, a cross of two strokes at +-30 degrees) turned by its own
        // angle only: at -30 degrees one stroke is horizontal and neither is vertical
        [Fact]
        public void SimboloVettorialeRuotato_soloDelSuoAngolo()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            ViewQ.alpha = 0;
            // Moves the symbol to a fixed map point and turns it -30 degrees through GMrotation.
            ViewQ.vectShapesP[0].XX = new Point(1650950, 5044650);     // lontano da linee e reticolo
            ViewQ.vectShapesP[0].GMrotation = -30;
            Point s = Schermo(ViewQ.vectShapesP[0].XX);
            Func<Color, bool> rosso = c => c.R > 200 && c.G < 60 && c.B < 60;
            // tratto looks for red within one pixel above or below (x, y), which a horizontal
            // stroke crosses. verticale looks within one pixel left or right, which only a
            // near-vertical stroke crosses.
            Func<Bitmap, int, int, bool> tratto = (b, x, y) => Enumerable.Range(-1, 3).Any(k => Colore(b, x, y + k, rosso));
            Func<Bitmap, int, int, bool> verticale = (b, x, y) => Enumerable.Range(-1, 3).Any(k => Colore(b, x + k, y, rosso));
            using (Bitmap b = Mappa(v))
            {
                // Red 4 pixels to the left and to the right on the symbol's row shows that one
                // stroke is horizontal.
                Assert.True(tratto(b, s.X + 4, s.Y) && tratto(b, s.X - 4, s.Y));
                // At 5 pixels above or below, the -60 degree stroke lies about 5/tan 60° ≈ 2.9
                // pixels sideways, outside the ±1 window, so only a vertical stroke would be
                // found.
                Assert.False(verticale(b, s.X, s.Y + 5) || verticale(b, s.X, s.Y - 5));
            }
        }

        // the map as the view has just painted it
        private static Bitmap Mappa(ViewQ v)
        {
            // Refresh repaints at once and DoEvents drains anything still queued; ViewQ.buffer is
            // then drawn into a bitmap the size of panel1, which the caller disposes.
            v.Refresh();
            Application.DoEvents();
            Panel p = Pannello(v);
            Bitmap b = new Bitmap(p.Width, p.Height);
            using (Graphics g = Graphics.FromImage(b)) ViewQ.buffer.Render(g);
            return b;
        }

        private static bool Colore(Bitmap b, int x, int y, Func<Color, bool> c)
        {
            // GetPixel throws for coordinates outside the bitmap, so probe points must stay inside
            // the map.
            return c(b.GetPixel(x, y));
        }

        // red cross of the waypoint marker around pixel s of the map
        private static bool Croce(ViewQ v, Point s)
        {
            using (Bitmap b = Mappa(v))
            {
                Func<Color, bool> rosso = c => c.R > 200 && c.G < 60 && c.B < 60;
                // All four points, 12 pixels left, right, above and below s, must be strongly red:
                // R over 200, G and B under 60.
                return Colore(b, s.X - 12, s.Y, rosso) && Colore(b, s.X + 12, s.Y, rosso) && Colore(b, s.X, s.Y - 12, rosso) && Colore(b, s.X, s.Y + 12, rosso);
            }
        }

        [Fact]
        public void Waypoints_sceltoDallElenco_eSegnatoSullaMappa()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            // option is set before the form is built. The test expects the constructor to show the
            // form, so the instance is taken from OpenForms.
            Waypoints.option = 0;
            new Waypoints();
            Waypoints w = Application.OpenForms.OfType<Waypoints>().Single();
            ListBox l = Ctl<ListBox>(w, "listBox1");
            // Exactly one waypoint is listed, the one named fontana.
            Assert.Contains("fontana", Assert.Single(l.Items.Cast<object>()).ToString());

            l.SelectedIndex = 0;
            Ambiente.Clic(w, "button1_Click");

            Assert.Equal(2, ViewQ.selectedWaypoint);       // punto 1, più uno
            Assert.True(Croce(v, Schermo(ViewQ.vectShapesP[1].XX)));
            w.Close();
            // selectedWaypoint is static, so it is reset to keep the cross from carrying into
            // other tests.
            ViewQ.selectedWaypoint = 0;
        }

        [Fact]
        public void NessunWaypointScelto_nessunSegnoSulPunto0()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            // il punto 0 diventa un simbolo bitmap (waypoint)
            ViewQ.vectShapesP[0].pntSimb = ViewQ.vectShapesP[1].pntSimb;
            // 0 means no choice, because a choice is stored as index plus one; a choice of point 0
            // would be 1.
            ViewQ.selectedWaypoint = 0;

            Assert.False(Croce(v, Schermo(ViewQ.vectShapesP[0].XX)));
        }
    }
}
