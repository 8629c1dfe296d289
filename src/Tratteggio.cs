/*
 * Copies four FormIniz option flags into checkboxes; a flag shows as checked only when it equals
 * 1. OK writes each flag back as 1 or 0. annulla closes the form without changing any flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorbeVia
{
    /// <summary>
    /// Temi &gt; opzioni varie: the FormIniz option flags (hatched areas, altitude at a click,
    /// trace log, save even when nothing changed); OK writes them.
    /// </summary>
    public class Tratteggio : Form
    {
        private CheckBox checkBox1;
        private CheckBox checkBox2;
        private CheckBox checkBox3;
        private CheckBox checkBox4;
        private Button button1;
        private Button button2;

        public Tratteggio()
        {
            InitializeComponent();
            checkBox1.Checked = FormIniz.opzione_tratteggio == 1;
            checkBox2.Checked = FormIniz.opzione_alt == 1;
            checkBox3.Checked = FormIniz.opzione_debug == 1;
            checkBox4.Checked = FormIniz.optSave == 1;
        }

        // OK
        private void button1_Click(object sender, EventArgs e)
        {
            // Any stored value other than 0 or 1 shows as unchecked, so after OK it becomes 0.
            FormIniz.opzione_tratteggio = checkBox1.Checked ? 1 : 0;
            FormIniz.opzione_alt = checkBox2.Checked ? 1 : 0;
            FormIniz.opzione_debug = checkBox3.Checked ? 1 : 0;
            FormIniz.optSave = checkBox4.Checked ? 1 : 0;
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // checkBox1
            // 
            this.checkBox1.Location = new System.Drawing.Point(20, 20);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(320, 24);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.Text = "visualizza le aree tratteggiate";
            // 
            // checkBox2
            // 
            this.checkBox2.Location = new System.Drawing.Point(20, 50);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(320, 24);
            this.checkBox2.TabIndex = 1;
            this.checkBox2.Text = "quota del punto selezionato col mouse";
            // 
            // checkBox3
            // 
            this.checkBox3.Location = new System.Drawing.Point(20, 80);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(320, 24);
            this.checkBox3.TabIndex = 2;
            this.checkBox3.Text = "traccia delle operazioni (debug)";
            // 
            // checkBox4
            // 
            this.checkBox4.Location = new System.Drawing.Point(20, 110);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(320, 24);
            this.checkBox4.TabIndex = 3;
            this.checkBox4.Text = "salva anche senza modifiche";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(134, 150);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 30);
            this.button1.TabIndex = 4;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(240, 150);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(100, 30);
            this.button2.TabIndex = 5;
            this.button2.Text = "annulla";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // Tratteggio
            // 
            this.AcceptButton = this.button1;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(360, 195);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.checkBox2);
            this.Controls.Add(this.checkBox3);
            this.Controls.Add(this.checkBox4);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Tratteggio";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "opzioni varie";
            this.ResumeLayout(false);
        }
    }
}
