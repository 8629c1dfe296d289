using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TorbeVia
{
    /// <summary>
    /// List of the waypoints of the open sheet (points with symbol 5P000WP): numID, date, text.
    /// Choosing one marks it on the map (ViewQ.selectedWaypoint = its index + 1). Shows itself
    /// from the constructor.
    /// </summary>
    public partial class Waypoints : Form
    {
        public static int option;       // 0: elenco per selezione

        private List<int> indici = new List<int>();     // indice in vectShapesP di ogni riga

        public Waypoints()
        {
            InitializeComponent();
            for (int i = 0; i < ViewQ.nShapesP; i++)
            {
                int m = ViewQ.vectShapesP[i].modifica;
                if (m == (int)Save.statusMod.deleted || m == (int)Save.statusMod.newItemAndDeleted || m == (int)Save.statusMod.old_deleted)
                    continue;
                if (!ViewQ.vectP[ViewQ.vectShapesP[i].pntSimb].codice.Contains("5P000WP"))
                    continue;
                string testo = ViewQ.vectShapesP[i].testo ?? string.Empty;
                testo = testo.Replace("\r", " ").Replace("\n", " ");
                listBox1.Items.Add(ViewQ.vectShapesP[i].numID.ToString().PadLeft(6) + "   " + ViewQ.vectShapesP[i].data + "   " + testo);
                indici.Add(i);
            }
            label1.Text = indici.Count.ToString() + " waypoints";
            this.Show();
        }

        // visualizza il waypoint scelto sulla mappa
        private void button1_Click(object sender, EventArgs e)
        {
            if (listBox1.SelectedIndex < 0) return;
            ViewQ.selectedWaypoint = indici[listBox1.SelectedIndex] + 1;
            if (MainWindow.formViewQQ != null) MainWindow.formViewQQ.Refresh();
        }

        private void listBox1_DoubleClick(object sender, EventArgs e)
        {
            button1_Click(sender, e);
        }

        // exit
        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
