using System;
using System.Globalization;
using System.Windows.Forms;

namespace TorbeVia
{
    /// <summary>
    /// Attributes of a text: with ViewQ.i_selected -1 a new text is inserted at ViewQ.HitM,
    /// otherwise ViewQ.vectShapesT[ViewQ.i_selected] is edited or deleted. Text symbol from the
    /// sheet's legend (vectT), text, height, rotation.
    /// </summary>
    public partial class SelezTesto : Form
    {
        public static int selezTestoFlag;   // 0: modifica del testo selezionato (ViewQ.Mouse.cs)

        private NumberFormatInfo provider = new CultureInfo("en-US", false).NumberFormat;

        public SelezTesto()
        {
            InitializeComponent();
        }

        private void SelezTesto_Load(object sender, EventArgs e)
        {
            for (int k = 0; k < ViewQ.nSimbT; k++)
                comboBox1.Items.Add(ViewQ.vectT[k].codice + "  " + ViewQ.vectT[k].denom);
            if (ViewQ.i_selected == -1)
            {
                this.Text = "inserimento testo";
                label8.Text = "nuovo testo";
                button2.Enabled = false;
                if (comboBox1.Items.Count > 0) comboBox1.SelectedIndex = 0;
                // The default height comes from the first text symbol in the legend, not from the
                // one selected.
                textBox2.Text = ViewQ.vectT[0].altezza.ToString("F2", provider);
                textBox3.Text = (0f).ToString("F2", provider);
                return;
            }
            ViewQ.vShapesT t = ViewQ.vectShapesT[ViewQ.i_selected];
            this.Text = "modifica testo";
            label8.Text = "numID: " + t.numID.ToString();
            // pntSimb is an index into vectT. It matches the combo index because items are added
            // in table order.
            comboBox1.SelectedIndex = t.pntSimb;
            textBox1.Text = t.testo;
            textBox2.Text = t.altezza.ToString("F2", provider);
            textBox3.Text = t.rotazione.ToString("F2", provider);
        }

        // conferma
        private void button1_Click(object sender, EventArgs e)
        {
            float altezza, rotazione;
            if (comboBox1.SelectedIndex < 0
                || !float.TryParse(textBox2.Text, NumberStyles.Float, provider, out altezza)
                || !float.TryParse(textBox3.Text, NumberStyles.Float, provider, out rotazione))
            {
                MessageBox.Show("simbolo o valori numerici non validi");
                return;
            }
            int i = ViewQ.i_selected;
            // Here -1 in i_selected means insert. For points, iniz decides instead.
            if (i == -1)
            {
                i = ViewQ.nShapesT;
                if (i >= ViewQ.max_nShapesT)
                {
                    MessageBox.Show("superato il numero massimo di testi, procedere al salvataggio");
                    return;
                }
                ViewQ.vectShapesT[i] = new ViewQ.vShapesT();
                // Continues from the numID of the last slot, with 1 for the first text. For
                // example, 41 is followed by 42.
                ViewQ.vectShapesT[i].numID = (i == 0) ? 1 : ViewQ.vectShapesT[i - 1].numID + 1;
                ViewQ.vectShapesT[i].XX = ViewQ.HitM;
                ViewQ.vectShapesT[i].selected = 1;
                ViewQ.vectShapesT[i].modifica = (int)Save.statusMod.newItem;
                ViewQ.vectShapesT[i].edizione = "3";
                ViewQ.vectShapesT[i].cod_posiz = 1;
                ViewQ.nShapesT++;
            }
            else if (ViewQ.vectShapesT[i].modifica == (int)Save.statusMod.unchanged)
            {
                ViewQ.vectShapesT[i].modifica = (int)Save.statusMod.modified;
            }
            ViewQ.vectShapesT[i].pntSimb = comboBox1.SelectedIndex;
            ViewQ.vectShapesT[i].testo = textBox1.Text.Trim();
            // The length is taken after Trim. For example, "  Via Roma " gives 8.
            ViewQ.vectShapesT[i].ncar_testo = ViewQ.vectShapesT[i].testo.Length;
            ViewQ.vectShapesT[i].altezza = altezza;
            ViewQ.vectShapesT[i].rotazione = rotazione;
            ViewQ.vectShapesT[i].GMrotation = rotazione;
            Save.modificaTesto = 1;
            this.DialogResult = DialogResult.OK;
        }

        // elimina il testo selezionato
        private void button2_Click(object sender, EventArgs e)
        {
            int i = ViewQ.i_selected;
            // The slot is kept and nShapesT does not change. Deleting a text that is still new
            // gives newItemAndDeleted rather than deleted.
            if (ViewQ.vectShapesT[i].modifica == (int)Save.statusMod.newItem)
                ViewQ.vectShapesT[i].modifica = (int)Save.statusMod.newItemAndDeleted;
            else
                ViewQ.vectShapesT[i].modifica = (int)Save.statusMod.deleted;
            Save.modificaTesto = 1;
            this.DialogResult = DialogResult.OK;
        }

        // annulla
        private void button3_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
