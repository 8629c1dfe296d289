using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using TorbeVia;
using Xunit;

namespace TorbeVia.Tests
{
    /// <summary>Menus Temi, Scala and Info on an open sheet.</summary>
    public class TemiTests
    {
        private static DataGridView griglia(Form f)
        {
            return Ambiente.Trova<DataGridView>(f, g => true);
        }

        private static int riga(DataGridView g, string codice)
        {
            for (int i = 0; i < g.Rows.Count; i++)
                if (g[1, i].Value.ToString() == codice) return i;
            throw new Exception(codice + " non in elenco");
        }

        private static int simbolo(string codice, Func<int, string> cod, int n)
        {
            for (int i = 0; i < n; i++) if (cod(i) == codice) return i;
            throw new Exception(codice);
        }

        [Fact]
        public void LineeDialog_nascondeUnSimbolo()
        {
            Ambiente.Prepara("047012");
            Ambiente.Apri("047012");
            LineeDialog d = new LineeDialog();
            griglia(d)[0, riga(griglia(d), "5L000SI")].Value = false;

            Ambiente.Clic(d, "button1_Click");

            Assert.Equal(DialogResult.OK, d.DialogResult);
            Assert.Equal(0, ViewQ.vectS[simbolo("5L000SI", i => ViewQ.vectS[i].codice, ViewQ.nSimb)].visib);
            Assert.Equal(1, ViewQ.vectS[simbolo("5L000SE", i => ViewQ.vectS[i].codice, ViewQ.nSimb)].visib);
        }

        [Fact]
        public void AreaDialog_nascondeUnSimbolo()
        {
            Ambiente.Prepara("047012");
            Ambiente.Apri("047012");
            AreaDialog d = new AreaDialog();
            griglia(d)[0, riga(griglia(d), "4A000BO")].Value = false;

            Ambiente.Clic(d, "button1_Click");

            Assert.Equal(0, ViewQ.vectA[simbolo("4A000BO", i => ViewQ.vectA[i].codice, ViewQ.nSimbA)].visib);
        }

        [Fact]
        public void TestoDialog_cambiaIlColore()
        {
            Ambiente.Prepara("047012");
            Ambiente.Apri("047012");
            TestoDialog d = new TestoDialog();
            griglia(d)[3, riga(griglia(d), "2T000TO")].Style.BackColor = Color.Green;

            Ambiente.Clic(d, "button1_Click");

            Assert.Equal(Color.Green.ToArgb(), ViewQ.vectT[simbolo("2T000TO", i => ViewQ.vectT[i].codice, ViewQ.nSimbT)].icolor.ToArgb());
        }

        [Fact]
        public void PointDialog_cambiaIlColore()
        {
            Ambiente.Prepara("047012");
            Ambiente.Apri("047012");
            PointDialog d = new PointDialog();
            griglia(d)[3, riga(griglia(d), "2P000CH")].Style.BackColor = Color.Red;

            Ambiente.Clic(d, "button1_Click");

            Assert.Equal(Color.Red.ToArgb(), ViewQ.vectP[simbolo("2P000CH", i => ViewQ.vectP[i].codice, ViewQ.nSimbP)].icolor.ToArgb());
        }

        [Fact]
        public void Tratteggio_mostraLeAreeTratteggiate()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            int ro = simbolo("1A000RO", i => ViewQ.vectA[i].codice, ViewQ.nSimbA);
            Assert.Equal(0, ViewQ.vectA[ro].visib);
            Tratteggio d = new Tratteggio();
            Ambiente.Trova<CheckBox>(d, c => c.Name == "checkBox1").Checked = true;
            Ambiente.Trova<CheckBox>(d, c => c.Name == "checkBox2").Checked = true;

            Ambiente.Clic(d, "button1_Click");
            v.Refresh();
            Application.DoEvents();

            Assert.Equal(1, FormIniz.opzione_tratteggio);
            Assert.Equal(1, FormIniz.opzione_alt);
            Assert.Equal(0, FormIniz.optSave);
            Assert.Equal(1, ViewQ.vectA[ro].visib);
        }

        // panel1_Paint into a bitmap first filled with black: the pixels of each colour
        private static Dictionary<int, int> Colori(ViewQ v)
        {
            Panel p = (Panel)typeof(ViewQ).GetField("panel1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(v);
            Dictionary<int, int> n = new Dictionary<int, int>();
            using (Bitmap b = new Bitmap(p.Width, p.Height))
            {
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.Clear(Color.Black);
                    typeof(ViewQ).GetMethod("panel1_Paint", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(v, new object[] { p, new PaintEventArgs(g, p.ClientRectangle) });
                }
                for (int x = 0; x < b.Width; x++)
                    for (int y = 0; y < b.Height; y++)
                    {
                        int c = b.GetPixel(x, y).ToArgb();
                        n[c] = n.ContainsKey(c) ? n[c] + 1 : 1;
                    }
            }
            return n;
        }

        // a line style without its '/' part stops that paint, not the later ones
        [Fact]
        public void Disegno_interrottoDaUnoStileSenzaBarra_iSuccessiviDisegnano()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            int strada = simbolo("5L000SI", i => ViewQ.vectS[i].codice, ViewQ.nSimb);
            ViewQ.vectS[strada].tratto = "3";

            Assert.Throws<TargetInvocationException>(() => Colori(v));
            Assert.Equal(0, ViewQ.attesaFlag);

            ViewQ.vectS[strada].tratto = "3 / 0.35";
            Assert.True(Colori(v).ContainsKey(Color.White.ToArgb()));
        }

        // an area border with decimals, on a machine with Italian settings: the same map as in English
        [Fact]
        public void BordoAreaConDecimali_ugualeConImpostazioniItaliane()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            ViewQ.vectA[simbolo("4A000ED", i => ViewQ.vectA[i].codice, ViewQ.nSimbA)].bordo = "2.5 / 0.13";
            System.Globalization.CultureInfo prima = System.Threading.Thread.CurrentThread.CurrentCulture;
            Dictionary<int, int> en, it;
            try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                en = Colori(v);
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("it-IT");
                it = Colori(v);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = prima;
            }

            Assert.Equal(en, it);
        }

        [Fact]
        public void AltraScala_imposta1a3500()
        {
            Ambiente.Prepara("047012");
            Ambiente.Apri("047012");
            AltraScala d = new AltraScala();
            Ambiente.Trova<TextBox>(d, t => true).Text = "3500";

            Ambiente.Clic(d, "button1_Click");

            Assert.Equal(DialogResult.OK, d.DialogResult);
            Assert.Equal(ViewQ.scalaIniziale / 3500F, ViewQ.scalaXY);
        }

        [Fact]
        public void AltraScala_rifiutaUnValoreNonNumerico()
        {
            Ambiente.Prepara("047012");
            Ambiente.Apri("047012");
            float prima = ViewQ.scalaXY;
            List<string> testi = new List<string>();
            AltraScala d = new AltraScala();
            Ambiente.Trova<TextBox>(d, t => true).Text = "abc";
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK, testi));

            Ambiente.Clic(d, "button1_Click");

            Assert.Contains("scala non valida", testi[0]);
            Assert.NotEqual(DialogResult.OK, d.DialogResult);
            Assert.Equal(prima, ViewQ.scalaXY);
        }

        [Fact]
        public void Stat_contaGliOggettiDellElementoAperto()
        {
            Ambiente.Prepara("047012");
            List<string> testi = new List<string>();
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK, testi));
            new stat().load();
            Ambiente.Apri("047012");
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK, testi));

            new stat().load();

            Assert.Contains("nessun elemento aperto", testi[0]);
            Assert.Contains("linee: 8", testi[1]);
            Assert.Contains("vertici delle linee: 48", testi[1]);
            Assert.Contains("waypoints: 1", testi[1]);
        }

        // the left click in altitude mode on a vertex of the first contour line (300 m)
        [Fact]
        public void ComputeAlt1_mostraLaQuotaDellaCurvaVicina()
        {
            Ambiente.Prepara("047012");
            ViewQ v = Ambiente.Apri("047012");
            List<string> testi = new List<string>();
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK, testi));

            typeof(ViewQ).GetMethod("compute_Alt1", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(v, new object[] { new Point(1651925, 5044806) });

            Assert.Contains("quota 300", testi[0]);

            // a vertex of the 350 m line 35 m to the east at the click's level: the 300 m vertex,
            // 4 m to the south, is nearer
            ViewQ.PL[ViewQ.vectShapes[1].pntpL + 7] = new Point(1651960, 5044810);
            ViewQ.vectShapes[1].PointA.Y = 5044800;
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK, testi));
            typeof(ViewQ).GetMethod("compute_Alt1", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(v, new object[] { new Point(1651925, 5044810) });

            Assert.Contains("quota 300", testi[1]);
        }

        [Fact]
        public void Guida_senzaManuale_loDiceInveceDiFermarsi()
        {
            Ambiente.Prepara();
            string cartella = Environment.CurrentDirectory;
            List<string> testi = new List<string>();
            try
            {
                Environment.CurrentDirectory = Ambiente.Dati;
                Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK, testi));
                Ambiente.Clic(new MainWindow(), "aiutoToolStripMenuItem_Click");
            }
            finally
            {
                Environment.CurrentDirectory = cartella;
            }

            Assert.Contains("TorbeVia Manuale Utenti.doc", testi[0]);
        }
    }
}
