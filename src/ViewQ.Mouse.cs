/*
 * Mouse handling for the ViewQ map panel (panel1), together with the shared static symbol tables,
 * shape records and selection enums that the handlers read and update. panel1_MouseDown converts
 * each press from screen to map coordinates. It then dispatches on shared static state: print-area
 * tracking, the selection type, the left-click option and the pending right-click option. A
 * sequence of left clicks builds an edit, and a right click confirms it and resets the state.
 * panel1_MouseMove draws the provisional print-area guides or the node-deletion rectangle.
 * panel1_MouseUp completes the print area, moving TrackPrintArea from 2 to 3, or normalises
 * RcDraw.
 */
using System;
using System.Linq;
using System.Data.SqlServerCe;
using System.Drawing;   // system.drawing
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using static System.Windows.Forms.MessageBox;
using System.IO.Compression;

namespace TorbeVia
{
    public partial class ViewQ : Form
    {
        public static Point[] retic = new Point[20];
        public static Point[] vert = new Point[4];
        public static string[] Selem = new string[4];
        /// <summary>
        /// These are static, so every ViewQ instance shares them; when selectedWaypoint is above 0,
        /// the next press on panel1 only clears it and repaints.
        /// </summary>
        public static int readViewQ = 0, drawMapQ = 0, selectedWaypoint = 0,
                          error_flag = 0;

        public struct Norec
        {
            public int n1, n2, n3, n4;
        };

        public struct NoteSentieri
        {
            public int numID;
            public string denom;
            public string note;
            public string waypoints;
            public string foto;
            public int num_elemento;
        };

        // state values
        public static int max_SimbTb = 300;                     // max in simbolog.tables

        // symbol atributes linee
        public struct SimbL                                     // symbol linee
        {
            public string codice, denom, classe;
            public int penType;
            public float penWidth;
            public Color icolor;
            public int visib, selected;
            public string elemento;
            public string tratto;                               // 877(01) path of symbol
        };
        /// <summary>
        /// Line symbol table with a fixed size of max_SimbTb (300) entries; vectT, vectP and vectA
        /// below have the same size.
        /// </summary>
        public static SimbL[] vectS = new SimbL[max_SimbTb];

        // symbol atributes testi
        public struct SimbT                                     // symbol testi
        {
            public string codice, denom, classe, elemento;
            public int edizione;
            public float altezza;
            public int penType, penWidth;
            public Color icolor;
            public Font iFont;
            public int visib, selected;
        };
        public static SimbT[] vectT = new SimbT[max_SimbTb];

        // symbol atributes punti
        public struct SimbP                                     // symbol punti
        {
            public string codice, denom, classe;
            public int simbolo;
            public string paramSimb;
            public float dimensione;
            public Color icolor;
            public Font iFont;
            public int visib, selected;
            public string elemento;
            public string fileName;
            public string fontDescr;
        };
        /// <summary>
        /// Point symbol table; the point branch of panel1_MouseDown indexes it with a shape's
        /// pntSimb to read the symbol code.
        /// </summary>
        public static SimbP[] vectP = new SimbP[max_SimbTb];

        public struct SimbA                                     // symbol aree
        {
            public string codice, denom, classe, elemento;
            public int edizione;
            public string identif;
            public float area, media_Q;                         // val metric area e media quote
            public int codice_bordo;
            public string bordo;
            public int codice_camp;
            public string campitura;
            public int penType, penWidth;
            public Color icolor;
            public Font iFont;
            public int visib, selected;
        };
        public static SimbA[] vectA = new SimbA[max_SimbTb];



        // vector of shapes dedotte dalle tabelle di sql2005
        public struct vShapesL
        {
            public int numID;
            public int pntSimb, nVertices, pntpL;
            public Point PointA, PointB;                        // uso per zoom
            public int selected, modifica;
            public string quota, lunghezza, edizione;
            public int tipo,altitudine, num_elemento;
        };

        public struct vShapesP
        {
            public int numID;
            public int pntSimb;
            public float quota, rotazione, dimensione, GMrotation;
            public Point XX;
            public int edizione;
            public int modifica;
            public string elemento;
            public string testo;
            public string data, link;
            public string immagine;
            public int selected;
        };

        public struct vShapesT
        {
            public int numID;
            public int pntSimb;
            public int modifica;
            public string testo;
            public string edizione;
            public float altezza, rotazione;
            public int ncar_testo, cod_posiz, selected;
            public float GMrotation;
            public Point XX;
        }

        // area shape vector
        public struct vShapesA
        {
            public int numID;
            public int pntSimb, nVertices, pntPA;
            public string elemento;
            public int edizione;
            public int modifica;                // 0= non modificata, 1= nuova area, 2= area da modificare
            public float area, media_Q;     // area 5P280A1, media_Q 5P280A2
            public Point PointA, PointB;        // uso per zoom
            public int selected, nParts;
            public string Parts_string;
            public string identif;
        };
        // end tabelle

        public enum flagSelez                                   // tipi di selezione
        {
            none,
            area,
            linea,
            testo,
            punto
        }
        public enum flagMouse
        {
            none,
            active,
            alt
        }
        // cancellazione punti dalla linea
        private static int max_deleted = 20;
        /// <summary>
        /// Holds the vertex numbers picked for deletion, with ViewQ.deleted_points as the count.
        /// The guard in the left-click handler stops at max_deleted - 1, so at most 19 entries are
        /// ever filled.
        /// </summary>
        private static int[] points_deleted = new int[max_deleted];
        //
        private static Control ctx = null;
        // suddivisione in sottotratti
        private static int max_split = 6;
        /// <summary>
        /// Vertex indices chosen for splitting a line, with splitNodo as the count; the guard stops
        /// at max_split, so indices 0 to 5 can be filled.
        /// </summary>
        private static int[] split_points = new int[max_split];
        //
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            // waypoint selected
            if (selectedWaypoint > 0)
            {
                selectedWaypoint = 0;
                panel1.Invalidate();
                return;
            }

            Point V2 = new Point(0, 0), Vxy = new Point(0, 0);
            // alpha is the view rotation in degrees, the same value later passed to
            // dc0.RotateTransform. It is negated and converted to radians here to undo the
            // rotation on screen.
            double teta = -ViewQ.alpha * Math.PI / 180;

            // Screen to map: the press is rotated by teta, the panel offset is removed, then the
            // result is divided by the scale and the map origin is added. With alpha 0, e.X 150,
            // Xoff 50, scalaX 2 and Xmin 1000, V2.X is 100 and Vxy.X is 1050.
            V2.X = (int)(e.X * Math.Cos(teta) - e.Y * Math.Sin(teta)) - ViewQ.Xoff;
            V2.Y = (int)(e.X * Math.Sin(teta) + e.Y * Math.Cos(teta)) - ViewQ.Yoff;
            Vxy.X = (int)(V2.X / ViewQ.scalaX) + ViewQ.Xmin;
            Vxy.Y = (int)(V2.Y / ViewQ.scalaY) + ViewQ.Ymin;

            // Keeps the raw screen position of the press; MouseMove draws the deletion rectangle
            // from it and MouseUp normalises it.
            RcDraw.X = e.X; RcDraw.Y = e.Y;

            // First print-area click: the first corner is stored in map coordinates and the state
            // moves to 2, so MouseMove draws guides and MouseUp closes the rectangle.
            if (ViewQ.TrackPrintArea == 1)
            {
                ViewQ.tpaPoint1 = Vxy;
                ViewQ.TrackPrintArea = 2;
                return;
            }

            // Selection editing runs only while a selection is active and flagMouseDown is not 2;
            // otherwise control falls through to the selection and insertion code near the end.
            if (ViewQ.Select_flag != 0 && ViewQ.flagMouseDown != 2)             //
            {
                if (ViewQ.tipo_selezione == (int)ViewQ.flagSelez.linea)         // selezione linee
                {
                    var ctx_index = this.panel1.Controls.IndexOf(ctx);          // rimozione eventuali controller
                    if (ctx_index >= 0)
                        this.panel1.Controls.RemoveAt(ctx_index);

                    #region ------------------------------ right mouse down
                    // A right click confirms whatever the earlier left clicks prepared, chosen by
                    // right_button_option: 2 deletes the collected vertices, 5 edits attributes, 6
                    // confirms inserted points and 8 splits the line. Other values, such as 1, do
                    // nothing before the reset.
                    if (e.Button == MouseButtons.Right)
                    {
                        switch (ViewQ.right_button_option)                             // opzioni enumerate dal mouse right down
                        {
                            case (int)ViewQ.flagMouse.none:                            // esc button
                                break;
                            case 2:                                                    // eliminazione punti
                                // No dialog is shown when no vertex was collected; the state is
                                // still reset below.
                                if (deleted_points != 0)
                                {
                                    DialogResult ret;
                                    const string message = "cancellazione punti linea";
                                    ret = System.Windows.Forms.MessageBox.Show("si vuole cancellare " +  deleted_points.ToString() + " punti ?", message,
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                    if (ret == DialogResult.Yes)
                                    {
                                        // The array is passed together with the count, so only its
                                        // first deleted_points entries matter.
                                        elimina_nodi(points_deleted, deleted_points);
                                        // Modifica 4 marks the line as changed (a new line keeps
                                        // its 3), and Save.modificaLinea flags that there are
                                        // unsaved line edits.
                                        if (vectShapes[ViewQ.selected_linea].modifica != 3) vectShapes[ViewQ.selected_linea].modifica = 4;
                                        Save.modificaLinea = 1;
                                    }
                                }
                                break;
                            case 5:                                                    // modifica attributi linea
                                SelezLinea f0 = new SelezLinea();
                                f0.ShowDialog();
                                break;
                            case 6:
                                DialogResult ret1;
                                const string message1 = "inserimento punti";
                                ret1 = System.Windows.Forms.MessageBox.Show("si vuole confermare l'inserimento dei punti ", message1,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (ret1 == DialogResult.Yes)
                                 inserimentoLinea2();
                                // The line is marked changed and modificaLinea is set whether the
                                // user answers Yes or No. A new line (modifica 3) keeps its value.
                                newPnt = 0;
                                if (vectShapes[ViewQ.selected_linea].modifica != 3)
                                    vectShapes[ViewQ.selected_linea].modifica = 4; //  modificata 

                                Save.modificaLinea = 1;
                                break;
                            case 8:
                                DialogResult ret2;
                                const string message2 = "suddivisione linea";
                                // The number of parts is one more than the number of split nodes;
                                // for example, 2 selected nodes give "3 parti".
                                ret2 = System.Windows.Forms.MessageBox.Show("si vuole confermare la suddivisione della linea  " + "in  " +
                                (splitNodo + 1).ToString() + " parti ?", message2, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (ret2 == DialogResult.Yes)
                                    suddivisione_linea();
                                break;
                        }
    
                        // Every right click in line mode ends the selection. old_selected_linea
                        // keeps the line index before selected_linea becomes -1.
                        flagCursor = 0;
                        ViewQ.isel_selected = 0;
                        ViewQ.Select_flag = 0;
                        ViewQ.option_selected = 0;
                        ViewQ.right_button_option = 0;
                        ViewQ.tipo_selezione = 0;
                        ViewQ.old_selected_linea = ViewQ.selected_linea;
                        ViewQ.selected_linea = -1;
                        Cursor = Cursors.Default;
                        panel1.Invalidate();
                        return;
                    }
                    #endregion -----------------------------------------

                    #region ------------------------------ left mouse down
                    if (e.Button == MouseButtons.Left)
                    {
                        // Left clicks do not finish an edit. They collect input according to
                        // option_selected and set right_button_option, so the next right click
                        // knows what to confirm.
                        switch (ViewQ.option_selected)
                        {
                            case 1:                                                     // modifica punti 
                                // Only a positive result counts as a vertex hit here; case 3 uses
                                // selectCircle1, where 0 also counts.
                                if (this.selectCircle(Vxy) > 0)    // selend point
                                {
                                    // A small red 6x6 cursor control is created on panel1 over the
                                    // hit vertex, so the vertex can be dragged; it becomes ctx so
                                    // later clicks remove it.
                                    DragDropHandler.RegisterControl(this.panel1, true, true);   // scan per cursori
                                    var ctx1 = new MyControlLinea
                                    {                                                            // crea cursore
                                        Parent = this.panel1,
                                        Visible = true,
                                        colore = Color.Red,
                                    };
                                    Size sz = new Size(6, 6);
                                    Point V1 = new Point(0, 0);
                                    // A line's pntpL plus the vertex number gives that vertex's
                                    // slot in PL.
                                    int i_pnt = vectShapes[ViewQ.selected_linea].pntpL + ViewQ.selected_point;
                                    // Map to screen is the inverse of the press conversion:
                                    // subtract the origin, multiply by the scale and add the
                                    // offset. With PL.X 1050, Xmin 1000, scalaX 2 and Xoff 50,
                                    // V1.X is 150.
                                    V1.X = (int)((PL[i_pnt].X - ViewQ.Xmin) * ViewQ.scalaX) + ViewQ.Xoff;
                                    V1.Y = (int)((PL[i_pnt].Y - ViewQ.Ymin) * ViewQ.scalaY) + ViewQ.Yoff;

                                    teta = -ViewQ.alpha * Math.PI / 180;    // rotazione
                                    V2.X = (int)(V1.X * Math.Cos(teta) + V1.Y * Math.Sin(teta));
                                    V2.Y = (int)(-V1.X * Math.Sin(teta) + V1.Y * Math.Cos(teta));

                                    ctx1.Location = V2;   // PL[i_pnt];
                                    ctx1.Size = sz;
                                    DragDropHandler.RegisterControl(ctx1, false, false);
                                    ctx = ctx1;
                                    // Option 1 has no case in the right-click switch, so a later
                                    // right click only removes the cursor and resets the
                                    // selection.
                                    ViewQ.right_button_option = 1;
                                }
                                break;
                            case 2:                                     // cancellazione punti
                                // The list is zeroed when the first vertex of a new deletion set
                                // is about to be collected.
                                if (ViewQ.deleted_points == 0)
                                    for (int m = 0; m < max_deleted; m++)
                                        points_deleted[m] = 0;
                              
                                // The click is refused once 19 vertices are stored. The user must
                                // right-click to delete them before collecting more.
                                if (ViewQ.deleted_points == max_deleted - 1)
                                {
                                    MessageBox.Show("eccessivo numero di punti da cancellare; inviare right mouse down");
                                    return;
                                }

                                if (this.selectCircle(Vxy) > 0)             // selend point
                                {
                                    int i;
                                    // Duplicate check: a vertex that is already listed breaks the
                                    // loop early, so i stays below the count and the vertex is not
                                    // added twice.
                                    for (i = 0; i < ViewQ.deleted_points; i++)
                                    {
                                        if (points_deleted[i] == selected_point)// gia selezinato
                                            break;
                                    }
                                    if (i == ViewQ.deleted_points)
                                    {
                                        points_deleted[ViewQ.deleted_points] = selected_point;
                                        ViewQ.deleted_points++;
                                    }
                                }

                                // These are set even when no vertex was hit. flagMouseMove 1 lets
                                // MouseMove draw the red rectangle until MouseUp clears it.
                                ViewQ.right_button_option = 2;
                                flagMouseMove = 1;

                                break;
                            case 3:                                     // insert vertex
                                // Inserting vertices discards any pending deletion list.
                                ViewQ.deleted_points = 0;
                                if (this.selectCircle1(Vxy) >= 0)
                                {
                                    ViewQ.right_button_option = 6;      //inserimentoLinea
                                    // New points go after the hit vertex; for example, hitting
                                    // vertex 3 inserts from position 4.
                                    insNodiDlg.insert_point = ViewQ.selected_point + 1;
                                    // inserimento è 2 volte perchè ogni volta scrive 2 punti
                                    ViewQ.option_selected = 7;
                                    inserimento_modo = 3;
                                    Cursor = Cursors.Cross;
                                }
                                break;
                            case 4:                                     // modifica attributi linea
                                // The vertex index is set to -1 before the hit test. The result of
                                // selectCircle is not checked, so the attribute dialog opens
                                // whether or not a vertex was hit.
                                ViewQ.selected_point = -1;
                                this.selectCircle(Vxy);     //  selection point  se vertex selected
                                SelezLinea f0 = new SelezLinea();
                                f0.ShowDialog();
                                ViewQ.Select_flag = 0;
                                ViewQ.tipo_selezione = 0;
                                ViewQ.option_selected = 0;
                                Cursor = Cursors.Default;
                                panel1.Invalidate();
                                break;
                            case 5:                                     // inserimento nuova linea
                            case 6:
                                inserimentoLinea(Vxy);
                                // Mode 1 builds a new line, so the confirming right click opens
                                // the attribute dialog (case 5); any other mode confirms point
                                // insertion (case 6).
                                if (ViewQ.inserimento_modo == 1)
                                    ViewQ.right_button_option = 5;      // modifica attributi linea
                                else
                                ViewQ.right_button_option = 6;          // inserimento vertex
                                break;
                            case 7:                                     // insert 2 punti quando viene inserito un nuovo punto in una linea
                                inserimentoLinea(Vxy);                  // first click
                                ViewQ.right_button_option = 6;          // inserimento vertex
                                break;
                            case 8:                                     // suddivisione linea
                                // After 6 split nodes, further clicks are refused until a right
                                // click performs the split.
                                if (splitNodo == max_split)
                                {
                                    MessageBox.Show("eccessivo numero di suddivisioni della linea");
                                    return;
                                }
                                split_points[splitNodo] = selezioneNodo(Vxy);
                                splitNodo++;
                                ViewQ.right_button_option = 8;
                                break;
                        }
                        // A left click in line mode never reaches the generic selection and
                        // insertion code below.
                        return;
                    }
                    #endregion

                }
                #region testi options ------------------------------------------------------
                if (ViewQ.tipo_selezione == (int)ViewQ.flagSelez.testo)
                {

                    int ib;
                    // Only a right click opens the text dialog, after clearing its static flag;
                    // any button then ends the text selection and removes the cursor.
                    if (e.Button == MouseButtons.Right)
                    {
                        SelezTesto.selezTestoFlag = 0;
                        SelezTesto f = new SelezTesto();
                        DialogResult ret;
                        ret = f.ShowDialog();
                        if (ret == DialogResult.OK)
                            panel1.Invalidate();
                    }
                    ViewQ.Select_flag = 0;
                    ViewQ.tipo_selezione = 0;
                    ib = this.panel1.Controls.IndexOf(ctx);   // rimozione eventuali controller
                    if (ib >= 0)
                        this.panel1.Controls.RemoveAt(ib);

                    return;

                }
            #endregion
            #region punti options ------------------------------------------------------
            if (ViewQ.tipo_selezione == (int)ViewQ.flagSelez.punto)
                {
                    int ibb;
                    if (e.Button == MouseButtons.Right) // right button
                    {
                        SelezPoint f = new SelezPoint();
                        // The dialog's static iniz is cleared before it is shown; an OK result
                        // marks the points as changed for saving.
                        SelezPoint.iniz = 0;
                        DialogResult ret;
                        ret = f.ShowDialog();
                        if (ret == DialogResult.OK)
                        {
                            Save.modificaPunto = 1;
                            panel1.Invalidate();
                        }
                        ViewQ.isel_selected = 0;
                        ViewQ.Select_flag = 0;
                        ViewQ.tipo_selezione = 0;
                        Cursor = Cursors.Default;
                        ibb = this.panel1.Controls.IndexOf(ctx);   // rimozione eventuali controller
                        if (ibb >= 0)
                            this.panel1.Controls.RemoveAt(ibb);
                    }

                    if (e.Button == MouseButtons.Left) // left button
                    {
                        // In altitude mode the click is handed to compute_Alt1, and the point
                        // selection stays active.
                        if (FormIniz.opzione_alt == 1)
                        {
                            compute_Alt1(Vxy);
                            return;
                        }

                        int indSimb, ind;
                        string fil_link;

                        // The selected point's pntSimb indexes the symbol table, and its code
                        // decides whether the point is a waypoint.
                        indSimb = ViewQ.vectShapesP[ViewQ.i_selected].pntSimb;
                        string codsimb = vectP[indSimb].codice;

                        // caso di way point
                        if (codsimb.Contains("5P000WP"))
                        {
                            fil_link = vectShapesP[ViewQ.i_selected].link;
                            // The link holds a count followed by file names, all separated by ';'.
                            // For example, "2;a.jpg;b.jpg;" gives number 2 and Files "2 ; a.jpg ;
                            // b.jpg ; ". A link of "0;" or null shows nothing. Parse throws on a
                            // non-numeric first field, and the loop needs at least number fields
                            // after it.
                            if ((fil_link != "0;") & (fil_link != null))
                            {
                                char[] sep = { ';' };
                                string[] campi_link = fil_link.Split(sep);

                                int number = Int32.Parse(campi_link[0]);  // numero delle foto
                                Way1.Files = number.ToString() + " ; ";
                                for (int j = 1; j <= number; j++)           // i file delle fotografie
                                {
                                    string fileN = campi_link[j];
                                    Way1.Files = Way1.Files + fileN + " ; ";
                                }
                                // Way1.Files is filled completely before the photo window is
                                // created and displayed.
                                Foto f = new Foto();
                                f.display();

                            }
                        }

                        ViewQ.isel_selected = 0;
                        ViewQ.Select_flag = 0;
                        ViewQ.tipo_selezione = 0;
                        ind = this.panel1.Controls.IndexOf(ctx);   // rimozione eventuali controller
                        if (ind >= 0)
                            this.panel1.Controls.RemoveAt(ind);

                    }
                    // The point branch always returns, so a point selection never reaches the code
                    // below, whichever button was pressed.
                    return;

                }

                #endregion
                #region aree options ------------------------------------------------------
                // For areas, only a right click does anything: it opens the area dialog and ends
                // the selection. A left click just removes the cursor and returns.
                if (ViewQ.tipo_selezione == (int)ViewQ.flagSelez.area)
                {
                    var ibb = this.panel1.Controls.IndexOf(ctx);   // rimozione eventuali controller
                    if (ibb >= 0)
                        this.panel1.Controls.RemoveAt(ibb);

                    if (e.Button == MouseButtons.Right) // right button
                    {
                        SelezArea f = new SelezArea();
                        f.ShowDialog();
                        ViewQ.Select_flag = 0;
                        ViewQ.tipo_selezione = 0;
                        Cursor = Cursors.Default;
                        panel1.Invalidate();
                        return;
                    }
          
                    return;
                }

                #endregion
            }
            //-------------------------------------------------------------------------------------
            // drag & drop control
            DragDropHandler.RegisterControl(this.panel1, true, true);

            // With an active pick, the press selects an area or a line at the map point. For
            // lines, the selection square is drawn first, then the panel repaints.
            if (ViewQ.isel_selected > 0) // selezione linee
                switch (tipo_selezione)
                {
                    case (int)ViewQ.flagSelez.area:
                        selezioneArea1(Vxy);
                        break;

                    case (int)ViewQ.flagSelez.linea:
                        drawSquare(Vxy);       // selezione del riquadro
                        selezioneLinea1(Vxy);
                        panel1.Invalidate();
                        break;
                }



            // Insertion modes place one item per press: points and texts are inserted at the map
            // point, and the state is then cleared, so a second item needs the mode to be set
            // again.
            if (ViewQ.inserimento_modo == 0)
                return;

            switch (ViewQ.tipo_selezione)
            {
                case (int)ViewQ.flagSelez.punto:     // inserimento punti
                    selezionePoint1(Vxy);
                    break;

                case (int)ViewQ.flagSelez.testo:    // inserimento testi
                    selezioneTesto1(Vxy);
                    break;

                // Lines are not inserted here; they are built through the selection-mode cases
                // above. The reset below still clears the mode.
                case (int)ViewQ.flagSelez.linea:
                    break;
            }

            Cursor = Cursors.Default;
            inserimento_modo = 0;
            tipo_selezione = 0;
            flagMouseDown = 0;
        }

        // mouse enter su panel1
        private void panel1_MouseEnter(object sender, EventArgs e)
        {
            // The numbers match flagSelez only for case 2 (linea); 13 and 14 are compared as plain
            // values and only switch to the cross cursor.
            switch (tipo_selezione)     // tipo di selezione
            {
                case 2:
                    if (inserimento_modo == 1)
                        Cursor = Cursors.Cross;

                    // inserimentoLinea1 runs once per new line: initial_flag is cleared right
                    // after, so entering the panel again does not repeat it.
                    if ((inserimento_modo == 2) & (ViewQ.initial_flag == 1))
                    {
                        Cursor = Cursors.Cross;
                        inserimentoLinea1();
                        ViewQ.initial_flag = 0;
                    }

                    if (ViewQ.inserimento_modo == 3 & option_selected == 6)     // modifica del vertex
                        Cursor = Cursors.Cross;
                    break;
                case 13:
                    Cursor = Cursors.Cross;
                    break;

                case 14: // punti
                    Cursor = Cursors.Cross;
                    break;
            }
            return;
        }

        // red mouse move su panel1
        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            // While the print area is tracked, the second corner is updated in map coordinates on
            // every move, using the same conversion as MouseDown.
            if (ViewQ.TrackPrintArea == 2)
            {
                Pen Dpen = new Pen(Color.Red, 2);        // rettangolo
                Dpen.DashStyle = DashStyle.Dash;
                Point V1 = new Point(0, 0), V2 = new Point(0, 0);
                double teta = -ViewQ.alpha * Math.PI / 180;

                V2.X = (int)(e.X * Math.Cos(teta) - e.Y * Math.Sin(teta)) - ViewQ.Xoff;
                V2.Y = (int)(e.X * Math.Sin(teta) + e.Y * Math.Cos(teta)) - ViewQ.Yoff;
                ViewQ.tpaPoint2.X = (int)(V2.X / ViewQ.scalaX) + ViewQ.Xmin;
                ViewQ.tpaPoint2.Y = (int)(V2.Y / ViewQ.scalaY) + ViewQ.Ymin;

                // ridisegna rettangolo provvisorio
                V1.X = (int)((ViewQ.tpaPoint1.X - ViewQ.Xmin) * ViewQ.scalaX) + ViewQ.Xoff;
                V1.Y = (int)((ViewQ.tpaPoint1.Y - ViewQ.Ymin) * ViewQ.scalaY) + ViewQ.Yoff;

                V2.X = e.X;
                V2.Y = V1.Y;
                dc0.RotateTransform(ViewQ.alpha);
                dc0.DrawLine(Dpen, V1, V2);

                V2.X = V1.X;
                V2.Y = e.Y;
                dc0.DrawLine(Dpen, V1, V2);
                dc0.ResetTransform();
                Dpen.Dispose();
                // Reassigning 2 keeps the state unchanged; only MouseUp moves it to 3.
                ViewQ.TrackPrintArea = 2;
                return;
            }

            // The rectangle is drawn only while vertex deletion is active and a left press has set
            // flagMouseMove; MouseUp clears that flag.
            if (option_selected == 2 & flagMouseMove == 1)     // cancella nodi
            {
                // The width and height are press minus current position; the rectangle is drawn
                // from the smaller corner with their absolute sizes, whichever way the mouse moves.
                RcDraw.Width = RcDraw.X - e.X;
                RcDraw.Height = RcDraw.Y - e.Y;
                using (Pen Dpen = new Pen(Color.Red, 3))        // rettangolo
                    buffer.Graphics.DrawRectangle(Dpen, Math.Min(RcDraw.X, e.X), Math.Min(RcDraw.Y, e.Y), Math.Abs(RcDraw.Width), Math.Abs(RcDraw.Height));
            }

        }

        // red mouse up su panel1
        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            // On release, the second corner is stored in map coordinates and the finished
            // rectangle is drawn with both of its diagonals.
            if (ViewQ.TrackPrintArea == 2)
            {
                Point V1 = new Point(0, 0), V2 = new Point(0, 0);
                Point Dxy = new Point(0, 0), Dhw = new Point(0, 0);
                double teta = -ViewQ.alpha * Math.PI / 180;

                V2.X = (int)(e.X * Math.Cos(teta) - e.Y * Math.Sin(teta)) - ViewQ.Xoff;
                V2.Y = (int)(e.X * Math.Sin(teta) + e.Y * Math.Cos(teta)) - ViewQ.Yoff;

                ViewQ.tpaPoint2.X = (int)(V2.X / ViewQ.scalaX) + ViewQ.Xmin;
                ViewQ.tpaPoint2.Y = (int)(V2.Y / ViewQ.scalaY) + ViewQ.Ymin;

                // disegna rettangolo
                V1.X = (int)((ViewQ.tpaPoint1.X - ViewQ.Xmin) * ViewQ.scalaX) + ViewQ.Xoff;
                V1.Y = (int)((ViewQ.tpaPoint1.Y - ViewQ.Ymin) * ViewQ.scalaY) + ViewQ.Yoff;

                V2.X = e.X;
                V2.Y = e.Y;

                // The corners are sorted so that Dxy is the top-left and Dhw the bottom-right.
                // With V1 (200,50) and V2 (80,120), Dxy is (80,50), Dhw is (200,120) and the size
                // is 120x70.
                if (V1.X < V2.X)
                { Dxy.X = V1.X; Dhw.X = V2.X; }
                else
                { Dxy.X = V2.X; Dhw.X = V1.X; }

                if (V1.Y < V2.Y)
                { Dxy.Y = V1.Y; Dhw.Y = V2.Y; }
                else
                { Dxy.Y = V2.Y; Dhw.Y = V1.Y; }
                Pen Dpen1 = new Pen(Color.Red, 2);        // rettangolo
                Dpen1.DashStyle = DashStyle.Dash;
                Size dhw = new Size();
                dhw.Width = Dhw.X - Dxy.X;
                dhw.Height = Dhw.Y - Dxy.Y;
                Rectangle rct = new Rectangle(Dxy, dhw);

                dc0.RotateTransform(ViewQ.alpha);
                dc0.DrawRectangle(Dpen1, rct);
                dc0.DrawLine(Dpen1, V1, V2);

                // The second diagonal joins the two other corners, (V1.X, V2.Y) and (V2.X, V1.Y).
                Dxy.X = V1.X;
                Dxy.Y = V2.Y;
                Dhw.X = V2.X;
                Dhw.Y = V1.Y;
                dc0.DrawLine(Dpen1, Dxy, Dhw);
                dc0.ResetTransform();
                Dpen1.Dispose();

                // State 3 means the print area is complete; MouseMove and MouseUp stop tracking
                // it.
                ViewQ.TrackPrintArea = 3;
                return;
            }

            // During vertex deletion, a release only stops the rectangle drawing; RcDraw is left
            // as it is.
            if (option_selected == 2)           // cancella punti linea
            {
                flagMouseMove = 0;
                return;
            }

            // RcDraw becomes a top-left corner with a positive size. For example, a press at X 100
            // and a release at X 40 give Width 60 and X 40; the same rule applies to Y.
            if (e.X < RcDraw.X)
            {
                RcDraw.Width = RcDraw.X - e.X;
                RcDraw.X = e.X;
            }
            else
                RcDraw.Width = e.X - RcDraw.X;

            if (e.Y < RcDraw.Y)
            {
                RcDraw.Height = RcDraw.Y - e.Y;
                RcDraw.Y = e.Y;
            }
            else
                RcDraw.Height = e.Y - RcDraw.Y;
            return;
        }
    }
}
