/*
 * Exercises the symbol-editing dialogs and the Simbol table form by setting private controls
 * through reflection, invoking their handlers by name, and reading the results back into the
 * static ViewQ legend arrays. Each test calls Ambiente.Prepara first. An editor test opens its
 * dialog in insert mode (Simbol.init 1), saves, then reopens the same code in edit mode (init 0)
 * and saves again. It then puts the code in slot 0 of one ViewQ array and runs the program's
 * reader, so the asserts see what the database now holds. Refusals are checked by collecting
 * message box texts and requiring that the dialog did not end with OK.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using TorbeVia;
using Xunit;

namespace TorbeVia.Tests
{
    /// <summary>Symbol table editor: the four writers of the symbol database and Simbol itself.</summary>
    public class SimbolTests
    {
        /// <summary>
        /// Walks from the runtime type up through its base types, because GetField with NonPublic
        /// on a derived type does not return private fields declared on a base class. The first
        /// match is cast to T, so a wrong T throws InvalidCastException.
        /// </summary>
        private static T campo<T>(object o, string nome)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(nome, BindingFlags.Instance | BindingFlags.NonPublic);
                if (f != null) return (T)f.GetValue(o);
            }
            // Reached only when no level of the hierarchy has the field; the message is just the
            // missing name, so a renamed designer control shows up here.
            throw new Exception(nome);
        }

        // a dialog opened on a new code (init 1) or on the code being edited (init 0)
        private static T dialogo<T>(int init, string codice) where T : Form, new()
        {
            // Both statics are set before the form is constructed, so anything the form reads
            // while it is built sees the chosen mode and code.
            Simbol.init = init;
            Simbol.selectedLinea = codice;
            T d = new T();
            // Only insert mode types the code into textBox1; edit mode relies on
            // Simbol.selectedLinea alone.
            if (init == 1) campo<TextBox>(d, "textBox1").Text = codice;
            return d;
        }

        private static void salva(Form d)
        {
            // The save handler is called by name, as a button click would call it.
            Ambiente.Clic(d, "button1_Click");
            // Requiring OK here makes a save refused by validation fail at this point rather than
            // in a later assert.
            Assert.Equal(DialogResult.OK, d.DialogResult);
        }

        // the legend holds only the symbol in slot 0 of one table; the program's reader refreshes it
        private static void rileggi(int linee, int testi, int aree, int punti)
        {
            // The four counts are set before the reader runs; each test fills slot 0 of one array
            // and gives that table a count of 1 and the others 0.
            ViewQ.nSimb = linee;
            ViewQ.nSimbT = testi;
            ViewQ.nSimbA = aree;
            ViewQ.nSimbP = punti;
            new AggiornaSimboli().aggiornaSimboli();
        }

        [Fact]
        public void LineaInserimento_inserisceEModifica()
        {
            Ambiente.Prepara();
            // The insert pass stores pen type 33, a style with its '/' part and one colour; the
            // edit pass below changes pen type and colour only.
            LineaInserimento d = dialogo<LineaInserimento>(1, "5L009PR");
            campo<TextBox>(d, "textBox2").Text = "prova";
            campo<NumericUpDown>(d, "numericUpDown1").Value = 33;
            campo<TextBox>(d, "textBox3").Text = "6,3,2/ 0.2";
            campo<Panel>(d, "panel1").BackColor = Color.FromArgb(255, 10, 20, 30);
            salva(d);
            d = dialogo<LineaInserimento>(0, "5L009PR");
            // Seeing the inserted style on reopening shows that the first save reached the
            // database.
            Assert.Equal("6,3,2/ 0.2", campo<TextBox>(d, "textBox3").Text);
            campo<NumericUpDown>(d, "numericUpDown1").Value = 1;
            campo<Panel>(d, "panel1").BackColor = Color.FromArgb(255, 200, 100, 0);
            salva(d);

            // Only codice and selected are filled, so the fields asserted below can only hold the
            // saved values if the reader loaded them.
            ViewQ.vectS[0] = new ViewQ.SimbL { codice = "5L009PR", selected = 1 };
            rileggi(1, 0, 0, 0);

            // The edited pen type (1, not 33) and colour win, while the style left untouched in
            // the edit pass keeps its inserted value.
            Assert.Equal(1, ViewQ.vectS[0].penType);
            Assert.Equal("6,3,2/ 0.2", ViewQ.vectS[0].tratto);
            Assert.Equal(Color.FromArgb(255, 200, 100, 0).ToArgb(), ViewQ.vectS[0].icolor.ToArgb());
        }

        [Fact]
        public void AreaInserimento_inserisceEModifica()
        {
            Ambiente.Prepara();
            // Insert sets the fill code and pattern; the edit pass sets only the border fields, so
            // all five must be present after reading back.
            AreaInserimento d = dialogo<AreaInserimento>(1, "4A009PR");
            campo<NumericUpDown>(d, "numericUpDown1").Value = 1;
            campo<TextBox>(d, "textBox3").Text = "2,3,1,8,45/";
            salva(d);
            d = dialogo<AreaInserimento>(0, "4A009PR");
            Assert.Equal("2,3,1,8,45/", campo<TextBox>(d, "textBox3").Text);
            campo<NumericUpDown>(d, "numericUpDown2").Value = 5;
            campo<TextBox>(d, "textBox4").Text = "4,2,1/ 0.13";
            campo<Panel>(d, "panel1").BackColor = Color.FromArgb(255, 0, 140, 0);
            salva(d);

            ViewQ.vectA[0] = new ViewQ.SimbA { codice = "4A009PR", selected = 1 };
            rileggi(0, 0, 1, 0);

            Assert.Equal(1, ViewQ.vectA[0].codice_camp);
            Assert.Equal("2,3,1,8,45/", ViewQ.vectA[0].campitura);
            Assert.Equal(5, ViewQ.vectA[0].codice_bordo);
            Assert.Equal("4,2,1/ 0.13", ViewQ.vectA[0].bordo);
            Assert.Equal(Color.FromArgb(255, 0, 140, 0).ToArgb(), ViewQ.vectA[0].icolor.ToArgb());
        }

        [Fact]
        public void PointInserimento_inserisceEModifica()
        {
            Ambiente.Prepara();
            // The symbol number and image file are set on insert; the size is set only in the edit
            // pass.
            PointInserimento d = dialogo<PointInserimento>(1, "3P009PR");
            campo<NumericUpDown>(d, "numericUpDown1").Value = 2;
            campo<TextBox>(d, "textBox4").Text = "waypoint.png";
            salva(d);
            d = dialogo<PointInserimento>(0, "3P009PR");
            Assert.Equal("waypoint.png", campo<TextBox>(d, "textBox4").Text);
            campo<NumericUpDown>(d, "numericUpDown2").Value = 150;
            salva(d);

            // SimbP is built with only its code.
            ViewQ.vectP[0] = new ViewQ.SimbP { codice = "3P009PR" };
            rileggi(0, 0, 0, 1);

            Assert.Equal(2, ViewQ.vectP[0].simbolo);
            Assert.Equal("waypoint.png", ViewQ.vectP[0].fileName);
            // The value 150 set on the NumericUpDown comes back as a float.
            Assert.Equal(150f, ViewQ.vectP[0].dimensione);
        }

        [Fact]
        public void TestoInserimento_inserisceEModifica_ilFontConservaFamigliaEDimensione()
        {
            Ambiente.Prepara();
            TestoInserimento d = dialogo<TestoInserimento>(1, "2T009PR");
            // The font is stored as the text Font.ToString produces, which carries the name and
            // the size in points; the reader has to parse both back.
            campo<TextBox>(d, "textBox3").Text = new Font("DejaVu Serif", 11).ToString();
            salva(d);
            d = dialogo<TestoInserimento>(0, "2T009PR");
            // This value ends up as altezza, separate from the font size: 12 here against the
            // font's 11.
            campo<NumericUpDown>(d, "numericUpDown1").Value = 12;
            campo<Panel>(d, "panel1").BackColor = Color.FromArgb(255, 0, 0, 255);
            salva(d);

            ViewQ.vectT[0] = new ViewQ.SimbT { codice = "2T009PR", selected = 1 };
            rileggi(0, 1, 0, 0);

            Assert.Equal("DejaVu Serif", ViewQ.vectT[0].iFont.Name);
            Assert.Equal(11f, ViewQ.vectT[0].iFont.Size);
            Assert.Equal(12f, ViewQ.vectT[0].altezza);
            Assert.Equal(Color.FromArgb(255, 0, 0, 255).ToArgb(), ViewQ.vectT[0].icolor.ToArgb());
        }

        [Fact]
        public void Inserimento_rifiutaIlCodiceVuoto()
        {
            Ambiente.Prepara();
            // A code made only of spaces counts as empty.
            LineaInserimento d = dialogo<LineaInserimento>(1, "   ");
            List<string> testi = new List<string>();
            // Every message box is answered OK and its text is appended to testi, so the refusal
            // can be read back as testi[0].
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK, testi));

            Ambiente.Clic(d, "button1_Click");

            Assert.Contains("inserire il codice", testi[0]);
            // The dialog must not close with OK after a refusal.
            Assert.NotEqual(DialogResult.OK, d.DialogResult);
        }

        [Fact]
        public void Inserimento_rifiutaUnCodiceGiaPresente()
        {
            Ambiente.Prepara();
            // 5L000SE already exists in the symbol database; pen type 1 is typed here only to show
            // it is not stored.
            LineaInserimento d = dialogo<LineaInserimento>(1, "5L000SE");
            campo<NumericUpDown>(d, "numericUpDown1").Value = 1;
            List<string> testi = new List<string>();
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK, testi));

            Ambiente.Clic(d, "button1_Click");

            Assert.Contains("esiste già", testi[0]);
            Assert.NotEqual(DialogResult.OK, d.DialogResult);
            // After the refusal the stored pen type is still 33, so the existing row was not
            // overwritten.
            ViewQ.vectS[0] = new ViewQ.SimbL { codice = "5L000SE", selected = 1 };
            rileggi(1, 0, 0, 0);
            Assert.Equal(33, ViewQ.vectS[0].penType);
        }

        [Fact]
        public void Simbol_elencaLeLineeConLeClassi()
        {
            Ambiente.Prepara();
            // Type 2 gives the line listing, as the caption text checked below shows.
            Simbol.selectedType = 2;
            Simbol s = new Simbol();

            Ambiente.Clic(s, "Simbol_Load");

            Assert.Contains("12  simboli linea", Ambiente.TestoDi(s));
            // The value in column 1 of the first row is compared.
            Assert.Equal("orografia", campo<DataGridView>(s, "dataGridView1")[1, 0].Value);
        }

        [Fact]
        public void Simbol_iPulsantiRestanoNelModuloScalato()
        {
            Ambiente.Prepara();
            Simbol.selectedType = 2;
            Simbol s = new Simbol();

            // Checked right after construction, without Simbol_Load; every button's bounds must
            // lie inside the client area.
            foreach (string b in new[] { "button1", "button2", "button3", "button4" })
                Assert.True(s.ClientRectangle.Contains(campo<Button>(s, b).Bounds), b);
        }

        // a row-header click selects the whole row: that is the row picked for edit and delete
        [Fact]
        public void Simbol_laRigaSelezionataIntera_eQuellaScelta()
        {
            Ambiente.Prepara();
            Simbol.selectedType = 2;
            Simbol s = new Simbol();
            Ambiente.Clic(s, "Simbol_Load");

            // Setting Selected on a row, as a row-header click does, must update the private
            // RowSelected to that row's index, here 5.
            campo<DataGridView>(s, "dataGridView1").Rows[5].Selected = true;

            Assert.Equal(5, campo<int>(s, "RowSelected"));
        }

        // with no text symbol left in the database, edit asks for a row
        [Fact]
        public void Simbol_senzaSimboli_modificaChiedeLaRiga()
        {
            Ambiente.Prepara();
            // The TEXT table is emptied directly through SQL CE, using the same database path the
            // program takes from FormIniz.cartellaSimbCE.
            using (SqlCeConnection cn = new SqlCeConnection("Data Source=" + FormIniz.cartellaSimbCE + ";"))
            {
                cn.Open();
                SqlCeCommand cmd = cn.CreateCommand();
                cmd.CommandText = "delete from TEXT";
                cmd.ExecuteNonQuery();
            }
            // Type 3 is the table just emptied, so the grid loads with no rows.
            Simbol.selectedType = 3;
            Simbol s = new Simbol();
            Ambiente.Clic(s, "Simbol_Load");
            List<string> testi = new List<string>();
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK, testi));

            // With no row to pick, the edit handler answers with a message instead of opening an
            // editor.
            Ambiente.Clic(s, "button2_Click");

            Assert.Contains("selezionare la linea", testi[0]);
        }

        [Fact]
        public void TabellaSimboli_chiudeESmaltisceIlQuadro()
        {
            Ambiente.Prepara();
            FormIniz f = new FormIniz();
            Simbol aperto = null;
            // The handler given to Ambiente.Dialogo receives the Simbol form that button6 opens,
            // keeps a reference and closes it at once.
            Ambiente.Rispondi(Ambiente.Dialogo<Simbol>(s => { aperto = s; s.Close(); }));

            Ambiente.Clic(f, "button6_Click");

            // After the form closes, FormIniz must have disposed it.
            Assert.True(aperto.IsDisposed);
        }

    }
}
