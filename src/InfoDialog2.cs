using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Windows.Forms;

namespace TorbeVia
{
    /// <summary>
    /// Scelta dell'elemento da estrarre: elenca ViewQ.Selem[0..noElem-1] con il nome da QU_5000 e
    /// mette in ViewQ.selElem l'indice scelto; OK conferma, annulla rinuncia.
    /// </summary>
    public class InfoDialog2 : Form
    {
        private ListBox listBox1;
        private Button button1;
        private Button button2;
        private Label label1;

        public InfoDialog2()
        {
            InitializeComponent();
            using (SqlCeConnection cn = new SqlCeConnection("Data Source=" + FormIniz.quadroUnioneCE + ";"))
            {
                cn.Open();
                for (int i = 0; i < ViewQ.noElem; i++)
                {
                    string nome = string.Empty;
                    using (SqlCeCommand cmd = cn.CreateCommand())
                    {
                        cmd.CommandText = "select nome from QU_5000 where foglio = @foglio";
                        cmd.Parameters.AddWithValue("@foglio", ViewQ.Selem[i]);
                        cmd.CommandType = CommandType.Text;
                        SqlCeDataReader rd = cmd.ExecuteReader();
                        if (rd.Read()) nome = rd.GetString(0);
                        rd.Close();
                    }
                    listBox1.Items.Add(ViewQ.Selem[i] + "      " + nome);
                }
                cn.Close();
            }
            if (ViewQ.noElem > 0) listBox1.SelectedIndex = ViewQ.selElem;
        }

        // OK: l'elemento selezionato
        private void button1_Click(object sender, EventArgs e)
        {
            if (listBox1.SelectedIndex < 0)
            {
                MessageBox.Show("scegliere un elemento");
                return;
            }
            ViewQ.selElem = listBox1.SelectedIndex;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Text = "elemento da estrarre";
            // 
            // listBox1
            // 
            this.listBox1.Location = new System.Drawing.Point(12, 30);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(260, 82);
            this.listBox1.TabIndex = 0;
            this.listBox1.DoubleClick += new System.EventHandler(this.button1_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(116, 122);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 25);
            this.button1.TabIndex = 1;
            this.button1.Text = "OK";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(197, 122);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 25);
            this.button2.TabIndex = 2;
            this.button2.Text = "annulla";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // InfoDialog2
            // 
            this.AcceptButton = this.button1;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(284, 157);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InfoDialog2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "scelta elemento";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
