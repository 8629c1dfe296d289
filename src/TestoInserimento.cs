/*
 * Edits the parameters of a TEXT symbol as "font#height". For example, "Arial, 9pt#12.5" splits
 * into the font text and 12.5. The font and height rows are added before completa(true) runs.
 */
using System;
using System.Windows.Forms;

namespace TorbeVia
{
    /// <summary>
    /// Writes one TEXT symbol: code, name, font and height ("fontDescr#altezza"), colour. The font
    /// is stored as Font.ToString(), whose "Size=n," part is what stringToFont reads back.
    /// </summary>
    public class TestoInserimento : InserimentoSimbolo
    {
        private TextBox textBox3;               // font
        private Button button4;                 // scelta del font
        private NumericUpDown numericUpDown1;   // altezza da tabelle

        public TestoInserimento() : base("TEXT", "codice_testo")
        {
            InitializeComponent();
            completa(true);
        }

        protected override void mostra(string parametri)
        {
            string[] words = parametri.Split('#');
            textBox3.Text = words[0].Trim();
            // The height must lie within the control's range (0 to 1000), or setting Value throws.
            numericUpDown1.Value = (decimal)float.Parse(words[1].Trim());
        }

        protected override string parametri()
        {
            return textBox3.Text + "#" + ((float)numericUpDown1.Value).ToString();
        }

        private void button4_Click(object sender, EventArgs e)
        {
            using (FontDialog fd = new FontDialog())
            {
                // If the dialog is cancelled, the previous font text is kept.
                if (fd.ShowDialog() == DialogResult.OK) textBox3.Text = fd.Font.ToString();
            }
        }

        private void InitializeComponent()
        {
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.button4 = new System.Windows.Forms.Button();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.textBox3.ReadOnly = true;
            this.textBox3.Text = this.Font.ToString();
            this.button4.Text = "scegli ...";
            this.button4.Click += new System.EventHandler(this.button4_Click);
            this.numericUpDown1.DecimalPlaces = 1;
            this.numericUpDown1.Maximum = new decimal(1000);
            this.numericUpDown1.Value = new decimal(8);
            riga("font", this.textBox3);
            riga("", this.button4);
            this.button4.Width = 90;
            riga("altezza", this.numericUpDown1);
        }
    }
}
