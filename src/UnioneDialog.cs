using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace TorbeVia
{
    /// <summary>
    /// File > Unione mappe: up to four neighbouring sheets, one for each quarter of the joined
    /// frame, chosen among the archives of cartellaElementi (the open sheet is proposed). OK hands
    /// them to the view, which merges them at its next paint (openUnione).
    /// </summary>
    public partial class UnioneDialog : Form
    {
        public static int callOpenUnione;   // 0 nessuna unione, 1 unione al prossimo disegno, 2 unione eseguita, 3 unione dentro openView
        public static int noFiles = 4;
        // archivi senza ".zip" nell'ordine dei caricatori (ViewQ.UnioneLineeTestiPunti.cs): 0 nord-ovest, 1 nord-est, 2 sud-est, 3 sud-ovest
        public static string[] fileUnione = { String.Empty, String.Empty, String.Empty, String.Empty };

        private ComboBox[] quadranti;

        public UnioneDialog()
        {
            InitializeComponent();
            quadranti = new ComboBox[] { comboBox1, comboBox2, comboBox3, comboBox4 };
            SortedDictionary<string, string> elementi = FormIniz.elementiDisponibili();
            foreach (ComboBox c in quadranti)
            {
                c.Items.Add(String.Empty);
                foreach (string elem in elementi.Keys) c.Items.Add(elem);
                c.SelectedIndex = 0;
            }
            comboBox1.SelectedItem = Path.GetFileNameWithoutExtension(FormIniz.nameSect);
        }

        // OK: elementi scelti per quadrante, unione al prossimo disegno della vista
        private void button1_Click(object sender, EventArgs e)
        {
            string[] scelti = new string[4];
            int n = 0;
            for (int i = 0; i < 4; i++)
            {
                scelti[i] = quadranti[i].SelectedItem.ToString();
                if (scelti[i] != String.Empty) n++;
            }
            if (n == 0)
            {
                MessageBox.Show("scegliere almeno un elemento");
                return;
            }
            fileUnione = scelti;
            noFiles = 4;
            callOpenUnione = 1;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
