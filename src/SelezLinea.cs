using System;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Windows.Forms;

namespace TorbeVia
{
    /// <summary>
    /// Attributes of a line: code (symbol of vectS, or a new code of the LINE table), name,
    /// height and edition. With ViewQ.option_selected 5 it completes the line just drawn (the
    /// newVertices points that inserimentoLinea put after the last shape) as a new shape;
    /// otherwise it edits vectShapes[selected_linea].
    /// </summary>
    public partial class SelezLinea : Form
    {
        private bool nuova;

        public SelezLinea()
        {
            InitializeComponent();
            nuova = ViewQ.option_selected == 5;
            for (int i = 0; i < ViewQ.nSimb; i++)
            {
                if (!comboBox1.Items.Contains(ViewQ.vectS[i].codice))
                    comboBox1.Items.Add(ViewQ.vectS[i].codice);
            }
            if (nuova)
            {
                label2.Text = "nuova linea: " + ViewQ.newVertices.ToString() + " vertici";
                textBox2.Text = "0";
                textBox3.Text = "3";
                ViewQ.newPnt = 0;           // il tracciamento è finito, con OK o annulla
                return;
            }
            ViewQ.vShapesL l = ViewQ.vectShapes[ViewQ.selected_linea];
            comboBox1.Text = ViewQ.vectS[l.pntSimb].codice;
            textBox1.Text = ViewQ.vectS[l.pntSimb].denom;
            textBox2.Text = l.quota;
            textBox3.Text = (l.edizione ?? "").Trim();
            label2.Text = "identificativo: " + l.numID.ToString() + "   lunghezza: " + l.lunghezza;
            if (ViewQ.selected_point >= 0)
            {
                Point p = ViewQ.PL[l.pntpL + ViewQ.selected_point];
                label2.Text += Environment.NewLine + "vertice " + ViewQ.selected_point.ToString() + ": " + p.X.ToString() + "  " + p.Y.ToString();
            }
        }

        // il nome proposto è quello del simbolo scelto
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < ViewQ.nSimb; i++)
            {
                if (ViewQ.vectS[i].codice == comboBox1.Text)
                {
                    textBox1.Text = ViewQ.vectS[i].denom;
                    break;
                }
            }
        }

        // OK: registra gli attributi
        private void button1_Click(object sender, EventArgs e)
        {
            string cod = comboBox1.Text.Trim();
            if (cod.Length == 0)
            {
                MessageBox.Show("inserire il codice della linea");
                return;
            }
            if (nuova && ViewQ.newVertices < 2)
            {
                MessageBox.Show("la linea deve avere almeno 2 punti");
                return;
            }
            int s = simbolo(cod, textBox1.Text.Trim());
            if (s < 0) return;

            int i;
            if (nuova)
            {
                // i punti sono già in PL da vectShapes[nShapes].pntpL (inserimentoLinea)
                i = ViewQ.nShapes;
                ViewQ.vectShapes[i].nVertices = ViewQ.newVertices;
                ViewQ.vectShapes[i].numID = ViewQ.vectShapes[i - 1].numID + 1;
                ViewQ.vectShapes[i].modifica = 3;
                ViewQ.vectShapes[i].selected = 1;
                ViewQ.vectShapesPointAB(i);
                ViewQ.vectShapesLunghezza(i);
                ViewQ.nShapes++;
                ViewQ.selected_linea = i;
            }
            else
            {
                i = ViewQ.selected_linea;
                if (ViewQ.vectShapes[i].modifica == 0)
                    ViewQ.vectShapes[i].modifica = 1;
            }
            ViewQ.vectShapes[i].pntSimb = s;
            ViewQ.vectShapes[i].quota = textBox2.Text.Trim();
            ViewQ.vectShapes[i].edizione = textBox3.Text.Trim();
            Save.modificaLinea = 1;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Index in vectS of the symbol with this code and name. A new name takes the style of the
        /// symbol with the same code; a new code takes it from the LINE table. -1 = code unknown.
        /// </summary>
        private int simbolo(string cod, string nome)
        {
            int k = -1;
            for (int j = 0; j < ViewQ.nSimb; j++)
            {
                if (ViewQ.vectS[j].codice != cod) continue;
                if (ViewQ.vectS[j].denom == nome) return j;
                k = j;
            }
            int n = ViewQ.nSimb;
            if (k >= 0)
            {
                ViewQ.vectS[n] = ViewQ.vectS[k];
            }
            else
            {
                using (SqlCeConnection cn = new SqlCeConnection("Data Source=" + FormIniz.cartellaSimbCE + ";"))
                {
                    cn.Open();
                    using (SqlCeCommand cmd = cn.CreateCommand())
                    {
                        cmd.CommandText = "select * from LINE where codice_linea = @codice";
                        cmd.Parameters.AddWithValue("@codice", cod);
                        SqlCeDataReader dr = cmd.ExecuteReader();
                        if (!dr.Read())
                        {
                            MessageBox.Show("il codice " + cod + " non è nella tabella dei simboli linea");
                            return -1;
                        }
                        string[] par = dr.GetString(2).Split('#');
                        string[] col = dr.GetString(3).Split(' ');
                        ViewQ.vectS[n].codice = cod;
                        ViewQ.vectS[n].penType = Int32.Parse(par[0]);
                        ViewQ.vectS[n].tratto = par[1];
                        ViewQ.vectS[n].icolor = Color.FromArgb(Int32.Parse(col[0]), Int32.Parse(col[1]), Int32.Parse(col[2]), Int32.Parse(col[3]));
                        ViewQ.vectS[n].classe = cod.Substring(0, 1);
                        ViewQ.vectS[n].elemento = ViewQ.selectedElement;
                        ViewQ.vectS[n].visib = 1;
                        ViewQ.vectS[n].selected = 1;
                    }
                }
            }
            ViewQ.vectS[n].denom = nome;
            ViewQ.nSimb++;
            return n;
        }
    }
}
