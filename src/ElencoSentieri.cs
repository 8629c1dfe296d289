using System;
using System.Windows.Forms;

namespace TorbeVia
{
    /// <summary>
    /// Trail lines of the open sheet (numID, code, name) for a multiple choice: OK puts the chosen
    /// ones in inum/numSelez, which the view highlights; "unisci" joins them (ViewQ.unione_linee).
    /// </summary>
    public partial class ElencoSentieri : Form
    {
        public static int option;                           // 0 = elenco dei sentieri dell'elemento
        public static int inum;                             // n° sentieri scelti
        public static int[,] numSelez = new int[0, 2];      // [k,0] indice in vectShapes, [k,1] numID

        // codici delle linee dei sentieri (come ES2_inserisci)
        private static string[] codiciSentieri = { "5L000MU", "5L000SE", "5L000SI", "5L001SE", "5L002SE", "5L003SE", "5L004SE" };

        public ElencoSentieri()
        {
            InitializeComponent();
            for (int i = 0; i < ViewQ.nShapes; i++)
            {
                if (ViewQ.vectShapes[i].modifica == 2 || ViewQ.vectShapes[i].modifica == 5 || ViewQ.vectShapes[i].modifica == 7) continue;
                string codice = ViewQ.vectS[ViewQ.vectShapes[i].pntSimb].codice.Trim();
                if (Array.IndexOf(codiciSentieri, codice) < 0) continue;
                int numID = ViewQ.vectShapes[i].numID;
                // il nome delle note del sentiero prevale su quello del simbolo
                string denom = ViewQ.vectS[ViewQ.vectShapes[i].pntSimb].denom;
                for (int j = 0; j < ViewQ.no_noteSentieri; j++)
                {
                    if (ViewQ.vectNote[j].numID == numID) denom = ViewQ.vectNote[j].denom;
                }
                ListViewItem item = new ListViewItem(new string[] { numID.ToString(), codice, denom });
                item.Tag = i;
                listView1.Items.Add(item);
            }
        }

        /// <summary>
        /// inum/numSelez from the ticked lines, in list order; the first becomes the selected line,
        /// so the view draws the highlight.
        /// </summary>
        private void scelta()
        {
            inum = listView1.CheckedItems.Count;
            numSelez = new int[inum, 2];
            for (int k = 0; k < inum; k++)
            {
                int i = (int)listView1.CheckedItems[k].Tag;
                numSelez[k, 0] = i;
                numSelez[k, 1] = ViewQ.vectShapes[i].numID;
            }
            if (inum > 0)
            {
                ViewQ.selected_linea = numSelez[0, 0];
                ViewQ.Select_flag = 2;
            }
            else
            {
                ViewQ.Select_flag = 0;
            }
        }

        // ok
        private void button1_Click(object sender, EventArgs e)
        {
            scelta();
            DialogResult = DialogResult.OK;
        }

        // exit
        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }

        // unisci: il nuovo sentiero resta evidenziato
        private void button3_Click(object sender, EventArgs e)
        {
            scelta();
            if (inum < 2)
            {
                MessageBox.Show("scegliere almeno due sentieri");
                return;
            }
            int n = ViewQ.nShapes;
            ViewQ.unione_linee();
            if (ViewQ.nShapes == n) return;
            inum = 1;
            numSelez = new int[,] { { n, ViewQ.vectShapes[n].numID } };
            ViewQ.selected_linea = n;
            DialogResult = DialogResult.OK;
        }
    }
}
