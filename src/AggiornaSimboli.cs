/*
 * Refreshes the drawing attributes of the symbols held in ViewQ's shared arrays from a SQL Server
 * Compact database, one query per symbol code. aggiornaSimboli opens a single connection and walks
 * four groups in a fixed order (lines, texts, areas, points), copying each matching row's
 * '#'-separated style field and space-separated colour field onto the array element. byteExtract
 * turns a colour string into four bytes and stringToFont builds a Font from a "Name=…, Size=…"
 * description. A database error in any group ends the whole update, so later groups keep their
 * previous values.
 */
using System;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using System.Drawing;

namespace TorbeVia
{

    public class AggiornaSimboli
    {
        
        public AggiornaSimboli()
        {
        }

        /// <summary>
        /// Fills in style fields in ViewQ.vectS, vectT, vectA and vectP in place; the counts nSimb,
        /// nSimbT, nSimbA and nSimbP bound each loop, so they must not exceed the array lengths.
        /// </summary>
        public void aggiornaSimboli()
        {
            // The using block disposes the connection even when a parse exception escapes one of
            // the loops.
            using (SqlCeConnection cn = SetCEConnection())
            {
                cn.Open();

                for (int i = 0; i < ViewQ.nSimb; i++)
                {

                    // Elements whose selected flag is 0 keep their current values and cost no
                    // query.
                    if (ViewQ.vectS[i].selected == 0) // per non inutilment aggiornare ...
                        continue;

                    string esri = ViewQ.vectS[i].codice.ToString();


                    using (SqlCeCommand cd = cn.CreateCommand())
                    {
                        cd.CommandText = "select * from LINE where codice_linea = @codice";
                        cd.Parameters.AddWithValue("@codice", esri);
                        try
                        {
                            // When several rows share the same code, each is applied in turn, so
                            // the last row read decides the values; no row leaves the element
                            // unchanged.
                            using (SqlCeResultSet rs = cd.ExecuteResultSet(ResultSetOptions.Scrollable))
                            if (rs.HasRows)
                                while (rs.Read())
                                {
                                    // Column 2 holds pen type and dash pattern as "type#pattern",
                                    // e.g. "2#dash" gives penType 2 and tratto "dash".
                                    string str = rs.GetString(2).ToString();
                                    char[] spl = { '#' };
                                    string[] arrS;
                                    arrS = str.Split(spl);
                                    ViewQ.vectS[i].penType = int.Parse(arrS[0]);
                                    ViewQ.vectS[i].tratto = arrS[1];

                                    // colori
                                    string col = rs.GetString(3).ToString();
                                    byte[] inByt = new byte[4];

                                    // On a bad colour the message is shown but the assignment
                                    // below still runs, using whatever bytes were parsed, with
                                    // zeros in the unfilled slots of the new array.
                                    if (byteExtract(col, inByt) > 0)
                                    {
                                        MessageBox.Show("errore nel formato dei colori  - " + col + " " + i.ToString());
                                    }
                                    // The first byte is alpha, the next three red, green and blue,
                                    // so "255 0 0 255" is opaque blue.
                                    ViewQ.vectS[i].icolor = Color.FromArgb(inByt[0], inByt[1], inByt[2], inByt[3]);
                                }
                        }
                        catch (SqlCeException e)
                        {
                            MessageBox.Show(e.Message);
                            // Returning here skips every later element and group; the connection
                            // is closed before leaving.
                            cn.Close();
                            return;
                        }
                    }
                }

                // Text symbols have the same skip-unselected and error handling as lines.
                for (int i = 0; i < ViewQ.nSimbT; i++)  // testi
                {

                    if (ViewQ.vectT[i].selected == 0) // per non inutilment aggiornare ...
                        continue;


                    string esrit = ViewQ.vectT[i].codice.ToString();

                    using (SqlCeCommand cd = cn.CreateCommand())
                    {
                        cd.CommandText = "select * from TEXT where codice_testo = @codice";
                        cd.Parameters.AddWithValue("@codice", esrit);
                        try
                        {
                            using (SqlCeResultSet rs = cd.ExecuteResultSet(ResultSetOptions.Scrollable))
                            if (rs.HasRows)
                                while (rs.Read())
                                {
                                    string str = rs.GetString(2).ToString();
                                    char[] spl = { '#' };
                                    string[] arrS;
                                    arrS = str.Split(spl);
                                    // Column 2 here is "fontDescription#height"; both parts are
                                    // trimmed before parsing.
                                    ViewQ.vectT[i].iFont = stringToFont(arrS[0].Trim());
                                    ViewQ.vectT[i].altezza = float.Parse(arrS[1].Trim());
                                    // colori
                                    string col = rs.GetString(3).ToString();
                                    byte[] inByt = new byte[4];

                                    if (byteExtract(col, inByt) > 0)
                                    {
                                        MessageBox.Show("errore nel formato dei colori  - " + col + " " + i.ToString());
                                    }
                                    ViewQ.vectT[i].icolor = Color.FromArgb(inByt[0], inByt[1], inByt[2], inByt[3]);
                                }
                        }
                        catch (SqlCeException e)
                        {
                            MessageBox.Show(e.Message);
                            cn.Close();
                            return;
                        }
                    }

                }


                // Area rows carry four '#'-separated parts, so a style with fewer than four throws
                // IndexOutOfRangeException.
                for (int i = 0; i < ViewQ.nSimbA; i++)  // aree
                {
                    if (ViewQ.vectA[i].selected == 0) // per non inutilment aggiornare ...
                        continue;

                    string esria = ViewQ.vectA[i].codice.ToString();

                    using (SqlCeCommand cd = cn.CreateCommand())
                    {
                        cd.CommandText = "select * from AREA where codice_area = @codice";
                        cd.Parameters.AddWithValue("@codice", esria);
                        try
                        {
                            using (SqlCeResultSet rs = cd.ExecuteResultSet(ResultSetOptions.Scrollable))
                            if (rs.HasRows)
                                while (rs.Read())
                                {
                                    string str = rs.GetString(2).ToString();
                                    char[] spl = { '#' };
                                    string[] arrS;
                                    arrS = str.Split(spl);
                                    // Fill code and pattern come first, then the border code and
                                    // pattern.
                                    ViewQ.vectA[i].codice_camp = int.Parse(arrS[0]);
                                    ViewQ.vectA[i].campitura = arrS[1];
                                    ViewQ.vectA[i].codice_bordo = int.Parse(arrS[2]);
                                    ViewQ.vectA[i].bordo = arrS[3];
                                    // colori
                                    string col = rs.GetString(3).ToString();
                                    byte[] inByt = new byte[4];
                                    if (byteExtract(col, inByt) > 0)
                                    {
                                        MessageBox.Show("errore nel formato dei colori  - " + col + " " + i.ToString());
                                    }
                                    ViewQ.vectA[i].icolor = Color.FromArgb(inByt[0], inByt[1], inByt[2], inByt[3]);

                                }
                        }
                        catch (SqlCeException e)
                        {
                            MessageBox.Show(e.Message);
                            cn.Close();
                            return;
                        }
                    }
                }


                // Unlike the other groups, every point symbol is queried regardless of its
                // selected flag.
                for (int i = 0; i < ViewQ.nSimbP; i++)  // punti
                {

                    string esrip = ViewQ.vectP[i].codice.ToString();

                    using (SqlCeCommand cd = cn.CreateCommand())
                    {
                        cd.CommandText = "select * from POINT where codice_punto = @codice";
                        cd.Parameters.AddWithValue("@codice", esrip);
                        try
                        {
                            using (SqlCeResultSet rs = cd.ExecuteResultSet(ResultSetOptions.Scrollable))
                            if (rs.HasRows)
                                while (rs.Read())
                                {
                                    // Points read no colour column; the four parts are symbol
                                    // number, parameters, file name and size.
                                    string str = rs.GetString(2).ToString();
                                    char[] spl = { '#' };
                                    string[] arrS;
                                    arrS = str.Split(spl);
                                    ViewQ.vectP[i].simbolo = int.Parse(arrS[0]);
                                    ViewQ.vectP[i].paramSimb = arrS[1];
                                    ViewQ.vectP[i].fileName = arrS[2];
                                    // float.Parse follows the current culture, so the decimal
                                    // separator stored in the database must match it.
                                    ViewQ.vectP[i].dimensione = float.Parse(arrS[3]);

                                }
                        }
                        catch (SqlCeException e)
                        {
                            MessageBox.Show(e.Message);
                            cn.Close();
                            return;
                        }
                    }


                }

                cn.Close();

            }



        }
        
        /// <summary>
        /// The database path comes from FormIniz.cartellaSimbCE; each call returns a new, unopened
        /// connection.
        /// </summary>
        private SqlCeConnection SetCEConnection()
        {

            return new SqlCeConnection("Data Source=" + FormIniz.cartellaSimbCE + ";");

        }

        /// <summary>
        /// Returns 0 only when exactly four byte values were parsed into ibyt, otherwise 1; ibyt
        /// must hold at least four elements.
        /// </summary>
        static private int byteExtract(string wrd, byte[] ibyt) // estrae 4 byte
        {
            char[] spl = { ' ' };

            string[] arrS;

            string arg = wrd.Trim();

            // Four three-digit values with single spaces take 15 characters, so anything longer
            // than 16 is rejected before parsing.
            if (arg.Length > 16)
            {
                return 1;
            }

            // Splitting on a single space means a double space yields an empty token, which fails
            // byte.Parse, is reported, and is not counted.
            arrS = arg.Split(spl);

            int i = 0;

            int num = arrS.Length;

            for (int j = 0; j < num; j++)
            {
                // A fifth value pushes i to 5 and stops the loop, so the check below returns 1; "1
                // 2 3 4 5" is rejected even though the first four bytes are written.
                if (i > 3)
                {
                    i++;
                    break;
                }

                try
                {
                    ibyt[i] = byte.Parse(arrS[j]);
                    i++;
                }
                catch (FormatException e)
                {
                    MessageBox.Show(e.Message);
                }

            }

            // Fewer than four valid tokens, for example "255 0 0", also return 1.
            if (i == 4) return 0;

            return 1;

        }

        /// <summary>
        /// Expects a description such as "Name=Arial, Size=12"; the size defaults to 1 when "Size="
        /// is absent or starts the string.
        /// </summary>
        private Font stringToFont(string ss)
        {
            float nSize = 1.0f;
            // trova posizione size
            int x = ss.IndexOf("Size=", 0);

            if (x > 0)
            {
                // Appending a comma lets a size at the end of the string be found; for
                // "Name=Arial, Size=12" x is 12, the comma lands at 19, and y is 19 - 12 - 5 = 2,
                // giving the substring "12".
                int y = (ss + ",").IndexOf(",", x) - x - 5;
                nSize = float.Parse(ss.Substring(x + 5, y)); // size
            }

            // The family is the text between "Name=" and the next comma.
            return new Font(ss.Substring(ss.IndexOf("Name=") + 5).Split(',')[0], nSize);

        }





    }

}
