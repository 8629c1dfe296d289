/*
 * Shows a map index image with a 5 by 6 grid of sheets; a click finds the sheet and quadrant under
 * the mouse, looks up its Id and opens a Quadro3 dialog for it. Before the form is shown, the
 * constructor fills three static lists from a SQL Server Compact database. Only tavol is used by
 * the click handler here. The shared static dResult carries the outcome: it is reset to None
 * before the dialog, and any other value afterwards closes this form too, while the exit button
 * closes it with None.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Data.SqlServerCe;

namespace TorbeVia
{
    public class QuadroUnione3 : Form
    {
        int ndx, ndy;      // numero delle tavolette in orizzontale e verticale
        int ndivX, ndivY;  // numero delle diversioni tra le tavolette in orizzontale e verticale
        /// <summary>
        /// Pairs a sheet code read from the foglio column with the Id read from the nome column.
        /// </summary>
        public struct elenco
        {
            public string codice;
            public string IDtavol;
        }
        public static elenco[] tavol = new elenco[1];   // elenco delle sole tavolette valide
        public static elenco[] elem = new elenco[1];       // elenco degli Id delle tavolette classe 25
        public static elenco[] sez = new elenco[1];     // elenco delle sezioni valide
        private Point P1 = new Point(681, 546);  // punto di riferimento per la griglia delle tavolette
        /// <summary>
        /// P2 is the bottom-left corner of the grid and P3 the top-left one; with P1 they span 609
        /// by 532 pixels.
        /// </summary>
        private Point P2 = new Point(72, 546);
        private Point P3 = new Point(72, 14);

        public static string pathCreate;
        public static DialogResult dResult;
        /// <summary>
        /// Row counts of QU_5000, QU_25000 and QU_10000 as read by readFile, readFile1 and
        /// readFile2; nrec1 bounds the search over tavol.
        /// </summary>
        public static int nrec;
        public static int nrec1;
        public static int nrec2;

        #region Componenti designer
        private System.ComponentModel.IContainer components;
        private Panel panel1;
        private Label label1;
        private Button button1;
        #endregion

        /// numerazione sequenziale delle tavolette far1000000_01.jpg */
        private string[] nFoglio =
        {"017","018","000","000","000",
         "030","031","032","033","034",
         "047","048","049","050","000",
         "064","065","066","067","000",
         "085","086","087","088","000",
         "106","107","108","109","110"
        };
        #region costruttori/inizializzazione
        public QuadroUnione3()
        {
            InitializeComponent();
            Quadro3.elemento_selez = string.Empty;
            ndx = 5; ndy = 6;
            // Cell size in pixels with integer division: (681 - 72) / 5 = 121 wide and (546 - 14)
            // / 6 = 88 high.
            ndivX = (P1.X - P2.X) / ndx;
            ndivY = (P1.Y - P3.Y) / ndy;
            // Loading runs in the constructor, so an error opening the database at
            // FormIniz.quadroUnioneCE surfaces while the form is being created.
            readFile(); //lettura della query elementi
            readFile1();  
            readFile2(); 

        }


        #endregion

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            string nomi = FormIniz.quadroUnione;
            // The image is looked for in the same folder as FormIniz.quadroUnione; if there is no
            // separator, n is -1 and the folder part is empty.
            int n = nomi.LastIndexOf(Path.DirectorySeparatorChar);
            string nomi1 = nomi.Substring(0, n + 1) + "Quadro25000.jpg";
            if (!File.Exists(nomi1))
            {
                // told once: closing the box repaints the panel
                panel1.Paint -= panel1_Paint;
                MessageBox.Show("manca il file  " + nomi1);
                return;
            }

            // The image is drawn at the panel's top-left corner at its own size; it is reloaded
            // from disk on each paint and released straight after.
            Graphics g = panel1.CreateGraphics();

            Image img = Image.FromFile(nomi1);
            Point pp = new Point(0, 0);
            Rectangle R = new Rectangle(0, 0, panel1.Size.Width, panel1.Size.Height);

            g.DrawImage(img, pp);
            img.Dispose();
            g.Dispose();
        }
        private void panel1_MouseClick(object sender, MouseEventArgs e)
        {
            // Click coordinates are made relative to the grid's top-left corner P3, and clicks
            // left of or above it are ignored.
            Point P4 = P3;

            P4.X = e.X - P4.X;
            if (P4.X < 0) return;
            P4.Y = e.Y - P4.Y;
            if (P4.Y < 0) return;
            // Worked example: a click at (200, 120) gives P4 = (128, 106), so nx = 1 and ny = 1.
            int nx = P4.X / ndivX;
            int ny = P4.Y / ndivY;
            if (nx >= ndx) return;
            // Cells are numbered row by row, 5 per row, so the example gives nj = 6, sheet 031.
            // Indexes of 30 or more lie below the grid, and cells holding 000 have no sheet; both
            // are ignored.
            int nj = nx + ndx * ny;
            if ( nj >= nFoglio.Length ) return;
            if (nFoglio[nj].Contains("000")) return;

            //  trovo quadrante
            int nxq = P4.X - nx * ndivX;
            // The position inside the cell is (7, 18) in the example, both less than half a cell
            // (60, 44), so the quadrant is 4.
            int nyq = P4.Y - ny * ndivY;
            int ndivx1 = ndivX / 2;
            int ndivy1 = ndivY / 2;
            string nq=string.Empty;
            // Quadrants: top-left 4, bottom-left 3, top-right 1, bottom-right 2.
            if (nxq < ndivx1)
            {
                if (nyq < ndivy1)
                    nq = "4";
                else
                    nq = "3";
            }
            else
            {
                if (nyq < ndivy1)
                    nq = "1";
                else
                    nq = "2";
            }
            // The code is the sheet number followed by the quadrant, 0314 in the example.
            Quadro3.codiceTavoletta = nFoglio[nj] + nq;

            //  trovo l'Id della classe tavoletta o classe 25
            int nrec1x=0;
            // The first tavol entry whose code contains this code supplies the Id; if the loop
            // ends without a match, the Id is set empty.
            for (nrec1x = 0; nrec1x < nrec1; nrec1x++)
            {
                if (tavol[nrec1x].codice.Contains(Quadro3.codiceTavoletta))
                {
                    Quadro3.IDTavoletta = tavol[nrec1x].IDtavol;
                    break;
                }
            }
            if (nrec1x == nrec1) Quadro3.IDTavoletta = string.Empty;

            // Resetting dResult means that only a value set while the modal Quadro3 dialog is open
            // closes this form.
            QuadroUnione3.dResult =DialogResult.None ;
            Quadro3 pro1 = new Quadro3();
            pro1.ShowDialog();
 
            if (QuadroUnione3.dResult != DialogResult.None)
            {
                this.Close();
                return;
            }

            return;
        }
        /// <summary>
        /// Reads QU_5000 into elem in two passes: a count sizes the array, then the foglio and nome
        /// columns are copied row by row. With a count of zero a message is shown and elem keeps
        /// its previous content.
        /// </summary>
        private void readFile()
        {
            using (SqlCeConnection con = SetCEConnection1())
            {
                con.Open();
                using (SqlCeCommand cmd = con.CreateCommand())
                {
                    cmd.CommandText = "select count(*) from QU_5000";
                    QuadroUnione3.nrec = 0;
                    try
                    {
                        SqlCeDataReader rdr = cmd.ExecuteReader();
                        while (rdr.Read())
                        {
                            QuadroUnione3.nrec = rdr.GetInt32(0);
                        }
                        if (QuadroUnione3.nrec == 0)
                        {
                            MessageBox.Show("non trovato alcun elemento");
                            return;
                        }
                        rdr.Close();

                    }
                    catch (SqlCeException ee)
                    {
                        // A database error from the count query is only shown, and the method goes
                        // on to the data query.
                        MessageBox.Show(ee.Message);
                    }

                    // è stato passato il num di records
                    elem = new elenco[QuadroUnione3.nrec];

                    cmd.CommandText = "select foglio, nome from QU_5000";
                    SqlCeDataReader rd;
                    rd = cmd.ExecuteReader();

                    int nx = 0;
                    while (rd.Read())
                    {
                        elem[nx].codice = rd.GetString(0).ToString();
                        elem[nx].IDtavol = rd.GetString(1).ToString();
                        nx++;
                    }
                }
                con.Close();
            }
        }
        /// <summary>
        /// Uses the same two-pass load for QU_25000 into tavol, the list the click handler
        /// searches.
        /// </summary>
        private void readFile1()
        {
            using (SqlCeConnection con = SetCEConnection1())
            {
                con.Open();
                using (SqlCeCommand cmd = con.CreateCommand())
                {
                    cmd.CommandText = "SELECT COUNT(*) FROM QU_25000 ";
                    QuadroUnione3.nrec1 = 0;
                    SqlCeDataReader rdr = cmd.ExecuteReader();
                    try
                    {
                        while (rdr.Read())
                        {
                            QuadroUnione3.nrec1 = rdr.GetInt32(0);
                        }
                        if (QuadroUnione3.nrec1 == 0)
                        {
                            MessageBox.Show("non trovato alcun elemento");
                            return;
                        }
                    }
                    catch (SqlCeException ee)
                    {
                        MessageBox.Show(ee.Message);
                    }
                    rdr.Close();

                    // è stato passato il num di records

                    tavol = new elenco[QuadroUnione3.nrec1];

                    cmd.CommandText = "select  foglio, nome from QU_25000";
                    SqlCeDataReader rd;
                    rd = cmd.ExecuteReader();

                    int nx = 0;
                    while (rd.Read())
                    {
                        tavol[nx].codice = rd.GetString(0).ToString();
                        tavol[nx].IDtavol = rd.GetString(1).ToString();
                        nx++;
                    }
                }
                con.Close();
            }
        }
        /// <summary>
        /// Uses the same two-pass load for QU_10000 into sez; here the count reader is closed
        /// before the zero check.
        /// </summary>
        private void readFile2()
        {
            using (SqlCeConnection con = SetCEConnection1())
            {
                con.Open();
                using (SqlCeCommand cmd = con.CreateCommand())
                {
                    cmd.CommandText = "select count(*) from QU_10000";
                    QuadroUnione3.nrec2 = 0;
                    SqlCeDataReader rdr = cmd.ExecuteReader();

                    while (rdr.Read())
                    {
                        QuadroUnione3.nrec2 = rdr.GetInt32(0);
                    }
                    rdr.Close();

                    if (QuadroUnione3.nrec2 == 0)
                    {
                        MessageBox.Show("non trovato alcun elemento");
                        return;
                    }
                    // è stato passato il num di records

                    sez = new elenco[QuadroUnione3.nrec2];

                    cmd.CommandText = "select foglio, nome from QU_10000";
                    SqlCeDataReader rd;
                    rd = cmd.ExecuteReader();

                    int nx = 0;
                    while (rd.Read())
                    {
                        sez[nx].codice = rd.GetString(0).ToString();
                        sez[nx].IDtavol = rd.GetString(1).ToString();
                        nx++;
                    }
                }
                con.Close();
            }
        }
        /// <summary>
        /// Each call returns a new, unopened connection to the file named by
        /// FormIniz.quadroUnioneCE; the callers open it and dispose it through using.
        /// </summary>
        private SqlCeConnection SetCEConnection1()
        {
            return new SqlCeConnection(@"Data Source=" + FormIniz.quadroUnioneCE +";");
        }
        /// <summary>
        /// Exiting leaves dResult at None, the value that means no choice was made.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            QuadroUnione3.dResult = DialogResult.None;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Location = new System.Drawing.Point(109, 57);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(732, 530);
            this.panel1.TabIndex = 0;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            this.panel1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(226, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(453, 29);
            this.label1.TabIndex = 1;
            this.label1.Text = "Quadro  Unione  carte  NORLEBEX  al  25000";
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.Location = new System.Drawing.Point(734, 607);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(93, 40);
            this.button1.TabIndex = 2;
            this.button1.Text = "exit";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // QuadroUnione3
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(972, 647);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.Name = "QuadroUnione3";
            this.Text = "QuadroUnione3";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


    }
}
