/*
 * Edits the symbol and edition of the area shape ViewQ.vectShapesA[ViewQ.selected_area] through
 * ViewQ's static arrays. On load the combo lists the legend in vectA order, so the combo index is
 * the pntSimb value; confirming writes both values back, marks the shape modified and sets
 * Save.modificaArea.
 */
using System;
using System.Windows.Forms;

namespace TorbeVia
{
    /// <summary>
    /// Attributes of the selected area ViewQ.vectShapesA[ViewQ.selected_area]: symbol from the
    /// sheet's legend (vectA) and edition.
    /// </summary>
    public partial class SelezArea : Form
    {
        public SelezArea()
        {
            InitializeComponent();
        }

        private void SelezArea_Load(object sender, EventArgs e)
        {
            // Items are added in vectA order, which lets pntSimb be used directly as SelectedIndex
            // below.
            for (int k = 0; k < ViewQ.nSimbA; k++)
                comboBox1.Items.Add(ViewQ.vectA[k].codice + "  " + ViewQ.vectA[k].denom);
            ViewQ.vShapesA a = ViewQ.vectShapesA[ViewQ.selected_area];
            label8.Text = "numID: " + a.numID.ToString();
            comboBox1.SelectedIndex = a.pntSimb;
            textBox1.Text = a.edizione.ToString();
        }

        // conferma
        private void button1_Click(object sender, EventArgs e)
        {
            int edizione;
            // An edition such as "3a" fails TryParse; returning without setting DialogResult keeps
            // the dialog open.
            if (comboBox1.SelectedIndex < 0 || !int.TryParse(textBox1.Text.Trim(), out edizione))
            {
                MessageBox.Show("simbolo o edizione non validi");
                return;
            }
            int i = ViewQ.selected_area;
            ViewQ.vectShapesA[i].pntSimb = comboBox1.SelectedIndex;
            ViewQ.vectShapesA[i].edizione = edizione;
            // Only an unchanged shape becomes modified, so any other status it already has is
            // kept.
            if (ViewQ.vectShapesA[i].modifica == (int)Save.statusMod.unchanged)
                ViewQ.vectShapesA[i].modifica = (int)Save.statusMod.modified;
            Save.modificaArea = 1;
            this.DialogResult = DialogResult.OK;
        }

        // annulla
        private void button3_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
