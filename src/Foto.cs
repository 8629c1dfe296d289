using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TorbeVia
{
    /// <summary>
    /// Photo viewer: shows the photos listed in Way1.Files ("N ; file ; file ; ") one at a time,
    /// with next and previous; a file that cannot be opened shows only its name.
    /// </summary>
    public partial class Foto : Form
    {
        private string[] foto = new string[0];
        private int corrente = 0;

        public Foto()
        {
            InitializeComponent();
        }

        public void display()
        {
            char[] sep = { ';' };
            string[] words = Way1.Files.Split(sep);
            int n = int.Parse(words[0].Trim());
            foto = new string[n];
            for (int i = 0; i < n; i++)
                foto[i] = words[i + 1].Trim();
            corrente = 0;
            mostra();
            this.Show();
        }

        private void mostra()
        {
            if (pictureBox1.Image != null)
            {
                pictureBox1.Image.Dispose();
                pictureBox1.Image = null;
            }
            button1.Enabled = corrente > 0;
            button2.Enabled = corrente < foto.Length - 1;
            if (foto.Length == 0)
            {
                label1.Text = "nessuna foto";
                return;
            }
            string nome = foto[corrente];
            label1.Text = (corrente + 1).ToString() + " / " + foto.Length.ToString() + "   " + nome;
            if (!File.Exists(nome))
            {
                label1.Text += "   (file non trovato)";
                return;
            }
            try
            {
                using (Image im = Image.FromFile(nome))
                {
                    pictureBox1.Image = new Bitmap(im);
                }
            }
            catch (Exception)
            {
                label1.Text += "   (immagine non leggibile)";
            }
        }

        // precedente
        private void button1_Click(object sender, EventArgs e)
        {
            if (corrente > 0) corrente--;
            mostra();
        }

        // successiva
        private void button2_Click(object sender, EventArgs e)
        {
            if (corrente < foto.Length - 1) corrente++;
            mostra();
        }

        // exit
        private void button3_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
