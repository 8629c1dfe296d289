using System;
using System.Windows.Forms;

namespace TorbeVia
{
    /// <summary>
    /// Line selection by identifier: asks a numID, selects that line of the open view
    /// (selected_linea, Select_flag 2, tipo_selezione 2) and opens Linea_dlg as the mouse pick
    /// does. OK when Linea_dlg returns OK.
    /// </summary>
    public partial class dlgIdentificativo : Form
    {
        public dlgIdentificativo()
        {
            InitializeComponent();
        }

        // OK: cerca la linea
        private void button1_Click(object sender, EventArgs e)
        {
            int numID;
            if (!Int32.TryParse(textBox1.Text.Trim(), out numID))
            {
                MessageBox.Show("identificativo non valido");
                return;
            }
            if (MainWindow.formViewQQ == null)
            {
                MessageBox.Show("nessun elemento aperto");
                return;
            }
            int i;
            for (i = 0; i < ViewQ.nShapes; i++)
            {
                int m = ViewQ.vectShapes[i].modifica;
                if (ViewQ.vectShapes[i].numID == numID && m != 2 && m != 5 && m != 7) break;
            }
            if (i == ViewQ.nShapes)
            {
                MessageBox.Show("linea " + numID.ToString() + " non trovata");
                return;
            }
            ViewQ.selected_linea = i;
            ViewQ.Select_flag = 2;
            ViewQ.tipo_selezione = 2;
            ViewQ.isel_selected = 0;
            MainWindow.formViewQQ.Refresh();        // evidenzia la linea
            Linea_dlg dlg1 = new Linea_dlg();
            DialogResult = dlg1.ShowDialog();
        }
    }
}
