/*
 * A small tool-window dialog that adds a fault at a measured depth to the current lateral. On load
 * it suggests a name derived from the alphabetically last existing fault, and a caller can prefill
 * the depth through MD. OK validates both inputs, checks the depth against the correlation data,
 * creates the fault through the factory, registers it with the memory manager, refreshes the
 * display, and opens the fault edit form. Once OK gets past its input checks, the dialog always
 * closes, whether the add succeeded or failed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using log4net;
using System.Globalization;
using System.Data;

namespace LatNavNet
{
    internal class frmFltAdd : FormBase
    {
        /// <summary>
        /// Persists each new fault; its returned instance is the one registered and edited
        /// afterwards.
        /// </summary>
        private readonly IEntityFactory<Fault> _faultFactory = new DranerelFactory<Fault>();
        /// <summary>
        /// Depth from the MD setter, overwritten by the parsed text box value on OK.
        /// </summary>
        double _md;
        private string _name = string.Empty;

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        public System.Windows.Forms.TextBox txtMD;
        public System.Windows.Forms.TextBox txtName;
        public System.Windows.Forms.Button cmdCancel;
        public System.Windows.Forms.Button cmdOK;
        public System.Windows.Forms.Label lblMD;
        public System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Panel panel1;

        public frmFltAdd()
        {
            InitializeComponent();
        }

        private void SetForm()
        {
            try
            {
                // Sorts by name with the default string comparer and takes the last, so the
                // suggestion follows the greatest name; with faults "a" and "c" it proposes "d".
                var myLastFault = modMain.MemoryManager.Faults.OrderBy(f => f.Name).ToList().LastOrDefault();
                if (myLastFault != null)
                {
                    var lastFaultName = myLastFault.Name;
                    ToolTip1.SetToolTip(txtName, "Last Fault: " + lastFaultName);
                    txtName.Text = GetNextAlpha(lastFaultName);
                }
                else
                {
                    // With no faults yet, naming starts at "a".
                    txtName.Text = "a";
                }
            }
            catch (Exception ex)
            {
                // Failures in building the suggestion are only logged and leave the name box as it
                // was.
                Logger.Error(ex);
            }

        }

        private void cmdCancel_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Close();
        }

        private void frmFltAdd_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            SetForm();
        }

        /// <summary>
        /// Opens below the report form when it is showing, otherwise to the right of the top chart
        /// display.
        /// </summary>
        protected override Point? DefaultLocation
            => modMain.FrmRptData?.Visible == true
                ? GetLocationBelow(modMain.FrmRptData)
                : GetLocationToTheRightOf(modMain.FrmChartsDisplayTop, true);

        public double MD
        {
            set
            {
                _md = value;
                txtMD.Text = _md.ToString(CultureInfo.CurrentCulture);
            }
        }

        private void frmFltAdd_Closing(System.Object eventSender, System.ComponentModel.CancelEventArgs eventArgs)
        {
            // The Cancel flag round-trips unchanged, so this handler never blocks closing; it only
            // returns focus to the owner.
            var Cancel = eventArgs.Cancel ? -1 : 0;
            Owner.Activate();
            eventArgs.Cancel = (Cancel != 0);
        }

        static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(frmFltAdd));
        private void cmdOK_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            double myNewMd;
            // Unparseable depth text returns silently and leaves the dialog open for correction.
            if(!double.TryParse(txtMD.Text, NumberStyles.Number,CultureInfo.CurrentCulture.NumberFormat,out myNewMd))
                return;
            _md = myNewMd;
            // Names are cut to four characters, e.g. "abcdef" becomes "abcd".
            _name = txtName.Text.Substring(0, Math.Min(txtName.Text.Length, 4));

            // A zero, negative or NaN depth, or an empty name, also returns without a message.
            if (!(_md > 0) || _name.Length <= 0) return;
            cmdOK.Enabled = false;
            cmdCancel.Enabled = false;
            Cursor = Cursors.WaitCursor;
            var corrRow = modMain.MemoryManager.CurveDataTable.Select("WB_Variance_From_TSP_0 is not null");
            try
            {
                // The depth must not be above the first curve row that has a variance value; that
                // row's measured depth is the floor.
                if (_md < (double) corrRow[0][Custom.Classes.MemoryManager.TableColumns.MeasureDepth])
                    throw new ArgumentOutOfRangeException("Fault MD cannot be shallower than correlation data.");
                
                // New faults start with zero throw, direction 1 and a fresh identifier.
                var myFault = new Fault { LateralID = PublicDef.gLateralNumber, MeasureDepth = _md, Name = _name, ThrowValue = 0, Direction = 1, FaultID = Guid.NewGuid() };
                myFault = _faultFactory.Create(myFault);
                modMain.MemoryManager.AddFault(myFault);

                Cursor = Cursors.Default;


                modMain.FrmMainForm.SetSbText("Adding new Fault " + _name + "...", false, 1);

                // If no charts are open, just draw a single fault, else draw them all.
                if (modMain.FrmChartsDisplayList.Any())
                {
                    modMain.FrmRptData?.FaultComplete();
                }
                else
                {
                    CalcEngine.CalculateFaultEdit(false);
                }

                // The edit form receives the persisted fault's values so the user can set throw
                // and direction next.
                var faultEditForm = new frmFaultDyna(myFault.FaultID, myFault.Name, myFault.MeasureDepth,
                    myFault.Direction, myFault.ThrowValue);
                modMain.FrmMainForm.ShowForm(faultEditForm, true);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                MessageBox.Show(ex.Message);
            }
            catch (DataException ex)
            {
                // A data-layer failure is reported as a duplicate depth in the database.
                Logger.Error(ex);
                MessageBox.Show("A fault with the same MD exists in the database for this lateral.", "Add Fault",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                // The finally block still closes the dialog.
                return;
            }
            catch (Exception ex)
            {
                // Any other failure is reported as a duplicate name or depth.
                Logger.Error(ex);
                Cursor = Cursors.Default;
                MessageBox.Show("A Fault with the same Name or MD exists for this lateral.", "Fault Add",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                // Runs after every path through the try, including the return in the data error
                // handler.
                _name = "";
                Close();

                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Gets the next alpha by advancing the first character of the name by one, keeping the remaining characters.
        /// </summary>
        /// <param name="sVal"></param>
        /// <returns></returns>
        private string GetNextAlpha(string sVal)
        {
            // An empty name is returned unchanged.
            if (sVal.Length <= 0)
                return sVal;

            string lCharacters = string.Empty;

            // Everything after the first character is kept, e.g. "ab" keeps "b".
            if (sVal.Length > 1)
                lCharacters = sVal.Substring(sVal.Length - (sVal.Length - 1));

            // The first non-space character moves up one code point, so "ab" gives "bb" and "z"
            // gives "{"; a name of only spaces throws here and SetForm logs it.
            string rCharPart = ((char)(((int)sVal.Trim().Substring(0, Math.Min(sVal.Trim().Length, 1))[0]) + 1)).ToString(CultureInfo.InvariantCulture);
            return rCharPart + lCharacters;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        /// <summary>
        /// Cancel is the form's CancelButton, so Escape triggers its click; no AcceptButton is set,
        /// so Enter does not press OK.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ToolTip1 = new System.Windows.Forms.ToolTip(components);
            txtMD = new System.Windows.Forms.TextBox();
            txtName = new System.Windows.Forms.TextBox();
            cmdCancel = new System.Windows.Forms.Button();
            cmdOK = new System.Windows.Forms.Button();
            lblMD = new System.Windows.Forms.Label();
            lblName = new System.Windows.Forms.Label();
            panel1 = new System.Windows.Forms.Panel();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // txtMD
            // 
            txtMD.AcceptsReturn = true;
            txtMD.BackColor = System.Drawing.SystemColors.Window;
            txtMD.Cursor = System.Windows.Forms.Cursors.IBeam;
            txtMD.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            txtMD.ForeColor = System.Drawing.SystemColors.WindowText;
            txtMD.Location = new System.Drawing.Point(51, 40);
            txtMD.MaxLength = 0;
            txtMD.Name = "txtMD";
            txtMD.RightToLeft = System.Windows.Forms.RightToLeft.No;
            txtMD.Size = new System.Drawing.Size(82, 22);
            txtMD.TabIndex = 1;
            // 
            // txtName
            // 
            txtName.AcceptsReturn = true;
            txtName.BackColor = System.Drawing.SystemColors.Window;
            txtName.Cursor = System.Windows.Forms.Cursors.IBeam;
            txtName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            txtName.ForeColor = System.Drawing.SystemColors.WindowText;
            txtName.Location = new System.Drawing.Point(51, 12);
            txtName.MaxLength = 0;
            txtName.Name = "txtName";
            txtName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            txtName.Size = new System.Drawing.Size(82, 22);
            txtName.TabIndex = 0;
            // 
            // cmdCancel
            // 
            cmdCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            cmdCancel.BackColor = System.Drawing.SystemColors.Control;
            cmdCancel.CausesValidation = false;
            cmdCancel.Cursor = System.Windows.Forms.Cursors.Default;
            cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cmdCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cmdCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            cmdCancel.Location = new System.Drawing.Point(26, 3);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            cmdCancel.Size = new System.Drawing.Size(75, 23);
            cmdCancel.TabIndex = 3;
            cmdCancel.Text = "Cancel";
            cmdCancel.UseVisualStyleBackColor = false;
            cmdCancel.Click += new System.EventHandler(cmdCancel_Click);
            // 
            // cmdOK
            // 
            cmdOK.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            cmdOK.BackColor = System.Drawing.SystemColors.Control;
            cmdOK.Cursor = System.Windows.Forms.Cursors.Default;
            cmdOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cmdOK.ForeColor = System.Drawing.SystemColors.ControlText;
            cmdOK.Location = new System.Drawing.Point(107, 3);
            cmdOK.Name = "cmdOK";
            cmdOK.RightToLeft = System.Windows.Forms.RightToLeft.No;
            cmdOK.Size = new System.Drawing.Size(75, 23);
            cmdOK.TabIndex = 2;
            cmdOK.Text = "OK";
            cmdOK.UseVisualStyleBackColor = false;
            cmdOK.Click += new System.EventHandler(cmdOK_Click);
            // 
            // lblMD
            // 
            lblMD.BackColor = System.Drawing.Color.Transparent;
            lblMD.Cursor = System.Windows.Forms.Cursors.Default;
            lblMD.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblMD.ForeColor = System.Drawing.SystemColors.ControlLight;
            lblMD.Location = new System.Drawing.Point(11, 45);
            lblMD.Name = "lblMD";
            lblMD.RightToLeft = System.Windows.Forms.RightToLeft.No;
            lblMD.Size = new System.Drawing.Size(45, 21);
            lblMD.TabIndex = 5;
            lblMD.Text = "MD:";
            // 
            // lblName
            // 
            lblName.BackColor = System.Drawing.Color.Transparent;
            lblName.Cursor = System.Windows.Forms.Cursors.Default;
            lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblName.ForeColor = System.Drawing.SystemColors.ControlLight;
            lblName.Location = new System.Drawing.Point(11, 17);
            lblName.Name = "lblName";
            lblName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            lblName.Size = new System.Drawing.Size(45, 21);
            lblName.TabIndex = 4;
            lblName.Text = "Name:";
            // 
            // panel1
            // 
            panel1.Controls.Add(cmdCancel);
            panel1.Controls.Add(cmdOK);
            panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel1.Location = new System.Drawing.Point(0, 76);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(185, 28);
            panel1.TabIndex = 6;
            // 
            // frmFltAdd
            // 
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            AutoSize = true;
            CancelButton = cmdCancel;
            ClientSize = new System.Drawing.Size(185, 104);
            ControlBox = false;
            Controls.Add(panel1);
            Controls.Add(txtName);
            Controls.Add(txtMD);
            Controls.Add(lblName);
            Controls.Add(lblMD);
            Cursor = System.Windows.Forms.Cursors.Default;
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmFltAdd";
            RightToLeft = System.Windows.Forms.RightToLeft.No;
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "Add Fault";
            VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Office2010Blue;
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(frmFltAdd_Closing);
            Load += new System.EventHandler(frmFltAdd_Load);
            panel1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
