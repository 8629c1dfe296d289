/*
 * Normalizes the symbol codes held in ViewQ's four lists (areas vectA, lines vectS, texts vectT,
 * points vectP), counts repeated codes in each list, then reloads symbol values and redraws the
 * main view. All of this runs in the constructor in a fixed order: codes are rewritten first, so
 * the duplicate count sees the normalized form, then an AggiornaSimboli instance reloads the
 * symbols, and MainWindow.formViewQQ is refreshed last. Each change sets the matching
 * Save.modifica* flag to 2. The class also holds a SQL Server Compact routine that fills line,
 * text, area and point properties from tables keyed by code, with helpers that parse color bytes
 * and font strings.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlServerCe;

namespace TorbeVia
{
    /// <summary>
    /// A form with no controls of its own; creating it runs the whole pass in the constructor.
    /// </summary>
    public class Codici2 : Form
    {
        private IContainer components;

        /// <summary>
        /// Single-code holders used only as scratch arrays of kept codes in contaDuplicati, one
        /// struct per symbol kind.
        /// </summary>
        private struct SimbA
        {
            public string codice;
        }

        private struct SimbL
        {
            public string codice;
        }

        private struct SimbT
        {
            public string codice;
        }
        private struct SimbP
        {
            public string codice;
        }

        public Codici2()
        {
            int j = 0;
            string cod;

            InitializeComponent();

            //-1  PER DDBB = '000' su DDBB

            for (j = 0; j < ViewQ.nSimbA; j++)
            {
                // The code is read from the shared ViewQ list and written back in place, so every
                // other user of vectA sees the rewritten value.
                cod = ViewQ.vectA[j].codice;

                // A code already containing "000" anywhere is left alone. Any other code is
                // rebuilt from its first two characters, "000" and the two characters at positions
                // 5 and 6, so "AB12345" becomes "AB00045". The code must have at least 7
                // characters, or Substring throws.
                if (!(cod.Contains("000")))
                {
                    string str = cod.Substring(0, 2);
                    str += "000";
                    str += cod.Substring(5, 2);
                    ViewQ.vectA[j].codice = str;
                    // Flag value 2 marks the area list as changed; each of the other three loops
                    // sets its own flag the same way.
                    Save.modificaArea = 2;
                }
            }

            // The same rewrite for lines, then texts and points, each setting its own Save flag
            // only when a code actually changes.
            for (int i = 0; i < ViewQ.nSimb; i++)
            {
                cod = ViewQ.vectS[i].codice;

                if (!(cod.Contains("000")))
                {
                    string str = cod.Substring(0, 2);
                    str += "000";
                    str += cod.Substring(5, 2);
                    ViewQ.vectS[i].codice = str;
                    Save.modificaLinea = 2;
                }
            }

            for (int i = 0; i < ViewQ.nSimbT; i++)
            {
                cod = ViewQ.vectT[i].codice;

                if (!(cod.Contains("000")))
                {
                    string str = cod.Substring(0, 2);
                    str += "000";
                    str += cod.Substring(5, 2);
                    ViewQ.vectT[i].codice = str;
                    Save.modificaTesto = 2;
                }
            }
            for (int i = 0; i < ViewQ.nSimbP; i++)
            {
                cod = ViewQ.vectP[i].codice;

                if (!(cod.Contains("000")))
                {
                    string str = cod.Substring(0, 2);
                    str += "000";
                    str += cod.Substring(5, 2);
                    ViewQ.vectP[i].codice = str;
                    Save.modificaPunto = 2;
                }
            }

            //-2 ELIMINAZIONE DUPLICATI SU  LEGENDA (ELIMINAZIONE DUPLICATI SU  FILES) 
            //   EVITA ANOMALIE CON SELEZIONE PER CONTROLLO AREE IN CARTA
            contaDuplicati();

            //-3 AGGIORNA VALORI SIMBOLI PER DDBB

            AggiornaSimboli aggsimbDDBB = new AggiornaSimboli();
            // This calls the method on an AggiornaSimboli instance, not the private
            // aggiornaSimboli declared in this class.
            aggsimbDDBB.aggiornaSimboli();

            // Redraws the view after codes and symbol values have been updated.
            MainWindow.formViewQQ.Refresh();
        }

        private SqlCeConnection SetCEConnection()
        {
            // Each call returns a new, unopened connection to the file named by
            // FormIniz.cartellaSimbCE. The caller opens it and disposes it, as aggiornaSimboli
            // does with using.
            return new SqlCeConnection("Data Source=" + FormIniz.cartellaSimbCE + ";");
        }

        /// <summary>
        /// Parses four space-separated byte values into ibyt[0..3]. Returns 0 on success and 1
        /// otherwise; ibyt needs at least four slots.
        /// </summary>
        private int byteExtract(string wrd, Byte[] ibyt)
        {
            char[] delimitatori = new char[] { ' ' };

            string str = wrd.Trim();
            // Four bytes with single spaces take at most 15 characters ("255 255 255 255"), so a
            // longer string is rejected before any parsing.
            if (str.Length > 16)
            {
                return 1;
            }
            string[] aw = str.Split(delimitatori);
            int j = 0;

            for (int i = 0, l = aw.Length; i < l; i++)
            {
                // A fifth token arrives with j already at 4. Raising j to 5 makes the final check
                // fail, so more than four values counts as an error.
                if (j > 3)
                {
                    j++;
                    break;
                }
                try
                {
                    ibyt[j] = Byte.Parse(aw[i]);
                    j++;
                }
                catch (FormatException e)
                {
                    // A bad token shows the message and is not counted, which leaves j short of 4.
                    // Double spaces produce empty tokens that also fail here.
                    MessageBox.Show(e.Message);
                }
            }
            // Success needs exactly four parsed values. "0 255 0 0" fills 0, 255, 0, 0 and returns
            // 0, while "255 0 0" stops at j = 3 and returns 1.
            if (j == 4)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }

        // AGGIORNA VALORI SIMBOLI PER DDBB

        private void aggiornaSimboli()
        {
            // Fills the display properties of each selected line, text and area, and of every
            // point, from the LINE, TEXT, AREA and POINT tables, matching on the symbol code. One
            // connection serves all four passes.
            using (SqlCeConnection connection = SetCEConnection())
            {
                connection.Open();

                for (int j = 0; j < ViewQ.nSimb; j++)
                {
                    if (ViewQ.vectS[j].selected != 0)
                    {
                        string ccc = ViewQ.vectS[j].codice.ToString();
                        using (SqlCeCommand cmd = connection.CreateCommand())
                        {
                            // The code is bound as a parameter, so quotes in it need no escaping
                            // here.
                            cmd.CommandText = "select * from LINE where codice_linea = @codice";
                            cmd.Parameters.AddWithValue("@codice", ccc);

                            try
                            {
                                SqlCeResultSet rs = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                                if (rs.HasRows)
                                {
                                    // If several rows share a code, each one overwrites the same
                                    // entry, and the last row read wins.
                                    while (rs.Read())
                                    {
                                        // Column 2 holds two '#'-separated fields: an integer for
                                        // penType, then the text stored in tratto. The value must
                                        // contain a '#' and start with an integer.
                                        string lar = rs.GetString(2).ToString();
                                        char[] delimitatori = new char[] { '#' };
                                        string[] aw = lar.Split(delimitatori);

                                        ViewQ.vectS[j].penType = int.Parse(aw[0]);
                                        ViewQ.vectS[j].tratto = aw[1];

                                        // colore
                                        string col = rs.GetString(3).ToString();
                                        byte[] byt = new byte[4];
                                        // On a bad color, the message shows the string and the
                                        // list index. The color is still built from the bytes
                                        // filled so far; unfilled bytes stay 0 from the new array.
                                        if ((byteExtract(col, byt)) > 0)
                                        {
                                            MessageBox.Show("errore nel formato dei colori  - " + col + " " + j.ToString());
                                        }
                                        // Color.FromArgb takes alpha first, so the stored byte
                                        // order is alpha, red, green, blue.
                                        ViewQ.vectS[j].icolor = Color.FromArgb(byt[0], byt[1], byt[2], byt[3]);
                                    }
                                }
                            }
                            catch (SqlCeException e)
                            {
                                // Any database error ends the whole method, so the lists after the
                                // failing one keep their old values.
                                MessageBox.Show(e.Message);
                                connection.Close();
                                return;
                            }
                        }
                    }
                }


                //Aggiornamento DDBB  testi

                for (int j = 0; j < ViewQ.nSimbT; j++)
                {
                    if (ViewQ.vectT[j].selected != 0)
                    {
                        string ccc;
                        ccc = ViewQ.vectT[j].codice.ToString();

                        using (SqlCeCommand cmd = connection.CreateCommand())
                        {
                            cmd.CommandText = "select * from TEXT where codice_testo = @codice";
                            cmd.Parameters.AddWithValue("@codice", ccc);

                            try
                            {
                                SqlCeResultSet rs = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                                if (rs.HasRows)
                                {
                                    while (rs.Read())
                                    {
                                        // Column 2 holds a font description and a height separated
                                        // by '#'. The font part goes through stringToFont, and the
                                        // height is parsed as a float.
                                        string iFont = rs.GetString(2).ToString();
                                        char[] delimitatori = new char[] { '#' };
                                        string[] aw = iFont.Split(delimitatori);

                                        ViewQ.vectT[j].iFont = stringToFont(aw[0].Trim());
                                        ViewQ.vectT[j].altezza = float.Parse(aw[1].Trim());

                                        // colore
                                        string col = rs.GetString(3).ToString();
                                        byte[] byt = new byte[4];
                                        if ((byteExtract(col, byt)) > 0)
                                        {
                                            MessageBox.Show("errore nel formato dei colori  - " + col + " " + j.ToString());
                                        }
                                        ViewQ.vectT[j].icolor = Color.FromArgb(byt[0], byt[1], byt[2], byt[3]);
                                    }
                                }
                            }
                            catch (SqlCeException e)
                            {
                                MessageBox.Show(e.Message);
                                connection.Close();
                                return;
                            }
                        }
                    }
                }


                //Aggiornamento DDBB  Aree

                for (int j = 0; j < ViewQ.nSimbA; j++)
                {
                    if (ViewQ.vectA[j].selected != 0)
                    {
                        string ccc;

                        ccc = ViewQ.vectA[j].codice.ToString();

                        using (SqlCeCommand cmd = connection.CreateCommand())
                        {
                            cmd.CommandText = "select * from AREA where codice_area = @codice";
                            cmd.Parameters.AddWithValue("@codice", ccc);

                            try
                            {
                                SqlCeResultSet rs = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                                if (rs.HasRows)
                                {
                                    while (rs.Read())
                                    {

                                        string aree = rs.GetString(2).ToString();
                                        char[] delimitatori = new char[] { '#' };
                                        string[] aw = aree.Split(delimitatori);

                                        // Column 2 holds four '#'-separated fields, read in order
                                        // into codice_camp, campitura, codice_bordo and bordo. The
                                        // first and third must parse as integers.
                                        ViewQ.vectA[j].codice_camp = int.Parse(aw[0]);
                                        ViewQ.vectA[j].campitura = aw[1];
                                        ViewQ.vectA[j].codice_bordo = int.Parse(aw[2]);
                                        ViewQ.vectA[j].bordo = aw[3];

                                        // colore
                                        string col = rs.GetString(3).ToString();
                                        byte[] byt = new byte[4];
                                        if ((byteExtract(col, byt)) > 0)
                                        {
                                            MessageBox.Show("errore nel formato dei colori  - " + col + " " + j.ToString());
                                        }
                                        ViewQ.vectA[j].icolor = Color.FromArgb(byt[0], byt[1], byt[2], byt[3]);
                                    }
                                }
                            }
                            catch (SqlCeException e)
                            {
                                MessageBox.Show(e.Message);
                                connection.Close();
                                return;
                            }

                        }
                    }
                }

                //Aggiornamento DDBB  punti

                for (int j = 0; j < ViewQ.nSimbP; j++)
                {
                    // Points have no selected test, so every point is looked up, and no color
                    // column is read for them.
                    string ccc;

                    ccc = ViewQ.vectP[j].codice.ToString();

                    using (SqlCeCommand cmd = connection.CreateCommand())
                    {
                        cmd.CommandText = "select * from POINT where codice_punto = @codice";
                        cmd.Parameters.AddWithValue("@codice", ccc);

                        try
                        {
                            SqlCeResultSet rs = cmd.ExecuteResultSet(ResultSetOptions.Scrollable);
                            if (rs.HasRows)
                            {
                                while (rs.Read())
                                {

                                    string sym = rs.GetString(2).ToString();
                                    char[] delimitatori = new char[] { '#' };
                                    string[] aw = sym.Split(delimitatori);

                                    // Column 2 splits into simbolo, paramSimb, fileName and
                                    // dimensione by position, so a '#' inside any field shifts the
                                    // ones after it.
                                    ViewQ.vectP[j].simbolo = int.Parse(aw[0]);
                                    ViewQ.vectP[j].paramSimb = aw[1];
                                    ViewQ.vectP[j].fileName = aw[2];
                                    ViewQ.vectP[j].dimensione = float.Parse(aw[3]);
                                }
                            }
                        }
                        catch (SqlCeException e)
                        {
                            MessageBox.Show(e.Message);
                            connection.Close();
                            return;
                        }
                    }
                }
                connection.Close();
            }
        }

        /// <summary>
        /// Doubles every single quote so the text can sit inside an SQL string literal: "l'area"
        /// becomes "l''area".
        /// </summary>
        private string aggiungiApostrofo(string orig)
        {
            string s1 = "";
            string s2 = "";
            int i = 0;
            int l2 = 0;
            int len = 0;

            s1 = orig;

            while (true)  // elimino i caratteri '
            {
                i = s1.IndexOf('\'', l2);

                if (i < 0)
                {
                    break;
                }
                len = s1.Length;
                s2 = (s1.Substring(0, i) + ("''"));
                s1 = s2 + (s1.Substring((i + 1), (len - i - 1)));
                // The search resumes after the inserted pair. Resuming at i would find the new
                // quote again and never end.
                l2 = i + 2;
            }
            return s1;
        }

        /// <summary>
        /// Size defaults to 1 when "Size=" is absent or sits at position 0. The family is the text
        /// between "Name=" and the next comma.
        /// </summary>
        private Font stringToFont(string ss)
        {
            float size = 1;

            int t = ss.IndexOf("Size=", 0);
            if (t > 0)
            {
                // The size is the text between "Size=" and the next comma or the end. For
                // "...Size=12, ..." it gives 12.
                int k = (ss + ",").IndexOf(",", t) - t - 5;
                size = float.Parse(ss.Substring(t + 5, k));
            }

            // For "Name=Arial, Size=12", t is 12 and the comma after the size is at 19, so k = 2
            // and the size is "12". The family is the text after "Name=" up to the first comma,
            // giving Arial at size 12.
            Font iFont = new Font(ss.Substring(ss.IndexOf("Name=") + 5).Split(',')[0], size);
            return iFont;
        }

        /// <summary>
        /// For each of the four lists, counts how many codes repeat an earlier one and reports the
        /// totals in one message. The ViewQ lists are not changed here; only the Save flags are
        /// set.
        /// </summary>
        private void contaDuplicati()
        {
            int i;
            int j;

            string sstampa = string.Empty;
            int duplica = 0;
            int nsimbolidopo = 0;
            int newsimb = 1;
            int l = 0;

            //-2 ELIMINAZIONE DUPLICATI SU  LEGENDA (ELIMINAZIONE DUPLICATI SU  FILES) 
            //   EVITA ANOMALIE CON SELEZIONE PER CONTROLLO AREE IN CARTA
            //   PER AGGIORNAMENTO ITEMS LEGGENDA DA DDBB,
            //   L'AGGIORNAMENTO E' FATTO A PARITA' DI CODICE

            //-primo simbolo di ogni file a priori è non duplicato;
            nsimbolidopo = ViewQ.nSimb;
            // Element 0 is seeded only when the list holds at least one entry; the same for the
            // other three lists.
            SimbL[] sma1 = new SimbL[nsimbolidopo];
            // Element 0 is kept unconditionally, so comparison starts from the second code.
            if (nsimbolidopo > 0) sma1[0].codice = ViewQ.vectS[0].codice;

            for (j = 1; j < nsimbolidopo; j++)
            {
                //    *- analizzo linee
                string ssc = ViewQ.vectS[j].codice;
                bool dupl = false;
                for (i = 0; i < newsimb; i++)
                {
                    // The test is substring containment, not equality: a kept "AB00012" also
                    // matches a later "B0001". A code that matches several kept entries adds to
                    // duplica once per match.
                    if (sma1[i].codice.Contains(ssc)) 
                    {
                        dupl = true;  //duplicato trovato
                        duplica++;
                    }
                }

                // Only unmatched codes are appended and compared against later ones. newsimb
                // counts kept codes and cannot pass the list length, so sma1 cannot overflow.
                if (!dupl) //1° o non duplicato
                {
                    //   *- se 1° o non duplicato lo inserisco in lista per controllo futuri
                    sma1[newsimb].codice = ViewQ.vectS[j].codice;
                    newsimb += 1;
                }
            } //   fine loop file

            if (duplica > 0)
            {
                Save.modificaLinea = 2;
                // A message line reads, for example, "2  ripetizioni linea su  10": repeats found,
                // then list size.
                sstampa = duplica.ToString() + "  ripetizioni linea su  " + nsimbolidopo.ToString() + "\n";
                // l totals the repeats over all four lists and decides whether the message is
                // shown at the end.
                l = duplica;
            }


            // The counters restart for the next list; newsimb starts at 1 because element 0 is
            // seeded before each loop.
            duplica = 0;
            newsimb = 1;

            // The same pass for texts, then points, then areas. Each adds its own line to sstampa
            // and sets its own Save flag.
            nsimbolidopo = ViewQ.nSimbT;
            SimbT[] smt1 = new SimbT[nsimbolidopo];
            if (nsimbolidopo > 0) smt1[0].codice = ViewQ.vectT[0].codice;

            for (j = 1; j < nsimbolidopo; j++)
            {

                string ssc = ViewQ.vectT[j].codice;
                bool dupl = false;
                for (i = 0; i < newsimb; i++)
                {
                    if (smt1[i].codice.Contains(ssc))
                    {
                        dupl = true;  //duplicato trovato
                        duplica++;
                    }
                }
                if (!dupl) //1° o non duplicato
                {
                    smt1[newsimb].codice = ViewQ.vectT[j].codice;
                    newsimb += 1;
                }
            }

            if (duplica > 0)
            {
                Save.modificaTesto = 2;
                sstampa = sstampa + duplica.ToString() + "  ripetizioni testo su  " + nsimbolidopo.ToString() + "\n";
                l += duplica;
            }

            duplica = 0;
            newsimb = 1;

            nsimbolidopo = ViewQ.nSimbP;
            SimbP[] sys1 = new SimbP[nsimbolidopo];
            if (nsimbolidopo > 0) sys1[0].codice = ViewQ.vectP[0].codice;

            for (j = 1; j < nsimbolidopo; j++)
            {

                string ssc = ViewQ.vectP[j].codice;
                bool dupl = false;
                for (i = 0; i < newsimb; i++)
                {
                    if (sys1[i].codice.Contains(ssc))
                    {
                        dupl = true;  //duplicato trovato
                        duplica++;
                    }
                }
                if (!dupl) //1° o non duplicato
                {
                    sys1[newsimb].codice = ViewQ.vectP[j].codice;
                    newsimb += 1;
                }
            }

            if (duplica > 0)
            {
                Save.modificaPunto  = 2;
                sstampa = sstampa + duplica.ToString() + "  ripetizioni punto su  " + nsimbolidopo.ToString() + "\n";
                l += duplica;
            }

            duplica = 0;
            newsimb = 1;

            nsimbolidopo = ViewQ.nSimbA;
            SimbA[] sya1 = new SimbA[nsimbolidopo];
            if (nsimbolidopo > 0) sya1[0].codice = ViewQ.vectA[0].codice;

            for (j = 1; j < nsimbolidopo; j++)
            {

                string ssc = ViewQ.vectA[j].codice;
                bool dupl = false;
                for (i = 0; i < newsimb; i++)
                {
                    if (sya1[i].codice.Contains(ssc))
                    {
                        dupl = true;  //duplicato trovato
                        duplica++;
                    }
                }
                if (!dupl) //1° o non duplicato
                {
                    sya1[newsimb].codice = ViewQ.vectA[j].codice;
                    newsimb += 1;
                }
            }

            if (duplica > 0)
            {
                Save.modificaArea  = 2;
                sstampa = sstampa + duplica.ToString() + "  ripetizioni area su  " + nsimbolidopo.ToString() + "\n";
                l += duplica;
            }

            // A single message box lists every kind that had repeats; nothing is shown when none
            // were found.
            if (l > 0)
            {
                MessageBox.Show(sstampa);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so in practice only the base disposal
            // runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets only the form's scaling, size and title; no controls are created.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(446, 318);
            this.Name = "Codici2";
            this.Text = "Codici2";
            this.ResumeLayout(false);
        }

    }

    /// <summary>
    /// Carries only a message string; nothing in this class throws it.
    /// </summary>
    public class DataFormatException : Exception
    {  // Generato in caso di errori nel formato del DB
        public DataFormatException(String _szError) : base(_szError) { }
    }

    /// <summary>
    /// Carries only a message string; nothing in this class throws it.
    /// </summary>
    public class ControlInterfaceException : Exception
    {
        public ControlInterfaceException(String _szError) : base(_szError) { }
    }

}
