using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorbeVia
{
    public partial class MainWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.salvataggioToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stampaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.unioneMappeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.temiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lineeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.areeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.puntiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modificaCodiciToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.opzioniTratteggioToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scalaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.altraScalaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selezioneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.areeToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.lineeToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tramiteMouseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tramiteIdentificativoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elencoSentieriToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.puntiToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tramiteMouseToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.waypointsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.testoToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.aggiuntaElementiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.areaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lineaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tracciamentoNuovaLineaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ampliamentoUltimaLineaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importazioneLineaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.puntoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testoToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.gPSToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.standardVerificaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.standardInserimentoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.qstarzVerificaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.qstarzInserimentoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.waypointsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.verificaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.inserimentoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.qstarzVerificaToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.qstarzInserimentoToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.aiutoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.informazioniToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statisticheToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 431);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(632, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.temiToolStripMenuItem,
            this.scalaToolStripMenuItem,
            this.selezioneToolStripMenuItem,
            this.aggiuntaElementiToolStripMenuItem,
            this.gPSToolStripMenuItem1,
            this.waypointsToolStripMenuItem,
            this.toolStripMenuItem1});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(632, 24);
            this.menuStrip1.TabIndex = 3;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.salvataggioToolStripMenuItem,
            this.stampaToolStripMenuItem,
            this.unioneMappeToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // salvataggioToolStripMenuItem
            // 
            this.salvataggioToolStripMenuItem.Name = "salvataggioToolStripMenuItem";
            this.salvataggioToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.salvataggioToolStripMenuItem.Text = "Salvataggio";
            this.salvataggioToolStripMenuItem.Click += new System.EventHandler(this.salvataggioToolStripMenuItem_Click);
            // 
            // stampaToolStripMenuItem
            // 
            this.stampaToolStripMenuItem.Name = "stampaToolStripMenuItem";
            this.stampaToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.stampaToolStripMenuItem.Text = "Stampa";
            this.stampaToolStripMenuItem.Click += new System.EventHandler(this.stampaToolStripMenuItem_Click);
            // 
            // unioneMappeToolStripMenuItem
            // 
            this.unioneMappeToolStripMenuItem.Name = "unioneMappeToolStripMenuItem";
            this.unioneMappeToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.unioneMappeToolStripMenuItem.Text = "Unione mappe";
            this.unioneMappeToolStripMenuItem.Click += new System.EventHandler(this.unioneMappeToolStripMenuItem_Click);
            // 
            // temiToolStripMenuItem
            // 
            this.temiToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lineeToolStripMenuItem,
            this.areeToolStripMenuItem,
            this.puntiToolStripMenuItem,
            this.testoToolStripMenuItem,
            this.modificaCodiciToolStripMenuItem,
            this.opzioniTratteggioToolStripMenuItem});
            this.temiToolStripMenuItem.Name = "temiToolStripMenuItem";
            this.temiToolStripMenuItem.Size = new System.Drawing.Size(45, 20);
            this.temiToolStripMenuItem.Text = "Temi";
            // 
            // lineeToolStripMenuItem
            // 
            this.lineeToolStripMenuItem.Name = "lineeToolStripMenuItem";
            this.lineeToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.lineeToolStripMenuItem.Text = "Linee";
            this.lineeToolStripMenuItem.Click += new System.EventHandler(this.lineeToolStripMenuItem_Click);
            // 
            // areeToolStripMenuItem
            // 
            this.areeToolStripMenuItem.Name = "areeToolStripMenuItem";
            this.areeToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.areeToolStripMenuItem.Text = "Aree";
            this.areeToolStripMenuItem.Click += new System.EventHandler(this.areeToolStripMenuItem_Click);
            // 
            // puntiToolStripMenuItem
            // 
            this.puntiToolStripMenuItem.Name = "puntiToolStripMenuItem";
            this.puntiToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.puntiToolStripMenuItem.Text = "Punti";
            this.puntiToolStripMenuItem.Click += new System.EventHandler(this.puntiToolStripMenuItem_Click);
            // 
            // testoToolStripMenuItem
            // 
            this.testoToolStripMenuItem.Name = "testoToolStripMenuItem";
            this.testoToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.testoToolStripMenuItem.Text = "Testo";
            this.testoToolStripMenuItem.Click += new System.EventHandler(this.testoToolStripMenuItem_Click);
            // 
            // modificaCodiciToolStripMenuItem
            // 
            this.modificaCodiciToolStripMenuItem.Name = "modificaCodiciToolStripMenuItem";
            this.modificaCodiciToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.modificaCodiciToolStripMenuItem.Text = "modifica codici";
            this.modificaCodiciToolStripMenuItem.Click += new System.EventHandler(this.modificaCodiciToolStripMenuItem_Click);
            // 
            // opzioniTratteggioToolStripMenuItem
            // 
            this.opzioniTratteggioToolStripMenuItem.Name = "opzioniTratteggioToolStripMenuItem";
            this.opzioniTratteggioToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.opzioniTratteggioToolStripMenuItem.Text = "opzioni varie";
            this.opzioniTratteggioToolStripMenuItem.Click += new System.EventHandler(this.opzioniTratteggioToolStripMenuItem_Click);
            // 
            // scalaToolStripMenuItem
            // 
            this.scalaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem9,
            this.toolStripMenuItem8,
            this.toolStripMenuItem5,
            this.toolStripMenuItem6,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4,
            this.toolStripMenuItem7,
            this.altraScalaToolStripMenuItem});
            this.scalaToolStripMenuItem.Name = "scalaToolStripMenuItem";
            this.scalaToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
            this.scalaToolStripMenuItem.Text = "Scala";
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(126, 22);
            this.toolStripMenuItem9.Text = "1:1000";
            this.toolStripMenuItem9.Click += new System.EventHandler(this.toolStripMenuItem9_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(126, 22);
            this.toolStripMenuItem8.Text = "1:2000";
            this.toolStripMenuItem8.Click += new System.EventHandler(this.toolStripMenuItem8_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(126, 22);
            this.toolStripMenuItem5.Text = "1:3000";
            this.toolStripMenuItem5.Click += new System.EventHandler(this.toolStripMenuItem5_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(126, 22);
            this.toolStripMenuItem6.Text = "1:4000";
            this.toolStripMenuItem6.Click += new System.EventHandler(this.toolStripMenuItem6_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(126, 22);
            this.toolStripMenuItem3.Text = "1:5000";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(126, 22);
            this.toolStripMenuItem4.Text = "1:7500";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(126, 22);
            this.toolStripMenuItem7.Text = "1:10000";
            this.toolStripMenuItem7.Click += new System.EventHandler(this.toolStripMenuItem7_Click);
            // 
            // altraScalaToolStripMenuItem
            // 
            this.altraScalaToolStripMenuItem.Name = "altraScalaToolStripMenuItem";
            this.altraScalaToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.altraScalaToolStripMenuItem.Text = "altra scala";
            this.altraScalaToolStripMenuItem.Click += new System.EventHandler(this.altraScalaToolStripMenuItem_Click);
            // 
            // selezioneToolStripMenuItem
            // 
            this.selezioneToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.areeToolStripMenuItem1,
            this.lineeToolStripMenuItem1,
            this.puntiToolStripMenuItem1,
            this.testoToolStripMenuItem1});
            this.selezioneToolStripMenuItem.Name = "selezioneToolStripMenuItem";
            this.selezioneToolStripMenuItem.Size = new System.Drawing.Size(68, 20);
            this.selezioneToolStripMenuItem.Text = "Selezione";
            this.selezioneToolStripMenuItem.Click += new System.EventHandler(this.selezioneToolStripMenuItem_Click);
            // 
            // areeToolStripMenuItem1
            // 
            this.areeToolStripMenuItem1.Name = "areeToolStripMenuItem1";
            this.areeToolStripMenuItem1.Size = new System.Drawing.Size(118, 22);
            this.areeToolStripMenuItem1.Text = "Area";
            this.areeToolStripMenuItem1.Click += new System.EventHandler(this.areeToolStripMenuItem1_Click);
            // 
            // lineeToolStripMenuItem1
            // 
            this.lineeToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tramiteMouseToolStripMenuItem,
            this.tramiteIdentificativoToolStripMenuItem,
            this.elencoSentieriToolStripMenuItem});
            this.lineeToolStripMenuItem1.Name = "lineeToolStripMenuItem1";
            this.lineeToolStripMenuItem1.Size = new System.Drawing.Size(118, 22);
            this.lineeToolStripMenuItem1.Text = "Linea";
            // 
            // tramiteMouseToolStripMenuItem
            // 
            this.tramiteMouseToolStripMenuItem.Name = "tramiteMouseToolStripMenuItem";
            this.tramiteMouseToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.tramiteMouseToolStripMenuItem.Text = "tramite mouse";
            this.tramiteMouseToolStripMenuItem.Click += new System.EventHandler(this.tramiteMouseToolStripMenuItem_Click);
            // 
            // tramiteIdentificativoToolStripMenuItem
            // 
            this.tramiteIdentificativoToolStripMenuItem.Name = "tramiteIdentificativoToolStripMenuItem";
            this.tramiteIdentificativoToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.tramiteIdentificativoToolStripMenuItem.Text = "tramite identificativo";
            this.tramiteIdentificativoToolStripMenuItem.Click += new System.EventHandler(this.tramiteIdentificativoToolStripMenuItem_Click);
            // 
            // elencoSentieriToolStripMenuItem
            // 
            this.elencoSentieriToolStripMenuItem.Name = "elencoSentieriToolStripMenuItem";
            this.elencoSentieriToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.elencoSentieriToolStripMenuItem.Text = "elenco sentieri";
            this.elencoSentieriToolStripMenuItem.Click += new System.EventHandler(this.elencoSentieriToolStripMenuItem_Click);
            // 
            // puntiToolStripMenuItem1
            // 
            this.puntiToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tramiteMouseToolStripMenuItem1,
            this.waypointsToolStripMenuItem1});
            this.puntiToolStripMenuItem1.Name = "puntiToolStripMenuItem1";
            this.puntiToolStripMenuItem1.Size = new System.Drawing.Size(118, 22);
            this.puntiToolStripMenuItem1.Text = "Simbolo";
            // 
            // tramiteMouseToolStripMenuItem1
            // 
            this.tramiteMouseToolStripMenuItem1.Name = "tramiteMouseToolStripMenuItem1";
            this.tramiteMouseToolStripMenuItem1.Size = new System.Drawing.Size(166, 22);
            this.tramiteMouseToolStripMenuItem1.Text = "tramite mouse";
            this.tramiteMouseToolStripMenuItem1.Click += new System.EventHandler(this.tramiteMouseToolStripMenuItem1_Click);
            // 
            // waypointsToolStripMenuItem1
            // 
            this.waypointsToolStripMenuItem1.Name = "waypointsToolStripMenuItem1";
            this.waypointsToolStripMenuItem1.Size = new System.Drawing.Size(166, 22);
            this.waypointsToolStripMenuItem1.Text = "elenco waypoints";
            this.waypointsToolStripMenuItem1.Click += new System.EventHandler(this.waypointsToolStripMenuItem1_Click);
            // 
            // testoToolStripMenuItem1
            // 
            this.testoToolStripMenuItem1.Name = "testoToolStripMenuItem1";
            this.testoToolStripMenuItem1.Size = new System.Drawing.Size(118, 22);
            this.testoToolStripMenuItem1.Text = "Testo";
            this.testoToolStripMenuItem1.Click += new System.EventHandler(this.testoToolStripMenuItem1_Click);
            // 
            // aggiuntaElementiToolStripMenuItem
            // 
            this.aggiuntaElementiToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.areaToolStripMenuItem,
            this.lineaToolStripMenuItem,
            this.puntoToolStripMenuItem,
            this.testoToolStripMenuItem2});
            this.aggiuntaElementiToolStripMenuItem.Name = "aggiuntaElementiToolStripMenuItem";
            this.aggiuntaElementiToolStripMenuItem.Size = new System.Drawing.Size(117, 20);
            this.aggiuntaElementiToolStripMenuItem.Text = "Aggiunta elementi";
            this.aggiuntaElementiToolStripMenuItem.Click += new System.EventHandler(this.aggiuntaElementiToolStripMenuItem_Click);
            // 
            // areaToolStripMenuItem
            // 
            this.areaToolStripMenuItem.Name = "areaToolStripMenuItem";
            this.areaToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.areaToolStripMenuItem.Text = "area";
            this.areaToolStripMenuItem.Click += new System.EventHandler(this.areaToolStripMenuItem_Click);
            // 
            // lineaToolStripMenuItem
            // 
            this.lineaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tracciamentoNuovaLineaToolStripMenuItem,
            this.ampliamentoUltimaLineaToolStripMenuItem,
            this.importazioneLineaToolStripMenuItem});
            this.lineaToolStripMenuItem.Name = "lineaToolStripMenuItem";
            this.lineaToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.lineaToolStripMenuItem.Text = "linea";
            // 
            // tracciamentoNuovaLineaToolStripMenuItem
            // 
            this.tracciamentoNuovaLineaToolStripMenuItem.Name = "tracciamentoNuovaLineaToolStripMenuItem";
            this.tracciamentoNuovaLineaToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.tracciamentoNuovaLineaToolStripMenuItem.Text = "tracciamento nuova linea";
            this.tracciamentoNuovaLineaToolStripMenuItem.Click += new System.EventHandler(this.tracciamentoNuovaLineaToolStripMenuItem_Click);
            // 
            // ampliamentoUltimaLineaToolStripMenuItem
            // 
            this.ampliamentoUltimaLineaToolStripMenuItem.Name = "ampliamentoUltimaLineaToolStripMenuItem";
            this.ampliamentoUltimaLineaToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.ampliamentoUltimaLineaToolStripMenuItem.Text = "ampliamento ultima linea";
            this.ampliamentoUltimaLineaToolStripMenuItem.Click += new System.EventHandler(this.ampliamentoUltimaLineaToolStripMenuItem_Click);
            // 
            // importazioneLineaToolStripMenuItem
            // 
            this.importazioneLineaToolStripMenuItem.Name = "importazioneLineaToolStripMenuItem";
            this.importazioneLineaToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.importazioneLineaToolStripMenuItem.Text = "importazione linea";
            this.importazioneLineaToolStripMenuItem.Click += new System.EventHandler(this.importazioneLineaToolStripMenuItem_Click);
            // 
            // puntoToolStripMenuItem
            // 
            this.puntoToolStripMenuItem.Name = "puntoToolStripMenuItem";
            this.puntoToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.puntoToolStripMenuItem.Text = "simbolo / waypoint";
            this.puntoToolStripMenuItem.Click += new System.EventHandler(this.puntoToolStripMenuItem_Click);
            // 
            // testoToolStripMenuItem2
            // 
            this.testoToolStripMenuItem2.Name = "testoToolStripMenuItem2";
            this.testoToolStripMenuItem2.Size = new System.Drawing.Size(177, 22);
            this.testoToolStripMenuItem2.Text = "testo";
            this.testoToolStripMenuItem2.Click += new System.EventHandler(this.testoToolStripMenuItem2_Click);
            // 
            // gPSToolStripMenuItem1
            // 
            this.gPSToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.standardVerificaToolStripMenuItem,
            this.standardInserimentoToolStripMenuItem,
            this.qstarzVerificaToolStripMenuItem,
            this.qstarzInserimentoToolStripMenuItem});
            this.gPSToolStripMenuItem1.Name = "gPSToolStripMenuItem1";
            this.gPSToolStripMenuItem1.Size = new System.Drawing.Size(40, 20);
            this.gPSToolStripMenuItem1.Text = "GPS";
            // 
            // standardVerificaToolStripMenuItem
            // 
            this.standardVerificaToolStripMenuItem.Name = "standardVerificaToolStripMenuItem";
            this.standardVerificaToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.standardVerificaToolStripMenuItem.Text = "Garmin - verifica";
            this.standardVerificaToolStripMenuItem.Click += new System.EventHandler(this.standardVerificaToolStripMenuItem_Click);
            // 
            // standardInserimentoToolStripMenuItem
            // 
            this.standardInserimentoToolStripMenuItem.Name = "standardInserimentoToolStripMenuItem";
            this.standardInserimentoToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.standardInserimentoToolStripMenuItem.Text = "Garmin - inserimento";
            this.standardInserimentoToolStripMenuItem.Click += new System.EventHandler(this.standardInserimentoToolStripMenuItem_Click);
            // 
            // qstarzVerificaToolStripMenuItem
            // 
            this.qstarzVerificaToolStripMenuItem.Name = "qstarzVerificaToolStripMenuItem";
            this.qstarzVerificaToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.qstarzVerificaToolStripMenuItem.Text = "Qstarz - verifica";
            this.qstarzVerificaToolStripMenuItem.Click += new System.EventHandler(this.qstarzVerificaToolStripMenuItem_Click);
            // 
            // qstarzInserimentoToolStripMenuItem
            // 
            this.qstarzInserimentoToolStripMenuItem.Name = "qstarzInserimentoToolStripMenuItem";
            this.qstarzInserimentoToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.qstarzInserimentoToolStripMenuItem.Text = "Qstarz - inserimento";
            this.qstarzInserimentoToolStripMenuItem.Click += new System.EventHandler(this.qstarzInserimentoToolStripMenuItem_Click);
            // 
            // waypointsToolStripMenuItem
            // 
            this.waypointsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.verificaToolStripMenuItem,
            this.inserimentoToolStripMenuItem,
            this.qstarzVerificaToolStripMenuItem1,
            this.qstarzInserimentoToolStripMenuItem1});
            this.waypointsToolStripMenuItem.Name = "waypointsToolStripMenuItem";
            this.waypointsToolStripMenuItem.Size = new System.Drawing.Size(75, 20);
            this.waypointsToolStripMenuItem.Text = "Waypoints";
            // 
            // verificaToolStripMenuItem
            // 
            this.verificaToolStripMenuItem.Name = "verificaToolStripMenuItem";
            this.verificaToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.verificaToolStripMenuItem.Text = "Garmin - verifica";
            this.verificaToolStripMenuItem.Click += new System.EventHandler(this.verificaToolStripMenuItem_Click);
            // 
            // inserimentoToolStripMenuItem
            // 
            this.inserimentoToolStripMenuItem.Name = "inserimentoToolStripMenuItem";
            this.inserimentoToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.inserimentoToolStripMenuItem.Text = "Garmin - inserimento";
            this.inserimentoToolStripMenuItem.Click += new System.EventHandler(this.inserimentoToolStripMenuItem_Click);
            // 
            // qstarzVerificaToolStripMenuItem1
            // 
            this.qstarzVerificaToolStripMenuItem1.Name = "qstarzVerificaToolStripMenuItem1";
            this.qstarzVerificaToolStripMenuItem1.Size = new System.Drawing.Size(187, 22);
            this.qstarzVerificaToolStripMenuItem1.Text = "Qstarz - verifica";
            this.qstarzVerificaToolStripMenuItem1.Click += new System.EventHandler(this.qstarzVerificaToolStripMenuItem1_Click);
            // 
            // qstarzInserimentoToolStripMenuItem1
            // 
            this.qstarzInserimentoToolStripMenuItem1.Name = "qstarzInserimentoToolStripMenuItem1";
            this.qstarzInserimentoToolStripMenuItem1.Size = new System.Drawing.Size(187, 22);
            this.qstarzInserimentoToolStripMenuItem1.Text = "Qstarz - inserimento";
            this.qstarzInserimentoToolStripMenuItem1.Click += new System.EventHandler(this.qstarzInserimentoToolStripMenuItem1_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aiutoToolStripMenuItem,
            this.informazioniToolStripMenuItem,
            this.statisticheToolStripMenuItem});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(40, 20);
            this.toolStripMenuItem1.Text = "Info";
            // 
            // aiutoToolStripMenuItem
            // 
            this.aiutoToolStripMenuItem.Name = "aiutoToolStripMenuItem";
            this.aiutoToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.aiutoToolStripMenuItem.Text = "Guida";
            this.aiutoToolStripMenuItem.Click += new System.EventHandler(this.aiutoToolStripMenuItem_Click);
            // 
            // informazioniToolStripMenuItem
            // 
            this.informazioniToolStripMenuItem.Name = "informazioniToolStripMenuItem";
            this.informazioniToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.informazioniToolStripMenuItem.Text = "Informazioni";
            this.informazioniToolStripMenuItem.Click += new System.EventHandler(this.informazioniToolStripMenuItem_Click);
            // 
            // statisticheToolStripMenuItem
            // 
            this.statisticheToolStripMenuItem.Name = "statisticheToolStripMenuItem";
            this.statisticheToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.statisticheToolStripMenuItem.Text = "statistiche";
            this.statisticheToolStripMenuItem.Click += new System.EventHandler(this.statisticheToolStripMenuItem_Click);
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(632, 453);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainWindow";
            this.Text = "TorbeVia";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.MainWindow_Load);
            this.SizeChanged += new System.EventHandler(this.MainWindow_SizeChanged);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private StatusStrip statusStrip1;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem aiutoToolStripMenuItem;
        private ToolStripMenuItem informazioniToolStripMenuItem;
        private ToolStripMenuItem temiToolStripMenuItem;
        private ToolStripMenuItem lineeToolStripMenuItem;
        private ToolStripMenuItem areeToolStripMenuItem;
        private ToolStripMenuItem puntiToolStripMenuItem;
        private ToolStripMenuItem testoToolStripMenuItem;
        private ToolStripMenuItem scalaToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem toolStripMenuItem6;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem stampaToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem altraScalaToolStripMenuItem;
        private ToolStripMenuItem salvataggioToolStripMenuItem;
        private ToolStripMenuItem selezioneToolStripMenuItem;
        private ToolStripMenuItem areeToolStripMenuItem1;
        private ToolStripMenuItem lineeToolStripMenuItem1;
        private ToolStripMenuItem puntiToolStripMenuItem1;
        private ToolStripMenuItem testoToolStripMenuItem1;
        private ToolStripMenuItem aggiuntaElementiToolStripMenuItem;
        private ToolStripMenuItem areaToolStripMenuItem;
        private ToolStripMenuItem lineaToolStripMenuItem;
        private ToolStripMenuItem puntoToolStripMenuItem;
        private ToolStripMenuItem testoToolStripMenuItem2;
        private ToolStripMenuItem tracciamentoNuovaLineaToolStripMenuItem;
        private ToolStripMenuItem ampliamentoUltimaLineaToolStripMenuItem;
        private ToolStripMenuItem unioneMappeToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem statisticheToolStripMenuItem;
        private ToolStripMenuItem modificaCodiciToolStripMenuItem;
        private ToolStripMenuItem tramiteMouseToolStripMenuItem;
        private ToolStripMenuItem tramiteIdentificativoToolStripMenuItem;
        private ToolStripMenuItem elencoSentieriToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem7;
        private ToolStripMenuItem gPSToolStripMenuItem1;
        private ToolStripMenuItem standardVerificaToolStripMenuItem;
        private ToolStripMenuItem standardInserimentoToolStripMenuItem;
        private ToolStripMenuItem qstarzVerificaToolStripMenuItem;
        private ToolStripMenuItem qstarzInserimentoToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem8;
        private ToolStripMenuItem importazioneLineaToolStripMenuItem;

        private ToolStripMenuItem waypointsToolStripMenuItem;
        private ToolStripMenuItem verificaToolStripMenuItem;
        private ToolStripMenuItem inserimentoToolStripMenuItem;
        private ToolStripMenuItem tramiteMouseToolStripMenuItem1;
        private ToolStripMenuItem waypointsToolStripMenuItem1;
        private ToolStripMenuItem qstarzVerificaToolStripMenuItem1;
        private ToolStripMenuItem qstarzInserimentoToolStripMenuItem1;
        private ToolStripMenuItem opzioniTratteggioToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem9;
       
    }
}
