/*
 * Runs the main MDI window: on load it opens FormIniz maximized inside itself and stores itself in
 * formMainQQ. Menu handlers either set static fields on ViewQ (scale, selection type, insertion
 * mode, mouse flags) or open modal dialogs, then redraw the map view held in formViewQQ. A redraw
 * happens only when formViewQQ is non-null and, for dialogs, only when the dialog returns OK. This
 * class only reads formViewQQ, so every redraw and import is skipped while it is null.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Diagnostics;

namespace TorbeVia
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Static so other forms can reach the map view; each use in this class checks it for null
        /// first.
        /// </summary>
        public static  Form formViewQQ = null;
        /// <summary>
        /// Read only after the print dialog closes: when true and the view exists, it is cleared
        /// and the view redrawn once.
        /// </summary>
        public static bool bformViewQQ = false;
        public static Form formMainQQ=null;
        
        public MainWindow()
        
        {
            InitializeComponent(); 
		}
       
        /// <summary>
        /// The child form is given its parent before Show, so it opens inside the MDI client area
        /// enabled by IsMdiContainer; maximizing after Show makes it fill that area.
        /// </summary>
        private void MainWindow_Load(object sender, EventArgs e)
        {
            FormIniz finiz = new FormIniz();
           finiz.MdiParent = this;
            finiz.Show();
            finiz.WindowState = FormWindowState.Maximized;
            // Assigned only after the child has been shown, so anything FormIniz runs during its
            // own Load still sees formMainQQ as null.
            formMainQQ = this;
           }


        #region  gestione menù
        private void salvataggioToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Saving works only when ViewQ.noFilesSelected is exactly 1 and a map view exists; for
            // any other count, 0 included, the item does nothing.
            if (ViewQ.noFilesSelected != 1)
                return;
            if (formViewQQ != null)
            {
                Save asave = new Save();
                asave.SaveFile(this);
            }
        }

        /// <summary>
        /// The print dialog opens even with no map view. Afterwards the view is redrawn only if
        /// bformViewQQ was set, and the flag is reset so the next print does not redraw unless it
        /// is set again.
        /// </summary>
        private void stampaToolStripMenuItem_Click(object sender, EventArgs e)
        {
         Print stampa = new Print();
                  stampa.ShowDialog();
                 if (formViewQQ != null && bformViewQQ)
                {
                    bformViewQQ = false;
                    formViewQQ.Refresh();
                }
                // A form shown with ShowDialog is hidden, not disposed, when it closes, so each
                // dialog here is disposed explicitly after use.
                stampa.Dispose();
      }


        private void unioneMappeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same single-file guard as saving: map merging is offered only when noFilesSelected
            // is 1.
            if (ViewQ.noFilesSelected != 1)
                return;
            var unione = new UnioneDialog();
           
            if (unione.ShowDialog() == DialogResult.OK && formViewQQ != null)
            {

                formViewQQ.Refresh();
            }
            unione.Dispose();
        }
      
        private void lineeToolStripMenuItem_Click(object sender, EventArgs e)
        {

            LineeDialog ele = new LineeDialog();
            
     // Dialogs under Temi share one pattern: the map is redrawn only on OK, so Cancel leaves the
     // display as it was.
     if (DialogResult.OK == ele.ShowDialog() && formViewQQ != null)
            {

                formViewQQ.Refresh();
            }
            ele.Dispose();
        }

        private void areeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AreaDialog are = new AreaDialog();
            if (DialogResult.OK == are.ShowDialog() && formViewQQ != null)
            {

                formViewQQ.Refresh();
            }
            are.Dispose();
        }

        private void puntiToolStripMenuItem_Click(object sender, EventArgs e)
        {
             PointDialog pun = new PointDialog();
            if (DialogResult.OK == pun.ShowDialog() && formViewQQ != null)
            {

                formViewQQ.Refresh();
            }
            pun.Dispose();
        }

        private void testoToolStripMenuItem_Click(object sender, EventArgs e)
        {
             TestoDialog tes = new TestoDialog();
            if (DialogResult.OK == tes.ShowDialog() && formViewQQ != null)
            {

                formViewQQ.Refresh();
            }
            tes.Dispose();
        }

        private void modificaCodiciToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The form is only constructed here; nothing in this handler calls Show or ShowDialog
            // on it.
            Codici2 cod = new Codici2(); 
        }
    

        private void opzioniTratteggioToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Tratteggio ori = new Tratteggio();
            if (DialogResult.OK == ori.ShowDialog() && formViewQQ != null)
            {

                formViewQQ.Refresh();
            }
            ori.Dispose();

        }


        /// <summary>
        /// Each fixed-scale item sets scalaXY to scalaIniziale divided by the scale denominator.
        /// For example, with scalaIniziale 1000, the 1:2000 item gives 0.5 and 1:10000 gives 0.1,
        /// so doubling the denominator halves scalaXY.
        /// </summary>
        private void toolStripMenuItem9_Click(object sender, EventArgs e)
        {
            ViewQ.scalaXY = ViewQ.scalaIniziale / 1000F;
            if (formViewQQ != null)
            {
                formViewQQ.Refresh();
            }

        }

        private void toolStripMenuItem8_Click(object sender, EventArgs e)
        {
            ViewQ.scalaXY = ViewQ.scalaIniziale / 2000F; 
            if (formViewQQ != null)
            {
                formViewQQ.Refresh();
            }

        }

        private void toolStripMenuItem5_Click(object sender, EventArgs e)
        {
            ViewQ.scalaXY = ViewQ.scalaIniziale / 3000F;
            if (formViewQQ != null)
            {
                formViewQQ.Refresh();
            }

        }

        private void toolStripMenuItem6_Click(object sender, EventArgs e)
        {
            ViewQ.scalaXY = ViewQ.scalaIniziale / 4000F;
            if (formViewQQ != null)
            {
                formViewQQ.Refresh();
            }
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            ViewQ.scalaXY = ViewQ.scalaIniziale / 5000F;
            if (formViewQQ != null)
            {
                formViewQQ.Refresh();
            }

        }


        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            ViewQ.scalaXY = ViewQ.scalaIniziale / 7500F;
            if (formViewQQ != null)
            {
                formViewQQ.Refresh();
            }

        }

        private void toolStripMenuItem7_Click(object sender, EventArgs e)
        {
            ViewQ.scalaXY = ViewQ.scalaIniziale / 10000F;
            if (formViewQQ != null)
            {
                formViewQQ.Refresh();
            }

        }

        private void altraScalaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AltraScala alt = new AltraScala();
            alt.ShowDialog();
            // The result is read from alt.DialogResult after the modal call returns, which holds
            // the same value ShowDialog returned.
            if (alt.DialogResult == System.Windows.Forms.DialogResult.OK && formViewQQ != null)
            {
                formViewQQ.Refresh();
            }
            alt.Dispose();

        }
        #endregion
        #region selezioni modifiche

        /// <summary>
        /// Clicking the Selezione header clears all four selection check marks and sets
        /// inserimento_modo to 0, but only when tipo_selezione is 0. Otherwise the marks stay as
        /// they are. The handlers below use codes 1 = area, 2 = line, 3 = text and 4 = symbol.
        /// </summary>
        private void selezioneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //annullamento opzioni area e linea
            if (ViewQ.tipo_selezione == 0)
            {
                this.areeToolStripMenuItem1.Checked = false;
                this.lineeToolStripMenuItem1.Checked = false;
                this.puntiToolStripMenuItem1.Checked = false;
                this.testoToolStripMenuItem1.Checked = false;
                ViewQ.inserimento_modo = 0;
            }
        }

        /// <summary>
        /// Unlike the line, symbol and text items, this sets only the selection type and leaves the
        /// mouse flags untouched.
        /// </summary>
        private void areeToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            ViewQ.tipo_selezione = 1;
            this.areeToolStripMenuItem1.Checked = true;
        }
    

        private void tramiteMouseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each mouse-selection item sets flagMouseDouble to 1 and flagMouseDown to 0 together
            // with its type code.
            ViewQ.tipo_selezione = 2;
            ViewQ.flagMouseDouble = 1;
            ViewQ.flagMouseDown = 0;
            this.lineeToolStripMenuItem1.Checked = true;

        }

        private void tramiteIdentificativoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dlgIdentificativo dlg = new dlgIdentificativo();
            if (dlg.ShowDialog()==DialogResult.OK && formViewQQ !=null)
                formViewQQ.Refresh();
            dlg.Dispose();
        }
        

        private void elencoSentieriToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The static option is set before construction so that the new instance sees 0.
            ElencoSentieri.option = 0;
            ElencoSentieri eleccs = new ElencoSentieri();
            if (eleccs.ShowDialog() == DialogResult.OK && formViewQQ != null)
            {
                formViewQQ.Refresh();
            }
            eleccs.Dispose();
        }

        private void tramiteMouseToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            ViewQ.tipo_selezione = 4;
            ViewQ.flagMouseDouble = 1;
            ViewQ.flagMouseDown = 0;
            this.puntiToolStripMenuItem1.Checked = true;

        }

        private void waypointsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            //elenco dei simboli per selezione
            Waypoints.option = 0;
            Waypoints dssim = new Waypoints();
        }

        private void testoToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            ViewQ.tipo_selezione = 3;
            ViewQ.flagMouseDouble = 1;
            ViewQ.flagMouseDown = 0;
            this.testoToolStripMenuItem1.Checked = true;

        }

        private void aggiuntaElementiToolStripMenuItem_Click(object sender, EventArgs e)
        {           
            // Opening the Aggiunta elementi menu unchecks only the text-insertion item; the other
            // insertion items keep their check marks.
            this.testoToolStripMenuItem2.Checked = false;
        }

        private void areaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Area insertion only shows a message and changes no ViewQ state.
            System.Windows.Forms.MessageBox.Show("non ancora operante");
        }

        /// <summary>
        /// The three line-insertion items act as a radio group by setting Checked by hand. A new
        /// line uses option 5, Select_flag 2, inserimento_modo 1 and resets newPnt to 0.
        /// </summary>
        private void tracciamentoNuovaLineaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ViewQ.option_selected = 5;
            this.tracciamentoNuovaLineaToolStripMenuItem.Checked = true;
            this.ampliamentoUltimaLineaToolStripMenuItem.Checked = false;
            this.importazioneLineaToolStripMenuItem.Checked = false;
            ViewQ.newPnt = 0;
            ViewQ.Select_flag = 2;
            ViewQ.inserimento_modo = 1;
            ViewQ.tipo_selezione = 2;
            ViewQ.initial_flag = 1;
        }

        /// <summary>
        /// Extending the last line uses option 6, Select_flag 1 and inserimento_modo 2. It leaves
        /// newPnt unchanged, unlike starting a new line.
        /// </summary>
        private void ampliamentoUltimaLineaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ViewQ.option_selected = 6;
            this.ampliamentoUltimaLineaToolStripMenuItem.Checked = true;
            this.tracciamentoNuovaLineaToolStripMenuItem.Checked = false;            
            this.importazioneLineaToolStripMenuItem.Checked = false;
            ViewQ.Select_flag = 1;
            ViewQ.inserimento_modo = 2;
            ViewQ.tipo_selezione = 2;
            ViewQ.initial_flag = 1;
            
        }

        /// <summary>
        /// Import changes no ViewQ mode flags; importa_linee runs only when a map view exists, and
        /// is followed by a redraw.
        /// </summary>
        private void importazioneLineaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ampliamentoUltimaLineaToolStripMenuItem.Checked = false;
            this.tracciamentoNuovaLineaToolStripMenuItem.Checked = false;
            this.importazioneLineaToolStripMenuItem.Checked = true;
            if (formViewQQ != null)
            {
                ViewQ.importa_linee();
                formViewQQ.Refresh();
            }
        }

        private void puntoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Symbol and text insertion set Select_flag 0 and insertion mode 1, and show a cross
            // cursor on the map view.
            ViewQ.tipo_selezione = 4;
            ViewQ.Select_flag = 0;
            ViewQ.inserimento_modo = 1;
            if (formViewQQ != null) formViewQQ.Cursor = System.Windows.Forms.Cursors.Cross;
            this.puntoToolStripMenuItem.Checked = true;
           
        }

        private void testoToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // Same settings as symbol insertion except for type code 3 (text).
            ViewQ.tipo_selezione = 3;
            ViewQ.Select_flag = 0;
            ViewQ.inserimento_modo = 1;
            if (formViewQQ != null) formViewQQ.Cursor = System.Windows.Forms.Cursors.Cross;
            this.testoToolStripMenuItem2.Checked = true;
        }

       
        #endregion
        #region gestione GPS
        private void standardVerificaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each GPS handler sets the static option before construction, so the constructor sees
            // the chosen mode; nothing here shows GPS1, GPS2 or GPS3.
            GPS3.option = 1;          // verifica senza riscrittura
            GPS3 gps = new GPS3();
                       
        }

        private void standardInserimentoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GPS3.option = 2;          // verifica con riscrittura
            GPS3 gps = new GPS3();
        }

        private void qstarzVerificaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //Verifica linee
            GPS.option = 3;          // verifica senza riscrittura
            GPS eleg = new GPS();
             // If option reads 0 once the constructor has run, the form is disposed without being
             // shown; otherwise it is shown modally and then disposed.
             if (GPS.option == 0)
             {
                 eleg.Dispose();
                 return; 
             }
             eleg.ShowDialog();
             eleg.Dispose();
        }

        private void qstarzInserimentoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //Inserimento linea
            GPS.option = 4;          // verifica con riscrittura
            GPS eleg = new GPS();
            if (GPS.option == 0)
            {
                eleg.Dispose();
                return;
            }
            eleg.ShowDialog();
            eleg.Dispose();
        }


        #endregion

        #region gestione informazioni
        private void informazioniToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The info and statistics forms are started through their own load method rather than
            // Show or ShowDialog.
            InfoBox infor = new InfoBox();
            infor.load();
        }

        private void statisticheToolStripMenuItem_Click(object sender, EventArgs e)
        {
            stat st = new stat();
            st.load();
        }
        #endregion
        #region generica
        /// <summary>
        /// Redrawing on every resize keeps the map view in step with the main window, including the
        /// maximize done at startup.
        /// </summary>
        private void MainWindow_SizeChanged(object sender, EventArgs e)
        {
            if (formViewQQ != null)
            {
                formViewQQ.Refresh();
            }
        }

        #endregion
        #region gestione waypoitns
        private void verificaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GPS1.option = 1; // verifica senza riscrittura
            GPS1 gps = new GPS1();
        }

        private void inserimentoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GPS1.option = 2; // verifica con riscrittura
            GPS1 gps = new GPS1();
        }

        private void qstarzVerificaToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            //verifica waypoints
           GPS2.option = 1; // verifica senza riscrittura
            GPS2 gps = new GPS2();
        }

        private void qstarzInserimentoToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            //riscrittura waypoints
          GPS2.option = 2; // verifica con riscrittura
            GPS2 gps = new GPS2();
        }

        #endregion

        private void aiutoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A relative name, resolved against the current working directory. The default
            // ProcessStartInfo on this framework starts it through the shell, so the program
            // associated with .doc files opens it; without one (or without the file) Start throws.
            String filename = "TorbeVia Manuale Utenti.doc";
            Process prc = new Process();
            prc.StartInfo = new System.Diagnostics.ProcessStartInfo(filename);
            try
            {
                // Only Win32Exception is caught and reported; any other exception from Start
                // propagates to the caller.
                prc.Start();
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                MessageBox.Show("impossibile aprire " + filename + ": " + ex.Message);
            }
          }
    }
}
