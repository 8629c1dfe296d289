/*
 * Fills a grid with one row per symbol and writes the user's choices back through an overridable
 * hook. A subclass calls riga once per symbol in table order, so row i stands for symbol i. The
 * colour lives only in the colour cell's style, never in its value. Double-clicking a colour cell
 * opens a colour chooser. OK calls scrivi for every row; the base scrivi is empty, so only an
 * override stores anything. annulla returns Cancel and writes nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorbeVia
{
    /// <summary>
    /// Common part of the Temi dialogs (LineeDialog, AreaDialog, PointDialog, TestoDialog): one
    /// row per symbol of the open sheet with visibility, code, name and colour; a double click on
    /// the colour opens the colour chooser; OK writes visib and icolor back to the symbol table.
    /// </summary>
    public class TemiDialog : Form
    {
        protected DataGridView dataGridView1;
        private DataGridViewCheckBoxColumn visibile;
        private DataGridViewTextBoxColumn codice;
        private DataGridViewTextBoxColumn denominazione;
        private DataGridViewTextBoxColumn colore;
        private Button button1;
        private Button button2;

        public TemiDialog()
        {
            InitializeComponent();
        }

        // una riga per simbolo, nell'ordine della tabella
        protected void riga(int visib, string cod, string denom, Color col)
        {
            // Rows.Add returns the new row's index. The colour cell gets empty text because its
            // BackColor alone shows the colour.
            int i = dataGridView1.Rows.Add(visib != 0, cod, denom, "");
            dataGridView1[3, i].Style.BackColor = col;
            // SelectionBackColor is set too, so the colour stays visible while the row is
            // selected.
            dataGridView1[3, i].Style.SelectionBackColor = col;
        }

        // scrive visibilita' e colore nella tabella dei simboli
        protected virtual void scrivi(int i, int visib, Color col)
        {
        }

        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A RowIndex of -1 is the header row. Double-clicks on the other three columns are
            // ignored.
            if (e.RowIndex < 0 || e.ColumnIndex != 3) return;
            using (ColorDialog cd = new ColorDialog())
            {
                cd.Color = dataGridView1[3, e.RowIndex].Style.BackColor;
                if (cd.ShowDialog() == DialogResult.OK)
                {
                    dataGridView1[3, e.RowIndex].Style.BackColor = cd.Color;
                    dataGridView1[3, e.RowIndex].Style.SelectionBackColor = cd.Color;
                }
            }
        }

        // OK
        protected void button1_Click(object sender, EventArgs e)
        {
            // EndEdit commits a checkbox that is still being edited, so its Value matches what the
            // user sees.
            dataGridView1.EndEdit();
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                scrivi(i, (bool)dataGridView1[0, i].Value ? 1 : 0, dataGridView1[3, i].Style.BackColor);
            }
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.visibile = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.codice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.denominazione = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colore = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.visibile,
            this.codice,
            this.denominazione,
            this.colore});
            this.dataGridView1.Location = new System.Drawing.Point(12, 12);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(560, 380);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
            // 
            // visibile
            // 
            this.visibile.HeaderText = "visibile";
            this.visibile.Name = "visibile";
            this.visibile.Width = 60;
            // 
            // codice
            // 
            this.codice.HeaderText = "codice";
            this.codice.Name = "codice";
            this.codice.ReadOnly = true;
            this.codice.Width = 80;
            // 
            // denominazione
            // 
            this.denominazione.HeaderText = "denominazione";
            this.denominazione.Name = "denominazione";
            this.denominazione.ReadOnly = true;
            this.denominazione.Width = 300;
            // 
            // colore
            // 
            this.colore.HeaderText = "colore";
            this.colore.Name = "colore";
            this.colore.ReadOnly = true;
            this.colore.Width = 70;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(366, 404);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 30);
            this.button1.TabIndex = 1;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(472, 404);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(100, 30);
            this.button2.TabIndex = 2;
            this.button2.Text = "annulla";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // TemiDialog
            // 
            this.AcceptButton = this.button1;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(584, 446);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TemiDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
