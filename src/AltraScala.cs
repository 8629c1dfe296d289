using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorbeVia
{
    /// <summary>
    /// Scala &gt; altra scala: asks the scale denominator N and sets
    /// ViewQ.scalaXY = ViewQ.scalaIniziale / N, as the fixed scale items do.
    /// </summary>
    public class AltraScala : Form
    {
        private Label label1;
        private TextBox textBox1;
        private Button button1;
        private Button button2;

        public AltraScala()
        {
            InitializeComponent();
        }

        // OK
        private void button1_Click(object sender, EventArgs e)
        {
            float scala;
            if (!float.TryParse(textBox1.Text.Trim(), out scala) || scala <= 0)
            {
                MessageBox.Show("scala non valida: " + textBox1.Text);
                return;
            }
            ViewQ.scalaXY = ViewQ.scalaIniziale / scala;
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(20, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "scala  1 :";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(86, 20);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(120, 20);
            this.textBox1.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(20, 60);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(90, 30);
            this.button1.TabIndex = 2;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(116, 60);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(90, 30);
            this.button2.TabIndex = 3;
            this.button2.Text = "annulla";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // AltraScala
            // 
            this.AcceptButton = this.button1;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(230, 105);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AltraScala";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "altra scala";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
