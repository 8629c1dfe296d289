using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorbeVia
{
    /// <summary>
    /// Quarto di tavoletta scelto sul quadro unione (codiceTavoletta = foglio + quadrante 1-4):
    /// le sue 4 sezioni al 10000, 2 x 2, ognuna con i suoi 4 elementi al 5000, in una griglia
    /// 4 x 4 con i soli elementi presenti in QuadroUnione3.elem. Il clic su un elemento lo mette in
    /// elemento_selez e chiude anche il quadro unione (QuadroUnione3.dResult = OK).
    /// </summary>
    public class Quadro3 : Form
    {
        public static string codiceTavoletta, IDTavoletta, elemento_selez;

        // prima sezione (in alto a sinistra) di ogni quadrante: le sezioni del foglio sono
        // numerate 01-16 per righe di 4; quadrante 4 in alto a sinistra, 1 in alto a destra,
        // 3 in basso a sinistra, 2 in basso a destra
        private static readonly int[] primaSezione = { 0, 3, 11, 9, 1 };

        private Label label1;
        private Panel panel1;
        private Button button1;

        public Quadro3()
        {
            InitializeComponent();
            label1.Text = "tavoletta " + codiceTavoletta + "   " + IDTavoletta;
            string foglio = codiceTavoletta.Substring(0, 3);
            int quadrante = int.Parse(codiceTavoletta.Substring(3, 1));
            for (int riga = 0; riga < 4; riga++)
            {
                for (int col = 0; col < 4; col++)
                {
                    // elementi della sezione: 1 NO, 2 NE, 3 SO, 4 SE
                    int sezione = primaSezione[quadrante] + 4 * (riga / 2) + col / 2;
                    int elemento = 1 + 2 * (riga % 2) + col % 2;
                    string codice = foglio + sezione.ToString("00") + elemento.ToString();
                    for (int i = 0; i < QuadroUnione3.nrec; i++)
                    {
                        if (QuadroUnione3.elem[i].codice != codice) continue;
                        Button b = new Button();
                        b.Text = codice + "\n" + QuadroUnione3.elem[i].IDtavol;
                        b.Tag = codice;
                        b.Location = new Point(col * 150, riga * 80);
                        b.Size = new Size(146, 76);
                        b.Click += new EventHandler(elemento_Click);
                        panel1.Controls.Add(b);
                        break;
                    }
                }
            }
        }

        private void elemento_Click(object sender, EventArgs e)
        {
            elemento_selez = (string)((Button)sender).Tag;
            QuadroUnione3.dResult = DialogResult.OK;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Location = new System.Drawing.Point(12, 40);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(600, 320);
            this.panel1.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(519, 370);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(93, 30);
            this.button1.TabIndex = 1;
            this.button1.Text = "exit";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // Quadro3
            // 
            this.CancelButton = this.button1;
            this.ClientSize = new System.Drawing.Size(624, 410);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Quadro3";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Quadro3";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
