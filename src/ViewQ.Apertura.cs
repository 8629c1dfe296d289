/*
 * Opens a sheet into the form and restores the notes attached to it. The constructor records the
 * starting layout, prepares buffered drawing and registers drag-and-drop. openView either hands
 * off to openUnione when the union dialog flag is 3, or runs a chain of readers where each step
 * runs only if the previous returned 0. A message names the failing file, and view state is reset
 * only after every step succeeds. RestoreNoteSentieri parses a '#'-separated notes file, and
 * recuperaCR restores the line breaks in each note's text.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO;

namespace TorbeVia
{
    public partial class ViewQ : Form
    {
        private Point[] PointSelect = new Point[4];

        /// <summary>
        /// Expects a first line whose first field is the record count n, then n lines of
        /// id#denom#note#waypoints#foto. The array gets 50 spare slots, so "3#" gives
        /// no_noteSentieri 3 and max_noteSentieri 53. A non-numeric count or id throws
        /// FormatException, and fewer than five fields throws IndexOutOfRangeException. Otherwise
        /// it returns 0.
        /// </summary>
        private Int32 RestoreNoteSentieri(string fileN)
        {
            char[] sep1 = new char[1] { '#' };
            string[] lettura;
            Int32 i, n;
            using (System.IO.StreamReader f2 = File.OpenText(fileN))
            {
            lettura = f2.ReadLine().Split(sep1);
            n = Int32.Parse(lettura[0]);
            // Replaces the 50-slot array that openView allocated just before.
            vectNote = new NoteSentieri[n + 50];
            no_noteSentieri = n;
            max_noteSentieri = n + 50;

            for (i = 0; i < n; i++)
            {
                lettura = f2.ReadLine().Split(sep1);
                Int32 k = Int32.Parse(lettura[0]);
                vectNote[i].numID = Int32.Parse(lettura[0]);
                vectNote[i].denom = lettura[1];
                // The file is read one line per record, so stored note text cannot hold real line
                // breaks and is decoded here.
                vectNote[i].note = recuperaCR(lettura[2]);
                vectNote[i].waypoints = lettura[3];
                vectNote[i].foto = lettura[4];
            }
            f2.Close();
            }
            return 0;
        }

        /// <summary>
        /// Maps char code 374 to '\n' and 375 to '\r', then rebuilds the string one char at a time,
        /// so "a" + (char)374 + "b" becomes "a\nb". Empty input returns an empty string.
        /// </summary>
        private string recuperaCR(string ss)
        {
            Int32 k;
            char[] cc;
            Int32 nn = ss.Length;
            cc = ss.ToCharArray();
            string ss1;

            for (k = 0; k < nn; k++)
            {
                if (cc[k] == 374) cc[k] = '\n';
                if (cc[k] == 375) cc[k] = '\r';
            }
            ss1 = string.Empty;
            for (k = 0; k < nn; k++)
            {
                ss1 = ss1 + cc[k].ToString();
            }
            

            return ss1;
        }

        public ViewQ() // costruttore
        {
            InitializeComponent();

            
            // Stores button2's distance from the right and bottom edges of the client area,
            // measured before any resize.
            oldPosX2 = this.ClientSize.Width - button2.Location.X;
            oldPosY2 = this.ClientSize.Height - button2.Location.Y;

            oldSize = this.ClientSize;
            scalaIniziale = 0;


            originalPanel1Location = panel1.Location;
            originalPanel1Size = panel1.Size;
            originalPanel2Location = panel2.Location;
            originalPanel2Size = panel2.Size;
            originalPanel3Location = panel3.Location;
            originalPanel3Size = panel3.Size;
                       
            buffer = null;
            // Drawing uses the application's shared buffered-graphics context; no buffer exists
            // yet.
            bufferContext = BufferedGraphicsManager.Current; 

            // The handler is initialized before this form is registered with it.
            DragDropHandler.Initialize();
            DragDropHandler.RegisterControl(this, true, true);
        }

        /// <summary>
        /// Returns 0 on success, otherwise the code from the first step that failed. In the sheet
        /// branch that failure is also shown to the user.
        /// </summary>
        public Int32 openView(string FileName)

        {
            Int32 iret = 0;
            

            if (UnioneDialog.callOpenUnione == 3)
            {
                readViewQ = 1;
                iret =  openUnione();
            }
            else
            {
                
                fileName = FileName;
                // notes and waypoints of the previous sheet are dropped before this one's are read
                vectNote = new NoteSentieri[50]; no_noteSentieri = 0; max_noteSentieri = 50; no_Waypoints = 0;
                iret = readFileLine(FileName);
                if (iret != 0)
                {
                    MessageBox.Show("impossibile leggere il file " + FileName);
                }
                else
                {
                    // file text
                    iret = readFileText(FileName);
                    if (iret != 0)
                    {
                        MessageBox.Show("impossibile leggere il file " + FileName);
                    }
                    else
                    {
                        // file punti
                        iret = readFilePoint(FileName);
                        if (iret != 0)
                        {
                            MessageBox.Show("impossibile leggere il file " + FileName);
                        }
                        else
                        {
                            // file area
                            iret = readFileArea(FileName);
                            if (iret != 0)
                            {
                                MessageBox.Show("impossibile leggere il file " + FileName);
                            }
                            else
                            {
                                string fileN = FormIniz.quadroUnione5000 + "notesentieri.txt";
                                // The path is built by plain concatenation, so quadroUnione5000
                                // must end with a separator. If the file is absent, iret keeps the
                                // 0 from readFileArea and loading goes on.
                                if( System.IO.File.Exists(fileN) ) iret = RestoreNoteSentieri(fileN);
                                if (iret != 0)
                                {
                                    MessageBox.Show("impossibile leggere il file " + fileN);
                                }
                                else
                                {
                                    fileN = FormIniz.quadroUnione5000 + "Waypoints.txt";
                                    // As with the notes file, a missing waypoints file is not
                                    // treated as an error.
                                    if (System.IO.File.Exists(fileN)) iret = RestoreWaypoints(fileN);
                                    if (iret != 0)
                                    {
                                        MessageBox.Show("impossibile leggere il file " + fileN);
                                    }
                                    else
                                    {
                                        // Zoom, cursor mode and line selection return to their
                                        // starting values only for a fully loaded sheet.
                                        scalaXY = 1.0F;
                                        flagCursor = 0;
                                        old_selected_linea = -1;
                                        noFilesSelected = 1;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Logging covers both the union and the sheet branch.
            if (FormIniz.opzione_debug == 1)
            {

                string ss = "iret  = " + iret.ToString();
                FormIniz.track_oper("ViewQ.onpefile", ss);
            }
            

            return iret;
        }
        private void ThreadProcSafe()
        {
            // Runs a message loop for the Attesa form on the calling thread and blocks until that
            // form closes.
            Application.Run(new Attesa());
        }
    }
}
