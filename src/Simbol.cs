/*
 * Shows and maintains one kind of symbol, chosen by the static selectedType (1 area, 2 line, 3
 * text, 4 point), as rows of a grid read from a SQL Server Compact database. On load the grid gets
 * that kind's columns and is filled by the matching aggiorna_tabella_* loader. Each loader splits
 * '#'-joined fields into columns and, for areas, lines and texts, turns a four-number colour
 * string into the cell's back colour. Insert and modify set the static init (1 or 0); modify also
 * puts the picked row's code in selectedLinea. Both then open the kind's insert dialog and refill
 * the grid unless it returns No. Delete asks for confirmation, runs a parameterised DELETE on the
 * code and refills; a row is picked through its row header, and every refill starts from an
 * emptied grid because the loaders index rows from zero.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using System.Data.SqlServerCe;


namespace TorbeVia
{
    public partial class Simbol : Form
    {

        /// <summary>
        /// Distances of each button from the right and bottom edges of the client area, taken once
        /// in the constructor; the resize handler subtracts them from the new client size so the
        /// buttons stay anchored to the bottom-right corner. Pairs 1 to 4 belong to button1 to
        /// button4.
        /// </summary>
        private int oldPosX1;
        private int oldPosY1;
        private int oldPosX2;
        private int oldPosY2;
        private int oldPosX3;
        private int oldPosY3;
        private int oldPosX4;
        private int oldPosY4;
        /// <summary>
        /// Outer form size as of the last resize, used to change the grid by the same delta; it
        /// holds Size.Empty until the constructor assigns it.
        /// </summary>
        private Size oldSize;
        /// <summary>
        /// Grid row picked for edit or delete, or -1 for none, as it starts.
        /// </summary>
        private int RowSelected = -1;
        
        /// <summary>
        /// Trimmed code of the row to modify, set by the modify handler just before the edit dialog
        /// is shown; it is public static, so code outside this form can read it.
        /// </summary>
        public static string selectedLinea;
        /// <summary>
        /// Which symbol kind the form shows: 1 area, 2 line, 3 text, 4 point. It must be set before
        /// the form loads, since Load and every handler branch on it; any other value leaves the
        /// grid with no columns and no rows.
        /// </summary>
        public static int selectedType;
        /// <summary>
        /// Set to 1 by the insert handler and 0 by the modify handler, each time before a dialog is
        /// shown.
        /// </summary>
        public static int init;

        
        public Simbol()
        {
            InitializeComponent();
            // Offsets are taken after InitializeComponent so they come from the laid-out
            // positions. With the designer values, client 845x581 and button1 at (662, 526),
            // oldPosX1 is 183 and oldPosY1 is 55.
            oldPosX1 = this.ClientSize.Width - this.button1.Location.X;
            oldPosY1 = this.ClientSize.Height - this.button1.Location.Y;
            oldPosX2 = this.ClientSize.Width - this.button2.Location.X;
            oldPosY2 = this.ClientSize.Height - this.button2.Location.Y;
            oldPosX3 = this.ClientSize.Width - this.button3.Location.X;
            oldPosY3 = this.ClientSize.Height - this.button3.Location.Y;
            oldPosX4 = this.ClientSize.Width - this.button4.Location.X;
            oldPosY4 = this.ClientSize.Height - this.button4.Location.Y;
            oldSize = this.Size;
        }


        /// <summary>
        /// Defines headers and widths for the selected kind, then fills the grid. The four checks
        /// test fixed values of one field, so at most one branch runs. User adding and deleting of
        /// grid rows is switched off, so rows change only through the buttons and the database.
        /// </summary>
        private void Simbol_Load(object sender, EventArgs e)
        {
            if (selectedType == 1)
            {
                dataGridView1.ColumnCount = 7;

                dataGridView1.Columns[0].HeaderText = "codice area";
                dataGridView1.Columns[1].HeaderText = "denominazione";
                dataGridView1.Columns[2].HeaderText = "codice bordo";
                dataGridView1.Columns[3].HeaderText = "bordo";
                dataGridView1.Columns[4].HeaderText = "codice camp.";
                dataGridView1.Columns[5].HeaderText = "campitura";
                dataGridView1.Columns[6].HeaderText = "colore";

                dataGridView1.Columns[0].Width =70;
                dataGridView1.Columns[1].Width =300;
                dataGridView1.Columns[2].Width =60;
                dataGridView1.Columns[3].Width =150;
                dataGridView1.Columns[4].Width =60;
                dataGridView1.Columns[5].Width =150;
                dataGridView1.Columns[6].Width =80;

                dataGridView1.AllowUserToAddRows = false;
                dataGridView1.AllowUserToDeleteRows = false;

                aggiorna_tabella_area();
            }
       

            if (selectedType == 2 )
            {
                dataGridView1.ColumnCount = 6;

                dataGridView1.Columns[0].HeaderText = "codice linea";
                dataGridView1.Columns[1].HeaderText = "classe";
                dataGridView1.Columns[2].HeaderText = "denominazione";
                dataGridView1.Columns[3].HeaderText = "tipo";
                dataGridView1.Columns[4].HeaderText = "tratto";
                dataGridView1.Columns[5].HeaderText = "colore";

                dataGridView1.Columns[0].Width = 70;
                dataGridView1.Columns[1].Width = 100;
                dataGridView1.Columns[2].Width = 300;
                dataGridView1.Columns[3].Width = 80;
                dataGridView1.Columns[4].Width = 200;
                dataGridView1.Columns[5].Width = 80;
      
                dataGridView1.AllowUserToAddRows = false;
                dataGridView1.AllowUserToDeleteRows = false;

                aggiorna_tabella_linea();
            }
            if (selectedType == 4)
            {
                dataGridView1.ColumnCount = 6;

                dataGridView1.Columns[0].HeaderText = "codice ";
                dataGridView1.Columns[1].HeaderText = "denominazione";
                dataGridView1.Columns[2].HeaderText = "codice simbolo";
                dataGridView1.Columns[3].HeaderText = "parametri";
                dataGridView1.Columns[4].HeaderText = "file .bmp";
                dataGridView1.Columns[5].HeaderText = "dimensione";

                dataGridView1.Columns[0].Width = 70;
                dataGridView1.Columns[1].Width = 400;
                dataGridView1.Columns[2].Width = 40;
                dataGridView1.Columns[3].Width = 170;
                dataGridView1.Columns[4].Width = 120;
                dataGridView1.Columns[5].Width = 60;
                dataGridView1.Columns[1].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridView1.Columns[2].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridView1.Columns[3].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridView1.Columns[4].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridView1.AllowUserToAddRows = false;
                dataGridView1.AllowUserToDeleteRows = false;

                // Point columns add up to 860 pixels, so the grid is widened to 920. Size is a
                // struct, so it is read, changed and assigned back as a whole.
                Size sz = dataGridView1.Size;
                sz.Width = 920;
                dataGridView1.Size = sz;
           

                aggiorna_tabella_punti();
            }
            if (selectedType == 3)
            {
                dataGridView1.ColumnCount = 7;

                dataGridView1.Columns[0].HeaderText = "codice testo";
                dataGridView1.Columns[1].HeaderText = "denominazione";
                dataGridView1.Columns[2].HeaderText = "colore";
                dataGridView1.Columns[3].HeaderText = "font";
                dataGridView1.Columns[4].HeaderText = "altezza da tabelle";
                dataGridView1.Columns[5].HeaderText = "altezza";
                dataGridView1.Columns[6].HeaderText = "size";

                dataGridView1.Columns[0].Width = 70;
                dataGridView1.Columns[1].Width = 430;
                dataGridView1.Columns[2].Width = 80;
                dataGridView1.Columns[3].Width = 80;
                dataGridView1.Columns[4].Width = 80;
                dataGridView1.Columns[5].Width = 80;
                dataGridView1.Columns[6].Width = 80;

                dataGridView1.AllowUserToAddRows = false;
                dataGridView1.AllowUserToDeleteRows = false;

                aggiorna_tabella_testo();
            }
        }

        /// <summary>
        /// Builds a new, unopened connection on each call, to the database file named by
        /// FormIniz.cartellaSimbCE; every caller opens it and disposes it through using.
        /// </summary>
        private SqlCeConnection SetCEConnection()
        {
            return new SqlCeConnection("Data Source=" + FormIniz.cartellaSimbCE + ";");
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// init is cleared before the pick is checked, so it reads 0 even when no row is picked. A
        /// No result leaves the grid as it is; any other result, including Cancel from closing the
        /// dialog, empties and refills it.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            init = 0;
            if (RowSelected < 0)
            {
                MessageBox.Show("selezionare la linea che si vuole modificare");
                return;
            }
            if (selectedType == 1)
            {
                // Column 0 holds the code in all four layouts; Trim removes surrounding spaces
                // before it is handed on.
                selectedLinea = dataGridView1[0, RowSelected].Value.ToString().Trim();
                AreaInserimento Area = new AreaInserimento();
                DialogResult dialogResult = Area.ShowDialog();
                if (dialogResult == DialogResult.No)
                {
                    return;
                }

                // The grid is emptied first because the loaders append rows and address them by a
                // counter starting at 0; leftover rows would otherwise receive the colours and
                // class names meant for the new ones.
                dataGridView1.RowCount = 0;
                aggiorna_tabella();
            }

            if (selectedType == 2)
            {
                selectedLinea = dataGridView1[0, RowSelected].Value.ToString().Trim();
                LineaInserimento Linea = new LineaInserimento();
                DialogResult dialogResult = Linea.ShowDialog();
                if (dialogResult == DialogResult.No)
                {
                    return;
                }

                dataGridView1.RowCount = 0;
                aggiorna_tabella();
            }
            if (selectedType == 4)
            {
                selectedLinea = dataGridView1[0, RowSelected].Value.ToString().Trim();
                PointInserimento pnt = new PointInserimento();
                DialogResult dialogResult = pnt.ShowDialog();
                if (dialogResult == DialogResult.No)
                {
                    return;
                }

                dataGridView1.RowCount = 0;
                aggiorna_tabella();
            }

            if (selectedType == 3)
            {
                selectedLinea = dataGridView1[0, RowSelected].Value.ToString().Trim();
                TestoInserimento testo = new TestoInserimento();
                DialogResult dialogResult = testo.ShowDialog();
                if (dialogResult == DialogResult.No)
                {
                    return;
                }

                dataGridView1.RowCount = 0;
                aggiorna_tabella();
            }
        }

        private void Simbol_SizeChanged(object sender, EventArgs e)
        {
            // Mono scales the form for its font inside InitializeComponent, before the constructor
            // takes the offsets: that first change must not move anything.
            if (oldSize.IsEmpty) return;
            // Each button goes to the new client width and height minus its stored offset; for
            // example, if the client area becomes 945 wide, button1 moves to x = 945 - 183 = 762.
            button1.Location = new Point(this.ClientSize.Width - oldPosX1,
                                         this.ClientSize.Height - oldPosY1);

            button2.Location = new Point(this.ClientSize.Width - oldPosX2,
                                         this.ClientSize.Height - oldPosY2);

            button3.Location = new Point(this.ClientSize.Width - oldPosX3,
                                         this.ClientSize.Height - oldPosY3);

            button4.Location = new Point(this.ClientSize.Width - oldPosX4,
                                         this.ClientSize.Height - oldPosY4);

            // The grid changes by the difference in outer form size since the last call, and
            // oldSize is then updated so the next call applies only its own change. A form 100
            // wider and 50 taller turns a 500x376 grid into 600x426.
            dataGridView1.Size += this.Size - oldSize;

            oldSize = this.Size;
        }

        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only a click on the row header (column index -1) picks a row; a click on a data cell
            // or a column header clears the pick, so edit and delete act only on a row chosen by
            // its header.
            if (e.ColumnIndex == -1)
            {
                RowSelected = e.RowIndex;
            }
            else
            {
                RowSelected = -1;
            }
        }

        /// <summary>
        /// Sets init to 1 and opens the empty dialog for the current kind; selectedLinea is left as
        /// a previous modify set it. As in modify, only a No result skips the refill.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            init = 1;


            if (selectedType == 1)
            {
                AreaInserimento Area = new AreaInserimento();
                DialogResult dialogResult = Area.ShowDialog();
                if (dialogResult == DialogResult.No)
                {
                    return;
                }

                dataGridView1.RowCount = 0;
                aggiorna_tabella();
            }

            if (selectedType == 2)
            {
                LineaInserimento Linea = new LineaInserimento();
                DialogResult dialogResult = Linea.ShowDialog();
                if (dialogResult == DialogResult.No)
                {
                    return;
                }

                dataGridView1.RowCount = 0;
                aggiorna_tabella();
            }

            if (selectedType == 4)
            {
                PointInserimento pnt = new PointInserimento();
                DialogResult dialogResult = pnt.ShowDialog();
                if (dialogResult == DialogResult.No)
                {
                    return;
                }

                dataGridView1.RowCount = 0;
                aggiorna_tabella();
            }

            if (selectedType == 3)
            {
                TestoInserimento testo = new TestoInserimento();
                DialogResult dialogResult = testo.ShowDialog();
                if (dialogResult == DialogResult.No)
                {
                    return;
                }
                dataGridView1.RowCount = 0;
                aggiorna_tabella();
            }
        }

        /// <summary>
        /// Takes the trimmed code from column 0 of the picked row and asks a Yes/No question that
        /// shows it. After Yes, it deletes by that code, passed as a parameter rather than joined
        /// into the SQL text. The grid is emptied and refilled whether or not a row was removed.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            String mess;
            String caption;

            if (RowSelected < 0)
            {
                MessageBox.Show("selezionare la riga che si vuole cancellare");
                return;
            }

            if (selectedType == 1)
            {
                mess = "si vuole cancellare l'area ";
                String codice_area = dataGridView1[0, RowSelected].Value.ToString();
                codice_area = codice_area.Trim();
                mess = mess + codice_area + " ?";
                caption = "cancellazione";
                if (MessageBox.Show(mess, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

     
                // A fresh connection for this one statement; the using blocks dispose the command
                // and connection even if ExecuteNonQuery throws.
                using (SqlCeConnection cnn = SetCEConnection())
                {
                    cnn.Open();

                    using (SqlCeCommand cmd = cnn.CreateCommand()) 
                    {
                        mess = "delete from area where codice_area = @codice";
                        cmd.CommandText = mess;
                        cmd.Parameters.AddWithValue("@codice", codice_area);
                        // ExecuteNonQuery returns the number of deleted rows; 0 means no row
                        // matched the code, which is reported without stopping the refill.
                        if (cmd.ExecuteNonQuery() == 0)
                        {
                            MessageBox.Show("cancellazione non eseguita");

                        }
                    }
                    cnn.Close();
                }
                dataGridView1.RowCount = 0;
                aggiorna_tabella_area();
            }
                      

            // Same steps as the area branch, against table LINE keyed by codice_linea.
            if (selectedType == 2)
            {
                mess = "si vuole cancellare la linea ";
                String codice_linea = dataGridView1[0, RowSelected].Value.ToString();
                codice_linea = codice_linea.Trim();
                mess = mess + codice_linea + " ?";
                caption = "cancellazione";
                if (MessageBox.Show(mess, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
                using (SqlCeConnection cnn = SetCEConnection())
                {
                    cnn.Open();

                    using (SqlCeCommand cmd = cnn.CreateCommand())
                    {
                        mess = "delete from LINE where codice_linea = @codice";
                        cmd.CommandText = mess;
                        cmd.Parameters.AddWithValue("@codice", codice_linea);
                        if (cmd.ExecuteNonQuery() == 0)
                        {
                            MessageBox.Show("cancellazione non eseguita");

                        }
                    }
                    cnn.Close();
                }
                dataGridView1.RowCount = 0;
                aggiorna_tabella_linea();
            }
            // Same steps against table POINT keyed by codice_punto.
            if (selectedType == 4)
            {
                mess = "si vuole cancellare il simbolo punto ";
                String codice_punto = dataGridView1[0, RowSelected].Value.ToString();
                codice_punto  = codice_punto.Trim();
                mess = mess + codice_punto + " ?";
                caption = "cancellazione";
                if (MessageBox.Show(mess, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                using (SqlCeConnection cnn = SetCEConnection())
                {
                    cnn.Open();

                    using (SqlCeCommand cmd = cnn.CreateCommand())
                    {
                        mess = "delete from POINT where codice_punto = @codice";
                        cmd.CommandText = mess;
                        cmd.Parameters.AddWithValue("@codice", codice_punto);
                        if (cmd.ExecuteNonQuery() == 0)
                        {
                            MessageBox.Show("cancellazione non eseguita");

                        }
                    }
                    cnn.Close();
                }
                dataGridView1.RowCount = 0;
                aggiorna_tabella_punti();
                
            }

            // Same steps against table TEXT keyed by codice_testo.
            if (selectedType == 3)
            {
                mess = "si vuole cancellare il testo ";
                String codice_testo = dataGridView1[0, RowSelected].Value.ToString();
                codice_testo = codice_testo.Trim();
                mess = mess + codice_testo + " ?";
                caption = "cancellazione";
                if (MessageBox.Show(mess, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
                using (SqlCeConnection cnn = SetCEConnection())
                {
                    cnn.Open();

                    using (SqlCeCommand cmd = cnn.CreateCommand())
                    {
                        mess = "delete from TEXT where codice_testo = @codice";
                        cmd.CommandText = mess;
                        cmd.Parameters.AddWithValue("@codice", codice_testo);
                        if (cmd.ExecuteNonQuery() == 0)
                        {
                            MessageBox.Show("cancellazione non eseguita");

                        }
                    }
                    cnn.Close();
                }
                dataGridView1.RowCount = 0;
                aggiorna_tabella_testo();
            }

        }

        /// <summary>
        /// Any selection change drops the pick, unless a whole row is selected, as a row-header
        /// click does (Mono raises no CellClick for the row header). The change that the grid makes
        /// while it is being refilled selects a cell, so it drops the pick.
        /// </summary>
        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            RowSelected = dataGridView1.SelectedRows.Count == 1 ? dataGridView1.SelectedRows[0].Index : -1;
        }

        /// <summary>
        /// Dispatches to the loader for selectedType; a value other than 1 to 4 matches no case and
        /// leaves the grid as the caller left it, that is empty.
        /// </summary>
        private void aggiorna_tabella()
        {
            switch (selectedType)
            {
                case 1:
                    {
                        aggiorna_tabella_area();
                        break;
                    }

                case 2:
                    {
                        aggiorna_tabella_linea();
                        break;
                    }
                case 4:
                    {
                        aggiorna_tabella_punti();
                        break;
                    }
                case 3:
                    {
                        aggiorna_tabella_testo();
                        break;
                    }


            }
        }
        /// <summary>
        /// Fills the line grid in three passes: rows from table line, then class names from CLASSI,
        /// then per row the class name and colour. Column 1 of line is the name, column 2 is
        /// 'type#stroke' and column 3 a colour string; grid column 1 (class) is filled only in the
        /// third pass.
        /// </summary>
        private void aggiorna_tabella_linea()
        {
            // Up to ten class names, in the order CLASSI returns them; the first digit of a line's
            // code picks the slot.
            String[] classe_nome = new String[10];
            int tot = 0;
            using (SqlCeConnection cnn = SetCEConnection())
            {
                cnn.Open();

                using (SqlCeCommand cmd = cnn.CreateCommand()) {
                    cmd.CommandText = "select * from " + "line";
                    SqlCeDataReader rdr = cmd.ExecuteReader();
               
                    while (rdr.Read()) {
                   
                        String[] row = new String[6];
                        row[0] = rdr.GetString(0).ToString();
                        row[2] = rdr.GetString(1).ToString().Trim();
                        String appo = rdr.GetString(2).ToString();
                        char[] delimiterChars = { '#' };
                        // Splitting 'A#B' gives words[0] = 'A' for tipo and words[1] = 'B' for
                        // tratto; a value without '#' has no words[1] and the index throws.
                        string[] words = appo.Split(delimiterChars);
                        row[3] = words[0];
                        row[4] = words[1].Trim();
                        dataGridView1.Rows.Add(row);
                        // The colour string is kept as text until the third pass. tot is both the
                        // row count and the index of the row just added, which holds only because
                        // the grid was emptied first.
                        dataGridView1[5, tot].Value = rdr.GetString(3).ToString();

                        tot += 1;
                    
                    }
                    rdr.Close();
                
                    SqlCeDataReader rdr2;
                    cmd.CommandText = "select * from CLASSI ";
                    cmd.CommandType = CommandType.Text;
                    int indice = 0;
                    // Any failure while reading classes, including an eleventh row overflowing the
                    // ten slots, is caught and shown; names read before it are kept and the grid
                    // is still filled.
                    try
                    {
                        rdr2 = cmd.ExecuteReader();
                        while (rdr2.Read())
                        {
                            classe_nome[indice] = rdr2.GetString(1).ToString().Trim();
                            indice += 1;
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("errore nella lettura delle classi  " + ex.Message);
                    }
                }
                cnn.Close();
            }
            for (int i = 0; i < tot; i++)
            {
                // The code's first character, read as a 1-based digit, picks the class: a code
                // starting with '3' gives index 2, the third name read from CLASSI. A slot never
                // filled puts null in the cell.
                int indice = int.Parse(dataGridView1[0,i].Value.ToString().Substring(0,1))-1;
                dataGridView1[1, i].Value = classe_nome[indice];
            }
   
            // Third pass: each colour string becomes the cell's back colour and the text is
            // cleared. On the first bad string a message gives the row index and the loop stops,
            // so that row and later ones keep their raw text.
            for (int i = 0; i < tot; i++)
            {
                byte[] color = new byte[4];

                String color_s = dataGridView1[5, i].Value.ToString();
                if (byteExtract(color_s, color) > 0)
                {
                    MessageBox.Show("errore nel formato dei colori  - " + i.ToString());
                    break;
                }
                dataGridView1[5, i].Value = "";
                // Color.FromArgb takes alpha first, so the four numbers are alpha, red, green,
                // blue: '255 0 128 64' gives an opaque colour with red 0, green 128, blue 64.
                dataGridView1[5, i].Style.BackColor = System.Drawing.Color.FromArgb(color[0], color[1], color[2], color[3]);

            }
            // The text box shows the row count, for example '12  simboli linea'.
            textBox1.Text = tot.ToString() + "  simboli linea";
            dataGridView1.Show();



        }

        /// <summary>
        /// Reads table TEXT: column 1 is the name, column 3 the colour string, and column 2
        /// 'font#value' split into the font column and the 'altezza da tabelle' column. A second
        /// pass turns colours into back colours as the line loader does; a third parses each font
        /// string.
        /// </summary>
        private void aggiorna_tabella_testo()
        {
            int tot = 0;
            using (SqlCeConnection cnn = SetCEConnection())
            {
                cnn.Open();

                using (SqlCeCommand cmd = cnn.CreateCommand())
                {
                    cmd.CommandText = "select * from " + "TEXT";
                    SqlCeDataReader rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        String[] row = new String[7];
                        row[0] = rdr.GetString(0).ToString();
                        row[1] = rdr.GetString(1).ToString().Trim();
                        row[2] = rdr.GetString(3).ToString();
                        string appo = rdr.GetString(2).ToString();
                        char[] delimiterChars = { '#' };
                        string[] words = appo.Split(delimiterChars);
                        row[3] = words[0].Trim();
                        row[4] = words[1].Trim();
                        dataGridView1.Rows.Add(row);
                        tot++;
                    }
                }
                cnn.Close();
            }
            for (int i = 0; i < tot; i++)
            {
                byte[] color = new byte[4];

                String color_s = dataGridView1[2, i].Value.ToString();
                if (byteExtract(color_s, color) > 0)
                {
                    MessageBox.Show("errore nel formato dei colori  - " + i.ToString());
                    break;
                }
                dataGridView1[2, i].Value = "";
                dataGridView1[2, i].Style.BackColor = System.Drawing.Color.FromArgb(color[0], color[1], color[2], color[3]);

            }
            //leggo il font
            for (int i = 0; i < tot; i++)
            {
                // Column 3 keeps the font text; the Font built from it supplies Height, its line
                // spacing in pixels, for column 5 and its em Size for column 6.
                String ff = dataGridView1[3, i].Value.ToString();
                var font = stringToFont(ff);
                dataGridView1[5, i].Value = font.Height;

                dataGridView1[6, i].Value = font.Size;


            }

            textBox1.Text = tot.ToString() + "  simboli testo";
            dataGridView1.Show();
        
        }

        /// <summary>
        /// Reads the number after "Size=" up to the next comma and uses it as the em size. For
        /// example, in "Name=Arial, Size=12, Units=3" the size is 12. Without "Size=" (or with it
        /// at position 0) the size is 1. The family is the text from "Name=" to the next comma.
        /// </summary>
        private Font stringToFont(string ss)
            {
	            float fs = (float)1.0;
	            int j = ss.IndexOf("Size=", 0);
	            if (j > 0)
	            {
		            // k is the length of the number; a comma is appended so a Size at the very end
		            // still has one to stop at. In 'Name=Arial, Size=12, Units=3', j is 12, the
		            // next comma is at 19, so k = 19 - 12 - 5 = 2 and the text from index 17 is
		            // '12'.
		            int k = (ss + ",").IndexOf(",", j) - j - 5;
		            String t = ss.Substring(j + 5, k);
		            // float.Parse uses the current culture, so a decimal size must use that
		            // culture's decimal separator.
		            fs = float.Parse(t);
	            }
	            Font f = new Font(ss.Substring(ss.IndexOf("Name=") + 5).Split(',')[0], fs);

	            return f;
            }

        /// <summary>
        /// Column 2 of table area holds four '#'-separated parts, shown by the headers as fill
        /// code, fill, border code, border; the grid puts the border pair first, so words[2] and
        /// words[3] go to columns 2 and 3 and words[0] and words[1] to 4 and 5. Fewer than four
        /// parts throws. Colours are handled as in the line loader, on column 6.
        /// </summary>
        private void aggiorna_tabella_area()
        {
            int tot = 0;
            using (SqlCeConnection cnn = SetCEConnection())
            {
                cnn.Open();

                using (SqlCeCommand cmd = cnn.CreateCommand())
                {
                    cmd.CommandText = "select * from " + "area";
                    SqlCeDataReader rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        String[] row = new String[7];
                        row[0] = rdr.GetString(0).ToString();
                        row[1] = rdr.GetString(1).ToString().Trim();
                        String appo = rdr.GetString(2).ToString();
                        char[] delimiterChars = { '#' };
                        string[] words = appo.Split(delimiterChars);
                        row[2] = words[2];
                        row[3] = words[3].Trim();
                        row[4] = words[0];
                        row[5] = words[1];
                        dataGridView1.Rows.Add(row);
                        dataGridView1[6, tot].Value = rdr.GetString(3).ToString();

                        tot += 1;
                    }
                }
                cnn.Close();
            }


            for (int i = 0; i < tot; i++)
            {
                byte[] color = new byte[4];

                String color_s = dataGridView1[6, i].Value.ToString();
                if (byteExtract(color_s, color) > 0)
                {
                    MessageBox.Show("errore nel formato dei colori  - " + i.ToString());
                    break;
                }
                dataGridView1[6, i].Value = "";
                dataGridView1[6, i].Style.BackColor = System.Drawing.Color.FromArgb(color[0], color[1], color[2], color[3]);
            }
            textBox1.Text = tot.ToString() + "  simboli area";
            dataGridView1.Show();
        }

        /// <summary>
        /// Parses space-separated numbers into ibyt and returns 0 when exactly four bytes were
        /// read, 1 otherwise; on failure ibyt may be partly written. Strings longer than 16
        /// characters after trimming fail at once, while '255 255 255 255' is 15. Tokens that are
        /// not numbers, including empty ones from double spaces, are skipped by the FormatException
        /// catch.
        /// </summary>
        private int byteExtract(String wrd, byte[] ibyt)
        {
            char[] delimiterChars = { ' ' };
            String appowrd = wrd.Trim();
            if (appowrd.Length > 16)
            {
                return 1;
            }
            String[] words = appowrd.Split(delimiterChars);
            int start = 0;
            int Length = words.Length;

            for (int i = 0; i < Length; i++)
            {
                // Reached only with four bytes stored and a token still left: start becomes 5, so
                // the call returns 1. '1 2 3 4 5' fails, whereas '1 2 x 3 4' succeeds with 1, 2,
                // 3, 4.
                if (start > 3)
                {
                    start++;
                    break;
                }
                try
                {
                    ibyt[start] = byte.Parse(words[i]);
                    start++;
                }
                catch (FormatException e)
                {
                   //errore ad esempio se il valore non e' numerico o se nullo 
                    String appo = e.Message; 
                }
            }
                 
            if (start == 4)
                return 0;
            return 1;
        }

        /// <summary>
        /// Reads table point; column 2 splits on '#' into four parts shown in stored order as
        /// symbol code, parameters, .bmp file and size. There is no colour pass, since the point
        /// layout has no colour column.
        /// </summary>
        private void aggiorna_tabella_punti()
        {
            int tot = 0;
            using (SqlCeConnection cnn = SetCEConnection())
            {
                cnn.Open();

                using (SqlCeCommand cmd = cnn.CreateCommand())
                {
                    cmd.CommandText = "select * from " + "point";
                    SqlCeDataReader rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        String[] row = new String[6];
                        row[0] = rdr.GetString(0).ToString();
                        row[1] = rdr.GetString(1).ToString().Trim();
                        String appo = rdr.GetString(2).ToString();
                        char[] delimiterChars = { '#' };
                        string[] words = appo.Split(delimiterChars);
                        row[2] = words[0];
                        row[3] = words[1];
                        row[4] = words[2].Trim();
                        row[5] = words[3].Trim();

                        dataGridView1.Rows.Add(row);

                        tot += 1;
                    }
                }
                cnn.Close();
            }
            textBox1.Text = tot.ToString() + "  simboli punti";
            dataGridView1.Show();
        }

        /// <summary>
        /// Applies the same row-header rule as a single click, then runs the modify handler.
        /// Double-clicking a row header opens that row's edit dialog; double-clicking a data cell
        /// clears the pick and shows the message asking for a row.
        /// </summary>
        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == -1)
            {
                RowSelected = e.RowIndex;
            }
            else
            {
                RowSelected = -1;
            }

            button2_Click(sender, e);
        }
    }
}
