using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TorbeVia
{
    /// <summary>
    /// Choice list for an ambiguous pick: shows the candidates of ViewQ.lpt (shape indices as
    /// text) and on OK sets ViewQ.selElem to the index in lpt of the row chosen.
    /// </summary>
    public partial class InfoDialog10 : Form
    {
        public static int option;               // 0 linee, 1 simboli puntuali, 2 aree
        private List<int> righe = new List<int>();      // indice in lpt di ogni riga

        public InfoDialog10()
        {
            InitializeComponent();
            string[] titolo = { "linee", "simboli puntuali", "aree" };
            label1.Text = titolo[option] + " nel riquadro: scegliere l'elemento";
            for (int r = 0; r < ViewQ.lpt.Length; r++)
            {
                if (ViewQ.lpt[r] == null) continue;
                int i = Int32.Parse(ViewQ.lpt[r]);
                string s;
                if (option == 0)
                {
                    ViewQ.SimbL simb = ViewQ.vectS[ViewQ.vectShapes[i].pntSimb];
                    s = ViewQ.vectShapes[i].numID + "   " + simb.codice + "   " + simb.denom + "   lunghezza " + ViewQ.vectShapes[i].lunghezza;
                }
                else if (option == 1)
                {
                    ViewQ.SimbP simb = ViewQ.vectP[ViewQ.vectShapesP[i].pntSimb];
                    s = ViewQ.vectShapesP[i].numID + "   " + simb.codice + "   " + simb.denom + "   " + ViewQ.vectShapesP[i].testo;
                }
                else
                {
                    ViewQ.SimbA simb = ViewQ.vectA[ViewQ.vectShapesA[i].pntSimb];
                    s = ViewQ.vectShapesA[i].numID + "   " + simb.codice + "   " + simb.denom;
                }
                listBox1.Items.Add(s);
                righe.Add(r);
            }
            if (listBox1.Items.Count > 0) listBox1.SelectedIndex = 0;
        }

        // OK: elemento scelto
        private void button1_Click(object sender, EventArgs e)
        {
            if (listBox1.SelectedIndex < 0) return;
            ViewQ.selElem = righe[listBox1.SelectedIndex];
            DialogResult = DialogResult.OK;
        }

        private void listBox1_DoubleClick(object sender, EventArgs e)
        {
            button1_Click(sender, e);
        }
    }
}
