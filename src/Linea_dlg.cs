using System;
using System.Windows.Forms;

namespace TorbeVia
{
    /// <summary>
    /// Opened after a line has been picked (ViewQ.selected_linea, Select_flag 2): shows the line
    /// and sets ViewQ.option_selected to the edit chosen (1 move a vertex, 2 delete vertices,
    /// 3 insert vertices, 4 attributes, 8 split); also exports the line to GPX or text.
    /// </summary>
    public partial class Linea_dlg : Form
    {
        public Linea_dlg()
        {
            InitializeComponent();
            ViewQ.vShapesL l = ViewQ.vectShapes[ViewQ.selected_linea];
            ViewQ.SimbL s = ViewQ.vectS[l.pntSimb];
            label2.Text = "identificativo: " + l.numID.ToString() + Environment.NewLine +
                "codice: " + s.codice + "   " + s.denom + Environment.NewLine +
                "lunghezza: " + l.lunghezza + "   quota: " + l.quota + "   edizione: " + (l.edizione ?? "").Trim();
            radioButton1.Checked = true;
        }

        // OK: operazione scelta
        private void button1_Click(object sender, EventArgs e)
        {
            RadioButton[] scelte = { radioButton1, radioButton2, radioButton3, radioButton4, radioButton5 };
            int[] opzioni = { 1, 2, 3, 4, 8 };
            for (int i = 0; i < scelte.Length; i++)
            {
                if (scelte[i].Checked) ViewQ.option_selected = opzioni[i];
            }
            // nodi da cancellare e punti di suddivisione ripartono da zero
            ViewQ.splitNodo = 0;
            ViewQ.deleted_points = 0;
            ViewQ.flagCursor = 2;
            DialogResult = DialogResult.OK;
        }

        // esportazione GPX della linea
        private void button3_Click(object sender, EventArgs e)
        {
            new Gps4().SaveFile(ViewQ.vectShapes[ViewQ.selected_linea].numID.ToString());
        }

        // esportazione testo della linea
        private void button4_Click(object sender, EventArgs e)
        {
            ViewQ.esportazione_txt();
        }
    }
}
