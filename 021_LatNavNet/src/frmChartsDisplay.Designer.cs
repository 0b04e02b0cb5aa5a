namespace LatNavNet
{
    partial class frmChartsDisplay
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmChartsDisplay));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.mnuOffsetContext = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuDepthOffset = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuAddFormation = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuManipulate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.addLabelToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteLabelOffset = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuChangeAppearanceOffset = new System.Windows.Forms.ToolStripMenuItem();
            this.changeColorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.redToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.blueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.greenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cyanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.magentaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.blackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGammaContext = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuDepthGamma = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.adjustFormationDipToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startMDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.endMDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addFaultToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.addLabelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteLabelGamma = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuChangeAppearanceGamma = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuChangeColors = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCopySegmentColors = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRemoveSegmentColors = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.resetDipFromHereToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCharts = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuXY = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuExportToImage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.addLabelToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteLabelCharts = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuChangeAppearance = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCopyColorsFromTSP2 = new System.Windows.Forms.ToolStripMenuItem();
            this.removeSegmentColorsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.adjustScaleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quickAdjustToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.xToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setMinXTo = new System.Windows.Forms.ToolStripMenuItem();
            this.txtMinXCurrent = new System.Windows.Forms.ToolStripTextBox();
            this.txtXMin = new System.Windows.Forms.ToolStripTextBox();
            this.setMinXMin = new System.Windows.Forms.ToolStripMenuItem();
            this.setXMaxTo = new System.Windows.Forms.ToolStripMenuItem();
            this.txtMaxXCurrent = new System.Windows.Forms.ToolStripTextBox();
            this.txtXMax = new System.Windows.Forms.ToolStripTextBox();
            this.setMaxXMax = new System.Windows.Forms.ToolStripMenuItem();
            this.yToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setMinY = new System.Windows.Forms.ToolStripMenuItem();
            this.txtMinYCurrent = new System.Windows.Forms.ToolStripTextBox();
            this.txtYMin = new System.Windows.Forms.ToolStripTextBox();
            this.setMinYMin = new System.Windows.Forms.ToolStripMenuItem();
            this.setMaxY = new System.Windows.Forms.ToolStripMenuItem();
            this.txtMaxYCurrent = new System.Windows.Forms.ToolStripTextBox();
            this.txtYMax = new System.Windows.Forms.ToolStripTextBox();
            this.setMaxYMax = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.splCharts = new System.Windows.Forms.SplitContainer();
            this.pnlHorizontalCharts = new System.Windows.Forms.TableLayoutPanel();
            this.pnlVerticalCharts = new System.Windows.Forms.TableLayoutPanel();
            this.mnuOffsetContext.SuspendLayout();
            this.mnuGammaContext.SuspendLayout();
            this.mnuCharts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splCharts)).BeginInit();
            this.splCharts.Panel1.SuspendLayout();
            this.splCharts.Panel2.SuspendLayout();
            this.splCharts.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnuOffsetContext
            // 
            this.mnuOffsetContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDepthOffset,
            this.toolStripSeparator6,
            this.mnuAddFormation,
            this.toolStripSeparator2,
            this.mnuManipulate,
            this.toolStripSeparator1,
            this.addLabelToolStripMenuItem1,
            this.mnuDeleteLabelOffset,
            this.mnuChangeAppearanceOffset,
            this.changeColorToolStripMenuItem});
            this.mnuOffsetContext.Name = "mnuContext";
            this.mnuOffsetContext.Size = new System.Drawing.Size(191, 176);
            // 
            // mnuDepthOffset
            // 
            this.mnuDepthOffset.Enabled = false;
            this.mnuDepthOffset.Name = "mnuDepthOffset";
            this.mnuDepthOffset.Size = new System.Drawing.Size(190, 22);
            this.mnuDepthOffset.Text = "toolStripMenuItem2";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(187, 6);
            // 
            // mnuAddFormation
            // 
            this.mnuAddFormation.Name = "mnuAddFormation";
            this.mnuAddFormation.Size = new System.Drawing.Size(190, 22);
            this.mnuAddFormation.Text = "Add Formation...";
            this.mnuAddFormation.Click += new System.EventHandler(this.mnuAddFormation_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(187, 6);
            // 
            // mnuManipulate
            // 
            this.mnuManipulate.Name = "mnuManipulate";
            this.mnuManipulate.Size = new System.Drawing.Size(190, 22);
            this.mnuManipulate.Text = "Manipulate...";
            this.mnuManipulate.Click += new System.EventHandler(this.mnuManipulate_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(187, 6);
            // 
            // addLabelToolStripMenuItem1
            // 
            this.addLabelToolStripMenuItem1.Name = "addLabelToolStripMenuItem1";
            this.addLabelToolStripMenuItem1.Size = new System.Drawing.Size(190, 22);
            this.addLabelToolStripMenuItem1.Text = "Add Label...";
            this.addLabelToolStripMenuItem1.Click += new System.EventHandler(this.addLabelToolStripMenuItem1_Click);
            // 
            // mnuDeleteLabelOffset
            // 
            this.mnuDeleteLabelOffset.Name = "mnuDeleteLabelOffset";
            this.mnuDeleteLabelOffset.Size = new System.Drawing.Size(190, 22);
            this.mnuDeleteLabelOffset.Text = "Delete Label";
            this.mnuDeleteLabelOffset.Click += new System.EventHandler(this.mnuDeleteLabelOffset_Click);
            // 
            // mnuChangeAppearanceOffset
            // 
            this.mnuChangeAppearanceOffset.Name = "mnuChangeAppearanceOffset";
            this.mnuChangeAppearanceOffset.Size = new System.Drawing.Size(190, 22);
            this.mnuChangeAppearanceOffset.Text = "Change Appearance...";
            this.mnuChangeAppearanceOffset.Click += new System.EventHandler(this.mnuChangeAppearanceOffset_Click);
            // 
            // changeColorToolStripMenuItem
            // 
            this.changeColorToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.redToolStripMenuItem,
            this.blueToolStripMenuItem,
            this.greenToolStripMenuItem,
            this.cyanToolStripMenuItem,
            this.magentaToolStripMenuItem,
            this.blackToolStripMenuItem});
            this.changeColorToolStripMenuItem.Name = "changeColorToolStripMenuItem";
            this.changeColorToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.changeColorToolStripMenuItem.Text = "Change Color";
            // 
            // redToolStripMenuItem
            // 
            this.redToolStripMenuItem.Name = "redToolStripMenuItem";
            this.redToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.redToolStripMenuItem.Text = "Red";
            this.redToolStripMenuItem.Click += new System.EventHandler(this.mnuChangeOffsetColor_Click);
            // 
            // blueToolStripMenuItem
            // 
            this.blueToolStripMenuItem.Name = "blueToolStripMenuItem";
            this.blueToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.blueToolStripMenuItem.Text = "Blue";
            this.blueToolStripMenuItem.Click += new System.EventHandler(this.mnuChangeOffsetColor_Click);
            // 
            // greenToolStripMenuItem
            // 
            this.greenToolStripMenuItem.Name = "greenToolStripMenuItem";
            this.greenToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.greenToolStripMenuItem.Text = "Green";
            this.greenToolStripMenuItem.Click += new System.EventHandler(this.mnuChangeOffsetColor_Click);
            // 
            // cyanToolStripMenuItem
            // 
            this.cyanToolStripMenuItem.Name = "cyanToolStripMenuItem";
            this.cyanToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.cyanToolStripMenuItem.Text = "Cyan";
            this.cyanToolStripMenuItem.Click += new System.EventHandler(this.mnuChangeOffsetColor_Click);
            // 
            // magentaToolStripMenuItem
            // 
            this.magentaToolStripMenuItem.Name = "magentaToolStripMenuItem";
            this.magentaToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.magentaToolStripMenuItem.Text = "Magenta";
            this.magentaToolStripMenuItem.Click += new System.EventHandler(this.mnuChangeOffsetColor_Click);
            // 
            // blackToolStripMenuItem
            // 
            this.blackToolStripMenuItem.Name = "blackToolStripMenuItem";
            this.blackToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.blackToolStripMenuItem.Text = "Black";
            this.blackToolStripMenuItem.Click += new System.EventHandler(this.mnuChangeOffsetColor_Click);
            // 
            // mnuGammaContext
            // 
            this.mnuGammaContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDepthGamma,
            this.toolStripSeparator5,
            this.adjustFormationDipToolStripMenuItem,
            this.addFaultToolStripMenuItem,
            this.toolStripMenuItem1,
            this.toolStripSeparator3,
            this.addLabelToolStripMenuItem,
            this.mnuDeleteLabelGamma,
            this.mnuChangeAppearanceGamma,
            this.mnuChangeColors,
            this.mnuCopySegmentColors,
            this.mnuRemoveSegmentColors,
            this.toolStripSeparator4,
            this.resetDipFromHereToolStripMenuItem});
            this.mnuGammaContext.Name = "mnuGammaContext";
            this.mnuGammaContext.Size = new System.Drawing.Size(207, 264);
            // 
            // mnuDepthGamma
            // 
            this.mnuDepthGamma.Enabled = false;
            this.mnuDepthGamma.Name = "mnuDepthGamma";
            this.mnuDepthGamma.Size = new System.Drawing.Size(206, 22);
            this.mnuDepthGamma.Text = "toolStripMenuItem2";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(203, 6);
            // 
            // adjustFormationDipToolStripMenuItem
            // 
            this.adjustFormationDipToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.startMDToolStripMenuItem,
            this.endMDToolStripMenuItem});
            this.adjustFormationDipToolStripMenuItem.Name = "adjustFormationDipToolStripMenuItem";
            this.adjustFormationDipToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.adjustFormationDipToolStripMenuItem.Text = "Adjust Formation Dip...";
            // 
            // startMDToolStripMenuItem
            // 
            this.startMDToolStripMenuItem.Name = "startMDToolStripMenuItem";
            this.startMDToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl-Click";
            this.startMDToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.startMDToolStripMenuItem.Text = "Start MD";
            this.startMDToolStripMenuItem.Click += new System.EventHandler(this.startMDToolStripMenuItem_Click);
            // 
            // endMDToolStripMenuItem
            // 
            this.endMDToolStripMenuItem.Name = "endMDToolStripMenuItem";
            this.endMDToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl-Shift-Click";
            this.endMDToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.endMDToolStripMenuItem.Text = "End MD";
            this.endMDToolStripMenuItem.Click += new System.EventHandler(this.endMDToolStripMenuItem_Click);
            // 
            // addFaultToolStripMenuItem
            // 
            this.addFaultToolStripMenuItem.Name = "addFaultToolStripMenuItem";
            this.addFaultToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.addFaultToolStripMenuItem.Text = "Add Fault...";
            this.addFaultToolStripMenuItem.Click += new System.EventHandler(this.addFaultToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(206, 22);
            this.toolStripMenuItem1.Text = "Edit Faults...";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(203, 6);
            // 
            // addLabelToolStripMenuItem
            // 
            this.addLabelToolStripMenuItem.Name = "addLabelToolStripMenuItem";
            this.addLabelToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.addLabelToolStripMenuItem.Text = "Add Label...";
            this.addLabelToolStripMenuItem.Click += new System.EventHandler(this.addLabelToolStripMenuItem_Click);
            // 
            // mnuDeleteLabelGamma
            // 
            this.mnuDeleteLabelGamma.Name = "mnuDeleteLabelGamma";
            this.mnuDeleteLabelGamma.Size = new System.Drawing.Size(206, 22);
            this.mnuDeleteLabelGamma.Text = "Delete Label";
            this.mnuDeleteLabelGamma.Click += new System.EventHandler(this.mnuDeleteLabelOffset_Click);
            // 
            // mnuChangeAppearanceGamma
            // 
            this.mnuChangeAppearanceGamma.Name = "mnuChangeAppearanceGamma";
            this.mnuChangeAppearanceGamma.Size = new System.Drawing.Size(206, 22);
            this.mnuChangeAppearanceGamma.Text = "Change Appearance...";
            this.mnuChangeAppearanceGamma.Click += new System.EventHandler(this.mnuChangeAppearanceGamma_Click);
            // 
            // mnuChangeColors
            // 
            this.mnuChangeColors.Name = "mnuChangeColors";
            this.mnuChangeColors.Size = new System.Drawing.Size(206, 22);
            this.mnuChangeColors.Text = "Change Segment Color...";
            this.mnuChangeColors.Click += new System.EventHandler(this.mnuChangeColors_Click);
            // 
            // mnuCopySegmentColors
            // 
            this.mnuCopySegmentColors.Name = "mnuCopySegmentColors";
            this.mnuCopySegmentColors.Size = new System.Drawing.Size(206, 22);
            this.mnuCopySegmentColors.Text = "Copy Colors From TSP";
            this.mnuCopySegmentColors.Click += new System.EventHandler(this.mnuCopySegmentColors_Click);
            // 
            // mnuRemoveSegmentColors
            // 
            this.mnuRemoveSegmentColors.Name = "mnuRemoveSegmentColors";
            this.mnuRemoveSegmentColors.Size = new System.Drawing.Size(206, 22);
            this.mnuRemoveSegmentColors.Text = "Remove Segment Colors";
            this.mnuRemoveSegmentColors.Click += new System.EventHandler(this.mnuRemoveSegmentColors_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(203, 6);
            // 
            // resetDipFromHereToolStripMenuItem
            // 
            this.resetDipFromHereToolStripMenuItem.Name = "resetDipFromHereToolStripMenuItem";
            this.resetDipFromHereToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.resetDipFromHereToolStripMenuItem.Text = "Reset Dip From Here";
            this.resetDipFromHereToolStripMenuItem.Click += new System.EventHandler(this.resetDipFromHereToolStripMenuItem_Click);
            // 
            // mnuCharts
            // 
            this.mnuCharts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuXY,
            this.toolStripSeparator11,
            this.mnuExportToImage,
            this.toolStripSeparator7,
            this.addLabelToolStripMenuItem2,
            this.mnuDeleteLabelCharts,
            this.mnuChangeAppearance,
            this.mnuCopyColorsFromTSP2,
            this.removeSegmentColorsToolStripMenuItem,
            this.toolStripSeparator8,
            this.adjustScaleToolStripMenuItem,
            this.quickAdjustToolStripMenuItem});
            this.mnuCharts.Name = "mnuCharts";
            this.mnuCharts.Size = new System.Drawing.Size(205, 220);
            // 
            // mnuXY
            // 
            this.mnuXY.Name = "mnuXY";
            this.mnuXY.Size = new System.Drawing.Size(204, 22);
            this.mnuXY.Text = "here";
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(201, 6);
            // 
            // mnuExportToImage
            // 
            this.mnuExportToImage.Name = "mnuExportToImage";
            this.mnuExportToImage.Size = new System.Drawing.Size(204, 22);
            this.mnuExportToImage.Text = "Export chart to image...";
            this.mnuExportToImage.Click += new System.EventHandler(this.mnuExportToImage_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(201, 6);
            // 
            // addLabelToolStripMenuItem2
            // 
            this.addLabelToolStripMenuItem2.Name = "addLabelToolStripMenuItem2";
            this.addLabelToolStripMenuItem2.Size = new System.Drawing.Size(204, 22);
            this.addLabelToolStripMenuItem2.Text = "Add Label...";
            this.addLabelToolStripMenuItem2.Click += new System.EventHandler(this.addLabelToolStripMenuItem2_Click);
            // 
            // mnuDeleteLabelCharts
            // 
            this.mnuDeleteLabelCharts.Name = "mnuDeleteLabelCharts";
            this.mnuDeleteLabelCharts.Size = new System.Drawing.Size(204, 22);
            this.mnuDeleteLabelCharts.Text = "Delete Label";
            this.mnuDeleteLabelCharts.Click += new System.EventHandler(this.mnuDeleteLabelOffset_Click);
            // 
            // mnuChangeAppearance
            // 
            this.mnuChangeAppearance.Name = "mnuChangeAppearance";
            this.mnuChangeAppearance.Size = new System.Drawing.Size(204, 22);
            this.mnuChangeAppearance.Text = "Change Appearance...";
            this.mnuChangeAppearance.Click += new System.EventHandler(this.mnuChangeAppearance_Click);
            // 
            // mnuCopyColorsFromTSP2
            // 
            this.mnuCopyColorsFromTSP2.Name = "mnuCopyColorsFromTSP2";
            this.mnuCopyColorsFromTSP2.Size = new System.Drawing.Size(204, 22);
            this.mnuCopyColorsFromTSP2.Text = "Copy Colors From TSP";
            this.mnuCopyColorsFromTSP2.Click += new System.EventHandler(this.mnuCopySegmentColors_Click);
            // 
            // removeSegmentColorsToolStripMenuItem
            // 
            this.removeSegmentColorsToolStripMenuItem.Name = "removeSegmentColorsToolStripMenuItem";
            this.removeSegmentColorsToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.removeSegmentColorsToolStripMenuItem.Text = "Remove Segment Colors";
            this.removeSegmentColorsToolStripMenuItem.Click += new System.EventHandler(this.mnuRemoveSegmentColors_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(201, 6);
            // 
            // adjustScaleToolStripMenuItem
            // 
            this.adjustScaleToolStripMenuItem.Name = "adjustScaleToolStripMenuItem";
            this.adjustScaleToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.adjustScaleToolStripMenuItem.Text = "Adjust Scale";
            this.adjustScaleToolStripMenuItem.Click += new System.EventHandler(this.adjustScaleToolStripMenuItem_Click);
            // 
            // quickAdjustToolStripMenuItem
            // 
            this.quickAdjustToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.xToolStripMenuItem,
            this.yToolStripMenuItem});
            this.quickAdjustToolStripMenuItem.Name = "quickAdjustToolStripMenuItem";
            this.quickAdjustToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.quickAdjustToolStripMenuItem.Text = "Quick Adjust";
            // 
            // xToolStripMenuItem
            // 
            this.xToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setMinXTo,
            this.setXMaxTo});
            this.xToolStripMenuItem.Name = "xToolStripMenuItem";
            this.xToolStripMenuItem.Size = new System.Drawing.Size(81, 22);
            this.xToolStripMenuItem.Text = "X";
            // 
            // setMinXTo
            // 
            this.setMinXTo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.txtMinXCurrent,
            this.txtXMin,
            this.setMinXMin});
            this.setMinXTo.Name = "setMinXTo";
            this.setMinXTo.Size = new System.Drawing.Size(115, 22);
            this.setMinXTo.Text = "Set Min";
            this.setMinXTo.Click += new System.EventHandler(this.setMinXTo_Click);
            // 
            // txtMinXCurrent
            // 
            this.txtMinXCurrent.Enabled = false;
            this.txtMinXCurrent.Name = "txtMinXCurrent";
            this.txtMinXCurrent.Size = new System.Drawing.Size(100, 23);
            // 
            // txtXMin
            // 
            this.txtXMin.Name = "txtXMin";
            this.txtXMin.Size = new System.Drawing.Size(100, 23);
            this.txtXMin.Enter += new System.EventHandler(this.txtXMin_Enter);
            this.txtXMin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtXMin_KeyPress);
            // 
            // setMinXMin
            // 
            this.setMinXMin.Name = "setMinXMin";
            this.setMinXMin.Size = new System.Drawing.Size(160, 22);
            this.setMinXMin.Text = "Min:";
            this.setMinXMin.Click += new System.EventHandler(this.setMinXMin_Click);
            // 
            // setXMaxTo
            // 
            this.setXMaxTo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.txtMaxXCurrent,
            this.txtXMax,
            this.setMaxXMax});
            this.setXMaxTo.Name = "setXMaxTo";
            this.setXMaxTo.Size = new System.Drawing.Size(115, 22);
            this.setXMaxTo.Text = "Set Max";
            this.setXMaxTo.Click += new System.EventHandler(this.setXMaxTo_Click);
            // 
            // txtMaxXCurrent
            // 
            this.txtMaxXCurrent.Enabled = false;
            this.txtMaxXCurrent.Name = "txtMaxXCurrent";
            this.txtMaxXCurrent.Size = new System.Drawing.Size(100, 23);
            // 
            // txtXMax
            // 
            this.txtXMax.AcceptsReturn = true;
            this.txtXMax.Name = "txtXMax";
            this.txtXMax.Size = new System.Drawing.Size(100, 23);
            this.txtXMax.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtXMax_KeyPress);
            // 
            // setMaxXMax
            // 
            this.setMaxXMax.Name = "setMaxXMax";
            this.setMaxXMax.Size = new System.Drawing.Size(160, 22);
            this.setMaxXMax.Text = "Max:";
            this.setMaxXMax.Click += new System.EventHandler(this.setMaxXMax_Click);
            // 
            // yToolStripMenuItem
            // 
            this.yToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setMinY,
            this.setMaxY});
            this.yToolStripMenuItem.Name = "yToolStripMenuItem";
            this.yToolStripMenuItem.Size = new System.Drawing.Size(81, 22);
            this.yToolStripMenuItem.Text = "Y";
            // 
            // setMinY
            // 
            this.setMinY.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.txtMinYCurrent,
            this.txtYMin,
            this.setMinYMin});
            this.setMinY.Name = "setMinY";
            this.setMinY.Size = new System.Drawing.Size(115, 22);
            this.setMinY.Text = "Set Min";
            this.setMinY.Click += new System.EventHandler(this.setMinY_Click);
            // 
            // txtMinYCurrent
            // 
            this.txtMinYCurrent.Enabled = false;
            this.txtMinYCurrent.Name = "txtMinYCurrent";
            this.txtMinYCurrent.Size = new System.Drawing.Size(100, 23);
            // 
            // txtYMin
            // 
            this.txtYMin.AcceptsReturn = true;
            this.txtYMin.Name = "txtYMin";
            this.txtYMin.Size = new System.Drawing.Size(100, 23);
            this.txtYMin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtYMin_KeyPress);
            // 
            // setMinYMin
            // 
            this.setMinYMin.Name = "setMinYMin";
            this.setMinYMin.Size = new System.Drawing.Size(160, 22);
            this.setMinYMin.Text = "Min:";
            this.setMinYMin.Click += new System.EventHandler(this.setMinYMin_Click);
            // 
            // setMaxY
            // 
            this.setMaxY.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.txtMaxYCurrent,
            this.txtYMax,
            this.setMaxYMax});
            this.setMaxY.Name = "setMaxY";
            this.setMaxY.Size = new System.Drawing.Size(115, 22);
            this.setMaxY.Text = "Set Max";
            this.setMaxY.Click += new System.EventHandler(this.setMaxY_Click);
            // 
            // txtMaxYCurrent
            // 
            this.txtMaxYCurrent.Enabled = false;
            this.txtMaxYCurrent.Name = "txtMaxYCurrent";
            this.txtMaxYCurrent.Size = new System.Drawing.Size(100, 23);
            // 
            // txtYMax
            // 
            this.txtYMax.AcceptsReturn = true;
            this.txtYMax.Name = "txtYMax";
            this.txtYMax.Size = new System.Drawing.Size(100, 23);
            this.txtYMax.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtYMax_KeyPress);
            // 
            // setMaxYMax
            // 
            this.setMaxYMax.Name = "setMaxYMax";
            this.setMaxYMax.Size = new System.Drawing.Size(160, 22);
            this.setMaxYMax.Text = "Max:";
            this.setMaxYMax.Click += new System.EventHandler(this.setMaxYMax_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.White;
            this.splitContainer1.Panel1.Controls.Add(this.pnlHeader);
            this.splitContainer1.Panel1.Padding = new System.Windows.Forms.Padding(5, 5, 0, 5);
            this.splitContainer1.Panel1MinSize = 175;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splCharts);
            this.splitContainer1.Size = new System.Drawing.Size(1109, 580);
            this.splitContainer1.SplitterDistance = 175;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 0;
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.White;
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHeader.Location = new System.Drawing.Point(5, 5);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Padding = new System.Windows.Forms.Padding(5);
            this.pnlHeader.Size = new System.Drawing.Size(170, 570);
            this.pnlHeader.TabIndex = 0;
            // 
            // splCharts
            // 
            this.splCharts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splCharts.Location = new System.Drawing.Point(0, 0);
            this.splCharts.Name = "splCharts";
            // 
            // splCharts.Panel1
            // 
            this.splCharts.Panel1.AutoScroll = true;
            this.splCharts.Panel1.Controls.Add(this.pnlHorizontalCharts);
            this.splCharts.Panel1MinSize = 0;
            // 
            // splCharts.Panel2
            // 
            this.splCharts.Panel2.AutoScroll = true;
            this.splCharts.Panel2.Controls.Add(this.pnlVerticalCharts);
            this.splCharts.Panel2MinSize = 0;
            this.splCharts.Size = new System.Drawing.Size(933, 580);
            this.splCharts.SplitterDistance = 622;
            this.splCharts.TabIndex = 0;
            // 
            // pnlHorizontalCharts
            // 
            this.pnlHorizontalCharts.BackColor = System.Drawing.Color.White;
            this.pnlHorizontalCharts.ColumnCount = 1;
            this.pnlHorizontalCharts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.pnlHorizontalCharts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHorizontalCharts.Location = new System.Drawing.Point(0, 0);
            this.pnlHorizontalCharts.Name = "pnlHorizontalCharts";
            this.pnlHorizontalCharts.Padding = new System.Windows.Forms.Padding(2);
            this.pnlHorizontalCharts.RowCount = 1;
            this.pnlHorizontalCharts.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 58.15972F));
            this.pnlHorizontalCharts.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 41.84028F));
            this.pnlHorizontalCharts.Size = new System.Drawing.Size(622, 580);
            this.pnlHorizontalCharts.TabIndex = 0;
            // 
            // pnlVerticalCharts
            // 
            this.pnlVerticalCharts.ColumnCount = 1;
            this.pnlVerticalCharts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.pnlVerticalCharts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.pnlVerticalCharts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlVerticalCharts.Location = new System.Drawing.Point(0, 0);
            this.pnlVerticalCharts.Name = "pnlVerticalCharts";
            this.pnlVerticalCharts.RowCount = 1;
            this.pnlVerticalCharts.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.pnlVerticalCharts.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.pnlVerticalCharts.Size = new System.Drawing.Size(307, 580);
            this.pnlVerticalCharts.TabIndex = 0;
            // 
            // frmChartsDisplay
            // 
            this.BackgroundColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1109, 580);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmChartsDisplay";
            this.Text = "Chart:";
            this.VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Office2010Blue;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmChartsDisplay_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmChartsDisplay_FormClosed);
            this.Load += new System.EventHandler(this.frmChartsDisplay_Load);
            this.Shown += new System.EventHandler(this.frmChartsDisplay_Shown);
            this.ResizeEnd += new System.EventHandler(this.frmChartsDisplay_ResizeEnd);
            this.Resize += new System.EventHandler(this.frmChartsDisplay_Resize);
            this.mnuOffsetContext.ResumeLayout(false);
            this.mnuGammaContext.ResumeLayout(false);
            this.mnuCharts.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splCharts.Panel1.ResumeLayout(false);
            this.splCharts.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splCharts)).EndInit();
            this.splCharts.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        public System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ContextMenuStrip mnuOffsetContext;
        private System.Windows.Forms.ToolStripMenuItem mnuAddFormation;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mnuManipulate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem changeColorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem redToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem blueToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem greenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cyanToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem magentaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem blackToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip mnuGammaContext;
        private System.Windows.Forms.ToolStripMenuItem adjustFormationDipToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startMDToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem endMDToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addFaultToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem resetDipFromHereToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnuChangeColors;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem mnuDepthOffset;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem mnuDepthGamma;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem addLabelToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem addLabelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ContextMenuStrip mnuCharts;
        private System.Windows.Forms.ToolStripMenuItem mnuExportToImage;
        private System.Windows.Forms.ToolStripMenuItem mnuCopySegmentColors;
        private System.Windows.Forms.ToolStripMenuItem mnuRemoveSegmentColors;
        private System.Windows.Forms.ToolStripMenuItem mnuCopyColorsFromTSP2;
        private System.Windows.Forms.ToolStripMenuItem removeSegmentColorsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem addLabelToolStripMenuItem2;
        private System.Windows.Forms.TableLayoutPanel pnlHorizontalCharts;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteLabelOffset;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteLabelGamma;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteLabelCharts;
        private System.Windows.Forms.SplitContainer splCharts;
        private System.Windows.Forms.TableLayoutPanel pnlVerticalCharts;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem adjustScaleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem quickAdjustToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem xToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem yToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setMinXTo;
        private System.Windows.Forms.ToolStripMenuItem setXMaxTo;
        private System.Windows.Forms.ToolStripMenuItem setMinY;
        private System.Windows.Forms.ToolStripMenuItem setMaxY;
        private System.Windows.Forms.ToolStripMenuItem mnuXY;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripTextBox txtXMin;
        private System.Windows.Forms.ToolStripTextBox txtXMax;
        private System.Windows.Forms.ToolStripTextBox txtYMin;
        private System.Windows.Forms.ToolStripTextBox txtYMax;
        private System.Windows.Forms.ToolStripTextBox txtMinYCurrent;
        private System.Windows.Forms.ToolStripTextBox txtMinXCurrent;
        private System.Windows.Forms.ToolStripTextBox txtMaxXCurrent;
        private System.Windows.Forms.ToolStripTextBox txtMaxYCurrent;
        private System.Windows.Forms.ToolStripMenuItem setMinXMin;
        private System.Windows.Forms.ToolStripMenuItem setMaxXMax;
        private System.Windows.Forms.ToolStripMenuItem setMinYMin;
        private System.Windows.Forms.ToolStripMenuItem setMaxYMax;
        private System.Windows.Forms.ToolStripMenuItem mnuChangeAppearanceGamma;
        private System.Windows.Forms.ToolStripMenuItem mnuChangeAppearanceOffset;
        private System.Windows.Forms.ToolStripMenuItem mnuChangeAppearance;
    }
}
