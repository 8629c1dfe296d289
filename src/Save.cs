/*
 * Writes the map edits held in memory in ViewQ back to the text files in the working folder
 * FormIniz.quadroUnione5000, then packs that folder into a zip archive. SaveFile asks for the
 * target zip. For each feature kind whose static modifica flag is non-zero, it then calls the
 * matching salva method. That method streams the old file alongside the shape array and lets each
 * shape's status code decide whether an old record is copied, rebuilt, skipped or appended. Each
 * rewrite goes to a file ending in "A", which then replaces the original, and statuses are
 * normalized for the next save. The first failure stops the chain and no archive is written.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

namespace TorbeVia
{
    /// <summary>
    /// All state lives in static fields here and in the static arrays and counters of ViewQ and
    /// FormIniz, so an instance carries no data of its own. The salva methods return 0 on success
    /// and 1 after showing a message box. SaveFile treats any non-zero result as a stop.
    /// </summary>
    class Save
    {
        public enum statusMod
        {
            /// <summary>
            /// Codes are stored as plain ints in each shape's modifica field and compared through
            /// casts. Because unchanged is 0, a zero-initialized shape counts as unchanged.
            /// salvaArea relies on the numeric order: it reads an old dbf record for every code
            /// below 3, that is unchanged, modified or deleted.
            /// </summary>
            unchanged = 0,
            modified,
            deleted,
            newItem,
            /// <summary>
            /// After a successful save, deleted and newItemAndDeleted entries become old_deleted
            /// and stay in the arrays. Later saves skip them and count them separately, because
            /// their records are no longer in the files on disk.
            /// </summary>
            addedOrDeletedNodi,newItemAndDeleted, newItemAndModified, old_deleted
        }

        /// <summary>
        /// Each flag marks one feature kind as having pending edits. Any non-zero value makes
        /// SaveFile call the matching salva method, which resets it to 0 on success. A value of 2
        /// also makes salvaTesto, salvaLinea, salvaPunto and salvaArea rebuild every unchanged dbf
        /// record from memory instead of copying it.
        /// </summary>
        public static int modificaTesto = 0;
        public static int modificaLinea = 0;
        public static int modificaPunto = 0;
        public static int modificaArea = 0;
        public static int modificaWaypoint = 0;
        public static int modificaNote = 0;
        /// <summary>
        /// When this is 1, SaveFile refuses to run at all. Nothing in this class sets it.
        /// </summary>
        public static int salvaAggiornamento = 0;
        public Save()
        {
        }
        //***********************************************************************
        //
        //***********************************************************************
        public void SaveFile(System.Windows.Forms.Form this1)
        {
            // This check runs before the dialog, so a blocked save never touches any file.
            if (salvaAggiornamento == 1)
            {
                System.Windows.Forms.MessageBox.Show("aggiornamento già effettuato, non è possibile ripeterlo");
                return;
            }
            // The default name is built by plain concatenation, so cartellaElementi and
            // cartellaElementi_isolati must already end with a path separator. When bVeneto is
            // true only the suggested name changes folder. The initial directory below stays
            // cartellaElementi in both cases.
            string def = FormIniz.cartellaElementi + FormIniz.nameElement;
            if (FormIniz.bVeneto == true)
            {
                def = FormIniz.cartellaElementi_isolati + FormIniz.nameElement;
            }
            SaveFileDialog s = new SaveFileDialog();
            s.Filter = "Zip Files | *.zip";
            s.DefaultExt = "zip";
            s.FileName = def;
            s.InitialDirectory = FormIniz.cartellaElementi;
            DialogResult r = s.ShowDialog();
            if (r != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            // erro stays 0 while every step succeeds; the first non-zero value blocks all later
            // steps and the zip. cont counts the steps that produced something to archive. The zip
            // is made only when cont is above 0.
            int erro = 0;
            int cont = 0;
            string nomeFile = s.FileName;
            // This only checks that ".zip" occurs somewhere in the chosen name. A name without it
            // is rejected before any file is written.
            if (!nomeFile.Contains(".zip"))
            {
                System.Windows.Forms.MessageBox.Show(nomeFile + "   nome non valido");
                return;
            }
            // The wait cursor set here is put back to the default further down, after the zip step
            // and before the final error message.
            this1.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            //
            if (FormIniz.optSave == 1)
            {
                // With optSave 1, cont starts at 1, so the folder is zipped even when no feature
                // kind has pending edits.
                cont++;
            }
            //salvataggio linee
            if (modificaLinea != 0)
            {
                // Lines are saved first, then texts, points, areas and notes. Each later step is
                // guarded by erro == 0, so a failure here leaves every later flag set for the next
                // attempt. Each successful step clears its own flag before the zip is tried.
                erro = salvaLinea();
                if (erro == 0)
                {
                    modificaLinea = 0;
                    cont++;
                }
            } // if (modificaLinea != 0)
            //
            //salvataggio  testi
            if (erro == 0 && modificaTesto != 0)
            {
                erro = salvaTesto();
                if (erro == 0)
                {
                    modificaTesto = 0;
                    cont++;
                }
            } // if (modificaTesto != 0)
            //
            //salvataggio  punti
            if (erro == 0 && modificaPunto != 0)
            {
                erro = salvaPunto();
                if (erro == 0)
                {
                    modificaPunto = 0;
                    // Waypoints are written only after the points themselves were saved, because
                    // salvaWaypoints counts entries in the point array and reads their statuses. A
                    // waypoint failure sets erro, which blocks the zip even though cont was still
                    // incremented.
                    if (modificaWaypoint != 0)
                    {
                        erro = salvaWaypoints();
                        if (erro == 0)
                        {
                            modificaWaypoint = 0;
                        }
                    }
                    cont++;
                }
            } // if (modificaPunto != 0)
            //
            //salvataggio  aree
            if (erro == 0 && modificaArea != 0)
            {
                erro = salvaArea();
                if (erro == 0)
                {
                    modificaArea = 0;
                    cont++;
                }
            } // if (modificaArea != 0)
            //
            //salvataggio  note sentieri
            if (erro == 0 && modificaNote != 0)
            {
                erro = salvaNoteSentieri();
                if (erro == 0)
                {
                    modificaNote = 0;
                    cont++;
                }
            } // if (modificaNote != 0)
            //
            if (erro == 0 && cont > 0)
            {
                //eliminazione eventuali preesistenti-move in newfile
                int iRes = 0;
                // The backup always goes to oldFile.zip in cartellaElementi, whatever folder the
                // user picked. Only one previous archive is kept.
                string nomeFileBackUp = FormIniz.cartellaElementi + "oldFile.zip";
                // ZipFile.CreateFromDirectory throws if the destination already exists. An
                // existing target is therefore moved aside first, after an older backup at the
                // same backup path is deleted.
                if (File.Exists(nomeFile))
                {
                    if (File.Exists(nomeFileBackUp))
                    {
                        File.Delete(nomeFileBackUp);
                    }
                    if (File.Exists(nomeFile))
                    {
                        //se esiste già un file zip lo rinomino oldFile.zip
                        File.Move(nomeFile, nomeFileBackUp);
                    }
                    // iRes 1 records that the previous archive now sits at the backup path and
                    // must be moved back if zipping fails.
                    iRes = 1;
                }
                string cartella = FormIniz.quadroUnione5000;
                try
                {
                    // Everything in the working folder goes into the archive, including files that
                    // no salva method touched in this run.
                    System.IO.Compression.ZipFile.CreateFromDirectory(cartella, nomeFile);
                    System.Windows.Forms.MessageBox.Show("salvataggio completato");
                }
                catch (Exception ex)
                {
                    // On failure the previous archive is moved back under its name. The text files
                    // in the working folder stay rewritten and the modifica flags stay cleared.
                    if (iRes == 1)
                    {
                        File.Move(nomeFileBackUp, nomeFile);
                    }
                    System.Windows.Forms.MessageBox.Show(ex.Message);
                    erro = 1;
                }
            }
            this1.Cursor = System.Windows.Forms.Cursors.Default;
            // This message covers both a failed rewrite and a failed zip. The specific reason has
            // already been shown by the failing step.
            if (erro != 0)
            {
                System.Windows.Forms.MessageBox.Show("impossibile eseguire il salvataggio");
                return;
            }
        } // public void SaveFile(System.Windows.Forms.Form this1)
        //***********************************************************************
        //
        //***********************************************************************
        private int salvaTesto()
        {
            // Rewrites text_shp.txt and text_dbf.txt for text annotations. The old file is read
            // sequentially while the in-memory array vectShapesT is walked in the same order. Each
            // unchanged, modified or deleted entry consumes exactly one old record, and new
            // entries consume none. The array order must therefore match the record order on disk.
            string path = FormIniz.quadroUnione5000;
            path += "text_shp.txt";
            string AppoggioPath = FormIniz.quadroUnione5000;
            AppoggioPath += "text_shpA.txt";
            int nCancellati = 0;
            int nModificati = 0;
            int nNuovi = 0;
            int ndel = 0;
            // nShapes covers every entry still held in memory, including old_deleted ones whose
            // records are already gone from disk. That is why they are counted separately in ndel.
            int nShapes = ViewQ.nShapesT;
            //ciclo iniziale solo per conteggio dei shapes
            for (int i = 0; i < nShapes; i++)
            {
                // One pass tallies the statuses needed for the consistency check and for the new
                // record count. A newItemAndDeleted entry adds to both nNuovi and nCancellati,
                // since it sits in the array but never reached the file.
                if (ViewQ.vectShapesT[i].modifica != (int)statusMod.unchanged)
                {
                    if (ViewQ.vectShapesT[i].modifica == (int)statusMod.modified)
                    {
                        nModificati++;
                    }
                    if (ViewQ.vectShapesT[i].modifica == (int)statusMod.deleted)
                    {
                        nCancellati++;
                    }
                    if (ViewQ.vectShapesT[i].modifica == (int)statusMod.newItem)
                    {
                        nNuovi++;
                    }
                    //============================
                    if (ViewQ.vectShapesT[i].modifica == (int)statusMod.newItemAndDeleted)
                    {
                        nNuovi++;
                        nCancellati++;
                    }
                    if (ViewQ.vectShapesT[i].modifica == (int)statusMod.old_deleted)
                    {
                        ndel++;
                    }
                }
            }

            // LETTURA FILE TEXT_SHP.TXT
            System.IO.StreamReader file2 = System.IO.File.OpenText(path);
            // LEGGO LE PRIME DUE RIGHE
            string linea;
            // The first line has the form "Shapefile type: MultiPointZ  # of Shape: N; # of
            // Points: M". Any other type string aborts before anything is written.
            linea = file2.ReadLine();
            if (!linea.Contains("Shapefile type: MultiPointZ"))
            {
                System.Windows.Forms.MessageBox.Show("file text_shp.txt  non conforme");
                return 1;
            }
            //
            System.Globalization.NumberFormatInfo provider;
            // The en-US number format fixes the decimal separator to a dot for the F2 and F3
            // values below, whatever the user's regional settings are.
            provider = new System.Globalization.CultureInfo("en-US", false).NumberFormat;
            //
            char[] charSeparators = new char[] { ':', ';' };
            // Splitting on ':' and ';' turns "Shapefile type: MultiPointZ  # of Shape: 12; # of
            // Points: 0" into five parts, with " 12" at index 2. int.Parse accepts the surrounding
            // spaces.
            string[] result = linea.Split(charSeparators);
            int noOldPBaseFile = int.Parse(result[2]);
            // The array must equal the on-disk records plus what was appended in memory plus what
            // was already removed. For example, 10 records on disk, 2 newItem, 1 newItemAndDeleted
            // and 1 old_deleted give nNuovi 3, ndel 1, and a required nShapes of 10 + 3 + 1 = 14.
            if (nShapes != noOldPBaseFile + nNuovi + ndel)
            {
                System.Windows.Forms.MessageBox.Show("text_shp: numero record non idoneo: " + nShapes.ToString() + " != " + noOldPBaseFile.ToString() + " + " + nNuovi.ToString() + " / " + nCancellati.ToString() + "  " + ndel.ToString());
                return 1;
            }
            // Records to write. With nShapes 13, one deleted and one old_deleted, this gives 13 -
            // 1 - 1 = 11 (a newItemAndDeleted counts in both nCancellati and nNuovi).
            int nn = nShapes - nCancellati - ndel;
            // Output goes to text_shpA.txt. The real file is replaced only after both the shp and
            // dbf passes finish, so a mismatch that returns early leaves the originals in place.
            System.IO.StreamWriter file3 = new System.IO.StreamWriter(AppoggioPath);
            linea = "Shapefile type: MultiPointZ  # of Shape: ";
            linea += nn.ToString() + "; # of Points: " + ("0");
            file3.WriteLine(linea);
            //
            linea = file2.ReadLine();
            // The second header line is copied verbatim. The first was rebuilt above with the new
            // record count.
            file3.WriteLine(linea);
            //
            // da punti a carattere
            int nr = 0;
            // Every old record spans exactly three lines: Shape header, Bounds and one coordinate
            // line. Each branch that consumes an old record reads all three, which keeps the
            // reader aligned with the next array entry.
            for (int i = 0; i < nShapes; i++)
            {
                int operaz = ViewQ.vectShapesT[i].modifica;
                int value = ViewQ.vectShapesT[i].XX.X;
                int valueY = ViewQ.vectShapesT[i].XX.Y;
                nr = ViewQ.vectShapesT[i].numID;
                switch (operaz)
                {
                    //
                    case (int)statusMod.addedOrDeletedNodi:
                    // These statuses neither read nor write. old_deleted records were dropped from
                    // the file by an earlier save, and newItemAndDeleted or newItemAndModified
                    // texts never reached it. addedOrDeletedNodi does not apply to single-point
                    // texts.
                    case (int)statusMod.newItemAndDeleted:
                    case (int)statusMod.newItemAndModified:
                    case (int)statusMod.old_deleted:
                        break;
                    //
                    case (int)statusMod.unchanged:
                        //nuova coordinata ( prima del segno di  : ) conserva solo puntamento principale 
                        linea = file2.ReadLine();
                        // The old header line is read and discarded, and a new one is built from
                        // numID. Record numbering in the output therefore follows numID, not the
                        // old file.
                        linea = "Shape:";
                        linea = linea + nr.ToString() + ", MultiPointZ  nVertices=1, nParts=0";
                        file3.WriteLine(linea);
                        //
                        linea = file2.ReadLine();
                        file3.WriteLine(linea);
                        //
                        linea = file2.ReadLine();
                        file3.WriteLine(linea);
                        break;
                    case (int)statusMod.modified:
                        //
                        linea = file2.ReadLine();
                        linea = "Shape:";
                        linea = linea + nr.ToString() + ", MultiPointZ  nVertices=1, nParts=0";
                        file3.WriteLine(linea);
                        //
                        linea = file2.ReadLine();
                        // A point's bounding box is degenerate. XX = (1500, 2300) gives "Bounds:
                        // 1500 , 2300 , 1500 , 2300", followed by the coordinate line "1500 ,
                        // 2300".
                        linea = "Bounds: ";
                        linea = linea + value.ToString() + " , " + valueY.ToString() + " , " + value.ToString() + " , " + valueY.ToString();
                        file3.WriteLine(linea);
                        //
                        linea = file2.ReadLine();
                        linea = value.ToString();
                        linea = linea + " , " + valueY.ToString();
                        file3.WriteLine(linea);
                        break;
                    case (int)statusMod.newItem:
                        //
                        linea = "Shape:";
                        linea = linea + nr.ToString() + ", MultiPointZ  nVertices=1, nParts=0";
                        file3.WriteLine(linea);
                        //
                        linea = " Bounds: ";
                        linea = linea + value.ToString() + " , " + valueY.ToString() + " , " + value.ToString() + " , " + valueY.ToString();
                        file3.WriteLine(linea);
                        //
                        linea = "    ";
                        linea = linea + value.ToString() + " , " + valueY.ToString();
                        file3.WriteLine(linea);
                        break;
                    case (int)statusMod.deleted:
                        // A deleted text consumes its three old lines and writes nothing, which
                        // removes it from the output.
                        linea = file2.ReadLine();
                        linea = file2.ReadLine();
                        linea = file2.ReadLine();
                        break;
                }
            } // for (int i = 0; i < nShapes; i++)
            // Both streams are closed before the dbf pass so that the shp files can be deleted and
            // renamed afterwards.
            file2.Close();
            file3.Close();
            // LETTURA FILE TEXT_DBF.TXT
            path = FormIniz.quadroUnione5000;
            path += "text_dbf.txt";
            AppoggioPath = FormIniz.quadroUnione5000;
            AppoggioPath += "text_dbfA.txt";
            // The dbf text file holds one attribute line per record, in the same order as the shp
            // records. The same consumed-or-not rules apply.
            System.IO.StreamReader file4 = System.IO.File.OpenText(path);
            // LEGGO LE PRIME DUE RIGHE
            linea = file4.ReadLine();
            if (!linea.Contains("numero records:"))
            {
                System.Windows.Forms.MessageBox.Show("file text_dbf.txt  non conforme");
                return 1;
            }

            // The header "numero records:   N" splits on ':' into the label and "   N", so the
            // count sits at index 1.
            result = linea.Split(charSeparators);
            noOldPBaseFile = int.Parse(result[1]);
            // This is the same equation as for the shp file, so a dbf whose record count disagrees
            // with the shp aborts here. The text_shpA.txt file already written is then left in the
            // folder unrenamed.
            if (nShapes != noOldPBaseFile + nNuovi + ndel)
            {
                System.Windows.Forms.MessageBox.Show("text_dbf: numero record non idoneo: " + nShapes.ToString() + " != " + noOldPBaseFile.ToString() + " + " + nNuovi.ToString());
                return 1;
            }
            System.IO.StreamWriter file5 = new System.IO.StreamWriter(AppoggioPath);
            // The new header holds nn, the number of records that survive this save.
            linea = "numero records:   ";
            linea += nn.ToString();
            file5.WriteLine(linea);
            string appo = String.Empty;
            string var = String.Empty;
            string c = String.Empty;
            char[] charSeparators1 = new char[] { '#' };
            String[] fields;
            //
            result = linea.Split(charSeparators);
            for (int i = 0; i < nShapes; i++)
            {
                int operaz = ViewQ.vectShapesT[i].modifica;
                // With modificaTesto at 2, unchanged records are treated as modified. Their
                // attributes are then rebuilt from memory instead of copied, while still consuming
                // their old line.
                if ((operaz == (int)statusMod.unchanged) && (modificaTesto == 2))
                {
                    operaz = (int)statusMod.modified;
                }
                nr = ViewQ.vectShapesT[i].numID;
                c = nr.ToString();
                // The record number is right-aligned in six characters. numID 42 becomes "    42"
                // and is followed directly by the '#'-separated fields.
                c = c.PadLeft(6, ' ');
                //
                switch (operaz)
                {
                    //
                    case (int)statusMod.addedOrDeletedNodi:
                    case (int)statusMod.newItemAndDeleted:
                    case (int)statusMod.newItemAndModified:
                    case (int)statusMod.old_deleted:
                        break;
                    //
                    case (int)statusMod.unchanged:
                        // Only the text from the first '#' onward is kept, so the old attributes
                        // are preserved and just the leading record number is replaced. A line
                        // without '#' makes IndexOf return -1 and Substring throw.
                        appo = file4.ReadLine();
                        int in1 = appo.IndexOf('#');
                        int len = appo.Length;
                        var = appo.Substring(in1, len - in1);
                        c = c + var;
                        file5.WriteLine(c);
                        break;
                    //
                    case (int)statusMod.modified:
                    case (int)statusMod.newItem:
                        // Only a modified record consumes an old dbf line. A newItem has none in
                        // the file, so reading here would shift every later record.
                        if (operaz == (int)statusMod.modified)
                        {
                            appo = file4.ReadLine();
                        }
                        fields = appo.Split(charSeparators1);
                        //
                        int nPoint = ViewQ.vectShapesT[i].pntSimb;
                        //
                        string cod = ViewQ.vectT[nPoint].codice;
                        // Each field is right-padded to a minimum width, then followed by '#'. The
                        // widths are 10 for the code, 80 for the name, 20 for the class, 8 for the
                        // element, 8 for the edition and 50 for the text. Longer values are
                        // written whole, not truncated.
                        if (cod.Length < 10)
                        {
                            cod = cod.PadRight(10, ' ');
                        }
                        c = c + "#" + cod + "#";
                        // Code, name, class and element come from the symbol table vectT, indexed
                        // by the shape's pntSimb. Edition and text come from the shape itself.
                        string cname = ViewQ.vectT[nPoint].denom;
                        if (cname.Length < 80)
                        {
                            cname = cname.PadRight(80, ' ');
                        }
                        c = c + cname + "#";
                        //
                        string cls = ViewQ.vectT[nPoint].classe;
                        if (cls.Length < 20)
                        {
                            cls = cls.PadRight(20, ' ');
                        }
                        c = c + cls + "#";
                        //
                        string elemento = ViewQ.vectT[nPoint].elemento;
                        if (elemento.Length < 8)
                        {
                            elemento = elemento.PadRight(8, ' ');
                        }
                        c = c + elemento + "#";
                        //
                        string edizione = ViewQ.vectShapesT[i].edizione;
                        if (edizione.Length < 8)
                        {
                            edizione = edizione.PadRight(8, ' ');
                        }
                        c = c + edizione + "#";
                        //
                        string txt = ViewQ.vectShapesT[i].testo;
                        if (txt.Length < 50)
                        {
                            txt = txt.PadRight(50, ' ');
                        }

                        c = c + txt + "#";
                        // height
                        float fl = ViewQ.vectShapesT[i].altezza;
                        // Height is written with two decimals using the en-US format: 3.5 becomes
                        // "3.50", padded on the right to 10 characters.
                        txt = fl.ToString("F2", provider);
                        if (txt.Length < 10)
                        {
                            txt = txt.PadRight(10, ' ');
                        }
                        c = c + txt + "#";
                        // angolo
                        fl = ViewQ.vectShapesT[i].rotazione;
                        txt = fl.ToString("F2", provider);
                        if (txt.Length < 10)
                        {
                            txt = txt.PadRight(10, ' ');
                        }
                        c = c + txt + "#";
                        // ncar_testo
                        txt = ViewQ.vectShapesT[i].ncar_testo.ToString();
                        if (txt.Length < 5)
                        {
                            txt = txt.PadRight(5, ' ');
                        }
                        c = c + txt + "#";
                        // posizione
                        txt = ViewQ.vectShapesT[i].cod_posiz.ToString();
                        if (txt.Length < 10)
                        {
                            txt = txt.PadRight(10, ' ');
                        }
                        c = c + txt + "#";
                        fl = ViewQ.vectShapesT[i].GMrotation;
                        // GMrotation is the only field written with three decimals. 12.5 becomes
                        // "12.500".
                        txt = fl.ToString("F3", provider);
                        if (txt.Length < 10)
                        {
                            txt = txt.PadRight(10, ' ');
                        }
                        c = c + txt + "#";
                        file5.WriteLine(c);
                        break;
                    case (int)statusMod.deleted:
                        appo = file4.ReadLine();
                        break;
                } //switch ( operaz)
            } //for (int i = 0; i < nShapes; i++)
            file4.Close();
            file5.Close();
            // The dbf file is replaced first, then the shp file. Each File.Move renames the
            // temporary "A" file onto the name just deleted.
            System.IO.File.Delete(path);
            System.IO.File.Move(AppoggioPath, path);
            path = FormIniz.quadroUnione5000;
            path += "text_shp.txt";
            AppoggioPath = FormIniz.quadroUnione5000;
            AppoggioPath += "text_shpA.txt";
            System.IO.File.Delete(path);
            System.IO.File.Move(AppoggioPath, path);
            //ridimensiono
            for (int i = 0; i < ViewQ.nShapesT; i++)
            {
                // Statuses are normalized for the next save. New and modified entries become
                // unchanged because their records are now on disk. Deleted and newItemAndDeleted
                // entries become old_deleted because the file no longer holds them.
                if (ViewQ.vectShapesT[i].modifica == (int)statusMod.newItem)  //insert
                {
                    ViewQ.vectShapesT[i].modifica = (int)statusMod.unchanged;
                }
                if (ViewQ.vectShapesT[i].modifica == (int)statusMod.newItemAndDeleted)  //insert & delete
                {
                    ViewQ.vectShapesT[i].modifica = (int)statusMod.old_deleted;
                }
                if (ViewQ.vectShapesT[i].modifica == (int)statusMod.deleted)  //delete
                {
                    ViewQ.vectShapesT[i].modifica = (int)statusMod.old_deleted;
                }
                if (ViewQ.vectShapesT[i].modifica == (int)statusMod.modified)  //modify
                {
                    ViewQ.vectShapesT[i].modifica = (int)statusMod.unchanged;
                }
            }
            return 0;
        } // private int salvaTesto()
        //***********************************************************************
        //
        //***********************************************************************
        private int salvaLinea()
        {
            // Rewrites line_shp.txt and line_dbf.txt for polylines. It follows the same streaming
            // scheme as the texts, but an old record here spans a Shape line, a Bounds line and
            // one line per vertex. Vertex coordinates come from the shared array ViewQ.PL,
            // starting at each shape's pntpL.
            string path = FormIniz.quadroUnione5000;
            path += "line_shp.txt";
            string AppoggioPath = FormIniz.quadroUnione5000;
            AppoggioPath += "line_shpA.txt";
            int nCancellati = 0;
            int nModificati = 0;
            int nNuovi = 0;
            int ndel = 0;
            int ndel1 = 0;
            int nShapes = ViewQ.nShapes;
            //ciclo iniziale solo per conteggio dei shapes
            for (int i = 0; i < nShapes; i++)
            {
                // addedOrDeletedNodi counts like an edit, not as new or deleted. The arc keeps its
                // place in the file and only its vertex count changes. ndel1 is used only in the
                // debug and error messages.
                if (ViewQ.vectShapes[i].modifica != (int)statusMod.unchanged)
                {
                    if (ViewQ.vectShapes[i].modifica == (int)statusMod.modified)
                    {
                        nModificati++;
                    }
                    if (ViewQ.vectShapes[i].modifica == (int)statusMod.deleted)
                    {
                        nCancellati++;
                    }
                    if (ViewQ.vectShapes[i].modifica == (int)statusMod.newItem)
                    {
                        nNuovi++;
                    }
                    if (ViewQ.vectShapes[i].modifica == (int)statusMod.addedOrDeletedNodi)
                    {
                        nModificati++;
                    }
                    //============================
                    if (ViewQ.vectShapes[i].modifica == (int)statusMod.newItemAndDeleted)
                    {
                        nNuovi++;
                        nCancellati++;
                        ndel1++;
                    }
                    if (ViewQ.vectShapes[i].modifica == (int)statusMod.old_deleted)
                    {
                        ndel++;
                    }
                }
            }
            //

            // LETTURA FILE LINE_SHP.TXT
            System.IO.StreamReader file2 = System.IO.File.OpenText(path);
            // LEGGO LE PRIME DUE RIGHE
            string linea;
            linea = file2.ReadLine();
            // The line header reads "Shapefile type: ArcZ  # of Shape: N; # of Points: M". '=' is
            // added to the separators, and the shape count is still at index 2.
            if (!linea.Contains("Shapefile type: ArcZ"))
            {
                System.Windows.Forms.MessageBox.Show("file line_shp.txt  non conforme");
                return 1;
            }
            //
            //
            System.Globalization.NumberFormatInfo provider;
            provider = new System.Globalization.CultureInfo("en-US", false).NumberFormat;
            //
            char[] charSeparators = new char[] { ':', ';', '=' };
            String[] result = linea.Split(charSeparators);
            int noOldPBaseFile = int.Parse(result[2]);
            // When debug mode is on, the counts are logged through FormIniz.track_oper before the
            // check. This happens even when the check is about to fail.
            if ( FormIniz.opzione_debug == 1)
            {
                string ss = "records  " + nShapes.ToString() + " != " + noOldPBaseFile.ToString() + " + " + nNuovi.ToString() + " + " + ndel1.ToString() + " " + nCancellati.ToString() + 
                    " " + ndel.ToString();
                if (nShapes != noOldPBaseFile + nNuovi + ndel)
                {
                    ss += "  numero record non idoneo: ";
                }
                FormIniz.track_oper("Save-line_shp", ss);
            }
            
            if (nShapes != noOldPBaseFile + nNuovi + ndel)
            {
                System.Windows.Forms.MessageBox.Show("line_shp: numero record non idoneo: " + nShapes.ToString() + " != " + noOldPBaseFile.ToString() + " + " + nNuovi.ToString() + " + " + ndel1.ToString());
                return 1;
            }
            int nn = nShapes - nCancellati - ndel;
            int k;
            k = int.Parse(result[4]);
            k = 0;
            // The total vertex count for the new header sums nVertices over the surviving arcs.
            // Arcs of 3 and 5 vertices plus a deleted arc of 4 give 8.
            for (int i = 0; i < nShapes; i++)
            {
                // Excluded are deleted, newItemAndDeleted and old_deleted arcs, whose records do
                // not appear in the output.
                if (ViewQ.vectShapes[i].modifica != (int)statusMod.deleted && ViewQ.vectShapes[i].modifica != (int)statusMod.newItemAndDeleted && ViewQ.vectShapes[i].modifica != (int)statusMod.old_deleted)
                {
                    k += ViewQ.vectShapes[i].nVertices;
                }
            }
            //
            System.IO.StreamWriter file3 = new System.IO.StreamWriter(AppoggioPath);
            // The first header line is rebuilt with both new totals, and the second is copied from
            // the old file unchanged.
            linea = "Shapefile type: ArcZ  # of Shape: ";
            linea = linea + nn.ToString() + "; # of Points: " + k.ToString();
            file3.WriteLine(linea);
            //
            linea = file2.ReadLine();
            file3.WriteLine(linea);
            //
            int nr = 0;
            for (int i = 0; i < nShapes; i++)
            {
                int operaz = ViewQ.vectShapes[i].modifica;
                nr = ViewQ.vectShapes[i].numID;
                switch (operaz)
                {
                    //****************************************
                    case (int)statusMod.newItemAndDeleted:
                    case (int)statusMod.newItemAndModified:
                    case (int)statusMod.old_deleted:
                        break;
                    ///
                    case (int)statusMod.unchanged:
                        //nuova coordinata ( prima del segno di  : ) conserva solo puntamento principale 
                        // Shape: 2, ArcZ  nVertices=3, nParts=0
                        linea = file2.ReadLine();
                        // An unchanged arc gets a rebuilt header with its current nVertices, and
                        // its old Bounds and vertex lines are copied. Exactly vert lines are read,
                        // so the in-memory vertex count must equal the old record's count for the
                        // reader to stay aligned.
                        linea = "Shape:";
                        int vert = ViewQ.vectShapes[i].nVertices;
                        // può variare x annotazioni
                        linea = linea + nr.ToString() + ", ArcZ " + "nVertices=" + vert.ToString() + ", nParts=1";
                        file3.WriteLine(linea);
                        //
                        linea = file2.ReadLine();
                        file3.WriteLine(linea);
                        //
                        for (int j = 0; j < vert; j++)
                        {
                            linea = file2.ReadLine();
                            file3.WriteLine(linea);
                        }
                        break;
                    ///
                    case (int)statusMod.modified:
                        // For a modified arc the bounds are recomputed from its vertices, which
                        // sit consecutively in PL from pntpL. Vertices (10,5), (4,9), (7,2) give
                        // min (4,2) and max (10,9). The old lines are read and discarded one per
                        // current vertex.
                        linea = file2.ReadLine();
                        linea = "Shape:";
                        int nVertices = ViewQ.vectShapes[i].nVertices;
                        int nppp = ViewQ.vectShapes[i].pntpL;
                        int minX = ViewQ.PL[nppp].X;
                        int maxX = ViewQ.PL[nppp].X;
                        int minY = ViewQ.PL[nppp].Y;
                        int maxY = ViewQ.PL[nppp].Y;
                        for (int j = 1; j < nVertices; j++)
                        {
                            nppp++;
                            if (minX > ViewQ.PL[nppp].X)
                                minX = ViewQ.PL[nppp].X;
                            if (maxX < ViewQ.PL[nppp].X)
                                maxX = ViewQ.PL[nppp].X;
                            if (minY > ViewQ.PL[nppp].Y)
                                minY = ViewQ.PL[nppp].Y;
                            if (maxY < ViewQ.PL[nppp].Y)
                                maxY = ViewQ.PL[nppp].Y;
                        }
                        // The recomputed box is stored back on the shape, so PointA and PointB
                        // match what was written.
                        ViewQ.vectShapes[i].PointA.X = minX;
                        ViewQ.vectShapes[i].PointA.Y = minY;
                        ViewQ.vectShapes[i].PointB.X = maxX;
                        ViewQ.vectShapes[i].PointB.Y = maxY;
                        nppp = ViewQ.vectShapes[i].pntpL;
                        //
                        // Shape: 2, ArcZ  nVertices=3, nParts=0
                        // può variare x annotazioni
                        linea = linea + nr.ToString() + ", ArcZ " + "nVertices=" + nVertices.ToString() + ", nParts=1";
                        file3.WriteLine(linea);
                        linea = file2.ReadLine();
                        linea = "Bounds: ";
                        linea = linea + minX.ToString() + " , " + minY.ToString() + " , " + maxX.ToString() + " , " + maxY.ToString();
                        file3.WriteLine(linea);
                        for (int j = 0; j < nVertices; j++)
                        {
                            linea = file2.ReadLine();
                            linea = "     ";
                            // Each vertex line is "     X ,   Y," with a trailing comma. For
                            // example, (120, 45) is written as "     120 ,   45,".
                            linea = linea + ViewQ.PL[nppp].X.ToString() + " ,   " + ViewQ.PL[nppp].Y.ToString() + ",";
                            file3.WriteLine(linea);
                            nppp++;
                        }
                        break;
                    case (int)statusMod.deleted:
                        // A deleted arc skips its Shape and Bounds lines plus one line per vertex
                        // of the old record, whose count is read from the old header.
                        linea = file2.ReadLine();
                        // Splitting "Shape:7, ArcZ  nVertices=4, nParts=1" on ':', ';', '=' and
                        // ',' gives "Shape", "7", " ArcZ  nVertices", "4" and so on, so index 3
                        // holds the vertex count 4.
                        int noSegmenti = int.Parse(linea.Split(':', ';', '=', ',')[3]);
                        linea = file2.ReadLine();
                        for (int j = 0; j < noSegmenti; j++)
                        {
                            linea = file2.ReadLine();
                        }
                        break;

                    case (int)statusMod.newItem:
                        nVertices = ViewQ.vectShapes[i].nVertices;
                        // A new arc uses the PointA and PointB already stored on the shape instead
                        // of recomputing them, and it consumes no old lines.
                        minX = ViewQ.vectShapes[i].PointA.X;
                        minY = ViewQ.vectShapes[i].PointA.Y;
                        maxX = ViewQ.vectShapes[i].PointB.X;
                        maxY = ViewQ.vectShapes[i].PointB.Y;
                        nppp = ViewQ.vectShapes[i].pntpL;
                        linea = "Shape:";
                        linea = linea + nr.ToString() + ", ArcZ  nVertices=" + nVertices.ToString() + ", nParts=1";
                        file3.WriteLine(linea);
                        linea = "Bounds: ";
                        linea = linea + minX.ToString() + " , " + minY.ToString() + " , " + maxX.ToString() + " , " + maxY.ToString();
                        file3.WriteLine(linea);
                        for (int j = 0; j < nVertices; j++)
                        {
                            linea = "     ";
                            linea = linea + ViewQ.PL[nppp].X.ToString() + " ,   " + ViewQ.PL[nppp].Y.ToString() + ",";
                            file3.WriteLine(linea);
                            nppp++;
                        }
                        break;

                    case (int)statusMod.addedOrDeletedNodi:
                        String[] partiRiga;
                        char[] charSeparatorsNodi = new char[] { ':', ';', '=', ',' };
                        // When vertices were added or removed, the old record's length is unknown
                        // from memory. It is read from the old header instead, the whole old
                        // record is skipped, and the arc is then written like a modified one with
                        // the current vertices.
                        linea = file2.ReadLine();
                        partiRiga = linea.Split(charSeparatorsNodi);
                        int nparti = int.Parse(partiRiga[3]);
                        linea = file2.ReadLine();
                        for (int j = 0; j < nparti; j++)
                        {
                            linea = file2.ReadLine();
                        }
                        // From here this branch repeats the modified branch: bounds from PL,
                        // stored back on the shape, then header, Bounds and vertex lines.
                        nVertices = ViewQ.vectShapes[i].nVertices;
                        nppp = ViewQ.vectShapes[i].pntpL;
                        linea = "Shape:";
                        minX = ViewQ.PL[nppp].X;
                        maxX = ViewQ.PL[nppp].X;
                        minY = ViewQ.PL[nppp].Y;
                        maxY = ViewQ.PL[nppp].Y;
                        for (int j = 1; j < nVertices; j++)
                        {
                            nppp++;
                            if (minX > ViewQ.PL[nppp].X)
                                minX = ViewQ.PL[nppp].X;
                            if (maxX < ViewQ.PL[nppp].X)
                                maxX = ViewQ.PL[nppp].X;
                            if (minY > ViewQ.PL[nppp].Y)
                                minY = ViewQ.PL[nppp].Y;
                            if (maxY < ViewQ.PL[nppp].Y)
                                maxY = ViewQ.PL[nppp].Y;
                        }
                        ViewQ.vectShapes[i].PointA.X = minX;
                        ViewQ.vectShapes[i].PointA.Y = minY;
                        ViewQ.vectShapes[i].PointB.X = maxX;
                        ViewQ.vectShapes[i].PointB.Y = maxY;
                        nppp = ViewQ.vectShapes[i].pntpL;
                        //
                        // Shape: 2, ArcZ  nVertices=3, nParts=0
                        // può variare x annotazioni
                        linea = linea + nr.ToString() + ", ArcZ nVertices=" + nVertices.ToString() + ", nParts=1";
                        file3.WriteLine(linea);
                        linea = "Bounds: ";
                        linea = linea + minX.ToString() + " , " + minY.ToString() + " , " + maxX.ToString() + " , " + maxY.ToString();
                        file3.WriteLine(linea);
                        for (int j = 0; j < nVertices; j++)
                        {
                            linea = "     ";
                            linea = linea + ViewQ.PL[nppp].X.ToString() + " ,   " + ViewQ.PL[nppp].Y.ToString() + ",";
                            file3.WriteLine(linea);
                            nppp++;
                        }
                        break;

                }
            } // for (int i = 0; i < nShapes; i++)
            file2.Close();
            file3.Close();
            // LETTURA FILE LINE_DBF.TXT
            path = FormIniz.quadroUnione5000;
            path += "line_dbf.txt";
            AppoggioPath = FormIniz.quadroUnione5000;
            AppoggioPath += "line_dbfA.txt";
            System.IO.StreamReader file4 = System.IO.File.OpenText(path);
            // LEGGO LE PRIME DUE RIGHE
            linea = file4.ReadLine();
            if (!linea.Contains("numero records:"))
            {
                System.Windows.Forms.MessageBox.Show("file line_dbf.txt  non conforme");
                return 1;
            }

            result = linea.Split(charSeparators);
            noOldPBaseFile = int.Parse(result[1]);
            if (FormIniz.opzione_debug == 1)
            {
                string ss = "records  " + nShapes.ToString() + " != " + noOldPBaseFile.ToString() + " + " + nNuovi.ToString() + " + " + ndel1.ToString() + "  " + nCancellati.ToString() + "  " + ndel.ToString();
                if (nShapes != noOldPBaseFile + nNuovi + ndel)
                {
                    ss += "  numero record non idoneo-2 ";
                }
                FormIniz.track_oper("Save-line_dbf", ss);
            }
            //
            if (nShapes != noOldPBaseFile + nNuovi + ndel) //
            {
                System.Windows.Forms.MessageBox.Show("line_dbf: numero record non idoneo: " + nShapes.ToString() + " != " + noOldPBaseFile.ToString() + " + " + nNuovi.ToString() + " + " + ndel1.ToString() + "  " + ndel.ToString() );
                return 1;
            }
            System.IO.StreamWriter file5 = new System.IO.StreamWriter(AppoggioPath);
            linea = "numero records:   ";
            linea += nn.ToString();
            file5.WriteLine(linea);
            string appo;
            string var = String.Empty;
            string c = String.Empty;
            nr = 0;
            char[] charSeparators1 = new char[] { '#' };
            result = linea.Split(charSeparators);
            for (int i = 0; i < nShapes; i++)
            {
                int operaz = ViewQ.vectShapes[i].modifica;
                // With modificaLinea at 2, every unchanged line record is rebuilt from memory, as
                // for the texts.
                if ((operaz == (int)statusMod.unchanged) && (modificaLinea == 2))  //
                {
                    operaz = (int)statusMod.modified;
                }
                nr = ViewQ.vectShapes[i].numID;
                c = nr.ToString();
                // Line record numbers are right-aligned in eight characters, unlike the six used
                // for texts, points and areas.
                c = c.PadLeft(8, ' ');
                //
                switch (operaz)
                {
                    case (int)statusMod.newItemAndDeleted:
                    case (int)statusMod.newItemAndModified:
                    case (int)statusMod.old_deleted:
                        break;
                    //
                    case (int)statusMod.unchanged:
                        appo = file4.ReadLine();
                        int in1 = appo.IndexOf('#');
                        int len = appo.Length;
                        var = appo.Substring(in1, len - in1);
                        c = c + var;
                        file5.WriteLine(c);
                        break;
                    //
                    case (int)statusMod.modified:
                    case (int)statusMod.newItem:
                    case (int)statusMod.addedOrDeletedNodi:
                        // Modified and addedOrDeletedNodi arcs each consume their one old dbf
                        // line. A newItem consumes none.
                        if (operaz == (int)statusMod.modified)
                        {
                            appo = file4.ReadLine();
                        }
                        if (operaz == (int)statusMod.addedOrDeletedNodi)
                        {
                            appo = file4.ReadLine();
                        }
                        int nPoint = ViewQ.vectShapes[i].pntSimb;
                        string cod = ViewQ.vectS[nPoint].codice;
                        if (cod.Length < 10)
                        {
                            cod = cod.PadRight(10, ' ');
                        }
                        c = c + "#" + cod + "#";
                        string cname = ViewQ.vectS[nPoint].denom;
                        if (cname.Length < 80)
                        {
                            cname = cname.PadRight(80, ' ');
                        }
                        c = c + cname + "#";
                        //
                        string cls = ViewQ.vectS[nPoint].classe;
                        if (cls.Length < 20)
                        {
                            cls = cls.PadRight(20, ' ');
                        }
                        c = c + cls + "#";
                        //
                        string elemento = ViewQ.vectS[nPoint].elemento;
                        if (elemento.Length < 8)
                        {
                            elemento = elemento.PadRight(8, ' ');
                        }
                        c = c + elemento + "#";
                        //
                        string edizione = ViewQ.vectShapes[i].edizione;
                        // A missing edition is replaced by a single space and then padded. The
                        // field keeps its width of 8 and the line keeps its count of '#'
                        // separators.
                        if (edizione == null)
                        {
                            edizione = " ";
                        }
                        if (edizione.Length < 8)
                        {
                            edizione = edizione.PadRight(8, ' ');
                        }
                        c = c + edizione + "#";
                        // lunghezza
                        edizione = ViewQ.vectShapes[i].lunghezza;
                        if (edizione == null)
                        {
                            edizione = " ";
                        }
                        if (edizione.Length < 10)
                        {
                            // Length and elevation are right-aligned with PadLeft to 10
                            // characters, unlike the text fields above, which are left-aligned.
                            edizione = edizione.PadLeft(10, ' ');
                        }
                        c = c + edizione + "#";
                        // QUOTA
                        edizione = ViewQ.vectShapes[i].quota;
                        if (edizione == null)
                        {
                            edizione = " ";
                        }
                        if (edizione.Length < 10)
                        {
                            edizione = edizione.PadLeft(10, ' ');
                        }
                        c = c + edizione + "#";
                        file5.WriteLine(c);
                        break;
                    case (int)statusMod.deleted:
                        appo = file4.ReadLine();
                        break;
                }
            }
            file4.Close();
            file5.Close();
            // As for the texts, the dbf file is replaced before the shp file, once both temporary
            // files are closed.
            System.IO.File.Delete(path);
            System.IO.File.Move(AppoggioPath, path);
            path = FormIniz.quadroUnione5000;
            path += "line_shp.txt";
            AppoggioPath = FormIniz.quadroUnione5000;
            AppoggioPath += "line_shpA.txt";
            System.IO.File.Delete(path);
            System.IO.File.Move(AppoggioPath, path);
            //ridimensiono
            for (int i = 0; i < ViewQ.nShapes; i++)
            {
                // addedOrDeletedNodi is not reset here. The next save again skips that arc's old
                // record by the vertex count in its header, which this save has just rewritten to
                // the current count.
                if (ViewQ.vectShapes[i].modifica == (int)statusMod.newItem)  //
                {
                    ViewQ.vectShapes[i].modifica = (int)statusMod.unchanged;
                }
                if (ViewQ.vectShapes[i].modifica == (int)statusMod.newItemAndDeleted)  //
                {
                    ViewQ.vectShapes[i].modifica = (int)statusMod.old_deleted;
                }
                if (ViewQ.vectShapes[i].modifica == (int)statusMod.deleted)  //
                {
                    ViewQ.vectShapes[i].modifica = (int)statusMod.old_deleted;
                }
                if (ViewQ.vectShapes[i].modifica == (int)statusMod.modified)  //
                {
                    ViewQ.vectShapes[i].modifica = (int)statusMod.unchanged;
                }
            }
            return 0;
        } // private int salvaLinea()
        //***********************************************************************
        //
        //***********************************************************************
        private int salvaPunto()
        {
            // Rewrites point_shp.txt and point_dbf.txt for point symbols. Each old record spans
            // three lines, as for the texts. Here newItemAndModified is written as a new record.
            string path = FormIniz.quadroUnione5000;
            path += "point_shp.txt";
            string AppoggioPath = FormIniz.quadroUnione5000;
            AppoggioPath += "point_shpA.txt";
            int nCancellati = 0;
            int nModificati = 0;
            int nNuovi = 0;
            int nold1 = 0;
            int nShapes = ViewQ.nShapesP;
            //ciclo iniziale solo per conteggio dei shapes
            for (int i = 0; i < nShapes; i++)
            {
                // newItemAndModified adds to nNuovi, since the point was appended in memory and is
                // written out, not skipped. old_deleted entries are tallied in nold1.
                if (ViewQ.vectShapesP[i].modifica != (int)statusMod.unchanged)
                {
                    if (ViewQ.vectShapesP[i].modifica == (int)statusMod.modified)
                    {
                        nModificati++;
                    }
                    if (ViewQ.vectShapesP[i].modifica == (int)statusMod.deleted)
                    {
                        nCancellati++;
                    }
                    if (ViewQ.vectShapesP[i].modifica == (int)statusMod.newItem)
                    {
                        nNuovi++;
                    }
                    //============================
                    if (ViewQ.vectShapesP[i].modifica == (int)statusMod.newItemAndDeleted)
                    {
                        nNuovi++;
                        nCancellati++;
                    }
                    if (ViewQ.vectShapesP[i].modifica == (int)statusMod.newItemAndModified)
                    {
                        nNuovi++;
                    }
                    if (ViewQ.vectShapesP[i].modifica == (int)statusMod.old_deleted)
                    {
                        nold1++;
                    }
                }
            }
            //
            // LETTURA FILE POINT_SHP.TXT
            System.IO.StreamReader file2 = System.IO.File.OpenText(path);
            // LEGGO LE PRIME DUE RIGHE
            string linea;
            linea = file2.ReadLine();
            // The first header has the same MultiPointZ form as text_shp.txt, with the shape count
            // at index 2 after splitting on ':' and ';'.
            if (!linea.Contains("Shapefile type: MultiPointZ"))
            {
                System.Windows.Forms.MessageBox.Show("file point_shp.txt  non conforme");
                return 1;
            }
            //
            System.Globalization.NumberFormatInfo provider;
            provider = new System.Globalization.CultureInfo("en-US", false).NumberFormat;
            //
            char[] charSeparators = new char[] { ':', ';' };
            string[] result = linea.Split(charSeparators);
            int noOldPBaseFile = int.Parse(result[2]);
            // The check uses nNuovi plus old_deleted (nold1). For example, 30 on disk + 4 appended +
            // 1 old_deleted = 35.
            if (nShapes != noOldPBaseFile + nNuovi + nold1)
            {
                System.Windows.Forms.MessageBox.Show("point_shp: numero record non idoneo: " + nShapes.ToString() + " != " + noOldPBaseFile.ToString() + " + " + nNuovi.ToString());
                return 1;
            }
            // Surviving points are the array minus deleted, newItemAndDeleted and old_deleted
            // entries. nn is used both as the shape count and as the point count, because each
            // point has one vertex.
            int nn = nShapes - nCancellati - nold1;
            System.IO.StreamWriter file3 = new System.IO.StreamWriter(AppoggioPath);
            linea = "Shapefile type: MultiPointZ  # of Shape: ";
            // Both header counts are nn. For example, 12 surviving points give "# of Shape: 12; #
            // of Points: 12".
            linea = linea + nn.ToString() + "; # of Points: " + nn.ToString();
            file3.WriteLine(linea);
            //
            linea = file2.ReadLine();
            file3.WriteLine(linea);
            //
            // ora le coordinate
            int nr = 0;
            // The loop keeps the reader and the array aligned. Unchanged, modified and deleted
            // entries each consume three old lines, and new entries consume none.
            for (int i = 0; i < nShapes; i++)
            {
                int operaz = ViewQ.vectShapesP[i].modifica;
                int value = ViewQ.vectShapesP[i].XX.X;
                int valueY = ViewQ.vectShapesP[i].XX.Y;
                nr = ViewQ.vectShapesP[i].numID;
                switch (operaz)
                {
                    // These statuses have no old record in the file and are not written.
                    case (int)statusMod.addedOrDeletedNodi:
                    case (int)statusMod.newItemAndDeleted:
                    case (int)statusMod.old_deleted:
                        break;

                    //
                    case (int)statusMod.unchanged:
                        //nuova coordinata ( prima del segno di  : ) conserva solo puntamento principale 
                        linea = file2.ReadLine();
                        // Unchanged points get a rebuilt header with numID, and their Bounds and
                        // coordinate lines are copied as they were.
                        linea = "Shape:";
                        linea = linea + nr.ToString() + ", MultiPointZ  nVertices=1, nParts=0";
                        file3.WriteLine(linea);
                        //
                        linea = file2.ReadLine();
                        file3.WriteLine(linea);
                        //
                        linea = file2.ReadLine();
                        file3.WriteLine(linea);
                        break;

                    //
                    case (int)statusMod.modified:
                        linea = file2.ReadLine();
                        linea = "Shape:";
                        linea = linea + nr.ToString() + ", MultiPointZ  nVertices=1, nParts=0";
                        file3.WriteLine(linea);
                        //
                        linea = file2.ReadLine();
                        // A modified point is written from XX, with a degenerate box of the same x
                        // and y repeated twice.
                        linea = "Bounds: ";
                        linea = linea + value.ToString() + " , " + valueY.ToString() + " , " + value.ToString() + " , " + valueY.ToString();
                        file3.WriteLine(linea);
                        //
                        linea = file2.ReadLine();
                        linea = value.ToString();
                        linea = linea + " , " + valueY.ToString();
                        file3.WriteLine(linea);
                        break;
                    // New points consume no old lines. Unlike new texts, their Bounds and
                    // coordinate lines carry no leading spaces.
                    case (int)statusMod.newItem:
                    case (int)statusMod.newItemAndModified:

                        linea = "Shape:";
                        linea = linea + nr.ToString() + ", MultiPointZ  nVertices=1, nParts=0";
                        file3.WriteLine(linea);
                        //
                        linea = "Bounds: ";
                        linea = linea + value.ToString() + " , " + valueY.ToString() + " , " + value.ToString() + " , " + valueY.ToString();
                        file3.WriteLine(linea);
                        //
                        linea = value.ToString();
                        linea = linea + " , " + valueY.ToString();
                        file3.WriteLine(linea);
                        break;
                    // A deleted point consumes its three old lines and writes nothing.
                    case (int)statusMod.deleted:
                        linea = file2.ReadLine();
                        linea = file2.ReadLine();
                        linea = file2.ReadLine();
                        break;
                } // switch (operaz)
            } //for (int i = 0; i < nShapes; i++)
            file2.Close();
            file3.Close();
            // LETTURA FILE POINT_DBF.TXT
            path = FormIniz.quadroUnione5000;
            path += "point_dbf.txt";
            AppoggioPath = FormIniz.quadroUnione5000;
            AppoggioPath += "point_dbfA.txt";
            System.IO.StreamReader file4 = System.IO.File.OpenText(path);
            // LEGGO LE PRIME DUE RIGHE
            linea = file4.ReadLine();
            if (!linea.Contains("numero records:"))
            {
                System.Windows.Forms.MessageBox.Show("file point_dbf.txt  non conforme");
                return 1;
            }

            result = linea.Split(charSeparators);
            noOldPBaseFile = int.Parse(result[1]);
            // This is the same equation as for point_shp.txt. A dbf count that disagrees with the
            // shp aborts before point_dbfA.txt is created.
            if (nShapes != noOldPBaseFile + nNuovi + nold1) //
            {
                System.Windows.Forms.MessageBox.Show("point_dbf: numero record non idoneo: " + nShapes.ToString() + " != " + noOldPBaseFile.ToString() + " + " + nNuovi.ToString());
                return 1;
            }
            System.IO.StreamWriter file5 = new System.IO.StreamWriter(AppoggioPath);
            linea = "numero records:   ";
            linea += nn.ToString();
            file5.WriteLine(linea);
            string appo;
            string var = String.Empty;
            string c = String.Empty;
            nr = 0;
            char[] charSeparators1 = new char[] { '#' };
            result = linea.Split(charSeparators);
            for (int i = 0; i < nShapes; i++)
            {
                int operaz = ViewQ.vectShapesP[i].modifica;
                // With modificaPunto at 2, every unchanged point record is rebuilt from memory.
                if ((operaz == (int)statusMod.unchanged) && (modificaPunto == 2))
                {
                    operaz = (int)statusMod.modified;
                }
                nr = ViewQ.vectShapesP[i].numID;
                c = nr.ToString();
                // The six-character right-aligned number replaces the old record number. For
                // unchanged points, everything from the first '#' is kept.
                c = c.PadLeft(6, ' ');
                //
                switch (operaz)
                {
                    case (int)statusMod.addedOrDeletedNodi:
                    case (int)statusMod.newItemAndDeleted:
                    case (int)statusMod.old_deleted:
                        break;
                    //
                    case (int)statusMod.unchanged:
                        appo = file4.ReadLine();
                        int in1 = appo.IndexOf('#');
                        int len = appo.Length;
                        var = appo.Substring(in1, len - in1);
                        c = c + var;
                        file5.WriteLine(c);
                        break;
                    //
                    case (int)statusMod.modified:
                    case (int)statusMod.newItem:
                    case (int)statusMod.newItemAndModified:

                        // Only modified points consume an old dbf line. New points have none to
                        // skip.
                        if (operaz == (int)statusMod.modified)
                        {
                            appo = file4.ReadLine();
                        }
                        //
                        int nPoint = ViewQ.vectShapesP[i].pntSimb;
                        string cod = ViewQ.vectP[nPoint].codice;
                        if (cod.Length < 10)
                        {
                            cod = cod.PadRight(10, ' ');
                        }
                        c = c + "#" + cod + "#";
                        string cname = ViewQ.vectP[nPoint].denom;
                        if (cname.Length < 80)
                        {
                            cname = cname.PadRight(80, ' ');
                        }
                        c = c + cname + "#";
                        //
                        string cls = ViewQ.vectP[nPoint].classe;
                        if (cls.Length < 20)
                        {
                            cls = cls.PadRight(20, ' ');
                        }
                        c = c + cls + "#";
                        //
                        string elemento = ViewQ.vectShapesP[i].elemento;
                        // Unlike texts, the element field here comes from the shape itself, not
                        // from the symbol table vectP.
                        if (elemento.Length < 8)
                        {
                            elemento = elemento.PadRight(8, ' ');
                        }
                        c = c + elemento + "#";
                        //
                        int edizione = ViewQ.vectShapesP[i].edizione;
                        // The edition is an integer here and is written as its decimal digits,
                        // padded on the right to 8 characters.
                        string txt = edizione.ToString();
                        if (txt.Length < 8)
                        {
                            txt = txt.PadRight(8, ' ');
                        }
                        c = c + txt + "#";
                        // quota
                        float f1 = ViewQ.vectShapesP[i].quota;
                        // Elevation, rotation and size use two decimals with the en-US format and
                        // are right-aligned to 10. An elevation of 152.7 becomes "    152.70".
                        txt = f1.ToString("F2", provider);
                        if (txt.Length < 10)
                        {
                            txt = txt.PadLeft(10, ' ');
                        }
                        c = c + txt + "#";
                        // rotazione
                        f1 = ViewQ.vectShapesP[i].rotazione;
                        txt = f1.ToString("F2", provider);
                        if (txt.Length < 10)
                        {
                            txt = txt.PadLeft(10, ' ');
                        }
                        c = c + txt + "#";
                        // dimensione
                        f1 = ViewQ.vectShapesP[i].dimensione;
                        txt = f1.ToString("F2", provider);
                        if (txt.Length < 10)
                        {
                            txt = txt.PadLeft(10, ' ');
                        }
                        c = c + txt + "#";
                        //
                        f1 = ViewQ.vectShapesP[i].GMrotation;
                        txt = f1.ToString("F3", provider);
                        if (txt.Length < 10)
                        {
                            txt = txt.PadLeft(10, ' ');
                        }
                        c = c + txt + "#";
                        file5.WriteLine(c);
                        break;
                    case (int)statusMod.deleted:
                        appo = file4.ReadLine();
                        break;
                } // switch (operaz)
            } //for (int i = 0; i < nShapes; i++)
            file4.Close();
            file5.Close();
            // The dbf file is replaced first, then the shp file, as for lines and texts.
            System.IO.File.Delete(path);
            System.IO.File.Move(AppoggioPath, path);
            path = FormIniz.quadroUnione5000;
            path += "point_shp.txt";
            AppoggioPath = FormIniz.quadroUnione5000;
            AppoggioPath += "point_shpA.txt";
            System.IO.File.Delete(path);
            System.IO.File.Move(AppoggioPath, path);
            //ridimensiono
            for (int i = 0; i < ViewQ.nShapesP; i++)
            {
                // newItemAndModified is reset to unchanged together with newItem, since both now
                // have a record on disk.
                if (ViewQ.vectShapesP[i].modifica == (int)statusMod.newItem || ViewQ.vectShapesP[i].modifica == (int)statusMod.newItemAndModified)  //
                {
                    ViewQ.vectShapesP[i].modifica = (int)statusMod.unchanged;
                }
                if (ViewQ.vectShapesP[i].modifica == (int)statusMod.newItemAndDeleted)  //
                {
                    ViewQ.vectShapesP[i].modifica = (int)statusMod.old_deleted;
                }
                if (ViewQ.vectShapesP[i].modifica == (int)statusMod.deleted)  //
                {
                    ViewQ.vectShapesP[i].modifica = (int)statusMod.old_deleted;
                }
                if (ViewQ.vectShapesP[i].modifica == (int)statusMod.modified)  //
                {
                    ViewQ.vectShapesP[i].modifica = (int)statusMod.unchanged;
                }
            }
            return 0;
        } // private int salvaPunto()
        //***********************************************************************
        //
        //***********************************************************************
        private int salvaArea()
        {
            // Rewrites only area_dbf.txt, the attribute file for areas. The geometry of areas is
            // not written here. The old dbf line is read before the switch, not inside each
            // branch.
            string path;
            string AppoggioPath;
            int nCancellati = 0;
            int nModificati = 0;
            int nNuovi = 0;
            int nold1 = 0;
            int ndel1 = 0;
            int nShapes = ViewQ.nShapesA;
            //ciclo iniziale solo per conteggio dei shapes
            for (int i = 0; i < nShapes; i++)
            {
                // As for lines, addedOrDeletedNodi counts as an edit. ndel1 appears only in the
                // error message.
                if (ViewQ.vectShapesA[i].modifica != (int)statusMod.unchanged)
                {
                    if (ViewQ.vectShapesA[i].modifica == (int)statusMod.modified)
                    {
                        nModificati++;
                    }
                    if (ViewQ.vectShapesA[i].modifica == (int)statusMod.deleted)
                    {
                        nCancellati++;
                    }
                    if (ViewQ.vectShapesA[i].modifica == (int)statusMod.newItem)
                    {
                        nNuovi++;
                    }
                    if (ViewQ.vectShapesA[i].modifica == (int)statusMod.addedOrDeletedNodi)
                    {
                        nModificati++;
                    }
                    //============================
                    if (ViewQ.vectShapesA[i].modifica == (int)statusMod.newItemAndDeleted)
                    {
                        nNuovi++;
                        nCancellati++;
                        ndel1++;
                    }
                    if (ViewQ.vectShapesA[i].modifica == (int)statusMod.old_deleted)
                    {
                        nold1++;
                    }
                }
            }
            //
            System.Globalization.NumberFormatInfo provider;
            provider = new System.Globalization.CultureInfo("en-US", false).NumberFormat;
            //
            char[] charSeparators = new char[] { ':', ';', '=' };
            // LETTURA FILE AREA_DBF.TXT
            path = FormIniz.quadroUnione5000;
            path += "area_dbf.txt";
            AppoggioPath = FormIniz.quadroUnione5000;
            AppoggioPath += "area_dbfA.txt";
            System.IO.StreamReader file4 = System.IO.File.OpenText(path);
            // LEGGO LE PRIME DUE RIGHE
            string linea = file4.ReadLine();
            // The dbf header "numero records:   N" gives the old count at index 1 after splitting
            // on ':', ';' and '='.
            if (!linea.Contains("numero records:"))
            {
                System.Windows.Forms.MessageBox.Show("file area_dbf.txt  non conforme");
                return 1;
            }

            string[] result = linea.Split(charSeparators);
            int noOldPBaseFile = int.Parse(result[1]);
            // A newItemAndDeleted is counted once, inside nNuovi. For example, 8 on disk + 1 newItem
            // + 1 newItemAndDeleted + 1 old_deleted needs nNuovi 2, so 8 + 2 + 1 = 11.
            if (nShapes != noOldPBaseFile + nNuovi + nold1)
            {
                System.Windows.Forms.MessageBox.Show("area_dbf.txt: numero record non idoneo-2: " + nShapes.ToString() + " != " + noOldPBaseFile.ToString() + " + " + nNuovi.ToString() + " + " + ndel1.ToString());
                return 1;
            }
            // newItemAndDeleted is subtracted once, through nCancellati.
            int nn = nShapes - nCancellati - nold1;
            System.IO.StreamWriter file5 = new System.IO.StreamWriter(AppoggioPath);
            linea = "numero records:   ";
            linea += nn.ToString();
            file5.WriteLine(linea);
            string appo = String.Empty;
            string var = String.Empty;
            string c = String.Empty;
            int nr = 0;
            char[] charSeparators1 = new char[] { '#' };
            result = linea.Split(charSeparators);
            for (int i = 0; i < nShapes; i++)
            {
                int operaz = ViewQ.vectShapesA[i].modifica;
                if ((operaz == (int)statusMod.unchanged) && (modificaArea == 2))
                {
                    operaz = (int)statusMod.modified;
                }
                // Every code below 3 consumes one old line up front: unchanged, modified, or
                // deleted. This includes unchanged records promoted to modified by flag value 2.
                // newItem is 3 and reads nothing.
                if (operaz < 3)
                {
                    appo = file4.ReadLine();
                }
                nr = ViewQ.vectShapesA[i].numID;
                c = nr.ToString();
                c = c.PadLeft(6, ' ');
                //
                switch (operaz)
                {
                    case (int)statusMod.newItemAndDeleted:
                    case (int)statusMod.newItemAndModified:
                    case (int)statusMod.old_deleted:
                        break;
                    //
                    case (int)statusMod.unchanged:
                        // An unchanged area keeps its old attributes from the first '#' onward,
                        // using the line read above.
                        int in1 = appo.IndexOf('#');
                        int len = appo.Length;
                        var = appo.Substring(in1, len - in1);
                        c = c + var;
                        file5.WriteLine(c);
                        break;
                    //
                    case (int)statusMod.modified:
                    case (int)statusMod.newItem:
                    case (int)statusMod.addedOrDeletedNodi:
                        // addedOrDeletedNodi is 4, so its old line was not read by the check above
                        // and is read and discarded here. A modified area already consumed its
                        // line there.
                        if (operaz == (int)statusMod.addedOrDeletedNodi)
                        {
                            file4.ReadLine();
                        }
                        //
                        //
                        int nPoint = ViewQ.vectShapesA[i].pntSimb;
                        // Code, name, class and element come from the symbol table vectA, indexed
                        // by pntSimb. Edition, area and mean elevation come from the shape and are
                        // converted with ToString, not with the en-US format.
                        string cod = ViewQ.vectA[nPoint].codice;
                        if (cod.Length < 10)
                        {
                            cod = cod.PadRight(10, ' ');
                        }
                        c = c + "#" + cod + "#";
                        string cname = ViewQ.vectA[nPoint].denom;
                        if (cname.Length < 80)
                        {
                            cname = cname.PadRight(80, ' ');
                        }
                        c = c + cname + "#";
                        ///
                        string cls = ViewQ.vectA[nPoint].classe;
                        if (cls.Length < 20)
                        {
                            cls = cls.PadRight(20, ' ');
                        }
                        c = c + cls + "#";
                        ///
                        string elemento = ViewQ.vectA[nPoint].elemento;
                        if (elemento.Length < 8)
                        {
                            elemento = elemento.PadRight(8, ' ');
                        }
                        c = c + elemento + "#";
                        ///
                        string edizione = ViewQ.vectShapesA[i].edizione.ToString();
                        if (edizione == null)
                        {
                            edizione = " ";
                        }
                        if (edizione.Length < 8)
                        {
                            edizione = edizione.PadRight(8, ' ');
                        }
                        c = c + edizione + "#";
                        // area
                        edizione = ViewQ.vectShapesA[i].area.ToString();
                        if (edizione == null)
                        {
                            edizione = " ";
                        }
                        if (edizione.Length < 10)
                        {
                            edizione = edizione.PadLeft(10, ' ');
                        }
                        c = c + edizione + "#";
                        // media_Quota
                        edizione = ViewQ.vectShapesA[i].media_Q.ToString();
                        if (edizione == null)
                        {
                            edizione = " ";
                        }
                        if (edizione.Length < 10)
                        {
                            edizione = edizione.PadLeft(10, ' ');
                        }
                        c = c + edizione + "#";
                        file5.WriteLine(c);
                        break;
                    // A deleted area's old line was already consumed before the switch, so nothing
                    // is written and the reader stays aligned.
                    case (int)statusMod.deleted:
                        break;
                }
            } //for (int i = 0; i < nShapes; i++)
            file4.Close();
            file5.Close();
            // With no shp pass, only the dbf file is replaced.
            System.IO.File.Delete(path);
            System.IO.File.Move(AppoggioPath, path);
            //ridimensiono
            for (int i = 0; i < ViewQ.nShapesA; i++)
            {
                // These are the same status transitions as in the other salva methods.
                // addedOrDeletedNodi is left as it is.
                if (ViewQ.vectShapesA[i].modifica == (int)statusMod.newItem)  //
                {
                    ViewQ.vectShapesA[i].modifica = (int)statusMod.unchanged;
                }
                if (ViewQ.vectShapesA[i].modifica == (int)statusMod.newItemAndDeleted)  //
                {
                    ViewQ.vectShapesA[i].modifica = (int)statusMod.old_deleted;
                }
                if (ViewQ.vectShapesA[i].modifica == (int)statusMod.deleted)  //
                {
                    ViewQ.vectShapesA[i].modifica = (int)statusMod.old_deleted;
                }
                if (ViewQ.vectShapesA[i].modifica == (int)statusMod.modified)  //
                {
                    ViewQ.vectShapesA[i].modifica = (int)statusMod.unchanged;
                }
            }
            return 0;
        } // private int salvaArea()
        //***********************************************************************
        //  attenzione  eventuali waypoints devono restare ordinati x prog decrescente  (vd. vm_funz marker)
        //***********************************************************************
        private int salvaWaypoints()
        {
            // Waypoints.txt is rebuilt from scratch on each call, not merged with the old file.
            // With no waypoints the file is deleted, so the archive carries none.
            string pathName = FormIniz.quadroUnione5000 + "Waypoints.txt";
            // no_Waypoints is the count kept by ViewQ. It is compared below with the number of
            // live waypoint points actually found in the point array.
            if (ViewQ.no_Waypoints == 0)
            {
                //
                if (File.Exists(pathName))
                {
                    File.Delete(pathName);
                }
                return 0;
            }

            int no_Presenti = 0;
            // A waypoint is a point whose symbol code contains the waypoint marker and whose
            // status is neither deleted nor old_deleted. newItemAndDeleted entries are not
            // excluded by this test.
            for (int i = 0; i < ViewQ.nShapesP; i++)
            {
                int nPoint = ViewQ.vectShapesP[i].pntSimb;
                if (ViewQ.vectP[nPoint].codice.Contains("5P000WP")
                    && ViewQ.vectShapesP[i].modifica != (int)statusMod.deleted && ViewQ.vectShapesP[i].modifica != (int)statusMod.old_deleted)
                {
                    no_Presenti++;
                }
            }
            int tot = ViewQ.no_Waypoints;
            if (no_Presenti != tot)
            {
                System.Windows.Forms.MessageBox.Show("numeri waypoints non coincidenti  " + no_Presenti.ToString() + " /  " + tot.ToString());
                return 1;
            }

            // The file is written with a fresh StreamWriter, which replaces any earlier content.
            System.IO.StreamWriter file3 = new System.IO.StreamWriter(pathName);
            string linea;

            // The first line is the waypoint count followed by '#'. For example, 3 waypoints give
            // "3#".
            linea = no_Presenti.ToString() + "#";
            file3.WriteLine(linea);
            //
            // da punti a carattere
            for (int i = 0; i < ViewQ.nShapesP; i++)
            {
                int nPoint = ViewQ.vectShapesP[i].pntSimb;
                if (ViewQ.vectP[nPoint].codice.Contains("5P000WP")
                    && ViewQ.vectShapesP[i].modifica != (int)statusMod.deleted && ViewQ.vectShapesP[i].modifica != (int)statusMod.old_deleted)
                {
                    // The fields are numID, date, text, link and image, each followed by '#'. Null
                    // text, link and image become a single space. The date is written as it is.
                    string appo = ViewQ.vectShapesP[i].numID.ToString();
                    string ss = ViewQ.vectShapesP[i].data;
                    string testo = ViewQ.vectShapesP[i].testo;
                    string link = ViewQ.vectShapesP[i].link;
                    string immagine = ViewQ.vectShapesP[i].immagine;
                    if (testo == null)
                    {
                        testo = " ";
                    }
                    // eliminaCR makes the description safe for this format, because a line break
                    // or '#' inside it would otherwise split the record.
                    testo = eliminaCR(testo);
                    if (link == null)
                    {
                        link = " ";
                    }
                    if (immagine == null)
                    {
                        immagine = " ";
                    }
                    appo = appo + "#" + ss + "#" + testo + "#" + link + "#" + immagine + "#";
                    file3.WriteLine(appo);
                } //if (ViewQ.vectP[nPoint].codice.Contains("5P000WP"))
            } // for (int i = 0; i < ViewQ.nShapesP; i++)
            file3.Close();

            return 0;
        } // private int salvaWaypoints()
        //***********************************************************************
        //
        //***********************************************************************
        private string eliminaCR(string ss)
        {
            char[] appoCha;
            string s = String.Empty;
            // Null and empty input both give an empty string.
            if (String.IsNullOrEmpty(ss))
            {
                return s;
            }
            int len = ss.Length;
            //
            appoCha = ss.ToCharArray();
            //
            for (int i = 0; i < len; i++)
            {
                // Line feeds and carriage returns become the substitute characters Ŷ and ŷ, and
                // '#' becomes '*'. For example, "a#b\r\n" becomes "a*bŷŶ".
                if (appoCha[i] == '\n')
                {
                    appoCha[i] = 'Ŷ';
                }
                if (appoCha[i] == '\r')
                {
                    appoCha[i] = 'ŷ';
                }
                if (appoCha[i] == '#')
                {
                    appoCha[i] = '*';
                }
            }
            // The result is rebuilt one character at a time. new string(appoCha) would give the
            // same text.
            for (int i = 0; i < len; i++)
            {
                s += appoCha[i].ToString();
            }
            return s;

        }
        //***********************************************************************
        //
        //***********************************************************************
        private int salvaNoteSentieri()
        {
            // Rewrites notesentieri.txt from ViewQ.vectNote. If there are no notes, the file is
            // deleted instead.
            string pathName = FormIniz.quadroUnione5000 + "notesentieri.txt";
            if (ViewQ.no_noteSentieri == 0)
            {
                //
                if (File.Exists(pathName))
                {
                    File.Delete(pathName);
                }
                return 0;
            }

            int no_Presenti = 0;
            int tot = ViewQ.no_noteSentieri;
            // A note counts as present when its numID is non-zero. The save fails unless all
            // no_noteSentieri entries are present, so a single note with numID 0 blocks it.
            for (int i = 0; i < ViewQ.no_noteSentieri; i++)
            {
                if (ViewQ.vectNote[i].numID != 0)
                {
                    no_Presenti++;
                }
            }
            if (no_Presenti != tot)
            {
                System.Windows.Forms.MessageBox.Show("numeri note non coincidenti  " + no_Presenti.ToString() + " /  " + tot.ToString());
                return 1;
            }

            System.IO.StreamWriter file3 = new System.IO.StreamWriter(pathName);
            string linea;

            // The header is the note count followed by '#'. The check above guarantees it equals
            // the number of lines that follow.
            linea = ViewQ.no_noteSentieri.ToString() + "#";
            file3.WriteLine(linea);

            int nr;
            for (int i = 0; i < ViewQ.no_noteSentieri; i++)
            {
                // Only the note text passes through eliminaCR. The name, waypoint list and photo
                // fields are written as they are and must not contain '#' or line breaks.
                if (ViewQ.vectNote[i].numID != 0)
                {
                    nr = ViewQ.vectNote[i].numID;
                    if (nr != 0)
                    {
                        string appo = nr.ToString();
                        string denom = ViewQ.vectNote[i].denom;
                        string testo = ViewQ.vectNote[i].note;
                        testo = eliminaCR(testo);
                        string waypoints = ViewQ.vectNote[i].waypoints;
                        string immagine = ViewQ.vectNote[i].foto;
                        // Each line holds numID, name, text, waypoints and photo, each followed by
                        // '#'.
                        appo = appo + "#" + denom + "#" + testo + "#" + waypoints + "#" + immagine + "#";
                        file3.WriteLine(appo);
                    }
                }
            }
            file3.Close();

            return 0;
        } // private int salvaNoteSentieri()
        //***********************************************************************
        //***********************************************************************
        //
        //***********************************************************************
        private void deleteAndmove(string filename)
        {
            // Replaces filename_shp.txt and filename_dbf.txt in the working folder with their "A"
            // temporary versions. For example, "line" handles line_shp.txt and line_dbf.txt.
            // File.Move throws if a temporary file does not exist.
            string p1 = filename + "_shp.txt";
            string p2 = filename + "_shpA.txt";
            string path = FormIniz.quadroUnione5000;
            path += p1;
            string AppoggioPath = FormIniz.quadroUnione5000 + p2;
            // The original is deleted first because File.Move does not overwrite an existing
            // destination.
            System.IO.File.Delete(path);
            System.IO.File.Move(AppoggioPath, path);
            p1 = filename + "_dbf.txt";
            p2 = filename + "_dbfA.txt";
            path = FormIniz.quadroUnione5000;
            path += p1;
            AppoggioPath = FormIniz.quadroUnione5000 + p2;
            System.IO.File.Delete(path);
            System.IO.File.Move(AppoggioPath, path);
        } // private void deleteAndmove(string filename)
        //
        //***********************************************************************
        //
        //***********************************************************************
        public int SaveFile1(string elem)
        {
            // Zips the working folder to cartellaElementi + elem + ".zip" without a dialog. For
            // example, elem "A12" gives A12.zip in that folder. It returns 0 on success and 1
            // after showing the error.
            int erro = 0;
            string nomeFile = FormIniz.cartellaElementi + elem + ".zip";
            // An existing archive is deleted outright, with no backup. A failed zip therefore
            // leaves no archive under that name.
            if (File.Exists(nomeFile))
            {
                File.Delete(nomeFile);
            }
            try
            {
                // CreateFromDirectory throws if the destination exists, which is why the delete
                // above comes first.
                System.IO.Compression.ZipFile.CreateFromDirectory(FormIniz.quadroUnione5000, nomeFile);
                return 0;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(elem + "  " + ex.Message);
                erro =1;
            }
            return erro;
        } //public int SaveFile1(string elem)
    }
}
