using General.Utilities;
using C1.Win.C1Ribbon;
using DRANEREL.Application;
using DRANEREL.Infrastructure;
using DRANEREL.Settings;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace LatNavNet
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>

        public void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.assignedWellsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tmrQueue = new System.Windows.Forms.Timer(this.components);
            this.tmrStatusBar = new System.Windows.Forms.Timer(this.components);
            this.tmrLicenseExpired = new System.Windows.Forms.Timer(this.components);
            this.btnStandard = new C1.Win.C1Ribbon.RibbonButton();
            this.btnScaleF2100 = new C1.Win.C1Ribbon.RibbonButton();
            this.btnScaleF5100 = new C1.Win.C1Ribbon.RibbonButton();
            this.btnScaleF10100 = new C1.Win.C1Ribbon.RibbonButton();
            this.btnScaleF20100 = new C1.Win.C1Ribbon.RibbonButton();
            this.btnScaleF40100 = new C1.Win.C1Ribbon.RibbonButton();
            this.btnScaleM30 = new C1.Win.C1Ribbon.RibbonButton();
            this.btnScaleM60 = new C1.Win.C1Ribbon.RibbonButton();
            this.btnScaleM120 = new C1.Win.C1Ribbon.RibbonButton();
            this.btnScaleM240 = new C1.Win.C1Ribbon.RibbonButton();
            this.btnScaleM600 = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSeparator1 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.tmrNotifications = new System.Windows.Forms.Timer(this.components);
            this.imlRptTree = new System.Windows.Forms.ImageList(this.components);
            this.c1Ribbon1 = new C1.Win.C1Ribbon.C1Ribbon();
            this.ribbonApplicationMenu1 = new C1.Win.C1Ribbon.RibbonApplicationMenu();
            this.ribbonBottomToolBar1 = new C1.Win.C1Ribbon.RibbonBottomToolBar();
            this.ribbonConfigToolBar1 = new C1.Win.C1Ribbon.RibbonConfigToolBar();
            this.ribbonQat1 = new C1.Win.C1Ribbon.RibbonQat();
            this.btnOpenWDMS = new C1.Win.C1Ribbon.RibbonButton();
            this.btnSurveyReadings = new C1.Win.C1Ribbon.RibbonButton();
            this.btnGammaReadings = new C1.Win.C1Ribbon.RibbonButton();
            this.btnSaveWellToServer = new C1.Win.C1Ribbon.RibbonButton();
            this.btnCreatePDF = new C1.Win.C1Ribbon.RibbonButton();
            this.btnCalculateDipRate = new C1.Win.C1Ribbon.RibbonButton();
            this.btnChangeXAxis = new C1.Win.C1Ribbon.RibbonButton();
            this.btnChangeYAxis = new C1.Win.C1Ribbon.RibbonButton();
            this.btnZoomIn = new C1.Win.C1Ribbon.RibbonButton();
            this.btnZoomOut = new C1.Win.C1Ribbon.RibbonButton();
            this.tabFile = new C1.Win.C1Ribbon.RibbonTab();
            this.WellLateralGroup = new C1.Win.C1Ribbon.RibbonGroup();
            this.btnAssignedWells = new C1.Win.C1Ribbon.RibbonButton();
            this.btnCSImport = new C1.Win.C1Ribbon.RibbonButton();
            this.btnCloseWell = new C1.Win.C1Ribbon.RibbonButton();
            this.btnArchiveToServer = new C1.Win.C1Ribbon.RibbonButton();
            this.btnDeleteWell = new C1.Win.C1Ribbon.RibbonButton();
            this.btnCheckForNewData = new C1.Win.C1Ribbon.RibbonButton();
            this.LicensingGroup = new C1.Win.C1Ribbon.RibbonGroup();
            this.btnCheckoutLicense = new C1.Win.C1Ribbon.RibbonButton();
            this.btnConnect = new C1.Win.C1Ribbon.RibbonButton();
            this.optionsGroup = new C1.Win.C1Ribbon.RibbonGroup();
            this.btnOptions = new C1.Win.C1Ribbon.RibbonButton();
            this.btnExit = new C1.Win.C1Ribbon.RibbonButton();
            this.tabView = new C1.Win.C1Ribbon.RibbonTab();
            this.dataGroup = new C1.Win.C1Ribbon.RibbonGroup();
            this.btnFaults = new C1.Win.C1Ribbon.RibbonButton();
            this.btnOffsetWells = new C1.Win.C1Ribbon.RibbonButton();
            this.btnFormationPenetrations = new C1.Win.C1Ribbon.RibbonButton();
            this.statisicsGroup = new C1.Win.C1Ribbon.RibbonGroup();
            this.lblXValue = new C1.Win.C1Ribbon.RibbonLabel();
            this.lblYValue = new C1.Win.C1Ribbon.RibbonLabel();
            this.tabTools = new C1.Win.C1Ribbon.RibbonTab();
            this.toolsGroup = new C1.Win.C1Ribbon.RibbonGroup();
            this.btnAdjGammaData = new C1.Win.C1Ribbon.RibbonButton();
            this.btnLoadUserData = new C1.Win.C1Ribbon.RibbonButton();
            this.btnSeriesData = new C1.Win.C1Ribbon.RibbonButton();
            this.rbSwitchCorrelation = new C1.Win.C1Ribbon.RibbonButton();
            this.mnuAddCalculatedCurve = new C1.Win.C1Ribbon.RibbonButton();
            this.surveyGroup = new C1.Win.C1Ribbon.RibbonGroup();
            this.btnAddSurvey = new C1.Win.C1Ribbon.RibbonButton();
            this.btnEditSurvey = new C1.Win.C1Ribbon.RibbonButton();
            this.btnPlanData = new C1.Win.C1Ribbon.RibbonButton();
            this.offsetsGroup = new C1.Win.C1Ribbon.RibbonGroup();
            this.btnManipulateOffset = new C1.Win.C1Ribbon.RibbonButton();
            this.calculateGroup = new C1.Win.C1Ribbon.RibbonGroup();
            this.btnCalculateGamma = new C1.Win.C1Ribbon.RibbonButton();
            this.btnCenterlinePlot = new C1.Win.C1Ribbon.RibbonButton();
            this.btnCalculateFormationPenetrations = new C1.Win.C1Ribbon.RibbonButton();
            this.btnDipTest = new C1.Win.C1Ribbon.RibbonButton();
            this.reportsGroup = new C1.Win.C1Ribbon.RibbonGroup();
            this.btnCreateQuickPDF = new C1.Win.C1Ribbon.RibbonButton();
            this.cmdEmailTemplateEdit = new C1.Win.C1Ribbon.RibbonButton();
            this.tabInterpretation = new C1.Win.C1Ribbon.RibbonTab();
            this.ribbonGroup5 = new C1.Win.C1Ribbon.RibbonGroup();
            this.faultsGroup = new C1.Win.C1Ribbon.RibbonGroup();
            this.btnAddFaults = new C1.Win.C1Ribbon.RibbonButton();
            this.btnEditFaults = new C1.Win.C1Ribbon.RibbonButton();
            this.btnRenameFault = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonGroup1 = new C1.Win.C1Ribbon.RibbonGroup();
            this.btnAddEstimatedTops = new C1.Win.C1Ribbon.RibbonButton();
            this.btnEditEstimatedTops = new C1.Win.C1Ribbon.RibbonButton();
            this.btnChangeTarget = new C1.Win.C1Ribbon.RibbonButton();
            this.scaleGroup1 = new C1.Win.C1Ribbon.RibbonGroup();
            this.btnChangeXAxis1 = new C1.Win.C1Ribbon.RibbonButton();
            this.btnChangeYAxis1 = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton11 = new C1.Win.C1Ribbon.RibbonButton();
            this.tabCharts = new C1.Win.C1Ribbon.RibbonTab();
            this.chartGroup = new C1.Win.C1Ribbon.RibbonGroup();
            this.btnCreateChartFromEditor = new C1.Win.C1Ribbon.RibbonButton();
            this.btnDisplayChart = new C1.Win.C1Ribbon.RibbonButton();
            this.btnEditChart = new C1.Win.C1Ribbon.RibbonButton();
            this.btnChangeCurveAppearance = new C1.Win.C1Ribbon.RibbonButton();
            this.btnChangeColorSegments = new C1.Win.C1Ribbon.RibbonButton();
            this.btnRefreshCharts = new C1.Win.C1Ribbon.RibbonButton();
            this.scaleGroup = new C1.Win.C1Ribbon.RibbonGroup();
            this.btnChangeScales = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton1 = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonGroup3 = new C1.Win.C1Ribbon.RibbonGroup();
            this.btnCreateTemplate = new C1.Win.C1Ribbon.RibbonButton();
            this.btnReplaceReports = new C1.Win.C1Ribbon.RibbonButton();
            this.tabDisplay = new C1.Win.C1Ribbon.RibbonTab();
            this.ribbonGroup6 = new C1.Win.C1Ribbon.RibbonGroup();
            this.cmbZoom = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonButton2 = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton3 = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton4 = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton5 = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton6 = new C1.Win.C1Ribbon.RibbonButton();
            this.cbZoomWidthOnly = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonGroup4 = new C1.Win.C1Ribbon.RibbonGroup();
            this.rbchkDisplayDots = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.cbShadeCrossSection = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.cbShowDipOnCrossSection = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonSeparator2 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.cbCanSelectOffset = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.cbShowPointForms = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.cbShowHeader = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.cbShowLegends = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.cbShowLabels = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonGroup7 = new C1.Win.C1Ribbon.RibbonGroup();
            this.btnArrange = new C1.Win.C1Ribbon.RibbonButton();
            this.btnSaveArrange = new C1.Win.C1Ribbon.RibbonButton();
            this.tabLabels = new C1.Win.C1Ribbon.RibbonTab();
            this.labelsGroup = new C1.Win.C1Ribbon.RibbonGroup();
            this.btnEditLabels = new C1.Win.C1Ribbon.RibbonButton();
            this.btnAddFormationLabels = new C1.Win.C1Ribbon.RibbonButton();
            this.btnWaypoints = new C1.Win.C1Ribbon.RibbonButton();
            this.btnDeleteLabel = new C1.Win.C1Ribbon.RibbonButton();
            this.btnRefreshLabels = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonGroup2 = new C1.Win.C1Ribbon.RibbonGroup();
            this.btnAddEditLateralNotes = new C1.Win.C1Ribbon.RibbonButton();
            this.btnAddFreeText = new C1.Win.C1Ribbon.RibbonButton();
            this.tabHelp = new C1.Win.C1Ribbon.RibbonTab();
            this.helpGroup = new C1.Win.C1Ribbon.RibbonGroup();
            this.btnAbout = new C1.Win.C1Ribbon.RibbonButton();
            this.btnEmailLogFiles = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonTopToolBar1 = new C1.Win.C1Ribbon.RibbonTopToolBar();
            this.staStatusBar = new System.Windows.Forms.StatusStrip();
            this.Status = new System.Windows.Forms.ToolStripStatusLabel();
            this.Database = new System.Windows.Forms.ToolStripStatusLabel();
            this.Date = new System.Windows.Forms.ToolStripStatusLabel();
            this.Numlock = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.picWaterMark = new System.Windows.Forms.PictureBox();
            this.dlgOpenPdf = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.c1Ribbon1)).BeginInit();
            this.staStatusBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picWaterMark)).BeginInit();
            this.SuspendLayout();
            // 
            // assignedWellsToolStripMenuItem
            // 
            this.assignedWellsToolStripMenuItem.Name = "assignedWellsToolStripMenuItem";
            resources.ApplyResources(this.assignedWellsToolStripMenuItem, "assignedWellsToolStripMenuItem");
            this.assignedWellsToolStripMenuItem.Click += new System.EventHandler(this.assignedWellsToolStripMenuItem_Click);
            // 
            // tmrQueue
            // 
            this.tmrQueue.Interval = 750;
            this.tmrQueue.Tick += new System.EventHandler(this.tmrQueue_Tick);
            // 
            // tmrStatusBar
            // 
            this.tmrStatusBar.Interval = 2500;
            this.tmrStatusBar.Tick += new System.EventHandler(this.tmrStatusBar_Tick);
            // 
            // btnStandard
            // 
            this.btnStandard.Name = "btnStandard";
            resources.ApplyResources(this.btnStandard, "btnStandard");
            // 
            // btnScaleF2100
            // 
            this.btnScaleF2100.Name = "btnScaleF2100";
            resources.ApplyResources(this.btnScaleF2100, "btnScaleF2100");
            // 
            // btnScaleF5100
            // 
            this.btnScaleF5100.Name = "btnScaleF5100";
            resources.ApplyResources(this.btnScaleF5100, "btnScaleF5100");
            // 
            // btnScaleF10100
            // 
            this.btnScaleF10100.Name = "btnScaleF10100";
            resources.ApplyResources(this.btnScaleF10100, "btnScaleF10100");
            // 
            // btnScaleF20100
            // 
            this.btnScaleF20100.Name = "btnScaleF20100";
            resources.ApplyResources(this.btnScaleF20100, "btnScaleF20100");
            // 
            // btnScaleF40100
            // 
            this.btnScaleF40100.Name = "btnScaleF40100";
            resources.ApplyResources(this.btnScaleF40100, "btnScaleF40100");
            // 
            // btnScaleM30
            // 
            this.btnScaleM30.Name = "btnScaleM30";
            resources.ApplyResources(this.btnScaleM30, "btnScaleM30");
            // 
            // btnScaleM60
            // 
            this.btnScaleM60.Name = "btnScaleM60";
            resources.ApplyResources(this.btnScaleM60, "btnScaleM60");
            // 
            // btnScaleM120
            // 
            this.btnScaleM120.Name = "btnScaleM120";
            resources.ApplyResources(this.btnScaleM120, "btnScaleM120");
            // 
            // btnScaleM240
            // 
            this.btnScaleM240.Name = "btnScaleM240";
            resources.ApplyResources(this.btnScaleM240, "btnScaleM240");
            // 
            // btnScaleM600
            // 
            this.btnScaleM600.Name = "btnScaleM600";
            resources.ApplyResources(this.btnScaleM600, "btnScaleM600");
            // 
            // ribbonSeparator1
            // 
            this.ribbonSeparator1.Name = "ribbonSeparator1";
            // 
            // tmrNotifications
            // 
            this.tmrNotifications.Interval = 5000;
            this.tmrNotifications.Tick += new System.EventHandler(this.tmrNotifications_Tick);
            // 
            // imlRptTree
            // 
            this.imlRptTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlRptTree.ImageStream")));
            this.imlRptTree.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.imlRptTree.Images.SetKeyName(0, "BigL");
            this.imlRptTree.Images.SetKeyName(1, "BigR");
            this.imlRptTree.Images.SetKeyName(2, "BigT");
            this.imlRptTree.Images.SetKeyName(3, "BigC");
            this.imlRptTree.Images.SetKeyName(4, "BigW");
            // 
            // c1Ribbon1
            // 
            this.c1Ribbon1.ApplicationMenuHolder = this.ribbonApplicationMenu1;
            this.c1Ribbon1.AutoSizeElement = C1.Framework.AutoSizeElement.Width;
            this.c1Ribbon1.BottomToolBarHolder = this.ribbonBottomToolBar1;
            this.c1Ribbon1.ChildCaptionInSquareBrackets = true;
            this.c1Ribbon1.ConfigToolBarHolder = this.ribbonConfigToolBar1;
            this.c1Ribbon1.Location = new System.Drawing.Point(0, 0);
            this.c1Ribbon1.Name = "c1Ribbon1";
            this.c1Ribbon1.QatHolder = this.ribbonQat1;
            this.c1Ribbon1.Size = new System.Drawing.Size(1462, 153);
            this.c1Ribbon1.Tabs.Add(this.tabFile);
            this.c1Ribbon1.Tabs.Add(this.tabView);
            this.c1Ribbon1.Tabs.Add(this.tabTools);
            this.c1Ribbon1.Tabs.Add(this.tabInterpretation);
            this.c1Ribbon1.Tabs.Add(this.tabCharts);
            this.c1Ribbon1.Tabs.Add(this.tabDisplay);
            this.c1Ribbon1.Tabs.Add(this.tabLabels);
            this.c1Ribbon1.Tabs.Add(this.tabHelp);
            this.c1Ribbon1.TopToolBarHolder = this.ribbonTopToolBar1;
            this.c1Ribbon1.MinimizedChanged += new System.EventHandler(this.c1Ribbon1_MinimizedChanged);
            // 
            // ribbonApplicationMenu1
            // 
            this.ribbonApplicationMenu1.ColoredButton = C1.Win.C1Ribbon.ColoredButton.Red;
            this.ribbonApplicationMenu1.Name = "ribbonApplicationMenu1";
            this.ribbonApplicationMenu1.Visible = false;
            // 
            // ribbonBottomToolBar1
            // 
            this.ribbonBottomToolBar1.Name = "ribbonBottomToolBar1";
            // 
            // ribbonConfigToolBar1
            // 
            this.ribbonConfigToolBar1.Name = "ribbonConfigToolBar1";
            // 
            // ribbonQat1
            // 
            this.ribbonQat1.HotItemLinks.Add(this.btnOpenWDMS);
            this.ribbonQat1.HotItemLinks.Add(this.btnSurveyReadings);
            this.ribbonQat1.HotItemLinks.Add(this.btnGammaReadings);
            this.ribbonQat1.HotItemLinks.Add(this.btnSaveWellToServer);
            this.ribbonQat1.HotItemLinks.Add(this.btnCreatePDF);
            this.ribbonQat1.HotItemLinks.Add(this.btnCalculateDipRate);
            this.ribbonQat1.HotItemLinks.Add(this.btnChangeXAxis);
            this.ribbonQat1.HotItemLinks.Add(this.btnChangeYAxis);
            this.ribbonQat1.HotItemLinks.Add(this.btnZoomIn);
            this.ribbonQat1.HotItemLinks.Add(this.btnZoomOut);
            this.ribbonQat1.ItemLinks.Add(this.btnOpenWDMS);
            this.ribbonQat1.ItemLinks.Add(this.btnSurveyReadings);
            this.ribbonQat1.ItemLinks.Add(this.btnGammaReadings);
            this.ribbonQat1.ItemLinks.Add(this.btnSaveWellToServer);
            this.ribbonQat1.ItemLinks.Add(this.btnCreatePDF);
            this.ribbonQat1.ItemLinks.Add(this.btnCalculateDipRate);
            this.ribbonQat1.ItemLinks.Add(this.btnChangeXAxis);
            this.ribbonQat1.ItemLinks.Add(this.btnChangeYAxis);
            this.ribbonQat1.ItemLinks.Add(this.btnZoomIn);
            this.ribbonQat1.ItemLinks.Add(this.btnZoomOut);
            this.ribbonQat1.Name = "ribbonQat1";
            // 
            // btnOpenWDMS
            // 
            this.btnOpenWDMS.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnOpenWDMS.LargeImage")));
            this.btnOpenWDMS.Name = "btnOpenWDMS";
            this.btnOpenWDMS.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnOpenWDMS.SmallImage")));
            resources.ApplyResources(this.btnOpenWDMS, "btnOpenWDMS");
            this.btnOpenWDMS.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnOpenWDMS.Click += new System.EventHandler(this.mnuOpenWDMS_Click);
            // 
            // btnSurveyReadings
            // 
            this.btnSurveyReadings.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnSurveyReadings.LargeImage")));
            this.btnSurveyReadings.Name = "btnSurveyReadings";
            this.btnSurveyReadings.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnSurveyReadings.SmallImage")));
            resources.ApplyResources(this.btnSurveyReadings, "btnSurveyReadings");
            this.btnSurveyReadings.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnSurveyReadings.Click += new System.EventHandler(this.mnuViewSurveyReadings_Click);
            // 
            // btnGammaReadings
            // 
            this.btnGammaReadings.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnGammaReadings.LargeImage")));
            this.btnGammaReadings.Name = "btnGammaReadings";
            this.btnGammaReadings.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnGammaReadings.SmallImage")));
            resources.ApplyResources(this.btnGammaReadings, "btnGammaReadings");
            this.btnGammaReadings.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnGammaReadings.Click += new System.EventHandler(this.mnuViewGammaReadings_Click);
            // 
            // btnSaveWellToServer
            // 
            this.btnSaveWellToServer.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnSaveWellToServer.LargeImage")));
            this.btnSaveWellToServer.Name = "btnSaveWellToServer";
            resources.ApplyResources(this.btnSaveWellToServer, "btnSaveWellToServer");
            this.btnSaveWellToServer.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnSaveWellToServer.Click += new System.EventHandler(this.saveWellDataToServerToolStripMenuItem_Click);
            // 
            // btnCreatePDF
            // 
            this.btnCreatePDF.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnCreatePDF.LargeImage")));
            this.btnCreatePDF.Name = "btnCreatePDF";
            this.btnCreatePDF.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnCreatePDF.SmallImage")));
            resources.ApplyResources(this.btnCreatePDF, "btnCreatePDF");
            this.btnCreatePDF.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnCreatePDF.Click += new System.EventHandler(this.btnCreatePDF_Click);
            // 
            // btnCalculateDipRate
            // 
            this.btnCalculateDipRate.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnCalculateDipRate.LargeImage")));
            this.btnCalculateDipRate.Name = "btnCalculateDipRate";
            this.btnCalculateDipRate.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnCalculateDipRate.SmallImage")));
            resources.ApplyResources(this.btnCalculateDipRate, "btnCalculateDipRate");
            this.btnCalculateDipRate.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnCalculateDipRate.Click += new System.EventHandler(this.mnuDiprate_Click);
            // 
            // btnChangeXAxis
            // 
            this.btnChangeXAxis.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnChangeXAxis.LargeImage")));
            this.btnChangeXAxis.Name = "btnChangeXAxis";
            this.btnChangeXAxis.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnChangeXAxis.SmallImage")));
            resources.ApplyResources(this.btnChangeXAxis, "btnChangeXAxis");
            this.btnChangeXAxis.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnChangeXAxis.Click += new System.EventHandler(this.mnuXaxisChange_Click);
            // 
            // btnChangeYAxis
            // 
            this.btnChangeYAxis.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnChangeYAxis.LargeImage")));
            this.btnChangeYAxis.Name = "btnChangeYAxis";
            this.btnChangeYAxis.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnChangeYAxis.SmallImage")));
            resources.ApplyResources(this.btnChangeYAxis, "btnChangeYAxis");
            this.btnChangeYAxis.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnChangeYAxis.Click += new System.EventHandler(this.mnuYaxisChange_Click);
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnZoomIn.LargeImage")));
            this.btnZoomIn.Name = "btnZoomIn";
            resources.ApplyResources(this.btnZoomIn, "btnZoomIn");
            this.btnZoomIn.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnZoomIn.Click += new System.EventHandler(this.mnuZoomIn_Click);
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnZoomOut.LargeImage")));
            this.btnZoomOut.Name = "btnZoomOut";
            resources.ApplyResources(this.btnZoomOut, "btnZoomOut");
            this.btnZoomOut.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnZoomOut.Click += new System.EventHandler(this.mnuZoomOut_Click);
            // 
            // tabFile
            // 
            this.tabFile.Groups.Add(this.WellLateralGroup);
            this.tabFile.Groups.Add(this.LicensingGroup);
            this.tabFile.Groups.Add(this.optionsGroup);
            this.tabFile.Name = "tabFile";
            resources.ApplyResources(this.tabFile, "tabFile");
            // 
            // WellLateralGroup
            // 
            this.WellLateralGroup.Items.Add(this.btnAssignedWells);
            this.WellLateralGroup.Items.Add(this.btnOpenWDMS);
            this.WellLateralGroup.Items.Add(this.btnCSImport);
            this.WellLateralGroup.Items.Add(this.btnCloseWell);
            this.WellLateralGroup.Items.Add(this.btnSaveWellToServer);
            this.WellLateralGroup.Items.Add(this.btnArchiveToServer);
            this.WellLateralGroup.Items.Add(this.btnDeleteWell);
            this.WellLateralGroup.Items.Add(this.btnCheckForNewData);
            this.WellLateralGroup.Name = "WellLateralGroup";
            resources.ApplyResources(this.WellLateralGroup, "WellLateralGroup");
            // 
            // btnAssignedWells
            // 
            this.btnAssignedWells.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnAssignedWells.LargeImage")));
            this.btnAssignedWells.Name = "btnAssignedWells";
            this.btnAssignedWells.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnAssignedWells.SmallImage")));
            resources.ApplyResources(this.btnAssignedWells, "btnAssignedWells");
            this.btnAssignedWells.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnAssignedWells.Click += new System.EventHandler(this.assignedWellsToolStripMenuItem_Click);
            // 
            // btnCSImport
            // 
            this.btnCSImport.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnCSImport.LargeImage")));
            this.btnCSImport.Name = "btnCSImport";
            resources.ApplyResources(this.btnCSImport, "btnCSImport");
            this.btnCSImport.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnCSImport.Click += new System.EventHandler(this.btnCSImport_Click);
            // 
            // btnCloseWell
            // 
            this.btnCloseWell.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnCloseWell.LargeImage")));
            this.btnCloseWell.Name = "btnCloseWell";
            resources.ApplyResources(this.btnCloseWell, "btnCloseWell");
            this.btnCloseWell.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnCloseWell.Click += new System.EventHandler(this.mnuClose_Click);
            // 
            // btnArchiveToServer
            // 
            this.btnArchiveToServer.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnArchiveToServer.LargeImage")));
            this.btnArchiveToServer.Name = "btnArchiveToServer";
            resources.ApplyResources(this.btnArchiveToServer, "btnArchiveToServer");
            this.btnArchiveToServer.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnArchiveToServer.Click += new System.EventHandler(this.archiveWellToServerToolStripMenuItem_Click);
            // 
            // btnDeleteWell
            // 
            this.btnDeleteWell.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnDeleteWell.LargeImage")));
            this.btnDeleteWell.Name = "btnDeleteWell";
            this.btnDeleteWell.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnDeleteWell.SmallImage")));
            resources.ApplyResources(this.btnDeleteWell, "btnDeleteWell");
            this.btnDeleteWell.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnDeleteWell.Click += new System.EventHandler(this.mnuDeleteLateral_Click);
            // 
            // btnCheckForNewData
            // 
            this.btnCheckForNewData.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnCheckForNewData.LargeImage")));
            this.btnCheckForNewData.Name = "btnCheckForNewData";
            this.btnCheckForNewData.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnCheckForNewData.SmallImage")));
            resources.ApplyResources(this.btnCheckForNewData, "btnCheckForNewData");
            this.btnCheckForNewData.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnCheckForNewData.Click += new System.EventHandler(this.btnCheckForNewData_Click);
            // 
            // LicensingGroup
            // 
            this.LicensingGroup.Items.Add(this.btnCheckoutLicense);
            this.LicensingGroup.Items.Add(this.btnConnect);
            this.LicensingGroup.Name = "LicensingGroup";
            resources.ApplyResources(this.LicensingGroup, "LicensingGroup");
            // 
            // btnCheckoutLicense
            // 
            this.btnCheckoutLicense.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnCheckoutLicense.LargeImage")));
            this.btnCheckoutLicense.Name = "btnCheckoutLicense";
            resources.ApplyResources(this.btnCheckoutLicense, "btnCheckoutLicense");
            this.btnCheckoutLicense.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnCheckoutLicense.Click += new System.EventHandler(this.checkoutLicenseToolStripMenuItem_Click);
            // 
            // btnConnect
            // 
            this.btnConnect.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnConnect.LargeImage")));
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnConnect.SmallImage")));
            resources.ApplyResources(this.btnConnect, "btnConnect");
            this.btnConnect.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // optionsGroup
            // 
            this.optionsGroup.Items.Add(this.btnOptions);
            this.optionsGroup.Items.Add(this.btnExit);
            this.optionsGroup.Name = "optionsGroup";
            resources.ApplyResources(this.optionsGroup, "optionsGroup");
            // 
            // btnOptions
            // 
            this.btnOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnOptions.LargeImage")));
            this.btnOptions.Name = "btnOptions";
            resources.ApplyResources(this.btnOptions, "btnOptions");
            this.btnOptions.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnOptions.Click += new System.EventHandler(this.mnuPreferences_Click);
            // 
            // btnExit
            // 
            this.btnExit.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnExit.LargeImage")));
            this.btnExit.Name = "btnExit";
            this.btnExit.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnExit.SmallImage")));
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // tabView
            // 
            this.tabView.Groups.Add(this.dataGroup);
            this.tabView.Groups.Add(this.statisicsGroup);
            this.tabView.Name = "tabView";
            resources.ApplyResources(this.tabView, "tabView");
            // 
            // dataGroup
            // 
            this.dataGroup.Items.Add(this.btnSurveyReadings);
            this.dataGroup.Items.Add(this.btnGammaReadings);
            this.dataGroup.Items.Add(this.btnFaults);
            this.dataGroup.Items.Add(this.btnOffsetWells);
            this.dataGroup.Items.Add(this.btnFormationPenetrations);
            this.dataGroup.Name = "dataGroup";
            resources.ApplyResources(this.dataGroup, "dataGroup");
            // 
            // btnFaults
            // 
            this.btnFaults.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnFaults.LargeImage")));
            this.btnFaults.Name = "btnFaults";
            this.btnFaults.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnFaults.SmallImage")));
            resources.ApplyResources(this.btnFaults, "btnFaults");
            this.btnFaults.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnFaults.Click += new System.EventHandler(this.mnuViewFaults_Click);
            // 
            // btnOffsetWells
            // 
            this.btnOffsetWells.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnOffsetWells.LargeImage")));
            this.btnOffsetWells.Name = "btnOffsetWells";
            this.btnOffsetWells.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnOffsetWells.SmallImage")));
            resources.ApplyResources(this.btnOffsetWells, "btnOffsetWells");
            this.btnOffsetWells.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnOffsetWells.Click += new System.EventHandler(this.mnuViewOffsetWells_Click);
            // 
            // btnFormationPenetrations
            // 
            this.btnFormationPenetrations.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnFormationPenetrations.LargeImage")));
            this.btnFormationPenetrations.Name = "btnFormationPenetrations";
            this.btnFormationPenetrations.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnFormationPenetrations.SmallImage")));
            resources.ApplyResources(this.btnFormationPenetrations, "btnFormationPenetrations");
            this.btnFormationPenetrations.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnFormationPenetrations.Click += new System.EventHandler(this.mnuViewFormPens_Click);
            // 
            // statisicsGroup
            // 
            this.statisicsGroup.Items.Add(this.lblXValue);
            this.statisicsGroup.Items.Add(this.lblYValue);
            this.statisicsGroup.Name = "statisicsGroup";
            resources.ApplyResources(this.statisicsGroup, "statisicsGroup");
            this.statisicsGroup.Visible = false;
            // 
            // lblXValue
            // 
            this.lblXValue.Name = "lblXValue";
            this.lblXValue.Tag = "Y Value";
            resources.ApplyResources(this.lblXValue, "lblXValue");
            // 
            // lblYValue
            // 
            this.lblYValue.Name = "lblYValue";
            this.lblYValue.Tag = "Y Value";
            resources.ApplyResources(this.lblYValue, "lblYValue");
            // 
            // tabTools
            // 
            this.tabTools.Groups.Add(this.toolsGroup);
            this.tabTools.Groups.Add(this.surveyGroup);
            this.tabTools.Groups.Add(this.offsetsGroup);
            this.tabTools.Groups.Add(this.calculateGroup);
            this.tabTools.Groups.Add(this.reportsGroup);
            this.tabTools.Name = "tabTools";
            resources.ApplyResources(this.tabTools, "tabTools");
            // 
            // toolsGroup
            // 
            this.toolsGroup.Items.Add(this.btnAdjGammaData);
            this.toolsGroup.Items.Add(this.btnLoadUserData);
            this.toolsGroup.Items.Add(this.btnSeriesData);
            this.toolsGroup.Items.Add(this.rbSwitchCorrelation);
            this.toolsGroup.Items.Add(this.mnuAddCalculatedCurve);
            this.toolsGroup.Name = "toolsGroup";
            resources.ApplyResources(this.toolsGroup, "toolsGroup");
            // 
            // btnAdjGammaData
            // 
            this.btnAdjGammaData.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnAdjGammaData.LargeImage")));
            this.btnAdjGammaData.Name = "btnAdjGammaData";
            this.btnAdjGammaData.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnAdjGammaData.SmallImage")));
            resources.ApplyResources(this.btnAdjGammaData, "btnAdjGammaData");
            this.btnAdjGammaData.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnAdjGammaData.Click += new System.EventHandler(this.mnuAdjustGamma_Click);
            // 
            // btnLoadUserData
            // 
            this.btnLoadUserData.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnLoadUserData.LargeImage")));
            this.btnLoadUserData.Name = "btnLoadUserData";
            this.btnLoadUserData.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnLoadUserData.SmallImage")));
            resources.ApplyResources(this.btnLoadUserData, "btnLoadUserData");
            this.btnLoadUserData.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnLoadUserData.Click += new System.EventHandler(this.mnuLoadUserData_Click);
            // 
            // btnSeriesData
            // 
            this.btnSeriesData.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnSeriesData.LargeImage")));
            this.btnSeriesData.Name = "btnSeriesData";
            this.btnSeriesData.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnSeriesData.SmallImage")));
            resources.ApplyResources(this.btnSeriesData, "btnSeriesData");
            this.btnSeriesData.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnSeriesData.Click += new System.EventHandler(this.btnSeriesData_Click);
            // 
            // rbSwitchCorrelation
            // 
            this.rbSwitchCorrelation.LargeImage = ((System.Drawing.Image)(resources.GetObject("rbSwitchCorrelation.LargeImage")));
            this.rbSwitchCorrelation.Name = "rbSwitchCorrelation";
            resources.ApplyResources(this.rbSwitchCorrelation, "rbSwitchCorrelation");
            this.rbSwitchCorrelation.SmallImage = ((System.Drawing.Image)(resources.GetObject("rbSwitchCorrelation.SmallImage")));
            this.rbSwitchCorrelation.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.rbSwitchCorrelation.Click += new System.EventHandler(this.rbSwitchCorrelation_Click);
            // 
            // mnuAddCalculatedCurve
            // 
            this.mnuAddCalculatedCurve.LargeImage = ((System.Drawing.Image)(resources.GetObject("mnuAddCalculatedCurve.LargeImage")));
            this.mnuAddCalculatedCurve.Name = "mnuAddCalculatedCurve";
            this.mnuAddCalculatedCurve.SmallImage = ((System.Drawing.Image)(resources.GetObject("mnuAddCalculatedCurve.SmallImage")));
            resources.ApplyResources(this.mnuAddCalculatedCurve, "mnuAddCalculatedCurve");
            this.mnuAddCalculatedCurve.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.mnuAddCalculatedCurve.Click += new System.EventHandler(this.mnuAddCalculatedCurve_Click);
            // 
            // surveyGroup
            // 
            this.surveyGroup.Items.Add(this.btnAddSurvey);
            this.surveyGroup.Items.Add(this.btnEditSurvey);
            this.surveyGroup.Items.Add(this.btnPlanData);
            this.surveyGroup.Name = "surveyGroup";
            resources.ApplyResources(this.surveyGroup, "surveyGroup");
            // 
            // btnAddSurvey
            // 
            this.btnAddSurvey.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnAddSurvey.LargeImage")));
            this.btnAddSurvey.Name = "btnAddSurvey";
            this.btnAddSurvey.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnAddSurvey.SmallImage")));
            resources.ApplyResources(this.btnAddSurvey, "btnAddSurvey");
            this.btnAddSurvey.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnAddSurvey.Click += new System.EventHandler(this.mnuDirectionalAddSurvey_Click);
            // 
            // btnEditSurvey
            // 
            this.btnEditSurvey.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnEditSurvey.LargeImage")));
            this.btnEditSurvey.Name = "btnEditSurvey";
            this.btnEditSurvey.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnEditSurvey.SmallImage")));
            resources.ApplyResources(this.btnEditSurvey, "btnEditSurvey");
            this.btnEditSurvey.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnEditSurvey.Click += new System.EventHandler(this.mnuSurveyEditFull_Click);
            // 
            // btnPlanData
            // 
            this.btnPlanData.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnPlanData.LargeImage")));
            this.btnPlanData.Name = "btnPlanData";
            this.btnPlanData.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnPlanData.SmallImage")));
            resources.ApplyResources(this.btnPlanData, "btnPlanData");
            this.btnPlanData.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnPlanData.Click += new System.EventHandler(this.btnPlanData_Click);
            // 
            // offsetsGroup
            // 
            this.offsetsGroup.Items.Add(this.btnManipulateOffset);
            this.offsetsGroup.Name = "offsetsGroup";
            resources.ApplyResources(this.offsetsGroup, "offsetsGroup");
            // 
            // btnManipulateOffset
            // 
            this.btnManipulateOffset.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnManipulateOffset.LargeImage")));
            this.btnManipulateOffset.Name = "btnManipulateOffset";
            resources.ApplyResources(this.btnManipulateOffset, "btnManipulateOffset");
            this.btnManipulateOffset.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnManipulateOffset.Click += new System.EventHandler(this.mnuManipulateOffsetData_Click);
            // 
            // calculateGroup
            // 
            this.calculateGroup.Items.Add(this.btnCalculateGamma);
            this.calculateGroup.Items.Add(this.btnCenterlinePlot);
            this.calculateGroup.Items.Add(this.btnCalculateFormationPenetrations);
            this.calculateGroup.Items.Add(this.btnDipTest);
            this.calculateGroup.Name = "calculateGroup";
            resources.ApplyResources(this.calculateGroup, "calculateGroup");
            // 
            // btnCalculateGamma
            // 
            this.btnCalculateGamma.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnCalculateGamma.LargeImage")));
            this.btnCalculateGamma.Name = "btnCalculateGamma";
            this.btnCalculateGamma.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnCalculateGamma.SmallImage")));
            resources.ApplyResources(this.btnCalculateGamma, "btnCalculateGamma");
            this.btnCalculateGamma.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnCalculateGamma.Click += new System.EventHandler(this.mnuCalcGammaReadings_Click);
            // 
            // btnCenterlinePlot
            // 
            this.btnCenterlinePlot.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnCenterlinePlot.LargeImage")));
            this.btnCenterlinePlot.Name = "btnCenterlinePlot";
            this.btnCenterlinePlot.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnCenterlinePlot.SmallImage")));
            resources.ApplyResources(this.btnCenterlinePlot, "btnCenterlinePlot");
            this.btnCenterlinePlot.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnCenterlinePlot.Click += new System.EventHandler(this.mnuReportCLPlot_Click);
            // 
            // btnCalculateFormationPenetrations
            // 
            this.btnCalculateFormationPenetrations.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnCalculateFormationPenetrations.LargeImage")));
            this.btnCalculateFormationPenetrations.Name = "btnCalculateFormationPenetrations";
            resources.ApplyResources(this.btnCalculateFormationPenetrations, "btnCalculateFormationPenetrations");
            this.btnCalculateFormationPenetrations.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnCalculateFormationPenetrations.Click += new System.EventHandler(this.btnCalculateFormationPenetrations_Click);
            // 
            // btnDipTest
            // 
            this.btnDipTest.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnDipTest.LargeImage")));
            this.btnDipTest.Name = "btnDipTest";
            resources.ApplyResources(this.btnDipTest, "btnDipTest");
            this.btnDipTest.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnDipTest.Click += new System.EventHandler(this.btnDipTest_Click);
            // 
            // reportsGroup
            // 
            this.reportsGroup.Items.Add(this.btnCreatePDF);
            this.reportsGroup.Items.Add(this.btnCreateQuickPDF);
            this.reportsGroup.Items.Add(this.cmdEmailTemplateEdit);
            this.reportsGroup.Name = "reportsGroup";
            resources.ApplyResources(this.reportsGroup, "reportsGroup");
            // 
            // btnCreateQuickPDF
            // 
            this.btnCreateQuickPDF.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnCreateQuickPDF.LargeImage")));
            this.btnCreateQuickPDF.Name = "btnCreateQuickPDF";
            this.btnCreateQuickPDF.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnCreateQuickPDF.SmallImage")));
            resources.ApplyResources(this.btnCreateQuickPDF, "btnCreateQuickPDF");
            this.btnCreateQuickPDF.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnCreateQuickPDF.Click += new System.EventHandler(this.btnCreateQuickPDF_Click);
            // 
            // cmdEmailTemplateEdit
            // 
            this.cmdEmailTemplateEdit.LargeImage = ((System.Drawing.Image)(resources.GetObject("cmdEmailTemplateEdit.LargeImage")));
            this.cmdEmailTemplateEdit.Name = "cmdEmailTemplateEdit";
            this.cmdEmailTemplateEdit.SmallImage = ((System.Drawing.Image)(resources.GetObject("cmdEmailTemplateEdit.SmallImage")));
            resources.ApplyResources(this.cmdEmailTemplateEdit, "cmdEmailTemplateEdit");
            this.cmdEmailTemplateEdit.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.cmdEmailTemplateEdit.Click += new System.EventHandler(this.cmdEmailTemplateEdit_Click);
            // 
            // tabInterpretation
            // 
            this.tabInterpretation.Groups.Add(this.ribbonGroup5);
            this.tabInterpretation.Groups.Add(this.faultsGroup);
            this.tabInterpretation.Groups.Add(this.ribbonGroup1);
            this.tabInterpretation.Groups.Add(this.scaleGroup1);
            this.tabInterpretation.Name = "tabInterpretation";
            resources.ApplyResources(this.tabInterpretation, "tabInterpretation");
            // 
            // ribbonGroup5
            // 
            this.ribbonGroup5.Items.Add(this.btnCalculateDipRate);
            this.ribbonGroup5.Name = "ribbonGroup5";
            resources.ApplyResources(this.ribbonGroup5, "ribbonGroup5");
            // 
            // faultsGroup
            // 
            this.faultsGroup.Items.Add(this.btnAddFaults);
            this.faultsGroup.Items.Add(this.btnEditFaults);
            this.faultsGroup.Items.Add(this.btnRenameFault);
            this.faultsGroup.Name = "faultsGroup";
            resources.ApplyResources(this.faultsGroup, "faultsGroup");
            // 
            // btnAddFaults
            // 
            this.btnAddFaults.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnAddFaults.LargeImage")));
            this.btnAddFaults.Name = "btnAddFaults";
            resources.ApplyResources(this.btnAddFaults, "btnAddFaults");
            this.btnAddFaults.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnAddFaults.Click += new System.EventHandler(this.mnuAddFaultCut_Click);
            // 
            // btnEditFaults
            // 
            this.btnEditFaults.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnEditFaults.LargeImage")));
            this.btnEditFaults.Name = "btnEditFaults";
            resources.ApplyResources(this.btnEditFaults, "btnEditFaults");
            this.btnEditFaults.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnEditFaults.Click += new System.EventHandler(this.mnuEditFaultCut_Click);
            // 
            // btnRenameFault
            // 
            this.btnRenameFault.Name = "btnRenameFault";
            // 
            // ribbonGroup1
            // 
            this.ribbonGroup1.Items.Add(this.btnAddEstimatedTops);
            this.ribbonGroup1.Items.Add(this.btnEditEstimatedTops);
            this.ribbonGroup1.Items.Add(this.btnChangeTarget);
            this.ribbonGroup1.Name = "ribbonGroup1";
            resources.ApplyResources(this.ribbonGroup1, "ribbonGroup1");
            // 
            // btnAddEstimatedTops
            // 
            this.btnAddEstimatedTops.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnAddEstimatedTops.LargeImage")));
            this.btnAddEstimatedTops.Name = "btnAddEstimatedTops";
            resources.ApplyResources(this.btnAddEstimatedTops, "btnAddEstimatedTops");
            this.btnAddEstimatedTops.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnAddEstimatedTops.Click += new System.EventHandler(this.mnuAddEstimatedTops_Click);
            // 
            // btnEditEstimatedTops
            // 
            this.btnEditEstimatedTops.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnEditEstimatedTops.LargeImage")));
            this.btnEditEstimatedTops.Name = "btnEditEstimatedTops";
            resources.ApplyResources(this.btnEditEstimatedTops, "btnEditEstimatedTops");
            this.btnEditEstimatedTops.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnEditEstimatedTops.Click += new System.EventHandler(this.mnuEditEstimatedTops_Click);
            // 
            // btnChangeTarget
            // 
            this.btnChangeTarget.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnChangeTarget.LargeImage")));
            this.btnChangeTarget.Name = "btnChangeTarget";
            resources.ApplyResources(this.btnChangeTarget, "btnChangeTarget");
            this.btnChangeTarget.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnChangeTarget.Click += new System.EventHandler(this.mnuChangeTargetFormation_Click);
            // 
            // scaleGroup1
            // 
            this.scaleGroup1.Items.Add(this.btnChangeXAxis1);
            this.scaleGroup1.Items.Add(this.btnChangeYAxis1);
            this.scaleGroup1.Items.Add(this.ribbonButton11);
            this.scaleGroup1.Name = "scaleGroup1";
            resources.ApplyResources(this.scaleGroup1, "scaleGroup1");
            // 
            // btnChangeXAxis1
            // 
            this.btnChangeXAxis1.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnChangeXAxis1.LargeImage")));
            this.btnChangeXAxis1.Name = "btnChangeXAxis1";
            this.btnChangeXAxis1.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnChangeXAxis1.SmallImage")));
            resources.ApplyResources(this.btnChangeXAxis1, "btnChangeXAxis1");
            this.btnChangeXAxis1.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnChangeXAxis1.Click += new System.EventHandler(this.mnuXaxisChange_Click);
            // 
            // btnChangeYAxis1
            // 
            this.btnChangeYAxis1.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnChangeYAxis1.LargeImage")));
            this.btnChangeYAxis1.Name = "btnChangeYAxis1";
            this.btnChangeYAxis1.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnChangeYAxis1.SmallImage")));
            resources.ApplyResources(this.btnChangeYAxis1, "btnChangeYAxis1");
            this.btnChangeYAxis1.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnChangeYAxis1.Click += new System.EventHandler(this.mnuYaxisChange_Click);
            // 
            // ribbonButton11
            // 
            this.ribbonButton11.Name = "ribbonButton11";
            // 
            // tabCharts
            // 
            this.tabCharts.Groups.Add(this.chartGroup);
            this.tabCharts.Groups.Add(this.scaleGroup);
            this.tabCharts.Groups.Add(this.ribbonGroup3);
            this.tabCharts.Name = "tabCharts";
            resources.ApplyResources(this.tabCharts, "tabCharts");
            // 
            // chartGroup
            // 
            this.chartGroup.Items.Add(this.btnCreateChartFromEditor);
            this.chartGroup.Items.Add(this.btnDisplayChart);
            this.chartGroup.Items.Add(this.btnEditChart);
            this.chartGroup.Items.Add(this.btnChangeCurveAppearance);
            this.chartGroup.Items.Add(this.btnChangeColorSegments);
            this.chartGroup.Items.Add(this.btnRefreshCharts);
            this.chartGroup.Name = "chartGroup";
            resources.ApplyResources(this.chartGroup, "chartGroup");
            // 
            // btnCreateChartFromEditor
            // 
            this.btnCreateChartFromEditor.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnCreateChartFromEditor.LargeImage")));
            this.btnCreateChartFromEditor.Name = "btnCreateChartFromEditor";
            this.btnCreateChartFromEditor.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnCreateChartFromEditor.SmallImage")));
            resources.ApplyResources(this.btnCreateChartFromEditor, "btnCreateChartFromEditor");
            this.btnCreateChartFromEditor.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnCreateChartFromEditor.Click += new System.EventHandler(this.mnuReportCreate_Click);
            // 
            // btnDisplayChart
            // 
            this.btnDisplayChart.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnDisplayChart.LargeImage")));
            this.btnDisplayChart.Name = "btnDisplayChart";
            this.btnDisplayChart.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnDisplayChart.SmallImage")));
            resources.ApplyResources(this.btnDisplayChart, "btnDisplayChart");
            this.btnDisplayChart.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnDisplayChart.Click += new System.EventHandler(this.mnuReportDisplay_Click);
            // 
            // btnEditChart
            // 
            this.btnEditChart.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnEditChart.LargeImage")));
            this.btnEditChart.Name = "btnEditChart";
            resources.ApplyResources(this.btnEditChart, "btnEditChart");
            this.btnEditChart.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnEditChart.Click += new System.EventHandler(this.mnuReportEdit_Click);
            // 
            // btnChangeCurveAppearance
            // 
            this.btnChangeCurveAppearance.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnChangeCurveAppearance.LargeImage")));
            this.btnChangeCurveAppearance.Name = "btnChangeCurveAppearance";
            resources.ApplyResources(this.btnChangeCurveAppearance, "btnChangeCurveAppearance");
            this.btnChangeCurveAppearance.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnChangeCurveAppearance.Click += new System.EventHandler(this.mnuReportChangeCurveAppearance_Click);
            // 
            // btnChangeColorSegments
            // 
            this.btnChangeColorSegments.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnChangeColorSegments.LargeImage")));
            this.btnChangeColorSegments.Name = "btnChangeColorSegments";
            resources.ApplyResources(this.btnChangeColorSegments, "btnChangeColorSegments");
            this.btnChangeColorSegments.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnChangeColorSegments.Click += new System.EventHandler(this.btnChangeColorSegments_Click);
            // 
            // btnRefreshCharts
            // 
            this.btnRefreshCharts.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnRefreshCharts.LargeImage")));
            this.btnRefreshCharts.Name = "btnRefreshCharts";
            this.btnRefreshCharts.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnRefreshCharts.SmallImage")));
            resources.ApplyResources(this.btnRefreshCharts, "btnRefreshCharts");
            this.btnRefreshCharts.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnRefreshCharts.Click += new System.EventHandler(this.btnRefreshCharts_Click);
            // 
            // scaleGroup
            // 
            this.scaleGroup.Items.Add(this.btnChangeScales);
            this.scaleGroup.Items.Add(this.btnChangeXAxis);
            this.scaleGroup.Items.Add(this.btnChangeYAxis);
            this.scaleGroup.Items.Add(this.ribbonButton1);
            this.scaleGroup.Name = "scaleGroup";
            resources.ApplyResources(this.scaleGroup, "scaleGroup");
            // 
            // btnChangeScales
            // 
            this.btnChangeScales.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnChangeScales.LargeImage")));
            this.btnChangeScales.Name = "btnChangeScales";
            this.btnChangeScales.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnChangeScales.SmallImage")));
            resources.ApplyResources(this.btnChangeScales, "btnChangeScales");
            this.btnChangeScales.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnChangeScales.Click += new System.EventHandler(this.btnChangeScales_Click);
            // 
            // ribbonButton1
            // 
            this.ribbonButton1.Name = "ribbonButton1";
            // 
            // ribbonGroup3
            // 
            this.ribbonGroup3.Items.Add(this.btnCreateTemplate);
            this.ribbonGroup3.Items.Add(this.btnReplaceReports);
            this.ribbonGroup3.Name = "ribbonGroup3";
            resources.ApplyResources(this.ribbonGroup3, "ribbonGroup3");
            // 
            // btnCreateTemplate
            // 
            this.btnCreateTemplate.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnCreateTemplate.LargeImage")));
            this.btnCreateTemplate.Name = "btnCreateTemplate";
            this.btnCreateTemplate.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnCreateTemplate.SmallImage")));
            resources.ApplyResources(this.btnCreateTemplate, "btnCreateTemplate");
            this.btnCreateTemplate.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnCreateTemplate.Click += new System.EventHandler(this.btnCreateTemplate_Click);
            // 
            // btnReplaceReports
            // 
            this.btnReplaceReports.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnReplaceReports.LargeImage")));
            this.btnReplaceReports.Name = "btnReplaceReports";
            this.btnReplaceReports.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnReplaceReports.SmallImage")));
            resources.ApplyResources(this.btnReplaceReports, "btnReplaceReports");
            this.btnReplaceReports.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnReplaceReports.Click += new System.EventHandler(this.btnReplaceReports_Click);
            // 
            // tabDisplay
            // 
            this.tabDisplay.Groups.Add(this.ribbonGroup6);
            this.tabDisplay.Groups.Add(this.ribbonGroup4);
            this.tabDisplay.Groups.Add(this.ribbonGroup7);
            this.tabDisplay.Name = "tabDisplay";
            resources.ApplyResources(this.tabDisplay, "tabDisplay");
            // 
            // ribbonGroup6
            // 
            this.ribbonGroup6.Items.Add(this.btnZoomIn);
            this.ribbonGroup6.Items.Add(this.btnZoomOut);
            this.ribbonGroup6.Items.Add(this.cmbZoom);
            this.ribbonGroup6.Items.Add(this.cbZoomWidthOnly);
            this.ribbonGroup6.Name = "ribbonGroup6";
            resources.ApplyResources(this.ribbonGroup6, "ribbonGroup6");
            // 
            // cmbZoom
            // 
            this.cmbZoom.Items.Add(this.ribbonButton2);
            this.cmbZoom.Items.Add(this.ribbonButton3);
            this.cmbZoom.Items.Add(this.ribbonButton4);
            this.cmbZoom.Items.Add(this.ribbonButton5);
            this.cmbZoom.Items.Add(this.ribbonButton6);
            this.cmbZoom.Name = "cmbZoom";
            this.cmbZoom.SmallImage = ((System.Drawing.Image)(resources.GetObject("cmbZoom.SmallImage")));
            resources.ApplyResources(this.cmbZoom, "cmbZoom");
            this.cmbZoom.ChangeCommitted += new System.EventHandler(this.cmbZoom_ChangeCommitted);
            // 
            // ribbonButton2
            // 
            this.ribbonButton2.Name = "ribbonButton2";
            this.ribbonButton2.Tag = "100";
            resources.ApplyResources(this.ribbonButton2, "ribbonButton2");
            // 
            // ribbonButton3
            // 
            this.ribbonButton3.Name = "ribbonButton3";
            this.ribbonButton3.Tag = "125";
            resources.ApplyResources(this.ribbonButton3, "ribbonButton3");
            // 
            // ribbonButton4
            // 
            this.ribbonButton4.Name = "ribbonButton4";
            this.ribbonButton4.Tag = "150";
            resources.ApplyResources(this.ribbonButton4, "ribbonButton4");
            // 
            // ribbonButton5
            // 
            this.ribbonButton5.Name = "ribbonButton5";
            this.ribbonButton5.Tag = "200";
            resources.ApplyResources(this.ribbonButton5, "ribbonButton5");
            // 
            // ribbonButton6
            // 
            this.ribbonButton6.Name = "ribbonButton6";
            this.ribbonButton6.Tag = "300";
            resources.ApplyResources(this.ribbonButton6, "ribbonButton6");
            // 
            // cbZoomWidthOnly
            // 
            this.cbZoomWidthOnly.Name = "cbZoomWidthOnly";
            resources.ApplyResources(this.cbZoomWidthOnly, "cbZoomWidthOnly");
            this.cbZoomWidthOnly.CheckedChanged += new System.EventHandler(this.cbZoomWidthOnly_CheckedChanged);
            // 
            // ribbonGroup4
            // 
            this.ribbonGroup4.Items.Add(this.rbchkDisplayDots);
            this.ribbonGroup4.Items.Add(this.cbShadeCrossSection);
            this.ribbonGroup4.Items.Add(this.cbShowDipOnCrossSection);
            this.ribbonGroup4.Items.Add(this.ribbonSeparator2);
            this.ribbonGroup4.Items.Add(this.cbCanSelectOffset);
            this.ribbonGroup4.Items.Add(this.cbShowPointForms);
            this.ribbonGroup4.Items.Add(this.cbShowHeader);
            this.ribbonGroup4.Items.Add(this.cbShowLegends);
            this.ribbonGroup4.Items.Add(this.cbShowLabels);
            this.ribbonGroup4.Name = "ribbonGroup4";
            resources.ApplyResources(this.ribbonGroup4, "ribbonGroup4");
            // 
            // rbchkDisplayDots
            // 
            this.rbchkDisplayDots.Name = "rbchkDisplayDots";
            this.rbchkDisplayDots.SmallImage = ((System.Drawing.Image)(resources.GetObject("rbchkDisplayDots.SmallImage")));
            resources.ApplyResources(this.rbchkDisplayDots, "rbchkDisplayDots");
            this.rbchkDisplayDots.CheckedChanged += new System.EventHandler(this.rbchkDisplayDots_CheckedChanged);
            // 
            // cbShadeCrossSection
            // 
            this.cbShadeCrossSection.Checked = true;
            this.cbShadeCrossSection.Name = "cbShadeCrossSection";
            this.cbShadeCrossSection.SmallImage = ((System.Drawing.Image)(resources.GetObject("cbShadeCrossSection.SmallImage")));
            resources.ApplyResources(this.cbShadeCrossSection, "cbShadeCrossSection");
            this.cbShadeCrossSection.CheckedChanged += new System.EventHandler(this.cbShadeCrossSection_CheckedChanged);
            // 
            // cbShowDipOnCrossSection
            // 
            this.cbShowDipOnCrossSection.Checked = true;
            this.cbShowDipOnCrossSection.Name = "cbShowDipOnCrossSection";
            this.cbShowDipOnCrossSection.SmallImage = ((System.Drawing.Image)(resources.GetObject("cbShowDipOnCrossSection.SmallImage")));
            resources.ApplyResources(this.cbShowDipOnCrossSection, "cbShowDipOnCrossSection");
            this.cbShowDipOnCrossSection.CheckedChanged += new System.EventHandler(this.cbShowDipOnCrossSection_CheckedChanged);
            // 
            // ribbonSeparator2
            // 
            this.ribbonSeparator2.Name = "ribbonSeparator2";
            // 
            // cbCanSelectOffset
            // 
            this.cbCanSelectOffset.Checked = true;
            this.cbCanSelectOffset.Name = "cbCanSelectOffset";
            this.cbCanSelectOffset.SmallImage = ((System.Drawing.Image)(resources.GetObject("cbCanSelectOffset.SmallImage")));
            resources.ApplyResources(this.cbCanSelectOffset, "cbCanSelectOffset");
            this.cbCanSelectOffset.CheckedChanged += new System.EventHandler(this.cbCanSelectOffset_CheckedChanged);
            // 
            // cbShowPointForms
            // 
            this.cbShowPointForms.Name = "cbShowPointForms";
            this.cbShowPointForms.SmallImage = ((System.Drawing.Image)(resources.GetObject("cbShowPointForms.SmallImage")));
            resources.ApplyResources(this.cbShowPointForms, "cbShowPointForms");
            this.cbShowPointForms.CheckedChanged += new System.EventHandler(this.cbShowPointForms_CheckedChanged);
            // 
            // cbShowHeader
            // 
            this.cbShowHeader.Checked = true;
            this.cbShowHeader.Name = "cbShowHeader";
            this.cbShowHeader.SmallImage = ((System.Drawing.Image)(resources.GetObject("cbShowHeader.SmallImage")));
            resources.ApplyResources(this.cbShowHeader, "cbShowHeader");
            this.cbShowHeader.CheckedChanged += new System.EventHandler(this.cbShowHeader_CheckedChanged);
            // 
            // cbShowLegends
            // 
            this.cbShowLegends.Name = "cbShowLegends";
            this.cbShowLegends.SmallImage = ((System.Drawing.Image)(resources.GetObject("cbShowLegends.SmallImage")));
            resources.ApplyResources(this.cbShowLegends, "cbShowLegends");
            this.cbShowLegends.CheckedChanged += new System.EventHandler(this.cbShowLegends_CheckedChanged);
            // 
            // cbShowLabels
            // 
            this.cbShowLabels.Checked = true;
            this.cbShowLabels.Name = "cbShowLabels";
            this.cbShowLabels.SmallImage = ((System.Drawing.Image)(resources.GetObject("cbShowLabels.SmallImage")));
            resources.ApplyResources(this.cbShowLabels, "cbShowLabels");
            this.cbShowLabels.CheckedChanged += new System.EventHandler(this.cbShowLabels_CheckedChanged);
            // 
            // ribbonGroup7
            // 
            this.ribbonGroup7.Items.Add(this.btnArrange);
            this.ribbonGroup7.Items.Add(this.btnSaveArrange);
            this.ribbonGroup7.Name = "ribbonGroup7";
            resources.ApplyResources(this.ribbonGroup7, "ribbonGroup7");
            // 
            // btnArrange
            // 
            this.btnArrange.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnArrange.LargeImage")));
            this.btnArrange.Name = "btnArrange";
            resources.ApplyResources(this.btnArrange, "btnArrange");
            this.btnArrange.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnArrange.Click += new System.EventHandler(this.btnArrange_Click);
            // 
            // btnSaveArrange
            // 
            this.btnSaveArrange.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnSaveArrange.LargeImage")));
            this.btnSaveArrange.Name = "btnSaveArrange";
            resources.ApplyResources(this.btnSaveArrange, "btnSaveArrange");
            this.btnSaveArrange.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnSaveArrange.Click += new System.EventHandler(this.btnSaveArrange_Click);
            // 
            // tabLabels
            // 
            this.tabLabels.Groups.Add(this.labelsGroup);
            this.tabLabels.Groups.Add(this.ribbonGroup2);
            this.tabLabels.Name = "tabLabels";
            resources.ApplyResources(this.tabLabels, "tabLabels");
            // 
            // labelsGroup
            // 
            this.labelsGroup.Items.Add(this.btnEditLabels);
            this.labelsGroup.Items.Add(this.btnAddFormationLabels);
            this.labelsGroup.Items.Add(this.btnWaypoints);
            this.labelsGroup.Items.Add(this.btnDeleteLabel);
            this.labelsGroup.Items.Add(this.btnRefreshLabels);
            this.labelsGroup.Name = "labelsGroup";
            resources.ApplyResources(this.labelsGroup, "labelsGroup");
            // 
            // btnEditLabels
            // 
            this.btnEditLabels.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnEditLabels.LargeImage")));
            this.btnEditLabels.Name = "btnEditLabels";
            this.btnEditLabels.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnEditLabels.SmallImage")));
            resources.ApplyResources(this.btnEditLabels, "btnEditLabels");
            this.btnEditLabels.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnEditLabels.Click += new System.EventHandler(this.mnuEditLabels_Click);
            // 
            // btnAddFormationLabels
            // 
            this.btnAddFormationLabels.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnAddFormationLabels.LargeImage")));
            this.btnAddFormationLabels.Name = "btnAddFormationLabels";
            this.btnAddFormationLabels.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnAddFormationLabels.SmallImage")));
            resources.ApplyResources(this.btnAddFormationLabels, "btnAddFormationLabels");
            this.btnAddFormationLabels.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnAddFormationLabels.Click += new System.EventHandler(this.btnAddFormationLabels_Click);
            // 
            // btnWaypoints
            // 
            this.btnWaypoints.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnWaypoints.LargeImage")));
            this.btnWaypoints.Name = "btnWaypoints";
            this.btnWaypoints.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnWaypoints.SmallImage")));
            resources.ApplyResources(this.btnWaypoints, "btnWaypoints");
            this.btnWaypoints.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnWaypoints.Click += new System.EventHandler(this.btnWaypoints_Click);
            // 
            // btnDeleteLabel
            // 
            this.btnDeleteLabel.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnDeleteLabel.LargeImage")));
            this.btnDeleteLabel.Name = "btnDeleteLabel";
            resources.ApplyResources(this.btnDeleteLabel, "btnDeleteLabel");
            this.btnDeleteLabel.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnDeleteLabel.Click += new System.EventHandler(this.mnuDeleteLabel_Click);
            // 
            // btnRefreshLabels
            // 
            this.btnRefreshLabels.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnRefreshLabels.LargeImage")));
            this.btnRefreshLabels.Name = "btnRefreshLabels";
            this.btnRefreshLabels.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnRefreshLabels.SmallImage")));
            resources.ApplyResources(this.btnRefreshLabels, "btnRefreshLabels");
            this.btnRefreshLabels.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnRefreshLabels.Click += new System.EventHandler(this.btnRefreshLabels_Click);
            // 
            // ribbonGroup2
            // 
            this.ribbonGroup2.Items.Add(this.btnAddEditLateralNotes);
            this.ribbonGroup2.Items.Add(this.btnAddFreeText);
            this.ribbonGroup2.Name = "ribbonGroup2";
            resources.ApplyResources(this.ribbonGroup2, "ribbonGroup2");
            // 
            // btnAddEditLateralNotes
            // 
            this.btnAddEditLateralNotes.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnAddEditLateralNotes.LargeImage")));
            this.btnAddEditLateralNotes.Name = "btnAddEditLateralNotes";
            this.btnAddEditLateralNotes.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnAddEditLateralNotes.SmallImage")));
            resources.ApplyResources(this.btnAddEditLateralNotes, "btnAddEditLateralNotes");
            this.btnAddEditLateralNotes.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnAddEditLateralNotes.Click += new System.EventHandler(this.mnuLateralNotes_Click);
            // 
            // btnAddFreeText
            // 
            this.btnAddFreeText.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnAddFreeText.LargeImage")));
            this.btnAddFreeText.Name = "btnAddFreeText";
            this.btnAddFreeText.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnAddFreeText.SmallImage")));
            resources.ApplyResources(this.btnAddFreeText, "btnAddFreeText");
            this.btnAddFreeText.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnAddFreeText.Click += new System.EventHandler(this.mnuReportFreeText_Click);
            // 
            // tabHelp
            // 
            this.tabHelp.Groups.Add(this.helpGroup);
            this.tabHelp.Name = "tabHelp";
            resources.ApplyResources(this.tabHelp, "tabHelp");
            // 
            // helpGroup
            // 
            this.helpGroup.Items.Add(this.btnAbout);
            this.helpGroup.Items.Add(this.btnEmailLogFiles);
            this.helpGroup.Name = "helpGroup";
            resources.ApplyResources(this.helpGroup, "helpGroup");
            // 
            // btnAbout
            // 
            this.btnAbout.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnAbout.LargeImage")));
            this.btnAbout.Name = "btnAbout";
            resources.ApplyResources(this.btnAbout, "btnAbout");
            this.btnAbout.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnAbout.Click += new System.EventHandler(this.mnuAbout_Click);
            // 
            // btnEmailLogFiles
            // 
            this.btnEmailLogFiles.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnEmailLogFiles.LargeImage")));
            this.btnEmailLogFiles.Name = "btnEmailLogFiles";
            this.btnEmailLogFiles.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnEmailLogFiles.SmallImage")));
            resources.ApplyResources(this.btnEmailLogFiles, "btnEmailLogFiles");
            this.btnEmailLogFiles.TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.Overflow;
            this.btnEmailLogFiles.Click += new System.EventHandler(this.btnEmailLogFiles_Click);
            // 
            // ribbonTopToolBar1
            // 
            this.ribbonTopToolBar1.Name = "ribbonTopToolBar1";
            // 
            // staStatusBar
            // 
            this.staStatusBar.AllowMerge = false;
            resources.ApplyResources(this.staStatusBar, "staStatusBar");
            this.staStatusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Status,
            this.Database,
            this.Date,
            this.Numlock,
            this.toolStripProgressBar});
            this.staStatusBar.Name = "staStatusBar";
            this.staStatusBar.SizingGrip = false;
            // 
            // Status
            // 
            resources.ApplyResources(this.Status, "Status");
            this.Status.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.Status.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
            this.Status.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.Status.ForeColor = System.Drawing.Color.Cornsilk;
            this.Status.Margin = new System.Windows.Forms.Padding(0);
            this.Status.Name = "Status";
            // 
            // Database
            // 
            resources.ApplyResources(this.Database, "Database");
            this.Database.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.Database.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
            this.Database.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.Database.Margin = new System.Windows.Forms.Padding(0);
            this.Database.Name = "Database";
            this.Database.Spring = true;
            // 
            // Date
            // 
            resources.ApplyResources(this.Date, "Date");
            this.Date.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.Date.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
            this.Date.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.Date.Margin = new System.Windows.Forms.Padding(0);
            this.Date.Name = "Date";
            this.Date.Spring = true;
            // 
            // Numlock
            // 
            resources.ApplyResources(this.Numlock, "Numlock");
            this.Numlock.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.Numlock.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
            this.Numlock.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.Numlock.Margin = new System.Windows.Forms.Padding(0);
            this.Numlock.Name = "Numlock";
            this.Numlock.Spring = true;
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            resources.ApplyResources(this.toolStripProgressBar, "toolStripProgressBar");
            this.toolStripProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // picWaterMark
            // 
            resources.ApplyResources(this.picWaterMark, "picWaterMark");
            this.picWaterMark.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.picWaterMark.BackgroundImage = global::LatNavNet.Properties.Resources.bg_star_logo_new;
            this.picWaterMark.Name = "picWaterMark";
            this.picWaterMark.TabStop = false;
            // 
            // dlgOpenPdf
            // 
            this.dlgOpenPdf.FileName = "openFileDialog1";
            // 
            // frmMain
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.c1Ribbon1);
            this.Controls.Add(this.staStatusBar);
            this.Controls.Add(this.picWaterMark);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.SystemColors.Control;
            this.IsMdiContainer = true;
            this.Name = "frmMain";
            this.VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Office2013White;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_Closing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_Closed);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Scroll += new System.Windows.Forms.ScrollEventHandler(this.frmMain_Scroll);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.frmMain_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.frmMain_DragEnter);
            this.Resize += new System.EventHandler(this.frmMain_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.c1Ribbon1)).EndInit();
            this.staStatusBar.ResumeLayout(false);
            this.staStatusBar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picWaterMark)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }

}
