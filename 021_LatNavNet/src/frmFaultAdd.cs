/*
 * A dialog that collects a fault name, measured depth and throw for the current lateral, then
 * builds a Fault and hands it to MemoryManager.AddFault. On load it reads the survey MD bounds
 * from a new clsDataState, clears the designer placeholder texts and shows the name of a fault
 * found for the lateral. Each text box checks its value when focus leaves it. The Add handler runs
 * the MD check again itself, creates the fault, refreshes charts or recalculates, updates depth
 * settings, persists and then closes through the Close handler. The _flagValid field is shared by
 * all three validators so closing can skip them.
 */
#region Usings

using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DRANEREL.Application.Transfer.Service;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using log4net;

#endregion

namespace LatNavNet
{
    internal partial class frmFaultAdd : FormBase
    {
        /// <summary>
        /// Upper survey MD bound, read on load, used by the MD validator and the tooltips.
        /// </summary>
        private double _maxSurveyMD;
        /// <summary>
        /// Lower survey MD bound. The range is inclusive: with 1000 to 5000, the value 5000 passes
        /// and 5000.1 is rejected.
        /// </summary>
        private double _minSurveyMD;
        /// <summary>
        /// When false, every Validating handler returns at once. cmdClose_Click clears it around
        /// Close() so that focus leaving a text box raises no messages.
        /// </summary>
        private bool _flagValid = true;
        /// <summary>
        /// The values 0 and 1 index optUpDown. AfcUp selects the button captioned "-1" and AfcDown
        /// the one captioned "1".
        /// </summary>
        private enum AfcUpDown
        {
            AfcUp,
            AfcDown
        }

        /// <summary>
        /// Used on load to look up a fault for the current lateral.
        /// </summary>
        private readonly IEntityRepository<Fault> _faultRepository = new DranerelRepository<Fault>();
        private readonly IEntityFactory<Fault> _faultFactory = new DranerelFactory<Fault>();

        private static readonly ILog Logger = LogManager.GetLogger(typeof(frmFaultAdd));

        
        #region Form Stuff 

        protected override Point? DefaultLocation => GetLocationCenter();

        /// <summary>
        /// InitializeoptUpDown must follow InitializeComponent, because the radio fields it copies
        /// are created there and would be null before.
        /// </summary>
        public frmFaultAdd()
        {
            InitializeComponent();
            InitializeoptUpDown();
        }

        #region Events

        private void cmdAdd_Click(object eventSender, EventArgs eventArgs)
        {
            // The MD validator is called directly so a missing, non-numeric or out-of-range depth
            // stops the add even if the box's own Validating never ran, and double.Parse below
            // gets checked text.
            var mdCheck = new System.ComponentModel.CancelEventArgs();
            txtMD_Validating(txtMD, mdCheck);
            if (mdCheck.Cancel)
            {
                txtMD.Focus();
                return;
            }

            // If CanLockMemoryManager returns false, nothing is added and the dialog stays open.
            if (!CanLockMemoryManager())
            {
                return;
            }

            try
            {
                //add data to the fault table
                if (string.IsNullOrEmpty(txtThrow.Text))
                    txtThrow.Text = @"0";

                // An empty throw has just become "0". The throw is stored as a magnitude, so
                // "-3.5" becomes 3.5, and the sign lives in Direction. Any exception thrown from
                // here to the end of the block goes to the catch below.
                var newFault = new Fault
                {
                    FaultID = Guid.NewGuid(),
                    LateralID = PublicDef.gLateralNumber,
                    Name = txtFaultName.Text,
                    MeasureDepth = double.Parse(txtMD.Text),
                    Deleted = false,
                    UpdateDate = DateTime.Now,
                    CreateDate = DateTime.Now,
                    ThrowValue = Math.Abs(float.Parse(txtThrow.Text)),                    
                };

                // The factory's returned instance replaces the local one, so Direction is set on
                // that instance.
                newFault = _faultFactory.Create(newFault);

                //set the sign of the throw
                if (optUpDown[(int)AfcUpDown.AfcUp].Checked)
                {
                    // "-1" is checked by default. If neither button is checked, Direction keeps
                    // whatever the factory set.
                    newFault.Direction = -1;
                }
                else if (optUpDown[(int)AfcUpDown.AfcDown].Checked)
                {
                    newFault.Direction = 1;
                }

                modMain.MemoryManager.AddFault(newFault);

                // Close is disabled so the dialog can't be cancelled while charts or calculations
                // update.
                cmdClose.Text = @"&Close";
                cmdClose.Enabled = false;
                                               
                modMain.FrmMainForm.SetSbText("Adding new Fault " + txtFaultName.Text + "...", false, 1);
                // Pumps messages so the status text and disabled buttons repaint before the long
                // work below.
                Application.DoEvents();
                cmdAdd.Enabled = false;
                Application.DoEvents();

                // When any chart window is open, the report form (if present) is notified and the
                // charts are updated. Otherwise only the fault calculation runs.
                if (modMain.FrmChartsDisplayList.Any())
                {
                    modMain.FrmRptData?.FaultComplete();
                    modMain.FrmMainForm.CallUpdateCharts(false);
                }
                else
                {
                    CalcEngine.CalculateFaultEdit(false);
                }

                //update the survey settings                            
                var dss = new DataStateService();
                var dataState = new clsDataState();
                // The new fault's MD is passed together with DipLastMD read from a new
                // clsDataState.
                dss.SetDepths(PublicDef.DataState, newFault.MeasureDepth, dataState.DipLastMD);

                modMain.MemoryManager.Persist(this, false);
                // Closing goes through cmdClose_Click, so _flagValid is cleared and no validation
                // message appears while the form closes.
                cmdClose_Click(cmdClose, new EventArgs());
            }
            catch (Exception caughtException)
            {
                // Any failure is logged and reported.
                Logger.Error(caughtException);
                // The exception is logged first. This same message is then shown for every
                // exception in the try block, whatever its cause.
                MessageBox.Show(@"A fault with the same MD exists in the database for this lateral.", "Add Fault",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void cmdClose_Click(object eventSender, EventArgs eventArgs)
        {
            _flagValid = false;
            cmdClose.Enabled = false;

            modMain.FrmMainForm.SetSbText("Fault addition canceled...", false, 1);

            Close();
            // Restored after Close() so the validators work again if the instance is shown later.
            _flagValid = true;
        }

        private void FrmFaultAdd_Load(object eventSender, EventArgs eventArgs)
        {
            try
            {
                // A new clsDataState supplies the survey MD bounds that the MD validator checks
                // against.
                var dataState = new clsDataState();
                
                _maxSurveyMD = dataState.SurveyMaxMD;
                _minSurveyMD = dataState.SurveyMinMD;

                Application.DoEvents();
                SetupForm();

                // Yields a fault with this LateralID or null. Only a non-null result adds its name
                // to the caption.
                var item = _faultRepository.FindByPredicate(f => f.LateralID == PublicDef.gLateralNumber);

                if (item != null)
                    Text += @" - Last Fault: " + item.Name;
                // Clears the designer placeholders ("Text1" to "Text3") and sets the tab order:
                // name, MD, throw, the two direction buttons, Add, Close.
                txtFaultName.Text = string.Empty;
                txtFaultName.TabIndex = 0;
                txtFaultName.CausesValidation = true;
                txtMD.Text = string.Empty;
                txtMD.TabIndex = 1;
                txtMD.CausesValidation = true;
                ToolTip1.SetToolTip(txtMD, @"Survey data range: " + _minSurveyMD + @" - " + _maxSurveyMD);
                txtThrow.Text = string.Empty;
                txtThrow.TabIndex = 2;
                txtThrow.CausesValidation = true;
                optUpDown[(int)AfcUpDown.AfcUp].TabIndex = 3;
                optUpDown[(int)AfcUpDown.AfcDown].TabIndex = 4;
                cmdAdd.TabIndex = 5;
                cmdClose.TabIndex = 6;
                ToolTip1.SetToolTip(Label2, @"Survey data range: " + _minSurveyMD + @" - " + _maxSurveyMD);

                Application.DoEvents();
            }
            catch (Exception caughtException)
            {
                // Load errors are only shown, and the dialog still opens with whatever had been
                // set up.
                MessageBox.Show(caughtException.Message + @" In Add Fault Cut", Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Sets the three field captions, which replace the designer texts "Label1" to "Label3".
        /// </summary>
        private void SetupForm()
        {
            //*************************************************
            //* Purpose: Setup form                           *
            //*************************************************
            Label1.Text = @"Fault Name";
            Label2.Text = @"MD";
            Label3.Text = @"Throw";
        }

        private void txtFaultName_Validating(object eventSender, System.ComponentModel.CancelEventArgs eventArgs)
        {
            //*************************************************
            //* Purpose: Check for empty fault name           *
            //*************************************************
            
            if (!_flagValid)return;
            // Starts from the incoming Cancel and collects failures, so every failing rule shows
            // its own message. For example, "ABCDE" triggers only the length rule, and "" triggers
            // only the empty rule.
            bool cancel = eventArgs.Cancel;

            if (string.IsNullOrEmpty(txtFaultName.Text))
            {
                cancel = true;
                MessageBox.Show(@"The new fault must have a name", Application.ProductName, MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }

            if (txtFaultName.Text.Length > 4)
            {
                cancel = true;
                MessageBox.Show(@"The fault name can only be 4 characters in length", Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            // Uppercasing makes the check case-insensitive, so "strt" and "Strt" are rejected too.
            if (txtFaultName.Text.ToUpper() == "STRT")
            {
                cancel = true;
                MessageBox.Show(@"STRT is not a valid fault name. Please select another name for this fault.",
                    @"Non-Valid Name", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            eventArgs.Cancel = cancel;
        }

        private void txtMD_Validating(object eventSender, System.ComponentModel.CancelEventArgs eventArgs)
        {
            if (!_flagValid)return;

            if (string.IsNullOrEmpty(txtMD.Text))
            {
                eventArgs.Cancel = true;
                MessageBox.Show(@"A measured depth value is required", Application.ProductName, MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);

                return;
            }

            // NumberStyles.Number with the current culture accepts group separators and
            // surrounding whitespace, such as "1,234.5" under en-US. The double.Parse calls below
            // also accept such text.
            if (!double.TryParse(txtMD.Text, System.Globalization.NumberStyles.Number, 
                System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out double measureDepth))
            {
                eventArgs.Cancel = true;
                MessageBox.Show(@"A numeric depth value is required", Application.ProductName, MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);

                return;
            }

            // Strictly greater than the maximum is rejected, so the maximum itself is allowed.
            if (double.Parse(txtMD.Text) > _maxSurveyMD)
            {
                eventArgs.Cancel = true;
                MessageBox.Show(@"The value you entered is greater than the Survey data's largest MD value: " + _maxSurveyMD,
                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                return;
            }

            // Returns for any value at or above the minimum. Only values below it fall through to
            // cancel.
            if (!(double.Parse(txtMD.Text) < _minSurveyMD)) return;

            eventArgs.Cancel = true;
            MessageBox.Show(@"The value you entered is less than the Survey data's smallest MD value: " + _minSurveyMD,
                Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void txtThrow_Validating(object eventSender, System.ComponentModel.CancelEventArgs eventArgs)
        {
            if (!_flagValid)return;

            // Here an empty throw is refused, while cmdAdd_Click would substitute "0".
            if (string.IsNullOrEmpty(txtThrow.Text))
            {
                eventArgs.Cancel = true;
                MessageBox.Show(@"A Throw value is required", Application.ProductName, MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);

                return;
            }

            // No sign or range check is made, so negative throws pass and later lose their sign
            // through Math.Abs.
            if (!double.TryParse(txtThrow.Text, System.Globalization.NumberStyles.Number, 
                System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out double throwValue))
            {
                eventArgs.Cancel = true;
                MessageBox.Show(@"A numeric throw value is required", Application.ProductName, MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }
        }
        #endregion

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                components?.Dispose();
            }

            base.Dispose(Disposing);
        }

        #region Windows Generated code

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.

        public System.Windows.Forms.ToolTip ToolTip1;

        /// <summary>
        /// Filled by InitializeoptUpDown. Index 0 is the "-1" button and index 1 is the "1" button,
        /// matching AfcUpDown.
        /// </summary>
        public System.Windows.Forms.RadioButton[] optUpDown = new System.Windows.Forms.RadioButton[2];

        private System.Windows.Forms.RadioButton _optUpDown_1;

        private System.Windows.Forms.RadioButton _optUpDown_0;

        public System.Windows.Forms.GroupBox Frame1;

        public System.Windows.Forms.TextBox txtThrow;

        public System.Windows.Forms.TextBox txtMD;

        public System.Windows.Forms.TextBox txtFaultName;

        public System.Windows.Forms.Button cmdClose;

        public System.Windows.Forms.Button cmdAdd;

        public System.Windows.Forms.Label Line1;

        public System.Windows.Forms.Label Label3;

        public System.Windows.Forms.Label Label2;

        public System.Windows.Forms.Label Label1;
        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.Frame1 = new System.Windows.Forms.GroupBox();
            this._optUpDown_1 = new System.Windows.Forms.RadioButton();
            this._optUpDown_0 = new System.Windows.Forms.RadioButton();
            this.txtThrow = new System.Windows.Forms.TextBox();
            this.txtMD = new System.Windows.Forms.TextBox();
            this.txtFaultName = new System.Windows.Forms.TextBox();
            this.cmdClose = new System.Windows.Forms.Button();
            this.cmdAdd = new System.Windows.Forms.Button();
            this.Line1 = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.Frame1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Frame1
            // 
            this.Frame1.BackColor = System.Drawing.Color.Transparent;
            this.Frame1.Controls.Add(this._optUpDown_1);
            this.Frame1.Controls.Add(this._optUpDown_0);
            this.Frame1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Frame1.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.Frame1.Location = new System.Drawing.Point(16, 99);
            this.Frame1.Name = "Frame1";
            this.Frame1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame1.Size = new System.Drawing.Size(160, 34);
            this.Frame1.TabIndex = 8;
            this.Frame1.TabStop = false;
            this.Frame1.Text = "Direction";
            // 
            // _optUpDown_1
            // 
            this._optUpDown_1.BackColor = System.Drawing.Color.Transparent;
            this._optUpDown_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._optUpDown_1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._optUpDown_1.ForeColor = System.Drawing.SystemColors.ControlLight;
            this._optUpDown_1.Location = new System.Drawing.Point(104, 12);
            this._optUpDown_1.Name = "_optUpDown_1";
            this._optUpDown_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._optUpDown_1.Size = new System.Drawing.Size(55, 19);
            this._optUpDown_1.TabIndex = 10;
            this._optUpDown_1.TabStop = true;
            this._optUpDown_1.Text = "1";
            this._optUpDown_1.UseVisualStyleBackColor = false;
            // 
            // _optUpDown_0
            // 
            this._optUpDown_0.BackColor = System.Drawing.Color.Transparent;
            this._optUpDown_0.Checked = true;
            this._optUpDown_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._optUpDown_0.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._optUpDown_0.ForeColor = System.Drawing.SystemColors.ControlLight;
            this._optUpDown_0.Location = new System.Drawing.Point(56, 12);
            this._optUpDown_0.Name = "_optUpDown_0";
            this._optUpDown_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._optUpDown_0.Size = new System.Drawing.Size(47, 19);
            this._optUpDown_0.TabIndex = 9;
            this._optUpDown_0.TabStop = true;
            this._optUpDown_0.Text = "-1";
            this._optUpDown_0.UseVisualStyleBackColor = false;
            // 
            // txtThrow
            // 
            this.txtThrow.AcceptsReturn = true;
            this.txtThrow.BackColor = System.Drawing.SystemColors.Window;
            this.txtThrow.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtThrow.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtThrow.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtThrow.Location = new System.Drawing.Point(88, 72);
            this.txtThrow.MaxLength = 0;
            this.txtThrow.Name = "txtThrow";
            this.txtThrow.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtThrow.Size = new System.Drawing.Size(89, 20);
            this.txtThrow.TabIndex = 4;
            this.txtThrow.Text = "Text3";
            this.txtThrow.Validating += new System.ComponentModel.CancelEventHandler(this.txtThrow_Validating);
            // 
            // txtMD
            // 
            this.txtMD.AcceptsReturn = true;
            this.txtMD.BackColor = System.Drawing.SystemColors.Window;
            this.txtMD.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtMD.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMD.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtMD.Location = new System.Drawing.Point(88, 40);
            this.txtMD.MaxLength = 0;
            this.txtMD.Name = "txtMD";
            this.txtMD.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtMD.Size = new System.Drawing.Size(89, 20);
            this.txtMD.TabIndex = 3;
            this.txtMD.Text = "Text2";
            this.txtMD.Validating += new System.ComponentModel.CancelEventHandler(this.txtMD_Validating);
            // 
            // txtFaultName
            // 
            this.txtFaultName.AcceptsReturn = true;
            this.txtFaultName.BackColor = System.Drawing.SystemColors.Window;
            this.txtFaultName.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtFaultName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFaultName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtFaultName.Location = new System.Drawing.Point(88, 8);
            this.txtFaultName.MaxLength = 0;
            this.txtFaultName.Name = "txtFaultName";
            this.txtFaultName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtFaultName.Size = new System.Drawing.Size(89, 20);
            this.txtFaultName.TabIndex = 2;
            this.txtFaultName.Text = "Text1";
            this.txtFaultName.Validating += new System.ComponentModel.CancelEventHandler(this.txtFaultName_Validating);
            // 
            // cmdClose
            // 
            this.cmdClose.BackColor = System.Drawing.SystemColors.Control;
            this.cmdClose.CausesValidation = false;
            this.cmdClose.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdClose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdClose.Location = new System.Drawing.Point(105, 140);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdClose.Size = new System.Drawing.Size(57, 22);
            this.cmdClose.TabIndex = 1;
            this.cmdClose.Text = "&Cancel";
            this.cmdClose.UseVisualStyleBackColor = false;
            this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // cmdAdd
            // 
            this.cmdAdd.BackColor = System.Drawing.SystemColors.Control;
            this.cmdAdd.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdAdd.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdAdd.Location = new System.Drawing.Point(33, 140);
            this.cmdAdd.Name = "cmdAdd";
            this.cmdAdd.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdAdd.Size = new System.Drawing.Size(57, 22);
            this.cmdAdd.TabIndex = 0;
            this.cmdAdd.Text = "&Add";
            this.cmdAdd.UseVisualStyleBackColor = false;
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            // 
            // Line1
            // 
            this.Line1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.Line1.Location = new System.Drawing.Point(15, 136);
            this.Line1.Name = "Line1";
            this.Line1.Size = new System.Drawing.Size(165, 1);
            this.Line1.TabIndex = 9;
            // 
            // Label3
            // 
            this.Label3.BackColor = System.Drawing.Color.Transparent;
            this.Label3.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label3.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.Label3.Location = new System.Drawing.Point(16, 76);
            this.Label3.Name = "Label3";
            this.Label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label3.Size = new System.Drawing.Size(121, 17);
            this.Label3.TabIndex = 7;
            this.Label3.Text = "Label3";
            // 
            // Label2
            // 
            this.Label2.BackColor = System.Drawing.Color.Transparent;
            this.Label2.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label2.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.Label2.Location = new System.Drawing.Point(16, 44);
            this.Label2.Name = "Label2";
            this.Label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label2.Size = new System.Drawing.Size(121, 17);
            this.Label2.TabIndex = 6;
            this.Label2.Text = "Label2";
            // 
            // Label1
            // 
            this.Label1.BackColor = System.Drawing.Color.Transparent;
            this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label1.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.Label1.Location = new System.Drawing.Point(16, 12);
            this.Label1.Name = "Label1";
            this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label1.Size = new System.Drawing.Size(73, 17);
            this.Label1.TabIndex = 5;
            this.Label1.Text = "Label1";
            // 
            // frmFaultAdd
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoSize = true;
            this.BackgroundColor = System.Drawing.Color.Gray;
            this.CancelButton = this.cmdClose;
            this.ClientSize = new System.Drawing.Size(195, 170);
            this.ControlBox = false;
            this.Controls.Add(this.Frame1);
            this.Controls.Add(this.txtFaultName);
            this.Controls.Add(this.txtMD);
            this.Controls.Add(this.txtThrow);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.Line1);
            this.Controls.Add(this.cmdClose);
            this.Controls.Add(this.cmdAdd);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Location = new System.Drawing.Point(184, 250);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFaultAdd";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ShowInTaskbar = false;
            this.Text = "Add Fault";
            this.VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Office2007Blue;
            this.Load += new System.EventHandler(this.FrmFaultAdd_Load);
            this.Frame1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Copies the designer-created radio buttons into the array the handlers index. Index 0 is
        /// _optUpDown_0, which is checked by default.
        /// </summary>
        private void InitializeoptUpDown()
        {
            this.optUpDown[1] = _optUpDown_1;
            this.optUpDown[0] = _optUpDown_0;
        }
        #endregion

        #endregion
    }
}
