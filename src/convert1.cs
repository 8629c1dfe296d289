/*
 * Turns one sheet's dBASE tables and shapefiles into '#'-separated and plain-text listings in the
 * work folder, merges them by theme and then compresses the folder. convert picks source files by
 * upper-case keywords in their paths. convert_dbf2 and convert_shp3 each write an intermediate
 * .txtx file, and compactFiles folds those into line, text, area and point .txt files before
 * compressing. The static counters nPoints and nShapeT carry record, vertex and shape totals from
 * one step to the next, so the steps must run in the order compactFiles uses. Errors the code
 * detects are shown in a message box, and compactFiles' result decides what convert returns.
 */
using System;
using System.IO;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;
using System.IO.Compression;
using Zip;

namespace TorbeVia
{
    /// <summary>
    /// All state is static (nPoints, nShapeT, vecT), so every instance shares it, and one
    /// conversion has to finish before another starts in the same process.
    /// </summary>
    public class convert1
    {
        /// <summary>
        /// Running total shared by the steps. The linea*_dbf steps use it as the record count of
        /// line_dbf. countPoints then replaces it with the vertex count of the first geometry file,
        /// addfile_shp adds to it, and addfile1_shp writes it as '# of Points'. compactFiles resets
        /// it to 0 at the start.
        /// </summary>
        private static int nPoints;
        /// <summary>
        /// Shape count of a merged geometry listing. countPoints sets it from the first file's
        /// header when that file exists, and addfile_shp adds each appended file's count.
        /// addfile1_shp writes it into the merged header and compares its renumbered total against
        /// it.
        /// </summary>
        private static int nShapeT;
        /// <summary>
        /// One dBASE field descriptor as read from a table header: the name (up to 11 bytes), the
        /// type letter, the field width and the decimal count.
        /// </summary>
        private struct Fieldt
        {
            public string name;
            public char type;
            public int length;
            public int dec;
        }

        /// <summary>
        /// Descriptors of the table being read, with 20 slots. Each *_dbf reader refills it from
        /// slot 0. The record loops cut fields by fixed offsets and do not consult these widths.
        /// </summary>
        private static Fieldt[] vecT = new Fieldt[20];

        /// <summary>
        /// Shape type codes as stored in the shapefile header and in each record.
        /// </summary>
        private const int SHPT_NULL = 0;
        private const int SHPT_POINT = 1;
        private const int SHPT_ARC = 3;
        private const int SHPT_POLYGON = 5;
        private const int SHPT_MULTIPOINT = 8;
        /// <summary>
        /// Only ARCZ, POLYGONZ, MULTIPOINTZ and POINTZ records are decoded by convertShp3_txt. The
        /// other codes only get a name in SHPTypeName, and a record of such a type stops the
        /// conversion of that file.
        /// </summary>
        private const int SHPT_POINTZ = 11;
        private const int SHPT_ARCZ = 13;
        private const int SHPT_POLYGONZ = 15;
        private const int SHPT_MULTIPOINTZ = 18;
        private const int SHPT_POINTM = 21;
        private const int SHPT_ARCM = 23;
        private const int SHPT_POLYGONM = 25;
        private const int SHPT_MULTIPOINTM = 28;
        private const int SHPT_MULTIPATCH = 31;
        // code and description columns of a record whose code has no correspondence
        private static readonly string codiceVuoto = new string(' ', 10) + "#" + new string(' ', 80) + "#";

        /// <summary>
        /// Runs a whole sheet conversion from newpath. Returns 1 when compactFiles reports a
        /// nonzero code and 0 otherwise. Error codes from convert_dbf2 and convert_shp3 only show a
        /// message and do not change the result. FormIniz.quadroUnione5000 is the work folder that
        /// every later step reads and writes. It is joined to file names by plain concatenation, so
        /// it has to end with a directory separator.
        /// </summary>
        public int convert(string newpath)
        {
            // The old *.txt output of the work folder is deleted; the tables are then looked for
            // among the .dbf files of newpath, by the same upper-case keywords as the geometry.
            string[] fileEntries = Directory.GetFileSystemEntries(FormIniz.quadroUnione5000, "*.txt");

            foreach (string fileName in fileEntries)
            {
                if (!fileName.Contains("Quadro25000.jpg"))
                {
                    File.Delete(fileName);
                }
            }

            // Each .dbf path is tested against every keyword with case-sensitive String.Contains
            // on the full path. A folder name holding a keyword therefore also matches, and a path
            // holding two keywords is converted once for each.
            fileEntries = Directory.GetFileSystemEntries(newpath, "*.dbf");
            foreach (string fileName in fileEntries)
            {
                // The target name passed here becomes the output name <target>_dbf.txtx. It also
                // picks the reader in convertDbf3_txt, which searches the output path for these
                // same lower-case names.
                if (fileName.Contains("CURVE"))
                {
                    convert_dbf2(fileName, "curve");

                }
                if (fileName.Contains("TESTI"))
                {
                    convert_dbf2(fileName, "testi");

                }
                if (fileName.Contains("AREE_TER"))
                {
                    convert_dbf2(fileName, "aree_ter");

                }
                if (fileName.Contains("PUNTI_Q"))
                {
                    convert_dbf2(fileName, "punti_q");

                }
                if (fileName.Contains("VEGET_A"))
                {
                    convert_dbf2(fileName, "veget_a");

                }
                if (fileName.Contains("ASTEVIA"))
                {
                    convert_dbf2(fileName, "astevia");

                }
                if (fileName.Contains("IDROGRAF"))
                {
                    convert_dbf2(fileName, "idrograf");

                }
                if (fileName.Contains("DISCONT"))
                {
                    convert_dbf2(fileName, "discont");

                }
                if (fileName.Contains("ASTEFLU"))
                {
                    convert_dbf2(fileName, "asteflu");

                }
                if (fileName.Contains("VIABILIT"))
                {
                    convert_dbf2(fileName, "viabilit");

                }
                if (fileName.Contains("VEGETAZ"))
                {
                    convert_dbf2(fileName, "vegetaz");

                }
            }

            // Geometry files are matched by upper-case keywords, like the tables. Each match
            // writes <target>_shp.txtx in the work folder, not in newpath.
            fileEntries = System.IO.Directory.GetFileSystemEntries(@newpath, "*.shp");

            // CURVE, AREE_TER, TESTI and PUNTI_Q geometry goes to line, area, text and point, the
            // names compactFiles opens as the first file of each merge. During compaction, VEGET_A
            // is appended to area, and ASTEVIA, IDROGRAF, DISCONT, ASTEFLU and VIABILIT are
            // appended to line.
            foreach (string fileName in fileEntries)
            {
                if (fileName.Contains("CURVE"))  //CURVE
                {
                    convert_shp3(fileName, "line");

                }
                if (fileName.Contains("AREE_TER"))  //AREE_TER
                {
                    convert_shp3(fileName, "area");

                }
                if (fileName.Contains("TESTI"))  //TESTI
                {
                    convert_shp3(fileName, "text");

                }
                if (fileName.Contains("PUNTI_Q"))  //PUNTI_Q
                {
                    convert_shp3(fileName, "point");

                }
                if (fileName.Contains("VEGET_A"))  //VEGET_A
                {
                    convert_shp3(fileName, "veget_a");

                }
                if (fileName.Contains("ASTEVIA"))  //ASTEVIA
                {
                    convert_shp3(fileName, "astevia");

                }
                if (fileName.Contains("IDROGRAF"))  //IDROGRAF
                {
                    convert_shp3(fileName, "idrograf");

                }
                if (fileName.Contains("DISCONT"))  //DISCONT
                {
                    convert_shp3(fileName, "discont");

                }
                if (fileName.Contains("ASTEFLU"))  //ASTEFLU
                {
                    convert_shp3(fileName, "asteflu");

                }
                if (fileName.Contains("VIABILIT"))  //VIABILIT
                {
                    convert_shp3(fileName, "viabilit");

                }
                if (fileName.Contains("VEGETAZ"))  // VEGETAZ
                {
                    convert_shp3(fileName, "vegetaz");

                }

            }

            // Compaction needs every intermediate file above to exist first. Any nonzero code it
            // returns, including the -1 of a count mismatch, turns into the single result 1 here.
            int exec = compactFiles();
            if (exec != 0)
            {
                System.Windows.Forms.MessageBox.Show("non è' possibile estrarre i files dell'elemento scelto");

                return 1;

            }

            System.Windows.Forms.MessageBox.Show("eseguita la conversione");

            return 0;

        }

        /// <summary>
        /// Swaps the extension at the last dot of the full path.
        /// </summary>
        public void convert_dbf2(string fileName, string target)
        {

            // convert passes only *.dbf matches, so the path has a dot and the cut keeps
            // everything before the extension.
            int in1 = fileName.LastIndexOf(".");
            string fileDbf = fileName.Substring(0, in1) + ".dbf";

            // For target "curve" this names <work folder>curve_dbf.txtx, the file linea1_dbf later
            // opens and deletes.
            string file_w = FormIniz.quadroUnione5000 + target + "_dbf.txtx";
            // A nonzero code here only comes from convertDbf3_txt finding no known target in the
            // output path, because the readers' own results are not passed back.
            int exec = convertDbf3_txt(fileDbf, file_w);
            if (exec != 0)
            {
                System.Windows.Forms.MessageBox.Show("errore:  convertDbf_txt  " + exec.ToString());
            }

        }

        /// <summary>
        /// Chooses a reader from a lower-case target found in file_w and runs it. The tests are
        /// separate ifs on the whole path, so a later match overrides an earlier one. Returns 1
        /// when nothing matches and 0 otherwise, whatever the reader does.
        /// </summary>
        private int convertDbf3_txt(string file_r, string file_w)
        {
            int tipo = 0;

            // tipo: tipo file 1: curve; 2: astevia/idrog/asteflu/discont/viabilit; 11: testi; 21: aree_ter; 22: veget_a; 31: punti_q;


            if (file_w.Contains("curve"))
            {
                tipo = 1;
            }
            if (file_w.Contains("testi"))
            {
                tipo = 11;
            }
            if (file_w.Contains("aree_ter"))
            {
                tipo = 21;

            }
            if (file_w.Contains("veget_a"))
            {
                tipo = 22;
            }
            if (file_w.Contains("punti_q"))
            {
                tipo = 31;
            }
            if (file_w.Contains("astevia"))
            {
                tipo = 2;
            }
            if (file_w.Contains("idrograf"))
            {
                tipo = 2;
            }
            if (file_w.Contains("discont"))
            {
                tipo = 2;
            }
            if (file_w.Contains("asteflu"))
            {
                tipo = 2;
            }
            if (file_w.Contains("viabilit"))
            {
                tipo = 2;
            }

            if (tipo == 0)
            {
                return 1;
            }

            if (File.Exists(file_w)) { File.Delete(file_w); }

            // tipo 2 covers five line tables, all read by astevia_dbf because they share one
            // layout.
            switch (tipo)
            {
                case (1):
                    curve_dbf(file_r, file_w);
                    break;
                case (2):
                    astevia_dbf(file_r, file_w);
                    break;
                case (11):
                    testi_dbf(file_r, file_w);
                    break;
                case (21):
                    aree_terr_dbf(file_r, file_w);
                    break;
                case (22):
                    veget_a_dbf(file_r, file_w);
                    break;
                case (31):
                    punti_q_dbf(file_r, file_w);
                    break;
                default:
                    System.Windows.Forms.MessageBox.Show(tipo.ToString() + "   opzione non disponibile  ");
                    break;
            }

            return 0;
        }

        /// <summary>
        /// Reads a dBASE table of contour records and writes the line 'numero records: N', then one
        /// '#'-separated line per record. Values are cut from each record by fixed widths in field
        /// order, not by the widths in the header, so the table must have this exact layout. The
        /// columns written are the 11-byte integer, the 6, 60 and 20-byte texts, the 11-byte
        /// integer at offset 117, the 15-byte number at offset 151 and the single byte at offset
        /// 167. Returns 0 in every case.
        /// </summary>
        private int curve_dbf(string file_r, string file_w)
        {
            int numberOfFields;
            // en-US gives '.' as the decimal separator for parsing and formatting, whatever the
            // Windows locale is.
            CultureInfo culture = new CultureInfo("en-US", false);
            NumberFormatInfo numFormat = culture.NumberFormat;

            // The writer is opened before the existence test, so a missing source still leaves an
            // empty output file.
            using (StreamWriter file_x = new StreamWriter(file_w))
            if (File.Exists(file_r))
            {
                using (BinaryReader myBinReader = new BinaryReader(File.Open(file_r, FileMode.Open)))
                {
                    byte aa2;
                    byte[] bytes2;

                    // The version byte and the three bytes after it are skipped. Then comes the
                    // record count as a 32-bit integer, which BinaryReader reads little-endian as
                    // dBASE stores it.
                    aa2 = myBinReader.ReadByte();
                    bytes2 = myBinReader.ReadBytes(3);
                    int nrec = myBinReader.ReadInt32();

                    // The linea*, area* and point steps split this header line on ':' ',' '=' and
                    // take the number after the colon as the count of lines that follow.
                    string str3 = "numero records: ";
                    str3 = str3 + nrec.ToString() + "\n";
                    file_x.Write(str3);

                    // Header length and record length in bytes, both 16-bit. The 20 bytes after
                    // them complete the 32-byte file header.
                    int headerr = myBinReader.ReadInt16();
                    int lenrec = myBinReader.ReadInt16();
                    bytes2 = myBinReader.ReadBytes(20);


                    // The header holds 32 bytes, then one 32-byte descriptor per field, then one
                    // terminator byte. Example: headerr 449 gives (449 − 33) / 32 = 13 fields.
                    numberOfFields = (headerr - 33) / 32;


                    for (int i = 0; i < numberOfFields; i++)
                    {
                        // Each descriptor starts with an 11-byte name padded with zero bytes. It
                        // is cut at the first zero, or all 11 bytes are kept when there is none.
                        // The type byte, a 4-byte value, the width, the decimals and 14 trailing
                        // bytes follow, 32 in all.
                        bytes2 = myBinReader.ReadBytes(11);
                        int inull = 0;
                        for (; inull < 11; inull++)
                        {
                            if (bytes2[inull] == 0) { break; }
                        }
                        Byte[] bytes2x = new byte[inull];
                        Buffer.BlockCopy(bytes2, 0, bytes2x, 0, inull);
                        str3 = System.Text.Encoding.UTF7.GetString(bytes2x);
                        vecT[i].name = string.Copy(str3);
                        aa2 = myBinReader.ReadByte();
                        vecT[i].type = (char)aa2;
                        // The 4-byte value is read only to move past it. Width and decimals are
                        // single bytes, so neither can exceed 255.
                        int len = myBinReader.ReadInt32();
                        byte len8 = myBinReader.ReadByte();
                        vecT[i].length = len8;
                        byte dec8 = myBinReader.ReadByte();
                        vecT[i].dec = dec8;

                        bytes2 = myBinReader.ReadBytes(14);
                    }



                    // Skips the terminator byte. The reader reaches the first record only when
                    // headerr equals 32 × (fields + 1) + 1, since the code counts bytes instead of
                    // seeking to headerr.
                    bytes2 = myBinReader.ReadBytes(1);


                    for (int i3 = 0; i3 < nrec; i3++)
                    {
                        string field = string.Empty;
                        string num = string.Empty;
                        string num2x = string.Empty;
                        string strNum = string.Empty;
                        // Each record is one deletion-flag byte followed by lenrec − 1 data bytes.
                        // The flag is read and ignored, so deleted records are written like the
                        // others.
                        aa2 = myBinReader.ReadByte();
                        bytes2 = myBinReader.ReadBytes(lenrec - 1);

                        int len;
                        int in0 = 0;
                        // in0 is the running byte offset into the record data. Each branch
                        // advances it by its field width whether or not the field is written, so
                        // the branch order has to match the table's field order.
                        for (int i4 = 0; i4 < numberOfFields; i4++)
                        {


                            // Field 0, the integer key, becomes the first column right-aligned in
                            // 10 characters. Example: an 11-byte field holding 42 with leading
                            // spaces parses to 42 and is written as '        42# '.
                            if (i4 == 0)  // 10
                            {
                                len = 11;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, 0, bytes3, 0, len);
                                field = System.Text.Encoding.UTF7.GetString(bytes3);
                                // en-US parsing with the default integer style accepts the space
                                // padding dBASE puts around numbers; a blank field reads as 0.
                                int int1 = int.Parse(field.Trim().PadLeft(1, '0'), numFormat);// 0
                                num2x = int1.ToString();
                                num2x = num2x.PadLeft(10, ' ');
                                // Every separator is '# ', so after a split on '#' every column
                                // except the first begins with a space. Later steps pad or
                                // substring-test these columns rather than compare them exactly.
                                field = num2x + "# ";

                                in0 = len;
                            }
                            else if (i4 == 1)  // 6
                            {
                                len = 6;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, in0, bytes3, 0, len);
                                field = field + System.Text.Encoding.UTF7.GetString(bytes3) + "# ";
                                in0 = in0 + len;
                            }
                            else if (i4 == 2)  //60
                            {
                                len = 60;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, in0, bytes3, 0, len);
                                field = field + System.Text.Encoding.UTF7.GetString(bytes3) + "# ";
                                in0 = in0 + len;
                            }
                            else if (i4 == 3)  //20
                            {
                                len = 20;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, in0, bytes3, 0, len);
                                field = field + System.Text.Encoding.UTF7.GetString(bytes3) + "# ";
                                in0 = in0 + len;
                            }
                            else if (i4 == 4 || i4 == 5) // 10 + 10
                            {
                                // Fields 4 and 5, 10 bytes each, only move in0. The other branches
                                // that only advance in0 work the same way.
                                len = 10;
                                in0 = in0 + len;
                            }
                            else if (i4 == 6) //10
                            {
                                // Field 6, 11 bytes at offset 117, is written as a plain integer
                                // without padding. A blank field gives 0.
                                len = 11;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, in0, bytes3, 0, len);
                                num = System.Text.Encoding.UTF7.GetString(bytes3);

                                int int1 = int.Parse(num.Trim().PadLeft(1, '0'), numFormat);
                                num2x = int1.ToString();
                                field = field + num2x + "# ";
                                in0 = in0 + len;
                            }
                            else if (i4 == 7) // 10
                            {
                                len = 11;
                                in0 = in0 + len;
                            }
                            else if (i4 == 8 || i4 == 9)  // 6 + 6
                            {
                                len = 6;
                                in0 = in0 + len;
                            }
                            else if (i4 == 10)  // 15
                            {
                                // Field 10, 15 bytes at offset 151, is parsed as a float and
                                // written with two decimals, right-aligned in 10. Example: 125.5
                                // becomes '    125.50', and a blank field becomes '      0.00'.
                                len = 15;

                                Byte[] bytes3 = new byte[len];

                                Buffer.BlockCopy(bytes2, in0, bytes3, 0, len);

                                num = System.Text.Encoding.UTF7.GetString(bytes3);

                                float fff = float.Parse(num.Trim().PadLeft(1, '0'), numFormat);

                                num2x = fff.ToString("F2", numFormat);

                                num2x = num2x.PadLeft(10, ' ');

                                field = field + num2x + "# ";

                                in0 = in0 + len;
                            }
                            else if (i4 == 11)  //11
                            {
                                len = 1;
                                in0 = in0 + len;
                            }
                            else if (i4 == 12)  //12
                            {
                                // Field 12, one byte at offset 167, is the last column. It ends
                                // with '#' and no trailing space, so a split of the line ends with
                                // an empty element.
                                len = 1;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, in0, bytes3, 0, len);
                                num = System.Text.Encoding.UTF7.GetString(bytes3);
                                field = field + num + "#";
                                in0 = in0 + len;

                            }
                            else if (i4 == 13)//13
                            {

                            }

                        }

                        // Fields past index 12 add nothing. A table with fewer fields gives a
                        // shorter line, while linea1_dbf reads up to column 5 of each line.
                        field += "\n";
                        file_x.Write(field);
                    }

                    myBinReader.Close();
                    file_x.Close();
                }



            }


            return 0;
        }

        /// <summary>
        /// Reads the line tables of astevia, idrograf, discont, asteflu and viabilit, using the
        /// same header walk as curve_dbf. Each record writes only field 0, as a 10-wide integer
        /// followed by '# '. The other branches only move in0 over the same widths curve_dbf uses.
        /// Returns 0 in every case.
        /// </summary>
        private int astevia_dbf(string file_r, string file_w)
        {
            int numberOfFields;
            CultureInfo culture = new CultureInfo("en-US", false);
            NumberFormatInfo numFormat = culture.NumberFormat;

            using (StreamWriter file_x = new StreamWriter(file_w))
            if (File.Exists(file_r))
            {
                using (BinaryReader myBinReader = new BinaryReader(File.Open(file_r, FileMode.Open)))
                {
                    byte aa2;
                    byte[] bytes2;

                    // Same header walk as curve_dbf: the version byte and three skipped bytes, the
                    // record count, the header and record lengths, and then 20 bytes to reach the
                    // descriptors.
                    aa2 = myBinReader.ReadByte();
                    bytes2 = myBinReader.ReadBytes(3);
                    int nrec = myBinReader.ReadInt32();

                    string str3 = "numero records: ";
                    str3 = str3 + nrec.ToString() + "\n";
                    file_x.Write(str3);

                    int headerr = myBinReader.ReadInt16();
                    int lenrec = myBinReader.ReadInt16();
                    bytes2 = myBinReader.ReadBytes(20);


                    numberOfFields = (headerr - 33) / 32;


                    for (int i = 0; i < numberOfFields; i++)
                    {
                        bytes2 = myBinReader.ReadBytes(11);
                        int inull = 0;
                        for (; inull < 11; inull++)
                        {
                            if (bytes2[inull] == 0) { break; }
                        }
                        Byte[] bytes2x = new byte[inull];
                        Buffer.BlockCopy(bytes2, 0, bytes2x, 0, inull);
                        str3 = System.Text.Encoding.UTF7.GetString(bytes2x);
                        vecT[i].name = string.Copy(str3);
                        aa2 = myBinReader.ReadByte();
                        vecT[i].type = (char)aa2;
                        int len = myBinReader.ReadInt32();
                        byte len8 = myBinReader.ReadByte();
                        vecT[i].length = len8;
                        byte dec8 = myBinReader.ReadByte();
                        vecT[i].dec = dec8;

                        bytes2 = myBinReader.ReadBytes(14);
                    }



                    // Terminator byte. The record data starts here under the same 32 × (fields +
                    // 1) + 1 header rule.
                    bytes2 = myBinReader.ReadBytes(1);




                    for (int i3 = 0; i3 < nrec; i3++)
                    {
                        string field2 = string.Empty;
                        string field = string.Empty;
                        string num = string.Empty;
                        string num2x = string.Empty;
                        string strNum = string.Empty;


                        // The deletion flag is read and ignored here too.
                        aa2 = myBinReader.ReadByte();
                        bytes2 = myBinReader.ReadBytes(lenrec - 1);

                        int len;
                        int in0 = 0;
                        for (int i4 = 0; i4 < numberOfFields; i4++)
                        {


                            // This is the only branch that writes anything: the key right-aligned
                            // to 10 characters, followed by '# '.
                            if (i4 == 0)  //10
                            {
                                len = 11;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, 0, bytes3, 0, len);
                                field = System.Text.Encoding.UTF7.GetString(bytes3);
                                int int1 = int.Parse(field.Trim().PadLeft(1, '0'), numFormat); //  0 
                                field = int1.ToString();
                                field = field.PadLeft(10, ' ');
                                field = field + "# ";

                                in0 = len;
                            }
                            else if (i4 == 1)  // 6
                            {
                                len = 6;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, in0, bytes3, 0, len);
                                field = field + System.Text.Encoding.UTF7.GetString(bytes3) + "# ";
                                in0 = in0 + len;
                            }
                            else if (i4 == 2)  //60
                            {
                                len = 60;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, in0, bytes3, 0, len);
                                field = field + System.Text.Encoding.UTF7.GetString(bytes3) + "# ";
                                in0 = in0 + len;
                            }
                            else if (i4 == 3)  //20
                            {
                                len = 20;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, in0, bytes3, 0, len);
                                field = field + System.Text.Encoding.UTF7.GetString(bytes3) + "# ";
                                in0 = in0 + len;
                            }
                            else if (i4 == 4 || i4 == 5)  //10 + 10
                            {
                                len = 10;
                                in0 = in0 + len;
                            }
                            else if (i4 == 6)  //10
                            {
                                len = 11;
                                in0 = in0 + len;
                            }
                            else if (i4 == 7) // 10
                            {
                                len = 11;
                                in0 = in0 + len;
                            }

                            else if (i4 == 8 || i4 == 9) // 6+6
                            {
                                len = 6;
                                in0 = in0 + len;
                            }
                            else if (i4 == 10)  // 15
                            {

                                len = 15;
                                in0 = in0 + len;
                            }

                            else if (i4 == 11)  //11
                            {
                                len = 1;
                                in0 = in0 + len;
                            }
                            else if (i4 == 12)  //12
                            {
                                len = 1;
                                in0 = in0 + len;

                            }
                            else if (i4 == 13)//13
                            {

                            }

                        }
                        field += "\n";
                        file_x.Write(field);
                    }

                    myBinReader.Close();
                    file_x.Close();
                }



            }

            return 0;
        }

        /// <summary>
        /// Reads the label table and writes one line per record with seven columns. They are the
        /// 11-byte integer at offset 62, the 6, 60 and 20-byte texts after it, the 11-byte integer
        /// at offset 179, the 80-byte label at offset 207 and the 20-byte number at offset 287 with
        /// two decimals. Fields 0 to 3 (20, 20, 11 and 11 bytes) are skipped. text_dbf reads
        /// columns 0, 1, 3, 5 and 6 of this output. Returns 0 in every case.
        /// </summary>
        private int testi_dbf(string file_r, string file_w)
        {
            int numberOfFields;
            CultureInfo culture = new CultureInfo("en-US", false);
            NumberFormatInfo numFormat = culture.NumberFormat;

            using (StreamWriter file_x = new StreamWriter(file_w))
            if (File.Exists(file_r))
            {
                using (BinaryReader myBinReader = new BinaryReader(File.Open(file_r, FileMode.Open)))
                {
                    byte aa2;
                    byte[] bytes2;

                    aa2 = myBinReader.ReadByte();
                    bytes2 = myBinReader.ReadBytes(3);
                    int nrec = myBinReader.ReadInt32();

                    string str3 = "numero records: ";
                    str3 = str3 + nrec.ToString() + "\n";
                    file_x.Write(str3);

                    // Same header fields as curve_dbf. Only nrec, headerr and lenrec are used
                    // afterwards.
                    int headerr = myBinReader.ReadInt16();
                    int lenrec = myBinReader.ReadInt16();
                    bytes2 = myBinReader.ReadBytes(20);


                    numberOfFields = (headerr - 33) / 32;


                    for (int i = 0; i < numberOfFields; i++)
                    {
                        bytes2 = myBinReader.ReadBytes(11);
                        int inull = 0;
                        for (; inull < 11; inull++)
                        {
                            if (bytes2[inull] == 0) { break; }
                        }
                        Byte[] bytes2x = new byte[inull];
                        Buffer.BlockCopy(bytes2, 0, bytes2x, 0, inull);
                        str3 = System.Text.Encoding.UTF7.GetString(bytes2x);
                        vecT[i].name = string.Copy(str3);
                        aa2 = myBinReader.ReadByte();
                        vecT[i].type = (char)aa2;
                        int len = myBinReader.ReadInt32();
                        byte len8 = myBinReader.ReadByte();
                        vecT[i].length = len8;
                        byte dec8 = myBinReader.ReadByte();
                        vecT[i].dec = dec8;


                        bytes2 = myBinReader.ReadBytes(14);
                    }



                    bytes2 = myBinReader.ReadBytes(1);




                    for (int i3 = 0; i3 < nrec; i3++)
                    {
                        string field2 = string.Empty;
                        string field = string.Empty;
                        string num = string.Empty;
                        string num2x = string.Empty;
                        string strNum = string.Empty;


                        aa2 = myBinReader.ReadByte();
                        bytes2 = myBinReader.ReadBytes(lenrec - 1);

                        int len;
                        int in0 = 0;
                        for (int i4 = 0; i4 < numberOfFields; i4++)
                        {
                            // Fields 0 to 3 only move in0, up to offset 62. The line is built in
                            // field2, which starts empty for each record, while field serves only
                            // as scratch.
                            if (i4 == 0)  //20
                            {
                                len = 20;
                                field = string.Empty;
                                in0 = len;
                            }
                            else if (i4 == 1)  //20
                            {
                                len = 20;
                                in0 = in0 + len;
                            }
                            else if (i4 == 2)  //10
                            {
                                len = 11;
                                in0 = in0 + len;
                            }
                            else if (i4 == 3)  //10
                            {
                                len = 11;
                                in0 = in0 + len;
                            }
                            else if (i4 == 4)  //11
                            {
                                len = 11;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, in0, bytes3, 0, len);
                                field = System.Text.Encoding.UTF7.GetString(bytes3);
                                int int1 = int.Parse(field.Trim().PadLeft(1, '0'), numFormat); //  0
                                strNum = int1.ToString();
                                strNum = strNum.PadLeft(10, ' ');
                                // Unlike curve_dbf, field2 collects the output here. field is
                                // overwritten by each branch, and nothing is lost when it is.
                                field2 = field2 + strNum + "# ";

                                in0 = in0 + len;
                            }
                            else if (i4 == 5)  //6
                            {
                                len = 6;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, in0, bytes3, 0, len);
                                field = System.Text.Encoding.UTF7.GetString(bytes3);
                                field2 = field2 + field + "# ";
                                in0 = in0 + len;
                            }
                            else if (i4 == 6)  //60
                            {
                                len = 60;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, in0, bytes3, 0, len);
                                field = System.Text.Encoding.UTF7.GetString(bytes3);
                                field2 = field2 + field + "# ";
                                in0 = in0 + len;
                            }
                            else if (i4 == 7)  //20
                            {
                                len = 20;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, in0, bytes3, 0, len);
                                field = System.Text.Encoding.UTF7.GetString(bytes3);
                                field2 = field2 + field + "# ";
                                in0 = in0 + len;
                            }
                            else if (i4 == 8 || i4 == 9)  //10 + 10
                            {
                                len = 10;
                                in0 = in0 + len;
                            }
                            else if (i4 == 10)  //10
                            {
                                len = 11;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, in0, bytes3, 0, len);
                                field = System.Text.Encoding.UTF7.GetString(bytes3);
                                // Field 10, 11 bytes at offset 179, is written unpadded. A blank
                                // value becomes 0.
                                int int1 = int.Parse(field.Trim().PadLeft(1, '0'), numFormat);//  0
                                field = int1.ToString();
                                field2 = field2 + field + "# ";

                                in0 = in0 + len;
                            }
                            else if (i4 == 11)  //11
                            {
                                len = 11;
                                in0 = in0 + len;
                            }
                            else if (i4 == 12)  //12
                            {
                                len = 6;
                                in0 = in0 + len;

                            }
                            else if (i4 == 13)//13
                            {
                                // Field 13 is the 80-byte label at offset 207. text_dbf later
                                // writes its trimmed length as a column of its own.
                                len = 80;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, in0, bytes3, 0, len);
                                field = System.Text.Encoding.UTF7.GetString(bytes3);
                                field2 = field2 + field + "# ";
                                in0 = in0 + len;
                            }
                            else if (i4 == 14)  // 20
                            {
                                len = 20;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, in0, bytes3, 0, len);
                                field = System.Text.Encoding.UTF7.GetString(bytes3);

                                // Field 14, 20 bytes at offset 287, is written with two decimals,
                                // right-aligned in 10. A blank value becomes 0.00.
                                float fff = float.Parse(field.Trim().PadLeft(1, '0'), numFormat);
                                field = fff.ToString("F2", numFormat);
                                field = field.PadLeft(10, ' ');
                                field2 = field2 + field + "# ";

                                in0 = in0 + len;
                            }
                            else if (i4 == 15)  //15
                            {

                            }
                            else if (i4 == 16)//16
                            {

                            }





                        }

                        // Fields 15 and 16 add nothing. The line ends with '# ', so a split on '#'
                        // has a trailing element holding one space.
                        field2 += "\n";
                        file_x.Write(field2);
                    }
                    myBinReader.Close();
                    file_x.Close();
                }

            }
            return 0;
        }

        /// <summary>
        /// Reads the land-area table. It writes the key right-aligned to 10, the 6, 60 and 20-byte
        /// texts, and the 11-byte integer at offset 117. Fields 7 to 12 (11, 6, 6, 60, 15 and 15
        /// bytes) are skipped. area1_dbf reads columns 0, 1 and 3. Returns 0 in every case.
        /// </summary>
        private int aree_terr_dbf(string file_r, string file_w)
        {
            int numberOfFields;
            CultureInfo culture = new CultureInfo("en-US", false);
            NumberFormatInfo numFormat = culture.NumberFormat;

            using (StreamWriter file_x = new StreamWriter(file_w))
            if (File.Exists(file_r))
            {
                using (BinaryReader myBinReader = new BinaryReader(File.Open(file_r, FileMode.Open)))
                {
                    byte aa2;
                    byte[] bytes2;

                    aa2 = myBinReader.ReadByte();
                    bytes2 = myBinReader.ReadBytes(3);
                    int nrec = myBinReader.ReadInt32();

                    string str3 = "numero records: ";
                    str3 = str3 + nrec.ToString() + "\n";
                    file_x.Write(str3);

                    int headerr = myBinReader.ReadInt16();
                    int lenrec = myBinReader.ReadInt16();
                    bytes2 = myBinReader.ReadBytes(20);


                    numberOfFields = (headerr - 33) / 32;


                    for (int i = 0; i < numberOfFields; i++)
                    {
                        bytes2 = myBinReader.ReadBytes(11);
                        int inull = 0;
                        for (; inull < 11; inull++)
                        {
                            if (bytes2[inull] == 0) { break; }
                        }
                        Byte[] bytes2x = new byte[inull];
                        Buffer.BlockCopy(bytes2, 0, bytes2x, 0, inull);
                        str3 = System.Text.Encoding.UTF7.GetString(bytes2x);
                        vecT[i].name = string.Copy(str3);
                        aa2 = myBinReader.ReadByte();
                        vecT[i].type = (char)aa2;
                        int len = myBinReader.ReadInt32();
                        byte len8 = myBinReader.ReadByte();
                        vecT[i].length = len8;
                        byte dec8 = myBinReader.ReadByte();
                        vecT[i].dec = dec8;

                        bytes2 = myBinReader.ReadBytes(14);
                    }



                    bytes2 = myBinReader.ReadBytes(1);




                    for (int i3 = 0; i3 < nrec; i3++)
                    {
                        string field2 = string.Empty;
                        string field = string.Empty;
                        string num = string.Empty;
                        string num2x = string.Empty;
                        string strNum = string.Empty;


                        aa2 = myBinReader.ReadByte();
                        bytes2 = myBinReader.ReadBytes(lenrec - 1);

                        int len;
                        int in0 = 0;
                        for (int i4 = 0; i4 < numberOfFields; i4++)
                        {

                            // The key is copied from in0, which is still 0 for the first field, so
                            // this copies from the start of the record data.
                            if (i4 == 0)  //10
                            {
                                len = 11;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, in0, bytes3, 0, len);
                                field = System.Text.Encoding.UTF7.GetString(bytes3);

                                int int1 = int.Parse(field.Trim().PadLeft(1, '0'), numFormat); //  0
                                num2x = int1.ToString();
                                num2x = num2x.PadLeft(10, ' ');
                                field2 = num2x + "# ";

                                in0 = len;
                            }
                            else if (i4 == 1)  //6
                            {
                                len = 6;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, in0, bytes3, 0, len);
                                field = System.Text.Encoding.UTF7.GetString(bytes3);
                                field2 = field2 + field + "# ";
                                in0 = in0 + len;
                            }
                            else if (i4 == 2)  //60
                            {
                                len = 60;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, in0, bytes3, 0, len);
                                field = System.Text.Encoding.UTF7.GetString(bytes3);
                                field2 = field2 + field + "# ";
                                in0 = in0 + len;
                            }
                            else if (i4 == 3)  //20
                            {
                                len = 20;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, in0, bytes3, 0, len);
                                field = System.Text.Encoding.UTF7.GetString(bytes3);
                                field2 = field2 + field + "# ";
                                in0 = in0 + len;
                            }
                            else if (i4 == 4 || i4 == 5)  //10 + 10
                            {
                                len = 10;
                                in0 = in0 + len;
                            }
                            else if (i4 == 6)  //11
                            {
                                len = 11;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, in0, bytes3, 0, len);
                                field = System.Text.Encoding.UTF7.GetString(bytes3);

                                int int1 = int.Parse(field.Trim().PadLeft(1, '0'), numFormat); //  0
                                field = int1.ToString();
                                // Written without padding after the four text columns. This is the
                                // last column of the line.
                                field2 = field2 + field + "# ";

                                in0 = in0 + len;
                            }
                            else if (i4 == 7)  //11
                            {
                                len = 11;
                                in0 = in0 + len;

                            }
                            else if (i4 == 8) //6
                            {
                                len = 6;
                                in0 = in0 + len;
                            }
                            else if (i4 == 9)  //6
                            {
                                len = 6;
                                in0 = in0 + len;
                            }
                            else if (i4 == 10) // 60
                            {
                                len = 60;
                                in0 = in0 + len;
                            }
                            else if (i4 == 11) // 15
                            {
                                len = 15;
                                in0 = in0 + len;
                            }
                            else if (i4 == 12) //15
                            {
                                len = 15;
                                in0 = in0 + len;
                            }
                            else if (i4 == 13)//13
                            {

                            }
                            else if (i4 == 14)//14
                            {

                            }
                            else if (i4 == 15) //15
                            {

                            }


                        }
                        field2 += "\n";
                        file_x.Write(field2);
                    }
                    myBinReader.Close();
                    file_x.Close();
                }
            }

            return 0;
        }

        /// <summary>
        /// Reads the vegetation-area table and writes only the first four fields: the key
        /// right-aligned to 10 and the 6, 60 and 20-byte texts. area2_dbf reads columns 0, 1 and 3.
        /// Returns 0 in every case.
        /// </summary>
        private int veget_a_dbf(string file_r, string file_w)
        {
            int numberOfFields;
            CultureInfo culture = new CultureInfo("en-US", false);
            NumberFormatInfo numFormat = culture.NumberFormat;

            using (StreamWriter file_x = new StreamWriter(file_w))
            if (File.Exists(file_r))
            {
                using (BinaryReader myBinReader = new BinaryReader(File.Open(file_r, FileMode.Open)))
                {
                    byte aa2;
                    byte[] bytes2;

                    aa2 = myBinReader.ReadByte();
                    bytes2 = myBinReader.ReadBytes(3);
                    int nrec = myBinReader.ReadInt32();

                    string str3 = "numero records: ";
                    str3 = str3 + nrec.ToString() + "\n";
                    file_x.Write(str3);

                    int headerr = myBinReader.ReadInt16();
                    int lenrec = myBinReader.ReadInt16();
                    bytes2 = myBinReader.ReadBytes(20);


                    numberOfFields = (headerr - 33) / 32;


                    for (int i = 0; i < numberOfFields; i++)
                    {
                        bytes2 = myBinReader.ReadBytes(11);
                        int inull = 0;
                        for (; inull < 11; inull++)
                        {
                            if (bytes2[inull] == 0) { break; }
                        }
                        Byte[] bytes2x = new byte[inull];
                        Buffer.BlockCopy(bytes2, 0, bytes2x, 0, inull);
                        str3 = System.Text.Encoding.UTF7.GetString(bytes2x);
                        vecT[i].name = string.Copy(str3);
                        aa2 = myBinReader.ReadByte();
                        vecT[i].type = (char)aa2;
                        int len = myBinReader.ReadInt32();
                        byte len8 = myBinReader.ReadByte();
                        vecT[i].length = len8;
                        byte dec8 = myBinReader.ReadByte();
                        vecT[i].dec = dec8;


                        bytes2 = myBinReader.ReadBytes(14);
                    }



                    bytes2 = myBinReader.ReadBytes(1);




                    for (int i3 = 0; i3 < nrec; i3++)
                    {
                        string field2 = string.Empty;
                        string field = string.Empty;
                        string num = string.Empty;
                        string num2x = string.Empty;
                        string strNum = string.Empty;

                        aa2 = myBinReader.ReadByte();
                        bytes2 = myBinReader.ReadBytes(lenrec - 1);

                        int len;
                        int in0 = 0;
                        for (int i4 = 0; i4 < numberOfFields; i4++)
                        {


                            if (i4 == 0)  // 10
                            {
                                len = 11;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, 0, bytes3, 0, len);
                                field = System.Text.Encoding.UTF7.GetString(bytes3);

                                int int1 = int.Parse(field.Trim().PadLeft(1, '0'), numFormat); //  0
                                field = int1.ToString();
                                field = field.PadLeft(10, ' ');
                                field = field + "# ";

                                in0 = len;
                            }
                            else if (i4 == 1)  // 6
                            {
                                len = 6;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, in0, bytes3, 0, len);
                                field = field + System.Text.Encoding.UTF7.GetString(bytes3) + "# ";
                                in0 = in0 + len;
                            }
                            else if (i4 == 2)  //60
                            {
                                len = 60;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, in0, bytes3, 0, len);
                                field = field + System.Text.Encoding.UTF7.GetString(bytes3) + "# ";
                                in0 = in0 + len;
                            }
                            else if (i4 == 3)  //20
                            {
                                len = 20;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, in0, bytes3, 0, len);
                                field = field + System.Text.Encoding.UTF7.GetString(bytes3) + "# ";
                                in0 = in0 + len;
                            }
                            else if (i4 >= 4)
                            {
                                // Stopping at field 4 means the line ends with '# ' after field 3.
                                // It never depends on fields the table may have past index 3.
                                break;
                            }
                        }
                        field += "\n";
                        file_x.Write(field);
                    }

                    myBinReader.Close();
                    file_x.Close();
                }


            }


            return 0;
        }

        /// <summary>
        /// Reads the spot-height table with the testi_dbf layout up to field 12. It then writes
        /// fields 13 and 14, 20 bytes each at offsets 207 and 227, as numbers with two decimals.
        /// The output columns are the integer, the 6, 60 and 20-byte texts, the second integer, and
        /// the two numbers. point_dbf reads columns 0, 1, 3, 5 and 6. Returns 0 in every case.
        /// </summary>
        private int punti_q_dbf(string file_r, string file_w)
        {
            int numberOfFields;
            CultureInfo culture = new CultureInfo("en-US", false);
            NumberFormatInfo numFormat = culture.NumberFormat;

            using (StreamWriter file_x = new StreamWriter(file_w))
            if (File.Exists(file_r))
            {
                using (BinaryReader myBinReader = new BinaryReader(File.Open(file_r, FileMode.Open)))
                {
                    byte aa2;
                    byte[] bytes2;

                    aa2 = myBinReader.ReadByte();
                    bytes2 = myBinReader.ReadBytes(3);
                    int nrec = myBinReader.ReadInt32();

                    string str3 = "numero records: ";
                    str3 = str3 + nrec.ToString() + "\n";
                    file_x.Write(str3);

                    int headerr = myBinReader.ReadInt16();
                    int lenrec = myBinReader.ReadInt16();
                    bytes2 = myBinReader.ReadBytes(20);


                    numberOfFields = (headerr - 33) / 32;


                    for (int i = 0; i < numberOfFields; i++)
                    {
                        bytes2 = myBinReader.ReadBytes(11);
                        int inull = 0;
                        for (; inull < 11; inull++)
                        {
                            if (bytes2[inull] == 0) { break; }
                        }
                        Byte[] bytes2x = new byte[inull];
                        Buffer.BlockCopy(bytes2, 0, bytes2x, 0, inull);

                        str3 = System.Text.Encoding.UTF7.GetString(bytes2x);

                        vecT[i].name = string.Copy(str3);

                        aa2 = myBinReader.ReadByte();
                        vecT[i].type = (char)aa2;

                        int len = myBinReader.ReadInt32();
                        byte len8 = myBinReader.ReadByte();
                        vecT[i].length = len8;
                        byte dec8 = myBinReader.ReadByte();
                        vecT[i].dec = dec8;

                        bytes2 = myBinReader.ReadBytes(14);
                    }

                    bytes2 = myBinReader.ReadBytes(1);

                    for (int i3 = 0; i3 < nrec; i3++)
                    {
                        string field2 = string.Empty;
                        string field = string.Empty;
                        string num = string.Empty;
                        string num2x = string.Empty;
                        string strNum = string.Empty;

                        aa2 = myBinReader.ReadByte();
                        bytes2 = myBinReader.ReadBytes(lenrec - 1);

                        int len;
                        int in0 = 0;
                        for (int i4 = 0; i4 < numberOfFields; i4++)
                        {
                            // As in testi_dbf, fields 0 to 3 are skipped, so in0 reaches 62 before
                            // the first written field.
                            if (i4 == 0)  //20
                            {
                                len = 20;
                                field = string.Empty;
                                in0 = len;
                            }
                            else if (i4 == 1)  //20
                            {
                                len = 20;
                                in0 = in0 + len;
                            }
                            else if (i4 == 2)  //10
                            {
                                len = 11;
                                in0 = in0 + len;
                            }
                            else if (i4 == 3)  //10
                            {
                                len = 11;
                                in0 = in0 + len;
                            }
                            else if (i4 == 4)  //20
                            {
                                len = 11;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, in0, bytes3, 0, len);
                                field = System.Text.Encoding.UTF7.GetString(bytes3);
                                int int1 = int.Parse(field.Trim().PadLeft(1, '0'), numFormat); //  0
                                strNum = int1.ToString();
                                strNum = strNum.PadLeft(10, ' ');
                                field2 = field2 + strNum + "# ";

                                in0 = in0 + len;
                            }
                            else if (i4 == 5)  //6
                            {
                                len = 6;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, in0, bytes3, 0, len);
                                field = System.Text.Encoding.UTF7.GetString(bytes3);
                                field2 = field2 + field + "# ";
                                in0 = in0 + len;
                            }
                            else if (i4 == 6)  //60
                            {
                                len = 60;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, in0, bytes3, 0, len);
                                field = System.Text.Encoding.UTF7.GetString(bytes3);
                                field2 = field2 + field + "# ";
                                in0 = in0 + len;
                            }
                            else if (i4 == 7)  //20
                            {
                                len = 20;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, in0, bytes3, 0, len);
                                field = System.Text.Encoding.UTF7.GetString(bytes3);
                                field2 = field2 + field + "# ";
                                in0 = in0 + len;
                            }
                            else if (i4 == 8 || i4 == 9)  //10 + 10
                            {
                                len = 10;
                                in0 = in0 + len;
                            }
                            else if (i4 == 10)  //10
                            {
                                len = 11;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, in0, bytes3, 0, len);
                                field = System.Text.Encoding.UTF7.GetString(bytes3);
                                int int1 = int.Parse(field.Trim().PadLeft(1, '0'), numFormat); //  0
                                field = int1.ToString();
                                field2 = field2 + field + "# ";

                                in0 = in0 + len;
                            }
                            else if (i4 == 11)  //11
                            {
                                len = 11;
                                in0 = in0 + len;
                            }
                            else if (i4 == 12)  //12
                            {
                                len = 6;
                                in0 = in0 + len;

                            }
                            else if (i4 == 13)//13  Z [8]; Double
                            {
                                // Parsed as float and formatted with two decimals. Example:
                                // 1843.27 is written '   1843.27'. A float keeps about seven
                                // significant digits, so a value with more digits is rounded
                                // before formatting.
                                len = 20;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, in0, bytes3, 0, len);
                                field = System.Text.Encoding.UTF7.GetString(bytes3);

                                float fff = float.Parse(field.Trim().PadLeft(1, '0'), numFormat);
                                field = fff.ToString("F2", numFormat);
                                field = field.PadLeft(10, ' ');
                                field2 = field2 + field + "# ";

                                in0 = in0 + len;
                            }
                            else if (i4 == 14)  // 20
                            {
                                len = 20;
                                Byte[] bytes3 = new byte[len];
                                Buffer.BlockCopy(bytes2, in0, bytes3, 0, len);
                                field = System.Text.Encoding.UTF7.GetString(bytes3);

                                float fff = float.Parse(field.Trim().PadLeft(1, '0'), numFormat);
                                field = fff.ToString("F2", numFormat);
                                field = field.PadLeft(10, ' ');
                                field2 = field2 + field + "# ";

                                in0 = in0 + len;
                            }
                            else if (i4 == 15)  //15
                            {

                            }
                            else if (i4 == 16)//16
                            {

                            }
                        }

                        field2 += "\n";
                        file_x.Write(field2);
                    }

                    myBinReader.Close();
                    file_x.Close();
                }

            }
            return 0;
        }



        /// <summary>
        /// Runs the merge steps in a fixed order, then compresses the work folder. The line and
        /// text steps form a chain that stops at the first nonzero code. The area chain starts with
        /// exec set to 1, so that code remains when either area table is missing or when the two
        /// hold no records together. The point steps run only after both area merges. Returns the
        /// first failing code, otherwise the compression result.
        /// </summary>
        public int compactFiles()
        {
            // Reset before linea1_dbf, which sets nPoints to the curve record count when that
            // table exists. The later line steps add to it.
            nPoints = 0;
            int exec = linea1_dbf();
            if (exec == 0) { exec = linea2_dbf(); }
            if (exec == 0) { exec = linea3_dbf(); }
            if (exec == 0) { exec = linea4_dbf(); }
            if (exec == 0) { exec = linea5_dbf(); }
            if (exec == 0) { exec = linea6_dbf(); }
            // linea_dbf reads nPoints as the record total, so it has to run before linea1_shp,
            // where countPoints overwrites nPoints with a vertex count.
            if (exec == 0) { exec = linea_dbf(); }
            if (exec == 0) { exec = linea1_shp(); }
            if (exec == 0) { exec = linea_shp(); }
            if (exec == 0) { exec = text_dbf(); }
            if (exec == 0) { exec = text_shp(); }

            if (exec == 0)
            {
                // file point
                int nPointsT = 0;
                // Preset so that a stop anywhere in the nested area steps below leaves a nonzero
                // result.
                exec = 1;
                int nArea = area1_dbf();
                if (nArea >= 0)
                {
                    nPointsT += nArea;

                    nArea = area2_dbf();
                    if (nArea >= 0)
                    {
                        nPointsT += nArea;

                        // Example: 5 land-area records and 3 vegetation records give nPointsT 8,
                        // and area_dbf checks that its two sections add up to 8.
                        nArea = area_dbf(nPointsT);
                        if (nArea >= 0)
                        {
                            exec = area1_shp();
                            // area1_shp and area_shp return 0 or -1, and -1 ends the chain.
                            // point_dbf and point_shp return 0 in every case.
                            if (exec >= 0) { exec = area_shp(); }
                            if (exec >= 0) { exec = point_dbf(); }
                            if (exec == 0) { exec = point_shp(); }
                        }
                    }
                }
            }

            if (exec != 0)
            {
                // The numeric code is shown here, before convert shows its own failure message.
                System.Windows.Forms.MessageBox.Show("iret == " + exec.ToString());
                return exec;
            }

            // compatta i files

            int iExist = 0;

            // The archive is named after the converted element, the element column of the first
            // line record; an existing archive of that element is replaced.
            string elemento = File.ReadAllLines(FormIniz.quadroUnione5000 + "line_dbf.txt")[1].Split('#')[4].Trim();
            string fileZip = FormIniz.cartellaElementi_isolati + elemento + ".zip";
            if (!File.Exists(fileZip))
            {
                iExist++;
            }

            

            if (iExist >= 0)
            {
                // Only the folder path and the archive name are passed. The return value becomes
                // compactFiles' result, and convert treats any nonzero value as failure.
                Extract1 ext = new Extract1();


                string newdir = FormIniz.quadroUnione5000;

                exec = ext.CompressToFile(newdir, fileZip);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("exec == 0");
            }


            return exec;
        }


        /// <summary>
        /// Starts line_dbf.txtx from the contour output. It copies the header line as it is, then
        /// rewrites each record as id, code, description, theme OROGRAFIA, the 6-byte text column,
        /// '1', '0.0' and the contour's numeric column. When curve_dbf.txtx is missing, it only
        /// deletes the old line_dbf.txtx, and the later sections then create the file by appending.
        /// Returns 0 in every case.
        /// </summary>
        private int linea1_dbf()
        {
            string newpath = FormIniz.quadroUnione5000;

            CultureInfo culture = new CultureInfo("en-US", false);
            NumberFormatInfo numFormat = culture.NumberFormat;

            char[] words2 = { ':', ',' };
            char[] words3 = { ':', ',', '=' };
            char[] wordsHash = { '#' };
            string nameShape = newpath + "curve_dbf.txtx";
            string nameShape2 = newpath + "line_dbf.txtx";
            string str1 = string.Empty;
            string riga = string.Empty;
            string str2 = string.Empty;

            if (File.Exists(nameShape2))
            {
                File.Delete(nameShape2);

            }


            if (File.Exists(nameShape))
            {
                // The loop trusts the header count, so the source must hold at least that many
                // record lines after the header.
                System.IO.StreamReader file1 = System.IO.File.OpenText(nameShape);
                System.IO.StreamWriter file_x = new StreamWriter(nameShape2);

                str1 = file1.ReadLine();
                str1 += "\n";
                file_x.Write(str1);
                string[] words = str1.Split(words3);
                // '\n' was appended before the split, so words[1] is ' N\n', and int.Parse accepts
                // the surrounding white space. Example: 'numero records: 12' gives 12 lines to
                // read.
                int num1 = int.Parse(words[1]);
                for (int i = 0; i < num1; i++)
                {
                    str1 = file1.ReadLine();
                    string[] words5 = str1.Split(wordsHash);

                    // Column 0 is the key, column 3 the 20-byte code field tested below, column 1
                    // the 6-byte text and column 5 the number. The code tests are substring tests,
                    // and the first matching branch wins.
                    riga = string.Copy(words5[0]);
                    // The key from curve_dbf is already 10 wide, so this pad changes nothing for
                    // it.
                    riga = riga.PadLeft(6, ' ');
                    riga = riga + "#";


                    // D producer
                    if (words5[3].Contains("1001"))
                    {
                        str2 = "1L000CD   ";
                        riga = riga + str2 + "#";



                        // Code and description are padded to 10 and 80 characters, the widths
                        // codiceVuoto uses, so classified and unclassified lines have equal
                        // widths.
                        str2 = "CURVA DI LIVELLO DIRETTRICE";
                        str2 = str2.PadRight(80, ' ');
                        riga = riga + str2 + "#";
                    }
                    // D producer
                    else if (words5[3].Contains("1002"))
                    {
                        str2 = "1L000CI   ";
                        riga = riga + str2 + "#";


                        str2 = "CURVA DI LIVELLO INTERMEDIA";
                        str2 = str2.PadRight(80, ' ');
                        riga = riga + str2 + "#";


                    }
                    // D producer
                    else if (words5[3].Contains("1003"))
                    {
                        str2 = "1L000CA   ";
                        riga = riga + str2 + "#";


                        str2 = "CURVA DI LIVELLO AUSILIARIA";
                        str2 = str2.PadRight(80, ' ');
                        riga = riga + str2 + "#";
                    }
                    else
                    {
                        riga = riga + codiceVuoto;
                    }


                    str2 = "OROGRAFIA";
                    str2 = str2.PadRight(20, ' ');
                    riga = riga + str2 + "#";


                    // This column, the fifth after a split on '#', is the one compactFiles reads
                    // from the first record of line_dbf.txt to name the archive.
                    str2 = words5[1];
                    str2 = str2.PadRight(8, ' ');
                    riga = riga + str2 + "#";


                    str2 = "1";
                    str2 = str2.PadLeft(8, ' ');
                    riga = riga + str2 + "#";


                    str2 = "0.0";
                    str2 = str2.PadLeft(10, ' ');
                    riga = riga + str2 + "#";


                    // The contour's numeric column from curve_dbf is already 10 wide plus its
                    // leading space, so PadLeft(8) leaves it unchanged.
                    str2 = words5[5];
                    str2 = str2.PadLeft(8, ' ');
                    riga = riga + str2 + "#";
                    riga += "\n";
                    file_x.Write(riga);


                }

                file1.Close();
                file_x.Close();
                // Set, not added, because this is the first section of line_dbf and compactFiles
                // has already zeroed nPoints.
                nPoints = num1;
                // The intermediate is removed once copied. Running compactFiles again without a
                // new convert finds no curve input.
                File.Delete(nameShape);
            }

            return 0;
        }

        /// <summary>
        /// Appends the path table as the second section of line_dbf.txtx with its own "numero
        /// records" header. When the source file is missing, no section is written and num1 stays
        /// 0.
        /// </summary>
        private int linea2_dbf()
        {

            string newpath = FormIniz.quadroUnione5000;
            CultureInfo culture = new CultureInfo("en-US", false);
            NumberFormatInfo numFormat = culture.NumberFormat;

            char[] words2 = { ':', ',' };
            char[] words3 = { ':', ',', '=' };
            char[] wordsHash = { '#' };
            string nameShape = newpath + "astevia_dbf.txtx";
            string nameShape2 = newpath + "line_dbf.txtx";
            string str1 = string.Empty;
            string riga = string.Empty;
            string str2 = string.Empty;
            int num1 = 0;

            if (File.Exists(nameShape))
            {
                System.IO.StreamReader file1 = System.IO.File.OpenText(nameShape);
                // AppendText creates line_dbf.txtx when linea1_dbf wrote nothing, so this section
                // can become the first one.
                System.IO.StreamWriter file_x = System.IO.File.AppendText(nameShape2);

                str1 = file1.ReadLine();
                string[] words = str1.Split(words3);
                // The section header is rebuilt from the text before the colon and the parsed
                // count, so it reads 'numero records: N', as linea_dbf expects.
                num1 = int.Parse(words[1]);
                str1 = words[0] + ": " + num1.ToString() + "\n";
                file_x.Write(str1);
                for (int i = 0; i < num1; i++)
                {
                    str1 = file1.ReadLine();
                    string[] words5 = str1.Split(wordsHash);
                    riga = string.Empty;
                    str2 = words5[0];
                    // Unlike linea1_dbf, the key is padded to 10. The three fixed columns at the
                    // end close with ' #', and the last of them is '0.0' rather than a value from
                    // the table.
                    str2 = str2.PadLeft(10, ' ');
                    riga = riga + str2 + "#";


                    // Only code A217 is classified. Other records keep the line with a blank
                    // code and description.
                    if (words5[3].Contains("A217"))
                    {
                        str2 = "5L000SE   ";
                        riga = riga + str2 + "#";



                        str2 = "SENTIERO";
                        str2 = str2.PadRight(80, ' ');
                        riga = riga + str2 + "#";

                    }
                    else
                    {
                        riga = riga + codiceVuoto;
                    }

                    str2 = "VIABILITA";
                    str2 = str2.PadRight(20, ' ');
                    riga = riga + str2 + "#";


                    // Column 1 of the source line, padded to 8. It is the column compactFiles
                    // reads for the archive name when this section comes first.
                    str2 = words5[1];
                    str2 = str2.PadRight(8, ' ');
                    riga = riga + str2 + "#";


                    str2 = "1";
                    str2 = str2.PadLeft(8, ' ');
                    riga = riga + str2 + " #";


                    str2 = "0.0";
                    str2 = str2.PadLeft(10, ' ');
                    riga = riga + str2 + " #";


                    str2 = "0.0";
                    str2 = str2.PadLeft(8, ' ');
                    riga = riga + str2 + " #";
                    riga += "\n";
                    file_x.Write(riga);

                }
                file1.Close();
                file_x.Close();

            }

            // Added even when the source is missing, since num1 is then 0. File.Delete does
            // nothing for a missing file.
            nPoints += num1;
            File.Delete(nameShape);

            return 0;
        }

        /// <summary>
        /// Appends hydrography as the third section. Codes 0401, 0414, 0427 and 0408 map to
        /// watercourse, aqueduct, mountain gully and check dam. A record with any other code keeps
        /// a blank code and description.
        /// </summary>
        private int linea3_dbf()
        {

            string newpath = FormIniz.quadroUnione5000;
            CultureInfo culture = new CultureInfo("en-US", false);
            NumberFormatInfo numFormat = culture.NumberFormat;

            char[] words2 = { ':', ',' };
            char[] words3 = { ':', ',', '=' };
            char[] wordsHash = { '#' };
            string nameShape = newpath + "idrograf_dbf.txtx";
            string nameShape2 = newpath + "line_dbf.txtx";
            string[] words;
            string str1 = string.Empty;
            string riga = string.Empty;
            string str2 = string.Empty;
            int num1 = 0;


            if (File.Exists(nameShape))
            {
                System.IO.StreamReader file1 = System.IO.File.OpenText(nameShape);
                System.IO.StreamWriter file_x = System.IO.File.AppendText(nameShape2);

                str1 = file1.ReadLine();

                words = str1.Split(words3);

                // The count is parsed from the text after the colon of the header written by
                // astevia_dbf.
                num1 = int.Parse(words[1]);
                str1 = words[0] + ": " + num1.ToString() + "\n";
                file_x.Write(str1);

                for (int i = 0; i < num1; i++)
                {
                    str1 = file1.ReadLine();
                    words = str1.Split(wordsHash);
                    riga = string.Empty;
                    str2 = words[0];
                    str2 = str2.PadLeft(10, ' ');
                    riga = riga + str2 + "#";

                    // iExist records whether any code matched. The tests are separate ifs, so a
                    // code column holding two of the codes gets two code-and-description pairs.
                    int iExist = 0;

                    // Substring tests on the 20-byte code column, which keeps its leading space
                    // from the split.
                    if (words[3].Contains("0401"))
                    {
                        str2 = "2L000CR   ";
                        riga = riga + str2 + "#";



                        str2 = "CORSO D'ACQUA ";
                        str2 = str2.PadRight(80, ' ');
                        riga = riga + str2 + "#";

                        iExist = 1;

                    }
                    if (words[3].Contains("0414"))
                    {
                        str2 = "2L000AC   ";
                        riga = riga + str2 + "#";



                        str2 = "ACQUEDOTTO";
                        str2 = str2.PadRight(80, ' ');
                        riga = riga + str2 + "#";

                        iExist = 1;

                    }
                    if (words[3].Contains("0427"))
                    {
                        str2 = "2L000FR   ";
                        riga = riga + str2 + "#";



                        str2 = "IMPLUVIO DI MONTAGNA";
                        str2 = str2.PadRight(80, ' ');
                        riga = riga + str2 + "#";

                        iExist = 1;

                    }
                    if (words[3].Contains("0408"))
                    {
                        str2 = "2L000BG   ";
                        riga = riga + str2 + "#";



                        str2 = "BRIGLIA";
                        str2 = str2.PadRight(80, ' ');
                        riga = riga + str2 + "#";

                        iExist = 1;

                    }


                    // A record with an unknown code is reported and kept, with blank code and
                    // description, so the section holds as many records as its header count.
                    if (iExist == 0)
                    {
                        System.Windows.Forms.MessageBox.Show("non esiste corrispondenza con " + words[3]);
                        riga = riga + codiceVuoto;
                    }
                    // Theme column, padded to 20 like in the other line sections.
                    str2 = "IDROGRAFIA";
                    str2 = str2.PadRight(20, ' ');
                    riga = riga + str2 + "#";


                    str2 = words[1];
                    str2 = str2.PadRight(8, ' ');
                    riga = riga + str2 + "#";


                    str2 = "1";
                    str2 = str2.PadLeft(8, ' ');
                    riga = riga + str2 + " #";


                    str2 = "0.0";
                    str2 = str2.PadLeft(10, ' ');
                    riga = riga + str2 + " #";


                    str2 = "0.0";
                    str2 = str2.PadLeft(8, ' ');
                    riga = riga + str2 + " #";
                    riga += "\n";
                    file_x.Write(riga);



                }
                file1.Close();
                file_x.Close();


            }

            // The section's record count goes into the line total whether or not its records
            // matched a code.
            nPoints += num1;
            File.Delete(nameShape);

            return 0;
        }

        /// <summary>
        /// Appends escarpments as the fourth section: 0608 is the foot and 2208 the edge. An
        /// unknown code is kept blank as in linea3_dbf.
        /// </summary>
        private int linea4_dbf()
        {

            string newpath = FormIniz.quadroUnione5000;
            CultureInfo culture = new CultureInfo("en-US", false);
            NumberFormatInfo numFormat = culture.NumberFormat;

            char[] words2 = { ':', ',' };
            char[] words3 = { ':', ',', '=' };
            char[] wordsHash = { '#' };
            string nameShape = newpath + "discont_dbf.txtx";
            string nameShape2 = newpath + "line_dbf.txtx";
            string[] words;
            string str1 = string.Empty;
            string riga = string.Empty;
            string str2 = string.Empty;
            int num1 = 0;


            if (File.Exists(nameShape))
            {
                System.IO.StreamReader file1 = System.IO.File.OpenText(nameShape);
                System.IO.StreamWriter file_x = System.IO.File.AppendText(nameShape2);

                str1 = file1.ReadLine();

                words = str1.Split(words3);

                num1 = int.Parse(words[1]);
                str1 = words[0] + ": " + num1.ToString() + "\n";
                file_x.Write(str1);

                for (int i = 0; i < num1; i++)
                {
                    str1 = file1.ReadLine();
                    words = str1.Split(wordsHash);
                    riga = string.Empty;
                    str2 = words[0];
                    str2 = str2.PadLeft(10, ' ');
                    riga = riga + str2 + "#";

                    int iExist = 0;
                    // 0608 and 2208 are tested independently. Both feed the theme OROGRAFIA
                    // written below.
                    if (words[3].Contains("0608"))
                    {
                        str2 = "1L000SP   ";
                        riga = riga + str2 + "#";



                        str2 = "SCARPATA (PIEDE) ";
                        str2 = str2.PadRight(80, ' ');
                        riga = riga + str2 + "#";

                        iExist = 1;

                    }

                    if (words[3].Contains("2208"))
                    {
                        str2 = "1L000SC   ";
                        riga = riga + str2 + "#";



                        str2 = "SCARPATA (CIGLIO)";
                        str2 = str2.PadRight(80, ' ');
                        riga = riga + str2 + "#";

                        iExist = 1;

                    }

                    if (iExist == 0)
                    {
                        System.Windows.Forms.MessageBox.Show("non esiste corrispondenza con " + words[3]);
                        riga = riga + codiceVuoto;
                    }
                    str2 = "OROGRAFIA";
                    str2 = str2.PadRight(20, ' ');
                    riga = riga + str2 + "#";


                    str2 = words[1];
                    str2 = str2.PadRight(8, ' ');
                    riga = riga + str2 + "#";


                    str2 = "1";
                    str2 = str2.PadLeft(8, ' ');
                    riga = riga + str2 + " #";


                    str2 = "0.0";
                    str2 = str2.PadLeft(10, ' ');
                    riga = riga + str2 + " #";


                    str2 = "0.0";
                    str2 = str2.PadLeft(8, ' ');
                    riga = riga + str2 + " #";
                    riga += "\n";
                    file_x.Write(riga);
                }
                file1.Close();
                file_x.Close();

            }


            // nPoints now includes the escarpment records. linea_dbf compares it with the sum of
            // all section headers.
            nPoints += num1;
            File.Delete(nameShape);

            return 0;
        }

        /// <summary>
        /// Appends the asteflu table as the fifth section of line_dbf.txtx. Codes A401, A414 and
        /// A427 map to 2L001CR, 2L001AC and 2L001FR, with the descriptions linea3_dbf gives 0401,
        /// 0414 and 0427. Any other code is shown in a message and kept with a blank code and
        /// description. Returns 0 in every case.
        /// </summary>
        private int linea5_dbf()
        {

            string newpath = FormIniz.quadroUnione5000;
            CultureInfo culture = new CultureInfo("en-US", false);
            NumberFormatInfo numFormat = culture.NumberFormat;

            char[] words2 = { ':', ',' };
            char[] words3 = { ':', ',', '=' };
            char[] wordsHash = { '#' };
            string nameShape = newpath + "asteflu_dbf.txtx";
            string nameShape2 = newpath + "line_dbf.txtx";
            string[] words;
            string str1 = string.Empty;
            string riga = string.Empty;
            string str2 = string.Empty;
            int num1 = 0;


            if (File.Exists(nameShape))
            {
                System.IO.StreamReader file1 = System.IO.File.OpenText(nameShape);
                System.IO.StreamWriter file_x = System.IO.File.AppendText(nameShape2);

                str1 = file1.ReadLine();

                words = str1.Split(words3);

                num1 = int.Parse(words[1]);
                str1 = words[0] + ": " + num1.ToString() + "\n";
                file_x.Write(str1);

                for (int i = 0; i < num1; i++)
                {
                    str1 = file1.ReadLine();
                    words = str1.Split(wordsHash);
                    riga = string.Empty;
                    str2 = words[0];
                    str2 = str2.PadLeft(10, ' ');
                    riga = riga + str2 + "#";

                    int iExist = 0;

                    // Letter-prefixed codes are matched here, and the resulting codes use 2L001
                    // where linea3_dbf writes 2L000.
                    if (words[3].Contains("A401"))
                    {
                        str2 = "2L001CR   ";
                        riga = riga + str2 + "#";



                        str2 = "CORSO D'ACQUA ";
                        str2 = str2.PadRight(80, ' ');
                        riga = riga + str2 + "#";

                        iExist = 1;

                    }
                    if (words[3].Contains("A414"))
                    {
                        str2 = "2L001AC   ";
                        riga = riga + str2 + "#";



                        str2 = "ACQUEDOTTO";
                        str2 = str2.PadRight(80, ' ');
                        riga = riga + str2 + "#";

                        iExist = 1;

                    }
                    if (words[3].Contains("A427"))
                    {
                        str2 = "2L001FR   ";
                        riga = riga + str2 + "#";



                        str2 = "IMPLUVIO DI MONTAGNA";
                        str2 = str2.PadRight(80, ' ');
                        riga = riga + str2 + "#";

                        iExist = 1;

                    }

                    if (iExist == 0)
                    {
                        System.Windows.Forms.MessageBox.Show("non esiste corrispondenza con " + words[3]);
                        riga = riga + codiceVuoto;
                    }
                    str2 = "IDROGRAFIA";
                    str2 = str2.PadRight(20, ' ');
                    riga = riga + str2 + "#";


                    str2 = words[1];
                    str2 = str2.PadRight(8, ' ');
                    riga = riga + str2 + "#";


                    str2 = "1";
                    str2 = str2.PadLeft(8, ' ');
                    riga = riga + str2 + " #";


                    str2 = "0.0";
                    str2 = str2.PadLeft(10, ' ');
                    riga = riga + str2 + " #";


                    str2 = "0.0";
                    str2 = str2.PadLeft(8, ' ');
                    riga = riga + str2 + " #";
                    riga += "\n";
                    file_x.Write(riga);

                }
                file1.Close();
                file_x.Close();

            }



            // Fifth count added to the line total.
            nPoints += num1;
            File.Delete(nameShape);

            return 0;
        }

        /// <summary>
        /// Appends roads as the sixth section. Only code 0217 (path) is classified, and anything
        /// else keeps a blank code and description.
        /// </summary>
        private int linea6_dbf()
        {

            string newpath = FormIniz.quadroUnione5000;
            CultureInfo culture = new CultureInfo("en-US", false);
            NumberFormatInfo numFormat = culture.NumberFormat;

            char[] words2 = { ':', ',' };
            char[] words3 = { ':', ',', '=' };
            char[] wordsHash = { '#' };
            string nameShape = newpath + "viabilit_dbf.txtx";
            string nameShape2 = newpath + "line_dbf.txtx";
            string[] words;
            string str1 = string.Empty;
            string riga = string.Empty;
            string str2 = string.Empty;
            int num1 = 0;


            if (File.Exists(nameShape))
            {
                System.IO.StreamReader file1 = System.IO.File.OpenText(nameShape);
                System.IO.StreamWriter file_x = System.IO.File.AppendText(nameShape2);

                str1 = file1.ReadLine();

                words = str1.Split(words3);

                num1 = int.Parse(words[1]);
                str1 = words[0] + ": " + num1.ToString() + "\n";
                file_x.Write(str1);

                for (int i = 0; i < num1; i++)
                {
                    str1 = file1.ReadLine();
                    words = str1.Split(wordsHash);
                    riga = string.Empty;
                    str2 = words[0];
                    str2 = str2.PadLeft(10, ' ');
                    riga = riga + str2 + "#";

                    int iExist = 0;

                    // Only 0217 is recognized here, while linea2_dbf recognizes A217 for the
                    // astevia table. Both write 5L000SE SENTIERO.
                    if (words[3].Contains("0217"))
                    {
                        str2 = "5L000SE   ";
                        riga = riga + str2 + "#";



                        str2 = "SENTIERO";
                        str2 = str2.PadRight(80, ' ');
                        riga = riga + str2 + "#";

                        iExist = 1;

                    }

                    if (iExist == 0)
                    {
                        System.Windows.Forms.MessageBox.Show("non esiste corrispondenza con " + words[3]);
                        riga = riga + codiceVuoto;
                    }
                    str2 = "VIABILITA";
                    str2 = str2.PadRight(20, ' ');
                    riga = riga + str2 + "#";


                    str2 = words[1];
                    str2 = str2.PadRight(8, ' ');
                    riga = riga + str2 + "#";


                    str2 = "1";
                    str2 = str2.PadLeft(8, ' ');
                    riga = riga + str2 + " #";


                    str2 = "0.0";
                    str2 = str2.PadLeft(10, ' ');
                    riga = riga + str2 + " #";


                    str2 = "0.0";
                    str2 = str2.PadLeft(8, ' ');
                    riga = riga + str2 + " #";
                    riga += "\n";
                    file_x.Write(riga);

                }
                file1.Close();
                file_x.Close();

            }

            // Sixth and last count. linea_dbf reads at most six sections.
            nPoints += num1;
            File.Delete(nameShape);
            return 0;
        }

        /// <summary>
        /// Joins the sections of line_dbf.txtx into line_dbf.txt under one header carrying
        /// nPoints: at most six, one for each linea*_dbf step whose table is in the sheet. Returns
        /// -1 when the copied total differs from nPoints.
        /// </summary>
        private int linea_dbf()
        {
            string newpath = FormIniz.quadroUnione5000;
            CultureInfo culture = new CultureInfo("en-US", false);
            NumberFormatInfo numFormat = culture.NumberFormat;

            char[] words3 = { ':', ',', '=' };
            char[] wordsHash = { '#' };
            string nameShape = newpath + "line_dbf.txtx";
            string nameShape2 = newpath + "line_dbf.txt";
            string str1 = string.Empty;
            string str2 = string.Empty;
            string str3 = string.Empty;
            int ic1 = 0;
            int iret = 0;

            // The old merged file is removed first. If line_dbf.txtx is absent, no new file is
            // written and the method returns 0.
            if (File.Exists(nameShape2))
            {
                File.Delete(nameShape2);

            }

            if (File.Exists(nameShape))
            {
                System.IO.StreamReader file1 = System.IO.File.OpenText(nameShape);
                System.IO.StreamWriter file_x = new StreamWriter(nameShape2);

                int nnum = 0;
                ic1 = 0;
                // One pass per section in append order: curve, astevia, idrograf, discont,
                // asteflu, viabilit. Each section exists only if its step found a source table.
                for (int nTipo = 0; nTipo < 6; nTipo++)  // D producer; B e A regione norlebex
                {

                    str1 = file1.ReadLine();
                    // A null line means fewer than six sections were appended. The records already
                    // copied still count toward ic1.
                    if (str1 == null)
                    {
                        break;
                    }

                    string[] words = str1.Split(words3);

                    if (nTipo == 0)
                    {
                        // The merged header carries the total from nPoints instead of the first
                        // section's count. The section headers themselves are not copied.
                        str1 = "numero records: " + nPoints.ToString() + "\n";
                        file_x.Write(str1);
                    }


                    // Example: sections of 12 and 5 records give a header of 17 from nPoints, 17
                    // copied lines and ic1 = 17, so the check below passes.
                    nnum = int.Parse(words[1]);

                    for (int i = 0; i < nnum; i++)
                    {
                        str1 = file1.ReadLine();
                        str1 += "\n";
                        file_x.Write(str1);

                    }
                    ic1 += nnum;

                }

                file1.Close();
                file_x.Close();
                if (ic1 != nPoints)
                {
                    System.Windows.Forms.MessageBox.Show("linea_dbf; errore  " + ic1.ToString() + "  " + nPoints.ToString());
                    iret = -1;
                }
            }



            return iret;
        }

        /// <summary>
        /// Classifies label records into text_dbf.txt. iExist picks the theme column: 1 orography,
        /// 2 hydrography, 4 buildings. It is reset for each record, and an unmatched label gets a
        /// blank code, description and theme.
        /// </summary>
        private int text_dbf()
        {
            string newpath = FormIniz.quadroUnione5000;
            CultureInfo culture = new CultureInfo("en-US", false);
            NumberFormatInfo numFormat = culture.NumberFormat;

            char[] words2a = { ':', ',' };
            char[] words3a = { ':', ',', '=' };
            char[] wordsHash = { '#' };

            string nameShape = newpath + "testi_dbf.txtx";
            string nameShape2 = newpath + "text_dbf.txt";

            string[] words;

            string str1 = string.Empty;
            string str2 = string.Empty;
            string riga = string.Empty;
            if (File.Exists(nameShape))
            {
                System.IO.StreamReader file1 = System.IO.File.OpenText(nameShape);
                System.IO.StreamWriter file_x = new StreamWriter(nameShape2);
                // The header is copied as it is. There is one section here, so its count is the
                // total.
                str1 = file1.ReadLine();
                str1 += "\n";
                file_x.Write(str1);
                words = str1.Split(words3a);
                int num1 = int.Parse(words[1]);

                int iExist = 0;
                for (int i = 0; i < num1; i++)
                {
                    str1 = file1.ReadLine();
                    words = str1.Split(wordsHash);
                    iExist = 0;

                    riga = string.Copy(words[0]);
                    riga = riga.PadLeft(6, ' ');
                    riga = riga + "#";


                    // Separate ifs on the 20-byte code column: 1004 is a contour value (theme 1),
                    // 1407 building names (theme 4), 1409, 1410, 1419 and 1604 orographic names
                    // (theme 1), and 1416 small-water names (theme 2). When two codes match, both
                    // pairs are written and the last one sets the theme.
                    if (words[3].Contains("1004"))  // D producer; B e A regione norlebex

                    {

                        str2 = "1T000VD   ";
                        riga = riga + str2 + "#";


                        str2 = "VALORE ALTIMETRICO DI CURVA DIRETTRICE";
                        str2 = str2.PadRight(80, ' ');
                        riga = riga + str2 + "#";
                        iExist = 1;
                    }

                    if (words[3].Contains("1407"))  // D producer; B e A regione norlebex
                    {

                        str2 = "4T000EF   ";
                        riga = riga + str2 + "#";

                        str2 = "TOPONOMASTICA EDIFICI";
                        str2 = str2.PadRight(80, ' ');
                        riga = riga + str2 + "#";
                        iExist = 4;
                    }

                    if (words[3].Contains("1409"))  // D producer; B e A regione norlebex
                    {

                        str2 = "1T000OS   ";
                        riga = riga + str2 + "#";


                        str2 = "TOPONOMASTICA OROGRAFICA SECODARIA";
                        str2 = str2.PadRight(80, ' ');
                        riga = riga + str2 + "#";
                        iExist = 1;
                    }
                    if (words[3].Contains("1410"))  // D producer; B e A regione norlebex
                    {

                        str2 = "1T000DO   ";
                        riga = riga + str2 + "#";


                        str2 = "TOPONOMASTICA OROGRAFIA MINORE";
                        str2 = str2.PadRight(80, ' ');
                        riga = riga + str2 + "#";
                        iExist = 1;
                    }
                    if (words[3].Contains("1416"))  // D producer; B e A regione norlebex
                    {

                        str2 = "2T000TI   ";
                        riga = riga + str2 + "#";


                        str2 = "SCRITTURE PICCOLI CORSI D`ACQUA, FONTANE, ACQUEDOTTI";
                        str2 = str2.PadRight(80, ' ');
                        riga = riga + str2 + "#";

                        iExist = 2;
                    }
                    if (words[3].Contains("1419"))  // D producer; B e A regione norlebex
                    {

                        str2 = "1T000DO   ";
                        riga = riga + str2 + "#";


                        str2 = "TOPONOMASTICA OROGRAFIA MINORE";
                        str2 = str2.PadRight(80, ' ');
                        riga = riga + str2 + "#";
                        iExist = 1;
                    }
                    if (words[3].Contains("1604"))  // D producer; B e A regione norlebex
                    {

                        str2 = "1T000DO   ";
                        riga = riga + str2 + "#";


                        str2 = "TOPONOMASTICA OROGRAFIA MINORE";
                        str2 = str2.PadRight(80, ' ');
                        riga = riga + str2 + "#";
                        iExist = 1;
                    }
                    // iExist 0 writes codiceVuoto and an empty theme, which the next lines pad to
                    // 20, so an unmatched label keeps every column.
                    switch (iExist)
                    {
                        case 0:
                            riga = riga + codiceVuoto;
                            str2 = string.Empty;
                            break;
                        case 1:
                            str2 = "OROGRAFIA";
                            break;
                        case 2:
                            str2 = "IDROGRAFIA";
                            break;
                        case 4:
                            str2 = "EDIFICATO";
                            break;
                        case 5:
                            str2 = "VIABILITA";
                            break;


                    }
                    str2 = str2.PadRight(20, ' ');
                    riga = riga + str2 + "#";


                    // Column 1 of the testi_dbf output, the 6-byte text, padded to 8.
                    str2 = words[1];
                    str2 = str2.PadRight(8, ' ');
                    riga = riga + str2 + "#";


                    str2 = "1";
                    str2 = str2.PadLeft(8, ' ');
                    riga = riga + str2 + "#";


                    // Column 5 is the 80-byte label, 81 characters with its leading space, so
                    // PadLeft(10) leaves it unchanged.
                    str2 = words[5];
                    str2 = str2.PadLeft(10, ' ');
                    riga = riga + str2 + "#";

                    // Fixed values written for every label: 130.0, 0.0 and, further on, 2.
                    str2 = "130.0";
                    str2 = str2.PadLeft(8, ' ');
                    riga = riga + str2 + "#";


                    str2 = "0.0";
                    str2 = str2.PadLeft(8, ' ');
                    riga = riga + str2 + "#";


                    // Label length after trimming. Example: ' FONTANA' followed by spaces trims to
                    // 'FONTANA' and writes 7, right-aligned in 8.
                    str2 = words[5].Trim();
                    str2 = str2.Length.ToString();
                    str2 = str2.PadLeft(8, ' ');
                    riga = riga + str2 + "#";


                    str2 = "2";
                    str2 = str2.PadLeft(8, ' ');
                    riga = riga + str2 + "#";


                    // Column 6 is the two-decimal number from field 14 of the label table.
                    str2 = words[6];
                    str2 = str2.PadLeft(8, ' ');
                    riga = riga + str2 + "#";
                    riga += "\n";
                    file_x.Write(riga);

                }
                file1.Close();
                file_x.Close();
                // Unlike the line steps, this step deletes the source only when it existed.
                File.Delete(nameShape);
            }

            return 0;
        }

        /// <summary>
        /// Starts area_dbf.txtx from the land-area output. It deletes any old copy, copies the
        /// header, and rewrites each record: code 1301 as 1A000RO ROCCIA, 1302 as 1A000GH GHIAIONI,
        /// other codes blank. The theme is OROGRAFIA, followed by the 6-byte text and the fixed
        /// values '1', '0.0' and '0.0'. Returns the record count, or -1 when aree_ter_dbf.txtx is
        /// missing, which compactFiles takes as failure of the whole area chain.
        /// </summary>
        private int area1_dbf()
        {

            string newpath = FormIniz.quadroUnione5000;
            CultureInfo culture = new CultureInfo("en-US", false);
            NumberFormatInfo numFormat = culture.NumberFormat;

            char[] words2 = { ':', ',' };
            char[] words3 = { ':', ',', '=' };
            char[] wordsHash = { '#' };
            string nameShape = newpath + "aree_ter_dbf.txtx";
            string nameShape2 = newpath + "area_dbf.txtx";
            string str1 = string.Empty;
            string riga = string.Empty;
            string str2 = string.Empty;
            int num1 = -1;

            if (File.Exists(nameShape2))
            {
                File.Delete(nameShape2);

            }

            if (File.Exists(nameShape))
            {
                System.IO.StreamReader file1 = System.IO.File.OpenText(nameShape);
                System.IO.StreamWriter file_x = new StreamWriter(nameShape2);

                str1 = file1.ReadLine();
                str1 += "\n";
                file_x.Write(str1);

                string[] words = str1.Split(words3);

                // Example: 'numero records: 5' gives 5. A header count of 0 returns 0, which
                // compactFiles still accepts at this point.
                num1 = int.Parse(words[1]);
                for (int i = 0; i < num1; i++)
                {
                    str1 = file1.ReadLine();
                    string[] words5 = str1.Split(wordsHash);
                    riga = string.Empty;
                    str2 = words5[0];
                    str2 = str2.PadLeft(10, ' ');
                    riga = riga + str2 + "#";


                    // B regione norlebex  ROCCIA
                    if (words5[3].Contains("1301"))
                    {
                        str2 = "1A000RO   ";
                        riga = riga + str2 + "#";



                        str2 = "ROCCIA";
                        str2 = str2.PadRight(80, ' ');
                        riga = riga + str2 + "#";
                    }

                    // B regione norlebex  GHIAIONI
                    else if (words5[3].Contains("1302"))
                    {
                        str2 = "1A000GH   ";
                        riga = riga + str2 + "#";



                        str2 = "GHIAIONI";
                        str2 = str2.PadRight(80, ' ');
                        riga = riga + str2 + "#";
                    }
                    else
                    {
                        riga = riga + codiceVuoto;
                    }


                    str2 = "OROGRAFIA";
                    str2 = str2.PadRight(20, ' ');
                    riga = riga + str2 + "#";


                    str2 = words5[1];
                    str2 = str2.PadRight(8, ' ');
                    riga = riga + str2 + "#";


                    str2 = "1";
                    str2 = str2.PadLeft(8, ' ');
                    riga = riga + str2 + " #";


                    str2 = "0.0";
                    str2 = str2.PadLeft(10, ' ');
                    riga = riga + str2 + " # ";


                    str2 = "0.0";
                    str2 = str2.PadLeft(8, ' ');
                    riga = riga + str2 + " #";
                    riga += "\n";
                    file_x.Write(riga);

                }

                file1.Close();
                file_x.Close();

            }

            // Called whether or not the file existed. File.Delete does nothing for a missing file.
            File.Delete(nameShape);

            return num1;
        }

        /// <summary>
        /// Appends the vegetation section to area_dbf.txtx with a rebuilt 'numero records: N'
        /// header. Codes 0502 and 0503 both become 3A000LB, 0504 becomes 3A000BC, and other codes
        /// stay blank. The theme is VEGETAZIONE. Returns the record count, or -1 when
        /// veget_a_dbf.txtx is missing.
        /// </summary>
        private int area2_dbf()
        {

            string newpath = FormIniz.quadroUnione5000;
            CultureInfo culture = new CultureInfo("en-US", false);
            NumberFormatInfo numFormat = culture.NumberFormat;

            char[] words2 = { ':', ',' };
            char[] words3 = { ':', ',', '=' };
            char[] wordsHash = { '#' };
            string nameShape = newpath + "veget_a_dbf.txtx";
            string nameShape2 = newpath + "area_dbf.txtx";
            string str1 = string.Empty;
            string riga = string.Empty;
            string str2 = string.Empty;
            int num1 = -1;

            if (File.Exists(nameShape))
            {
                System.IO.StreamReader file1 = System.IO.File.OpenText(nameShape);
                // AppendText would create area_dbf.txtx if needed, though compactFiles only calls
                // this step after area1_dbf has written that file.
                System.IO.StreamWriter file_x = System.IO.File.AppendText(nameShape2);

                str1 = file1.ReadLine();
                string[] words = str1.Split(words3);
                num1 = int.Parse(words[1]);
                str1 = words[0] + ": " + num1.ToString() + "\n";
                file_x.Write(str1);
                for (int i = 0; i < num1; i++)
                {
                    str1 = file1.ReadLine();
                    string[] words5 = str1.Split(wordsHash);
                    riga = string.Empty;
                    str2 = words5[0];
                    str2 = str2.PadLeft(10, ' ');
                    // In the tests below, the 0502 test includes a trailing space, so it needs a
                    // space right after the code. 0503 and 0504 have no such condition.
                    riga = riga + str2 + "#";


                    // B regione norlebex  BOSCO, TAGLIATA
                    if (words5[3].Contains("0502 "))
                    {
                        str2 = "3A000LB   ";
                        riga = riga + str2 + "#";



                        str2 = "LIMITE DI BOSCO, TAGLIATA";
                        str2 = str2.PadRight(80, ' ');
                        riga = riga + str2 + "#";
                    }
                    // B regione norlebex  BOSCO, TAGLIATA
                    else if (words5[3].Contains("0503"))
                    {
                        str2 = "3A000LB   ";
                        riga = riga + str2 + "#";



                        str2 = "LIMITE DI BOSCO, TAGLIATA";
                        str2 = str2.PadRight(80, ' ');
                        riga = riga + str2 + "#";
                    }
                    // B regione norlebex  BOSCO
                    else if (words5[3].Contains("0504"))
                    {
                        str2 = "3A000BC   ";
                        riga = riga + str2 + "#";



                        str2 = "BOSCO";
                        str2 = str2.PadRight(80, ' ');
                        riga = riga + str2 + "#";
                    }
                    else
                    {
                        riga = riga + codiceVuoto;
                    }


                    str2 = "VEGETAZIONE";
                    str2 = str2.PadRight(20, ' ');
                    riga = riga + str2 + "#";


                    str2 = words5[1];
                    str2 = str2.PadRight(8, ' ');
                    riga = riga + str2 + "#";


                    str2 = "1";
                    str2 = str2.PadLeft(8, ' ');
                    riga = riga + str2 + " #";


                    str2 = "0.0";
                    str2 = str2.PadLeft(10, ' ');
                    riga = riga + str2 + " #";


                    str2 = "0.0";
                    str2 = str2.PadLeft(8, ' ');
                    riga = riga + str2 + " #";
                    riga += "\n";
                    file_x.Write(riga);

                }
                file1.Close();
                file_x.Close();

            }
            File.Delete(nameShape);


            return num1;
        }

        /// <summary>
        /// Joins area_dbf.txtx into area_dbf.txt under one header that states nrecT. Exactly two
        /// sections are read, land areas and then vegetation, so the second header must be present.
        /// Returns the number of copied records. Returns -1 when nrecT is not positive, when the
        /// file is missing, or when the copied total differs from nrecT.
        /// </summary>
        private int area_dbf(int nrecT)
        {
            string newpath = FormIniz.quadroUnione5000;
            CultureInfo culture = new CultureInfo("en-US", false);
            NumberFormatInfo numFormat = culture.NumberFormat;

            char[] words2 = { ':', ',' };
            char[] words3 = { ':', ',', '=' };
            char[] wordsHash = { '#' };
            if (nrecT <= 0)
            {
                return -1;
            }


            string nameShape = newpath + "area_dbf.txtx";
            string nameShape2 = newpath + "area_dbf.txt";
            string str1 = string.Empty;
            string riga = string.Empty;
            string str2 = string.Empty;
            int num1 = -1;

            if (File.Exists(nameShape2))
            {
                File.Delete(nameShape2);
            }

            if (File.Exists(nameShape))
            {
                System.IO.StreamReader file1 = System.IO.File.OpenText(nameShape);
                System.IO.StreamWriter file_x = new StreamWriter(nameShape2);
                str1 = file1.ReadLine();
                string[] words = str1.Split(words3);
                // The first section's own count is not written. nrecT is the sum of the counts
                // that area1_dbf and area2_dbf returned.
                str1 = "numero records: " + nrecT.ToString() + "\n";
                file_x.Write(str1);

                int nnum = int.Parse(words[1]);
                for (int i = 0; i < nnum; i++)
                {
                    str1 = file1.ReadLine();
                    str1 += "\n";
                    file_x.Write(str1);
                }
                num1 = nnum;

                // Second section header, written by area2_dbf. Its count is added to the first
                // section's.
                str1 = file1.ReadLine();
                words = str1.Split(words3);

                nnum = int.Parse(words[1]);
                for (int i = 0; i < nnum; i++)
                {
                    str1 = file1.ReadLine();
                    str1 += "\n";
                    file_x.Write(str1);
                }
                num1 += nnum;

                file1.Close();
                file_x.Close();
                // Example: nrecT 8 with sections of 5 and 3 returns 8. Sections of 5 and 2 show a
                // message and return -1.
                if (num1 != nrecT)
                {
                    System.Windows.Forms.MessageBox.Show("area_dbf; errore");
                    num1 = -1;
                }
            }




            return num1;
        }

        /// <summary>
        /// Classifies spot heights (1102) into point_dbf.txt. An unmatched record gets a blank
        /// code, description and theme.
        /// </summary>
        private int point_dbf()
        {

            string newpath = FormIniz.quadroUnione5000;
            CultureInfo culture = new CultureInfo("en-US", false);
            NumberFormatInfo numFormat = culture.NumberFormat;

            char[] words2 = { ':', ',' };
            char[] words3 = { ':', ',', '=' };
            char[] wordsHash = { '#' };

            string nameShape = newpath + "punti_q_dbf.txtx";
            string nameShape2 = newpath + "point_dbf.txt";
            string str1 = string.Empty;
            string riga = string.Empty;
            string str2 = string.Empty;
            int nnum;
            if (File.Exists(nameShape))
            {
                System.IO.StreamReader file1 = System.IO.File.OpenText(nameShape);
                System.IO.StreamWriter file_x = new StreamWriter(nameShape2);
                // Single-section file: the header is copied as it is, and its count drives the
                // loop.
                str1 = file1.ReadLine();
                str1 += "\n";
                file_x.Write(str1);
                string[] words = str1.Split(words3);
                nnum = int.Parse(words[1]);
                for (int i = 0; i < nnum; i++)
                {
                    str1 = file1.ReadLine();
                    string[] words5 = str1.Split(wordsHash);
                    riga = string.Copy(words5[0]);
                    riga = riga.PadLeft(10, ' ');
                    riga = riga + "#";


                    // B regione norlebex  QUOTA STEREO TERRENO
                    if (words5[3].Contains("1102"))
                    {


                        str2 = "1P000QS   ";
                        riga = riga + str2 + "#";



                        str2 = "QUOTA STEREO TERRENO";
                        str2 = str2.PadRight(80, ' ');
                        riga = riga + str2 + "#";

                        str2 = "OROGRAFIA";
                        str2 = str2.PadRight(20, ' ');
                        riga = riga + str2 + "#";



                    }
                    else
                    {
                        // A blank code, a blank description and a 20-space theme keep the same
                        // column count as a classified line.
                        riga = riga + codiceVuoto + new string(' ', 20) + "#";
                    }




                    str2 = words5[1];
                    str2 = str2.PadRight(8, ' ');
                    riga = riga + str2 + "#";


                    str2 = "1";
                    str2 = str2.PadLeft(8, ' ');
                    riga = riga + str2 + "#";


                    // Columns 5 and 6 of the punti_q_dbf output are its two two-decimal numbers.
                    // The first goes here and the second at the end, with the fixed values 0.0 and
                    // 80.0 between them.
                    str2 = words5[5];
                    str2 = str2.PadLeft(10, ' ');
                    riga = riga + str2 + "#";

                    str2 = "0.0";
                    str2 = str2.PadLeft(8, ' ');
                    riga = riga + str2 + "#";

                    str2 = "80.0";
                    str2 = str2.PadLeft(8, ' ');
                    riga = riga + str2 + "#";

                    str2 = words5[6];
                    str2 = str2.PadLeft(8, ' ');
                    riga = riga + str2 + "#";

                    riga += "\n";
                    file_x.Write(riga);
                }
                file1.Close();
                file_x.Close();
                // The source is removed only after it has been read.
                File.Delete(nameShape);
            }

            return 0;
        }



        /// <summary>
        /// Builds line_shp.txtx as up to six sections. countPoints reads the CURVE listing, setting
        /// nShapeT from it and nPoints to its vertex count. addfile_shp then appends astevia,
        /// idrograf, discont, asteflu and viabilit in that order, adding their shapes and vertices.
        /// Returns -1 when countPoints finds a Shape line without a vertex count, and 0 otherwise,
        /// since addfile_shp returns 0 in every case.
        /// </summary>
        private int linea1_shp()
        {
            string newpath = FormIniz.quadroUnione5000;
            string nameShape2 = newpath + "line_shp.txtx";
            int ex1 = countPoints(nameShape2);
            if (ex1 >= 0)
            {
                string nameShape = newpath + "astevia_shp.txtx";
                string nameShape2a = newpath + "line_shp.txtx";
                // The append order sets the section order. linea_shp reads at most six sections,
                // the first one plus these five.
                ex1 = addfile_shp(nameShape, nameShape2a);
                if (ex1 >= 0)
                {
                    nameShape = newpath + "idrograf_shp.txtx";
                    ex1 = addfile_shp(nameShape, nameShape2a);
                    if (ex1 >= 0)
                    {
                        nameShape = newpath + "discont_shp.txtx";
                        ex1 = addfile_shp(nameShape, nameShape2a);
                        if (ex1 >= 0)
                        {
                            nameShape = newpath + "asteflu_shp.txtx";
                            ex1 = addfile_shp(nameShape, nameShape2a);
                            if (ex1 >= 0)
                            {
                                nameShape = newpath + "viabilit_shp.txtx";
                                ex1 = addfile_shp(nameShape, nameShape2a);
                            }

                        }

                    }

                }

            }

            return ex1;
        }

        /// <summary>
        /// Renumbers the appended sections of line_shp.txtx, at most six, into line_shp.txt.
        /// Returns -1, as addfile1_shp does, when the renumbered total differs from the shape count.
        /// </summary>
        private int linea_shp()
        {
            int ic1 = 0;
            string newpath = FormIniz.quadroUnione5000;

            string nameShape2 = newpath + "line_shp.txtx";
            string nameShape2a = newpath + "line_shp.txt";
            // Six sections: CURVE plus the five that linea1_shp appends.
            int nnum = 6;


            ic1 = addfile1_shp(nnum, nameShape2, nameShape2a);



            return ic1;
        }

        /// <summary>
        /// Rewrites the label geometry text_shp.txtx into text_shp.txt as one-vertex MultiPointZ
        /// shapes. The input must hold two lines per shape, a Shape line and a Bounds line, which
        /// is the form convertShp3_txt writes for PointZ records. Each output shape gets a Shape
        /// line, a Bounds line with the point as both corners, and one vertex line. The Z value is
        /// dropped. Does nothing when the input is missing, and returns 0 in every case.
        /// </summary>
        private int text_shp()
        {
            string newpath = FormIniz.quadroUnione5000;

            string nameShape2 = newpath + "text_shp.txtx";
            string nameShape2a = newpath + "text_shp.txt";
            char[] words2 = { ':', ',', ';' };
            if (File.Exists(nameShape2))
            {

                string[] words;
                System.IO.StreamReader file1 = System.IO.File.OpenText(nameShape2);
                System.IO.StreamWriter file_x = new StreamWriter(nameShape2a);
                string str1 = file1.ReadLine();
                // Split on ':' ',' ';' so that words[2] is the shape count. Example: 'Shapefile
                // type: PointZ  # of Shape: 7; # of Points: 7' gives ' 7', which is written as
                // both the shape count and the point count.
                words = str1.Split(words2);
                string str2 = "Shapefile type: MultiPointZ  # of Shape: " + words[2] + "; # of Points; " + words[2] + "\n";

                file_x.Write(str2);
                // The File Bounds line is copied unchanged.
                str1 = file1.ReadLine();
                str1 += "\n";
                file_x.Write(str1);



                int nnum = int.Parse(words[2]);
                for (int i = 0; i < nnum; i++)
                {
                    // The input Shape line is read and replaced. Numbering restarts at 0 with i.
                    str1 = file1.ReadLine();
                    str2 = "Shape:" + i.ToString() + ", MultiPointZ nVertices=1, nParts=0" + "\n";

                    file_x.Write(str2);
                    str1 = file1.ReadLine();
                    // ' Bounds: x , y , z , 0  ' splits with x in words[1] and y in words[2]. Both
                    // are already whole numbers from the F0 format.
                    words = str1.Split(words2);
                    str2 = "Bounds: " + words[1] + " , " + words[2] + " , " + words[1] + " , " + words[2] + "\n";

                    file_x.Write(str2);
                    str2 = "  " + words[1] + " , " + words[2] + "\n";

                    file_x.Write(str2);


                }


                file1.Close();
                file_x.Close();

            }
            return 0;
        }

        /// <summary>
        /// Builds area_shp.txtx: countPoints reads the AREE_TER listing, and the VEGET_A listing is
        /// appended. Returns -1 when countPoints fails and 0 otherwise.
        /// </summary>
        private int area1_shp()
        {
            string newpath = FormIniz.quadroUnione5000;
            string nameShape2 = newpath + "area_shp.txtx";
            int ex1 = countPoints(nameShape2);
            if (ex1 >= 0)
            {
                string nameShape = newpath + "veget_a_shp.txtx";
                string nameShape2a = newpath + "area_shp.txtx";
                ex1 = addfile_shp(nameShape, nameShape2a);
            }

            return ex1;
        }

        private int area_shp()
        {
            int ic1 = 0;
            string newpath = FormIniz.quadroUnione5000;

            string nameShape2 = newpath + "area_shp.txtx";
            string nameShape2a = newpath + "area_shp.txt";
            // Two sections: land areas and vegetation.
            int nnum = 2;

            ic1 = addfile1_shp(nnum, nameShape2, nameShape2a);



            return ic1;
        }

        /// <summary>
        /// Same rewrite as text_shp, applied to the spot-height geometry point_shp.txtx and written
        /// to point_shp.txt. The input must also hold two lines per shape. Returns 0 in every case.
        /// </summary>
        private int point_shp()
        {
            string newpath = FormIniz.quadroUnione5000;
            char[] words2 = { ':', ',', ';' };
            string[] words;
            string nameShape2 = newpath + "point_shp.txtx";
            string nameShape2a = newpath + "point_shp.txt";
            if (File.Exists(nameShape2))
            {
                System.IO.StreamReader file1 = System.IO.File.OpenText(nameShape2);
                System.IO.StreamWriter file_x = new StreamWriter(nameShape2a);
                string str1 = file1.ReadLine();
                words = str1.Split(words2);

                string str2 = "Shapefile type: MultiPointZ  # of Shape: " + words[2] + "; # of Points; " + words[2] + "\n";



                file_x.Write(str2);
                str1 = file1.ReadLine();
                str1 += "\n";
                file_x.Write(str1);

                int nnum = int.Parse(words[2]);
                for (int i = 0; i < nnum; i++)
                {
                    str1 = file1.ReadLine();
                    str2 = "Shape:" + i.ToString() + ", MultiPointZ nVertices=1, nParts=0" + "\n";

                    file_x.Write(str2);
                    str1 = file1.ReadLine();
                    words = str1.Split(words2);
                    str2 = "Bounds: " + words[1] + " , " + words[2] + " , " + words[1] + " , " + words[2] + "\n";

                    file_x.Write(str2);
                    str2 = "  " + words[1] + " , " + words[2] + "\n";

                    file_x.Write(str2);


                }

                file1.Close();
                file_x.Close();
            }

            return 0;
        }
        public int convertDxf_txt(string file_r)
        {
            CultureInfo culture = new CultureInfo("en-US", false);
            NumberFormatInfo numFormat = culture.NumberFormat;


            return 0;
        }



        /// <summary>
        /// Derives the .shp and .shx names at the last dot of the path. The output goes to
        /// &lt;target&gt;_shp.txtx in the work folder.
        /// </summary>
        public void convert_shp3(string fileName, string target)
        {
            int in1 = fileName.LastIndexOf(".");
            string fileName2 = fileName.Substring(0, in1);
            string fileShp = fileName2 + ".shp";
            string fileShx = fileName2 + ".shx";
            string file_w = FormIniz.quadroUnione5000 + target + "_shp.txtx";
            // convertShp3_txt returns 1 for a bad file code or a record that stops the loop, 2 for
            // a version other than 1000, and 3 for an unnamed shape type. Each code shows a
            // message here, and convert goes on with the next file.
            int exec = convertShp3_txt(fileShp, fileShx, file_w);
            if (exec != 0)
            {
                System.Windows.Forms.MessageBox.Show("errore:  convertShp_txt  " + exec.ToString());
            }
        }
        /// <summary>
        /// Lists a shapefile as text through its .shx index. A first pass over the index adds up a
        /// point figure for the header. A second pass writes the header and the file bounds, then,
        /// for each index entry, the record read from the .shp at that offset. Each record gives a
        /// Shape line, a Bounds line, the part starts when there is more than one part, and one
        /// line per vertex. Returns 0 on success.
        /// </summary>
        private int convertShp3_txt(string file_r, string file_rx, string file_w)
        {

            if (File.Exists(file_w))
            {
                File.Delete(file_w);
            }

            CultureInfo culture = new CultureInfo("en-US", false);
            NumberFormatInfo numFormat = culture.NumberFormat;

            int itot = 0;
            int iret = 0;
            using (BinaryReader myBinReader = new BinaryReader(File.Open(file_rx, FileMode.Open)))
            {

                // The shapefile header integers before the version are big-endian. Reversing the
                // bytes lets BitConverter read them on a little-endian machine. 9994 is the
                // shapefile file code.
                Byte[] bytes2 = myBinReader.ReadBytes(4);
                Array.Reverse(bytes2);
                if (BitConverter.ToInt32(bytes2, 0) != 9994) { return 1; }
                bytes2 = myBinReader.ReadBytes(20);
                bytes2 = myBinReader.ReadBytes(4);
                Array.Reverse(bytes2);
                // File length in 16-bit words. The header is 50 words and each index entry is 4,
                // so a length of 90 gives (90 − 50) / 4 = 10 records.
                int in1 = BitConverter.ToInt32(bytes2, 0);
                int nrec1 = (in1 - 50) / 4;
                int versione = myBinReader.ReadInt32();
                if (versione != 1000) { return 2; }
                // Skips the shape type and the bounding box to reach the first index entry at byte
                // 100.
                bytes2 = myBinReader.ReadBytes(68);


                for (int i1 = 0; i1 < nrec1; i1++)
                {
                    // Each index entry holds an offset, skipped in this pass, and a content
                    // length, both big-endian counts of 16-bit words.
                    bytes2 = myBinReader.ReadBytes(4);
                    bytes2 = myBinReader.ReadBytes(4);
                    Array.Reverse(bytes2);
                    in1 = BitConverter.ToInt32(bytes2, 0);
                    // Example: content length 120 gives (120 − 40) / 16 = 5, and results below
                    // zero count as 0. itot is the sum written as '# of Points' in the header.
                    int nPuntiRec = (in1 - 40) / 16;
                    if (nPuntiRec < 0)
                    {
                        nPuntiRec = 0;
                    }
                    itot += nPuntiRec;
                }



            }



            // The output is created only after the first pass, so an index with a bad file code or
            // version leaves no new file.
            StreamWriter file_x = new StreamWriter(file_w);

            // The header and the records are written only when the .shp exists.
            if (File.Exists(file_r))
            {
                using (BinaryReader myBinReader = new BinaryReader(File.Open(file_rx, FileMode.Open)))
                {

                    Byte[] bytes2 = myBinReader.ReadBytes(4);
                    Array.Reverse(bytes2);
                    if (BitConverter.ToInt32(bytes2, 0) != 9994) { return 1; }
                    bytes2 = myBinReader.ReadBytes(20);
                    bytes2 = myBinReader.ReadBytes(4);
                    Array.Reverse(bytes2);
                    int in1 = BitConverter.ToInt32(bytes2, 0);
                    int nrec1 = (in1 - 50) / 4;
                    int versione = myBinReader.ReadInt32();
                    if (versione != 1000) { return 2; }
                    // Unlike the first pass, this pass reads the shape type, the box, and the Z
                    // and M ranges, all little-endian.
                    int shpType = myBinReader.ReadInt32();
                    double xmin = myBinReader.ReadDouble();
                    double ymin = myBinReader.ReadDouble();
                    double xmax = myBinReader.ReadDouble();
                    double ymax = myBinReader.ReadDouble();
                    double zmin = myBinReader.ReadDouble();
                    double zmax = myBinReader.ReadDouble();
                    double mmin = myBinReader.ReadDouble();
                    double mmax = myBinReader.ReadDouble();
                    string str4 = SHPTypeName(shpType);
                    if (str4.Contains("UnknownShapeType"))
                    {
                        return 3;
                    }
                    str4 = "Shapefile type: ";
                    // Example: 'Shapefile type: ArcZ  # of Shape: 10; # of Points: 37'.
                    // countPoints, addfile_shp and addfile1_shp split this on ':' ',' ';' and take
                    // element 2 as the shape count.
                    str4 = str4 + SHPTypeName(shpType) + "  # of Shape: " + nrec1.ToString() + "; # of Points: " + itot.ToString();
                    file_x.WriteLine(str4);

                    str4 = "File Bounds: ";
                    // F0 rounds to whole units, so 1503456.7 is written as 1503457.
                    string s = xmin.ToString("F0", numFormat);
                    str4 = str4 + s + " , ";
                    s = ymin.ToString("F0", numFormat);
                    str4 = str4 + s + " , ";
                    s = xmax.ToString("F0", numFormat);
                    str4 = str4 + s + " , ";
                    s = ymax.ToString("F0", numFormat);
                    str4 = str4 + s + "  ";
                    file_x.WriteLine(str4);
                    // The .shp is opened separately and positioned from the index for each record.
                    // Records are therefore read in index order, and bytes a branch leaves unread
                    // do not shift the next record.
                    BinaryReader myBinReader3 = new BinaryReader(File.Open(file_r, FileMode.Open));

                    for (int i1 = 0; i1 < nrec1; i1++)
                    {

                        bytes2 = myBinReader.ReadBytes(4);
                        Array.Reverse(bytes2);
                        // The offset is in 16-bit words and is doubled to bytes below. Example: 50
                        // gives byte 100, the first record after the file header.
                        int firstRecOffset = BitConverter.ToInt32(bytes2, 0);
                        bytes2 = myBinReader.ReadBytes(4);
                        Array.Reverse(bytes2);
                        int lunghezzaRec = BitConverter.ToInt32(bytes2, 0);
                        // A length that is negative or larger than the .shp byte length ends the
                        // loop with code 1.
                        if (lunghezzaRec < 0 || lunghezzaRec > myBinReader3.BaseStream.Length)
                        {
                            iret = 1;
                            break;
                        }
                        Byte[] bytesRec = new byte[lunghezzaRec];
                        myBinReader3.BaseStream.Position = 2 * firstRecOffset;
                        // The record number and content length in the record header are read and
                        // not used. The shape type that follows is little-endian.
                        bytes2 = myBinReader3.ReadBytes(4);
                        Array.Reverse(bytes2);
                        int int1 = BitConverter.ToInt32(bytes2, 0);
                        bytes2 = myBinReader3.ReadBytes(4);
                        Array.Reverse(bytes2);
                        int int2 = BitConverter.ToInt32(bytes2, 0);
                        int shpType3 = myBinReader3.ReadInt32();
                        int nread2 = 4;
                        if (shpType3 == SHPT_ARCZ || shpType3 == SHPT_POLYGONZ)
                        {

                            xmin = myBinReader3.ReadDouble();
                            ymin = myBinReader3.ReadDouble();
                            xmax = myBinReader3.ReadDouble();
                            ymax = myBinReader3.ReadDouble();
                            int in2 = myBinReader3.ReadInt32();
                            int shpPoints = myBinReader3.ReadInt32();
                            // fitsInStream checks that the part and vertex arrays can still fit in
                            // the rest of the file before they are allocated. Otherwise the loop
                            // ends with code 1.
                            if (!fitsInStream(myBinReader3, in2, 4) || !fitsInStream(myBinReader3, shpPoints, 16))
                            {
                                iret = 1;
                                break;
                            }
                            nread2 = nread2 + 40;
                            str4 = "Shape:" + i1.ToString() + ", ";
                            str4 = str4 + SHPTypeName(shpType3);
                            str4 = str4 + "  nVertices=" + shpPoints.ToString() + ", nParts=" + in2.ToString();
                            file_x.WriteLine(str4);

                            str4 = " Bounds: ";
                            s = xmin.ToString("F0", numFormat);
                            str4 = str4 + s + " , ";
                            s = ymin.ToString("F0", numFormat);
                            str4 = str4 + s + " , ";
                            s = xmax.ToString("F0", numFormat);
                            str4 = str4 + s + " , ";
                            s = ymax.ToString("F0", numFormat);
                            str4 = str4 + s + "  ";
                            file_x.WriteLine(str4);

                            // Part start indexes into the vertex list. They are written only when
                            // there is more than one part.
                            int[] ints = new int[in2];
                            for (int i2 = 0; i2 < in2; i2++)
                            {
                                ints[i2] = myBinReader3.ReadInt32();
                                nread2 += 4;
                            }
                            if (in2 > 1)
                            {
                                str4 = " nParts: ";
                                for (int i2 = 0; i2 < in2; i2++)
                                { str4 = str4 + ints[i2] + ", "; }
                                file_x.WriteLine(str4);


                            }


                            Point[] coordPoint = new Point[shpPoints];
                            for (int i2 = 0; i2 < shpPoints; i2++)
                            {
                                // The cast truncates toward zero, so a vertex at 1503456.9 is
                                // written 1503456 while the Bounds line rounds to 1503457. Z and M
                                // values after the vertices are not read. The next record is found
                                // by its own offset, so skipping them does not put the reading out
                                // of step.
                                coordPoint[i2].X = (int)myBinReader3.ReadDouble();
                                coordPoint[i2].Y = (int)myBinReader3.ReadDouble();
                                str4 = "    ";
                                str4 = str4 + coordPoint[i2].X.ToString() + " ,   " + coordPoint[i2].Y.ToString() + " ,   ";
                                file_x.WriteLine(str4);

                                nread2 = nread2 + 16;
                            }



                        }
                        else if (shpType3 == SHPT_MULTIPOINTZ)
                        {

                            // MultiPointZ has no parts: the box is followed by the vertex count
                            // and the vertices, so nParts is written as 0.
                            xmin = myBinReader3.ReadDouble();
                            ymin = myBinReader3.ReadDouble();
                            xmax = myBinReader3.ReadDouble();
                            ymax = myBinReader3.ReadDouble();
                            int in2 = myBinReader3.ReadInt32();
                            if (!fitsInStream(myBinReader3, in2, 16))
                            {
                                iret = 1;
                                break;
                            }
                            int in3 = 0;
                            str4 = "Shape:" + i1.ToString() + ", ";
                            str4 = str4 + SHPTypeName(shpType3);
                            str4 = str4 + "  nVertices=" + in2.ToString() + ", nParts=" + in3.ToString();
                            file_x.WriteLine(str4);
                            str4 = " Bounds: ";
                            s = xmin.ToString("F0", numFormat);
                            str4 = str4 + s + " , ";
                            s = ymin.ToString("F0", numFormat);
                            str4 = str4 + s + " , ";
                            s = xmax.ToString("F0", numFormat);
                            str4 = str4 + s + " , ";
                            s = ymax.ToString("F0", numFormat);
                            str4 = str4 + s + "  ";
                            file_x.WriteLine(str4);

                            Point[] coordPoint = new Point[in2];
                            for (int i2 = 0; i2 < in2; i2++)
                            {
                                coordPoint[i2].X = (int)myBinReader3.ReadDouble();
                                coordPoint[i2].Y = (int)myBinReader3.ReadDouble();
                                str4 = "    ";
                                str4 = str4 + coordPoint[i2].X.ToString() + " ,   " + coordPoint[i2].Y.ToString() + " ,   ";
                                file_x.WriteLine(str4);

                                nread2 = nread2 + 16;
                            }

                        }
                        else if (shpType3 == SHPT_POINTZ)
                        {


                            // A PointZ record is read as X, Y and Z. The Bounds line carries X, Y,
                            // Z and 0, and no vertex lines follow, which is the two-line form
                            // text_shp and point_shp read.
                            xmin = myBinReader3.ReadDouble();
                            ymin = myBinReader3.ReadDouble();
                            zmin = myBinReader3.ReadDouble();
                            ymax = 0;

                            int in2 = 1;
                            int in3 = 0;
                            nread2 += 16;
                            str4 = "Shape:" + i1.ToString() + ", ";
                            str4 = str4 + SHPTypeName(shpType3);
                            str4 = str4 + "  nVertices=" + in2.ToString() + ", nParts=" + in3.ToString();
                            file_x.WriteLine(str4);

                            str4 = " Bounds: ";
                            s = xmin.ToString("F0", numFormat);
                            str4 = str4 + s + " , ";
                            s = ymin.ToString("F0", numFormat);
                            str4 = str4 + s + " , ";
                            s = zmin.ToString("F0", numFormat);
                            str4 = str4 + s + " , ";
                            s = ymax.ToString("F0", numFormat);
                            str4 = str4 + s + "  ";
                            file_x.WriteLine(str4);

                        }
                        else
                        {
                            // Any other record type shows a message and ends the loop with code 1.
                            // The lines already written stay in the output.
                            System.Windows.Forms.MessageBox.Show("opzione non prevista");
                            iret = 1;
                            break;

                        }



                    }
                    myBinReader.Close();
                    myBinReader3.Close();
                }
                file_x.Close();
            }


            return iret;

        }

        /// <summary>
        /// Reads a shape listing for its totals. It sets nShapeT to the header's shape count and
        /// nPoints to the sum of nVertices over all shapes. It walks the file by skipping nVertices
        /// + 1 lines after each Shape line: the Bounds line plus the vertices. Returns -1 with a
        /// message when a Shape line has no '=' from position 20 on, leaving nPoints unchanged.
        /// Returns 0 otherwise; when the file is missing, nPoints becomes 0 and nShapeT is left as
        /// it was.
        /// </summary>
        private int countPoints(string file_r)
        {
            int iret = 0;
            int nnum = 0;
            char[] words3 = { ':', ',', ';' };

            if (File.Exists(file_r))
            {



                System.IO.StreamReader file1 = System.IO.File.OpenText(file_r);
                string str1 = file1.ReadLine();
                string[] words = str1.Split(words3);
                // nShapeT is set before the walk, so it holds the header count even when the walk
                // fails.
                int nnumRec = int.Parse(words[2]);
                nShapeT = nnumRec;
                str1 = file1.ReadLine();
                int iUguale = 0;
                int idot = 0;
                string str2 = string.Empty;
                for (int i1 = 0; i1 < nnumRec; i1++)
                {

                    str1 = file1.ReadLine();
                    int nleft = str1.Length;
                    // The search starts at index 20, which falls inside 'nVertices' for these
                    // lines, so it finds that '='. Example: 'Shape:3, ArcZ  nVertices=12,
                    // nParts=1' yields 12 and skips 13 lines.
                    iUguale = str1.IndexOf('=', 20, nleft - 20);
                    idot = 0;
                    if (iUguale > 0)
                    {
                        iUguale++;
                        idot = str1.IndexOf(',', iUguale, nleft - iUguale);
                        int inum1 = int.Parse(str1.Substring(iUguale, idot - iUguale));
                        for (int i2 = 0; i2 <= inum1; i2++)
                        {
                            str1 = file1.ReadLine();
                        }
                        nnum += inum1;
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("countPoints  " + file_r + "  errore");
                        iret = -1;
                        break;
                    }

                }
                file1.Close();

            }


            if (iret < 0)
            {
                return iret;
            }

            nPoints = nnum;


            return iret;
        }

        /// <summary>
        /// Appends one shape listing to file_w line by line, unchanged, and adds its shape count to
        /// nShapeT and its vertex total to nPoints. It walks the shapes the same way countPoints
        /// does. A missing source appends nothing and changes neither count. Returns 0 in every
        /// case, so the callers' checks on its result always pass.
        /// </summary>
        private int addfile_shp(string file_r, string file_w)
        {
            char[] words3 = { ':', ',', ';' };

            int nnum = 0;

            if (File.Exists(file_r))
            {
                System.IO.StreamReader file1 = System.IO.File.OpenText(file_r);
                // AppendText creates file_w when countPoints found no first file, so a merged
                // listing can begin with any of these layers.
                System.IO.StreamWriter file_x = System.IO.File.AppendText(file_w);
                string str1 = file1.ReadLine();
                string[] words = str1.Split(words3);
                str1 += "\n";
                file_x.Write(str1);
                int nnumRec = int.Parse(words[2]);
                // nShapeT grows before the records are copied, so it counts the header's figure
                // even if the walk stops early.
                nShapeT += nnumRec;
                str1 = file1.ReadLine();
                str1 += "\n";
                file_x.Write(str1);
                int iUguale = 0;
                int iVirgola = 0;
                string str2 = string.Empty;

                for (int i1 = 0; i1 < nnumRec; i1++)
                {

                    str1 = file1.ReadLine();
                    str1 += "\n";
                    file_x.Write(str1);
                    // str1 now ends with '\n', so nread includes it. The '=' search still starts
                    // at index 20.
                    int nread = str1.Length;
                    iUguale = str1.IndexOf('=', 20, nread - 20);
                    iVirgola = 0;
                    if (iUguale > 0)
                    {
                        iUguale++;
                        iVirgola = str1.IndexOf(',', iUguale, nread - iUguale);
                        int inum1 = int.Parse(str1.Substring(iUguale, iVirgola - iUguale));
                        for (int i2 = 0; i2 <= inum1; i2++)
                        {
                            str1 = file1.ReadLine();
                            str1 += "\n";
                            file_x.Write(str1);
                        }

                        nnum += inum1;
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("linea2_shp  " + file_r + "  errore");
                        nnum = -1;
                        break;
                    }

                }
                file1.Close();
                file_x.Close();

            }

            nPoints += nnum;
            int iret = 0;
            return iret;
        }
        /// <summary>
        /// Copies the first section of a concatenated shp text file as is. For the remaining
        /// sections, at most nfile - 1, it rewrites each "Shape:" line so numbering continues from
        /// the first section. The header reports nShapeT shapes and nPoints vertices. Returns -1
        /// if the renumbered total differs from nShapeT.
        /// </summary>
        private int addfile1_shp(int nfile, string file_r, string file_w)
        {
            int iret = 0;
            char[] words3 = { ':', ',', ';' };


            System.IO.StreamReader file1 = System.IO.File.OpenText(file_r);
            System.IO.StreamWriter file_x = new StreamWriter(file_w);

            // Keeps the header text up to its first '#', so the type named by the first section
            // stands for the merged file. Example: 'Shapefile type: ArcZ  # of Shape: 10; …'
            // becomes 'Shapefile type: ArcZ  # of Shape: <nShapeT>; # of Points: <nPoints>'.
            string str1 = file1.ReadLine();
            int i1 = str1.IndexOf('#');
            string str2 = str1.Substring(0, i1 + 1);
            str2 = str2 + " of Shape: " + nShapeT.ToString() + "; # of Points: " + nPoints.ToString() + "\n";
            file_x.Write(str2);
            string[] words = str1.Split(words3);
            int nnumRec = int.Parse(words[2]);
            str1 = file1.ReadLine();
            str1 += "\n";
            file_x.Write(str1);

            int nread;
            int num1;
            // First section: lines are copied as they are and walked by the nVertices count, as in
            // countPoints. A Shape line without '=' is copied alone, and the walk goes on.
            for (int i = 0; i < nnumRec; i++)
            {

                str1 = file1.ReadLine();
                str1 += "\n";
                file_x.Write(str1);
                nread = str1.Length;
                num1 = str1.IndexOf('=', 20, nread - 20);
                int iVirgola = 0;
                if (num1 > 0)
                {
                    num1++;
                    iVirgola = str1.IndexOf(',', num1, nread - num1);
                    int inum1 = int.Parse(str1.Substring(num1, iVirgola - num1));
                    for (int i2 = 0; i2 <= inum1; i2++)
                    {
                        str1 = file1.ReadLine();
                        str1 += "\n";
                        file_x.Write(str1);
                    }



                }
            }
            // Numbering of the later sections continues from the first section's shape count.
            int nTotRec = nnumRec;


            for (int i = 1; i < nfile; i++)
            {
                // Skips the section's own header and File Bounds lines. Only its shape count is
                // used. A layer absent from the sheet has no section.
                str1 = file1.ReadLine();
                if (str1 == null)
                {
                    break;
                }
                words = str1.Split(words3);

                nnumRec = int.Parse(words[2]);
                str1 = file1.ReadLine();
                for (int i1b = 0; i1b < nnumRec; i1b++)
                {
                    str1 = file1.ReadLine();
                    words = str1.Split(words3);

                    // 'Shape:0, ArcZ  nVertices=5, nParts=1' splits into 'Shape', '0', ' ArcZ
                    // nVertices=5' and ' nParts=1'. With 10 shapes before it, the line becomes
                    // 'Shape:10, ArcZ  nVertices=5, nParts=1'.
                    str1 = words[0] + ":" + nTotRec.ToString() + "," + words[2] + "," + words[3] + "\n";
                    file_x.Write(str1);
                    nread = str1.Length;
                    num1 = str1.IndexOf('=', 20, nread - 20);
                    int iVirgola = 0;
                    if (num1 > 0)
                    {
                        num1++;
                        iVirgola = str1.IndexOf(',', num1, nread - num1);
                        int inum1 = int.Parse(str1.Substring(num1, iVirgola - num1));
                        for (int i2 = 0; i2 <= inum1; i2++)
                        {
                            str1 = file1.ReadLine();
                            str1 += "\n";
                            file_x.Write(str1);
                        }
                        // nTotRec advances only for Shape lines that carry a vertex count. The
                        // final check compares it with nShapeT.
                        nTotRec++;
                    }
                }
            }
            file1.Close();
            file_x.Close();

            if (nTotRec != nShapeT)
            {
                // MessageBox.Show(text, caption) puts the two counts in the box's title.
                System.Windows.Forms.MessageBox.Show("addfile1_shp_shp: errore  ", nTotRec.ToString() + "  " + nShapeT.ToString());
                iret = -1;
            }

            return iret;
        }




        /// <summary>
        /// True when count items of itemSize bytes can still fit between the stream's position and
        /// its end. Dividing the remaining length, rather than multiplying count, avoids overflow.
        /// Example: with 100 bytes left and itemSize 16, a count of at most 6 passes, and a
        /// negative count is refused.
        /// </summary>
        private static bool fitsInStream(BinaryReader reader, long count, int itemSize)
        {
            long remaining = reader.BaseStream.Length - reader.BaseStream.Position;
            return count >= 0 && count <= remaining / itemSize;
        }

        /// <summary>
        /// Returns the name the text listings use for a shape type code. convertShp3_txt writes it
        /// in the header and Shape lines, and treats 'UnknownShapeType' for the file header's type
        /// as error 3.
        /// </summary>
        private string SHPTypeName(int nSHPType)
        {
            switch (nSHPType)
            {
                case SHPT_NULL:
                    return "NullShape";

                case SHPT_POINT:
                    return "Point";

                case SHPT_ARC:
                    return "Arc";

                case SHPT_POLYGON:
                    return "Polygon";

                case SHPT_MULTIPOINT:
                    return "MultiPoint";

                case SHPT_POINTZ:
                    return "PointZ";

                case SHPT_ARCZ:
                    return "ArcZ";

                case SHPT_POLYGONZ:
                    return "PolygonZ";

                case SHPT_MULTIPOINTZ:
                    return "MultiPointZ";

                case SHPT_POINTM:
                    return "PointM";

                case SHPT_ARCM:
                    return "ArcM";

                case SHPT_POLYGONM:
                    return "PolygonM";

                case SHPT_MULTIPOINTM:
                    return "MultiPointM";

                case SHPT_MULTIPATCH:
                    return "MultiPatch";

            }
            return "UnknownShapeType";
        }






    }
}
