using System;
using System.Globalization;
using System.Windows.Forms;

namespace TorbeVia
{
    /// <summary>
    /// Attributes of a point symbol: iniz 1 inserts a new symbol at ViewQ.HitM, iniz 0 edits (or
    /// deletes) ViewQ.vectShapesP[ViewQ.i_selected]. Symbol from the sheet's legend (vectP),
    /// height, rotation, size; for a waypoint (5P000WP) also date, text, photo links and image.
    /// </summary>
    public partial class SelezPoint : Form
    {
        public static int iniz;     // 1 inserimento nuovo simbolo, 0 modifica simbolo selezionato

        /// <summary>
        /// The en-US format fixes '.' as the decimal separator whatever the user's locale, and the
        /// same provider both fills and parses the boxes, so values round-trip. For example, 12.5
        /// shows as "12.50".
        /// </summary>
        private NumberFormatInfo provider = new CultureInfo("en-US", false).NumberFormat;

        public SelezPoint()
        {
            InitializeComponent();
        }

        // iniz è impostato dal chiamante anche dopo il costruttore: si legge al Load
        private void SelezPoint_Load(object sender, EventArgs e)
        {
            for (int k = 0; k < ViewQ.nSimbP; k++)
                comboBox1.Items.Add(ViewQ.vectP[k].codice + "  " + ViewQ.vectP[k].denom);
            if (iniz == 1)
            {
                this.Text = "inserimento simbolo";
                button2.Enabled = false;
                label8.Text = "nuovo simbolo";
                if (comboBox1.Items.Count > 0) comboBox1.SelectedIndex = 0;
                textBox1.Text = (0f).ToString("F2", provider);
                textBox2.Text = (0f).ToString("F2", provider);
                textBox3.Text = ViewQ.vectP[0].dimensione.ToString("F2", provider);
                textBox4.Text = DateTime.Now.ToString("yyyy-MM-dd");
                return;
            }
            ViewQ.vShapesP p = ViewQ.vectShapesP[ViewQ.i_selected];
            this.Text = "modifica simbolo";
            label8.Text = "numID: " + p.numID.ToString();
            comboBox1.SelectedIndex = p.pntSimb;
            textBox1.Text = p.quota.ToString("F2", provider);
            textBox2.Text = p.rotazione.ToString("F2", provider);
            textBox3.Text = p.dimensione.ToString("F2", provider);
            textBox4.Text = p.data;
            textBox5.Text = p.testo;
            textBox6.Text = p.immagine;
            // link: "N;file;file;" oppure "0;"
            if (!string.IsNullOrEmpty(p.link))
            {
                // The format is a count followed by that many entries, each closed by ';'.
                // "2;a.jpg;b.jpg;" splits into "2", "a.jpg", "b.jpg", "", and only indexes 1..2
                // are read.
                string[] words = p.link.Split(';');
                int n = int.Parse(words[0]);
                for (int j = 1; j <= n; j++)
                    listBox1.Items.Add(words[j]);
            }
        }

        private static bool waypoint(int pntSimb)
        {
            // Any legend code containing this substring counts as a waypoint.
            return ViewQ.vectP[pntSimb].codice.Contains("5P000WP");
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The waypoint fields are usable only for a waypoint symbol. Setting SelectedIndex in
            // Load raises this too.
            groupBox1.Enabled = waypoint(comboBox1.SelectedIndex);
        }

        // conferma
        private void button1_Click(object sender, EventArgs e)
        {
            float quota, rotazione, dimensione;
            if (comboBox1.SelectedIndex < 0
                || !float.TryParse(textBox1.Text, NumberStyles.Float, provider, out quota)
                || !float.TryParse(textBox2.Text, NumberStyles.Float, provider, out rotazione)
                || !float.TryParse(textBox3.Text, NumberStyles.Float, provider, out dimensione))
            {
                MessageBox.Show("simbolo o valori numerici non validi");
                return;
            }
            int i = ViewQ.i_selected;
            bool eraWaypoint = false;
            if (iniz == 1)
            {
                i = ViewQ.nShapesP;
                if (i >= ViewQ.max_nShapesP)
                {
                    MessageBox.Show("superato il numero massimo di simboli, procedere al salvataggio");
                    return;
                }
                ViewQ.vectShapesP[i] = new ViewQ.vShapesP();
                // New IDs continue from the last occupied slot, and the first slot gets 1. For
                // example, if the last entry has numID 41, the new one gets 42.
                ViewQ.vectShapesP[i].numID = (i == 0) ? 1 : ViewQ.vectShapesP[i - 1].numID + 1;
                ViewQ.vectShapesP[i].XX = ViewQ.HitM;
                ViewQ.vectShapesP[i].selected = 1;
                ViewQ.vectShapesP[i].modifica = (int)Save.statusMod.newItem;
                ViewQ.vectShapesP[i].edizione = 3;
                ViewQ.vectShapesP[i].elemento = ViewQ.selectedElement;
                ViewQ.vectShapesP[i].link = "0;";
                ViewQ.nShapesP++;
                // The newly inserted symbol becomes the selected one.
                ViewQ.i_selected = i;
            }
            else
            {
                eraWaypoint = waypoint(ViewQ.vectShapesP[i].pntSimb);
                // Only unchanged becomes modified, so a symbol inserted in this session keeps
                // newItem.
                if (ViewQ.vectShapesP[i].modifica == (int)Save.statusMod.unchanged)
                    ViewQ.vectShapesP[i].modifica = (int)Save.statusMod.modified;
            }
            ViewQ.vectShapesP[i].pntSimb = comboBox1.SelectedIndex;
            ViewQ.vectShapesP[i].quota = quota;
            ViewQ.vectShapesP[i].rotazione = rotazione;
            ViewQ.vectShapesP[i].GMrotation = rotazione;
            ViewQ.vectShapesP[i].dimensione = dimensione;
            bool isWaypoint = waypoint(comboBox1.SelectedIndex);
            // For a symbol that is not a waypoint, data, testo, link and immagine are left as they
            // were. On insert, link keeps "0;".
            if (isWaypoint)
            {
                ViewQ.vectShapesP[i].data = textBox4.Text.Trim();
                ViewQ.vectShapesP[i].testo = textBox5.Text;
                // Rebuilds the same format read at Load: the item count, then each file name
                // followed by ';'.
                string link = listBox1.Items.Count.ToString() + ";";
                foreach (object f in listBox1.Items)
                    link += f.ToString() + ";";
                ViewQ.vectShapesP[i].link = link;
                // A blank or all-space entry is stored as null, not as "".
                ViewQ.vectShapesP[i].immagine = string.IsNullOrEmpty(textBox6.Text.Trim()) ? null : textBox6.Text.Trim();
            }
            // Only a change of type touches the counter. A waypoint that stays a waypoint leaves
            // it alone, and a new waypoint adds one.
            if (isWaypoint && !eraWaypoint) ViewQ.no_Waypoints++;
            if (!isWaypoint && eraWaypoint) ViewQ.no_Waypoints--;
            if (isWaypoint || eraWaypoint) Save.modificaWaypoint = 1;
            Save.modificaPunto = 1;
            this.DialogResult = DialogResult.OK;
        }

        // elimina il simbolo selezionato
        private void button2_Click(object sender, EventArgs e)
        {
            int i = ViewQ.i_selected;
            // The slot stays in the array and nShapesP is not decreased. A symbol inserted in this
            // session gets its own status, separate from deleted.
            if (ViewQ.vectShapesP[i].modifica == (int)Save.statusMod.newItem)
                ViewQ.vectShapesP[i].modifica = (int)Save.statusMod.newItemAndDeleted;
            else
                ViewQ.vectShapesP[i].modifica = (int)Save.statusMod.deleted;
            if (waypoint(ViewQ.vectShapesP[i].pntSimb))
            {
                ViewQ.no_Waypoints--;
                Save.modificaWaypoint = 1;
            }
            Save.modificaPunto = 1;
            this.DialogResult = DialogResult.OK;
        }

        // annulla
        private void button3_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        // aggiungi foto
        private void button4_Click(object sender, EventArgs e)
        {
            OpenFileDialog d = new OpenFileDialog();
            d.Filter = "immagini|*.jpg;*.jpeg;*.png;*.bmp;*.gif|tutti i file|*.*";
            if (d.ShowDialog() == DialogResult.OK)
                listBox1.Items.Add(d.FileName);
        }

        // togli la foto selezionata
        private void button5_Click(object sender, EventArgs e)
        {
            if (listBox1.SelectedIndex >= 0)
                listBox1.Items.RemoveAt(listBox1.SelectedIndex);
        }
    }
}
