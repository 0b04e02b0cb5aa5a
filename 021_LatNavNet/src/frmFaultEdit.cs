/*
 * A Windows Forms dialog for editing or deleting the faults of the current lateral, the one whose
 * LateralID equals PublicDef.gLateralNumber. Picking a name in the drop-down looks the fault up by
 * ID, using a parallel ID list, and fills the name, measured depth, throw and direction fields.
 * Save writes the edits into the matching fault held by modMain.MemoryManager, recalculates and
 * persists. Delete goes through ClsDialogSupport and recalculates only when no chart windows are
 * listed. The text, combo and radio handlers re-check the fields after each change and switch Save
 * and Delete on or off, and ResetDlg reloads the list after each save or delete.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Double;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using log4net;

namespace LatNavNet
{
	internal class frmFaultEdit : FormBase
	{
		private static readonly ILog Logger = LogManager.GetLogger(typeof(frmFaultEdit));

		protected override Point? DefaultLocation => GetLocationCenter();

		/// <summary>
		/// ID of the fault shown in the fields, used by both Save and Delete. When the combo has no
		/// selection it keeps its previous value.
		/// </summary>
		private Guid _selectedFaultID;
		private bool _successful;
		private double _md;
		private float _throw, _direction;
		/// <summary>
		/// Combo index remembered after each load, so the same row can be selected again once
		/// ResetDlg has emptied and refilled the list.
		/// </summary>
		private int _rowClick;
		/// <summary>
		/// Set by Save just before it calls the selection handler directly, telling that handler to
		/// re-select _rowClick instead of trusting the freshly cleared combo.
		/// </summary>
		private bool _saveClick;
		private readonly IEntityRepository<Fault> _faultRepository = new DranerelRepository<Fault>();
		private readonly DoubleUtility _doubleUtility = new DoubleUtility();

		/// <summary>
		/// Parallel to the combo items: ID at index i belongs to item i, because Load and ResetDlg
		/// add both in the same loop.
		/// </summary>
		private readonly IList<Guid> _faultIDs = new List<Guid>();
		/// <summary>
		/// Name text that gates the Save and Delete buttons; Delete refuses to run while it is
		/// empty.
		/// </summary>
		private string _faultName = string.Empty;

		public frmFaultEdit()
		{
			// Handlers that check this flag return early while the designer code is still creating
			// and wiring the controls.
			_isInitializingComponent = true;
			InitializeComponent();
			_isInitializingComponent = false;
		}

		private void cboFaultName_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
		{
			try
			{
				if (_saveClick)
				{
					// Assigning a different index raises this handler again, which loads the same
					// fault while _saveClick is still true.
					cboFaultName.SelectedIndex = _rowClick;
				}

				if (cboFaultName.SelectedIndex >= 0)
				{
					_faultName = cboFaultName.SelectedItem.ToString();
					// The combo index maps straight to the ID through the parallel list.
					_selectedFaultID = _faultIDs[cboFaultName.SelectedIndex];
				}

				// With no selection the last selected ID is looked up again; a null result leaves
				// the fields as they were.
				var fault = _faultRepository.FindById(_selectedFaultID);

				if (fault != null)
				{
					txtName.Text = fault.Name;
					// Rounded to two places for display, so 8421.456 shows as 8421.46, written in
					// the current culture's number format.
					txtMD.Text = Math.Round(fault.MeasureDepth, 2).ToString(CultureInfo.CurrentCulture);
					txtThrow.Text = fault.ThrowValue.ToString(CultureInfo.CurrentCulture);
					// A stored direction of 1 checks OpDown and -1 checks OpUp; any other value
					// leaves both unchecked.
					OpDown.Checked = _doubleUtility.Equals(fault.Direction, 1);
					OpUp.Checked = _doubleUtility.Equals(fault.Direction, -1);
				}

				// A fresh load does not count as an edit, so Save stays off until a field handler
				// turns it on.
				cmdSave.Enabled = false;
				AcceptButton = cmdSave;
				_rowClick = cboFaultName.SelectedIndex;
				_saveClick = false;

				modMain.FrmRptData?.FaultEditOpen();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error getting Fault information", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				Logger.Error(ex);
			}
		}

		private void cmdCancel_Click(Object eventSender, EventArgs eventArgs)
		{
			modMain.FrmRptData?.FaultPickAborted();
			Close();
		}

		private void cmdDel_Click(Object eventSender, EventArgs eventArgs)
		{
			// The same emptiness checks the field handlers use, repeated because the button can be
			// reached before they run.
			if (_faultName == "" || txtMD.Text == "" || txtThrow.Text == "")
			{
				MessageBox.Show("Please enter required fields", Application.ProductName);
				return;
			}
			var response = MessageBox.Show("Delete this fault?", "Delete Fault", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (response == DialogResult.No)
			{
				// User changed their mind. Don't delete anything.
				return;
			}

			// Returns without deleting when the memory manager cannot be locked.
			if (!CanLockMemoryManager()) return;

			_successful = ClsDialogSupport.DelFaultCut(_selectedFaultID);

			Application.DoEvents();

			if (_successful)
				modMain.FrmMainForm.SetSbText("Fault deleted...");

			// Recalculation and the dialog reset run only when no chart windows are listed;
			// otherwise the report form is told the fault work is complete.
			if (!modMain.FrmChartsDisplayList.Any())
			{
				if (!CalcEngine.CalculateFaultEdit(true))
				{
					modMain.FrmMainForm.SetSbText("Calculate Fault Edit returned error...");
					Logger.Warn($"CalculateFaultEdit returned false in {nameof(frmFaultEdit)}. ");
				}
				else
				{
					modMain.FrmMainForm.SetSbText("New fault calculated...");
				}

				Application.DoEvents();
				Cursor = Cursors.Default;
				ResetDlg();
				Application.DoEvents();
				cmdCancel.Text = "&Close";
			}
			else
			{
				modMain.FrmRptData?.FaultComplete();
				Application.DoEvents();
			}

			// Persists whether or not the delete or the recalculation succeeded.
			modMain.MemoryManager.Persist(this);
			Application.DoEvents();
		}

		private void cmdSave_Click(object eventSender, EventArgs eventArgs)
		{
			// Nothing is parsed or changed unless the memory manager lock is obtained.
			if (!CanLockMemoryManager()) return;

			try
			{
				var faultName = txtName.Text.Trim();
				// Parsed with the current culture; text that does not parse throws into the catch
				// below, which only logs, and the fault is left unedited because the assignments
				// come later.
				_md = Double.Parse(txtMD.Text);
				_throw = float.Parse(txtThrow.Text);

				// With neither option checked, _direction keeps the value the radio handlers last
				// set.
				if (OpUp.Checked)
					_direction = -1;
				else if (OpDown.Checked)
					_direction = 1;
				else
					Logger.Debug("error in Fault edit");

				// Edits the in-memory fault rather than the repository copy; an unknown ID makes
				// First throw into the catch.
				var fault = modMain.MemoryManager.Faults.First(f => f.FaultID == _selectedFaultID);
				fault.ChangeState = ChangeState.Modified;
				fault.Name = faultName;
				fault.MeasureDepth = _md;
				fault.ThrowValue = _throw;
				fault.Direction = _direction;

				Application.DoEvents();
				modMain.FrmMainForm.SetSbText("Fault changes saved...");
				Cursor = Cursors.WaitCursor;

				// Changes are persisted only when the recalculation succeeds.
				if (!CalcEngine.CalculateFaultEdit())
				{
					modMain.FrmMainForm.SetSbText("Calculate Fault Edit returned error...");
					Logger.Warn($"CalculateFaultEdit returned {false} in {nameof(frmFaultEdit)}::Save {DateTime.Now}");
				}
				else
				{
					modMain.FrmMainForm.SetSbText("New fault calculated...");
					modMain.MemoryManager.Persist(this);
				}

				Application.DoEvents();
				Cursor = Cursors.Default;
				ResetDlg();
				// ResetDlg has just emptied the selection, so this flag plus the direct call bring
				// back the row the user was editing.
				_saveClick = true;
				cboFaultName_SelectedIndexChanged(cboFaultName, new EventArgs());
				modMain.FrmRptData?.FaultComplete();
				Application.DoEvents();
				cmdCancel.Text = "&Close";
			}
			catch (Exception exc)
			{
				Logger.Error(exc);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Clears the fields, reloads the fault list from the repository and leaves both buttons
		/// off. Checking OpUp last runs its handler and so sets _direction to -1.
		/// </summary>
		private void ResetDlg()
		{
			try
			{
				cboFaultName.Items.Clear();
				txtMD.Text = "";
				txtThrow.Text = "";
				OpDown.Checked = false;
				OpUp.Checked = false;
				cboFaultName.Focus();
				_faultIDs.Clear();

				var faults = _faultRepository.FindAllByPredicate(f => f.LateralID == PublicDef.gLateralNumber);
				foreach (var fault in faults)
				{
					_faultIDs.Add(fault.FaultID);
					cboFaultName.Items.Add(fault.Name);
				}

				cmdSave.Enabled = false;
				cmdDel.Enabled = false;
				OpUp.Checked = true;
			}
			catch (Exception exc)
			{
				Logger.Error(exc);
				MessageBox.Show(exc.Message, "Edit Fault Cut", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// First fill of the combo; the dialog closes again if the memory manager cannot be locked.
		/// </summary>
		private void frmFaultEdit_Load(object eventSender, EventArgs eventArgs)
		{
			try
			{
				var faults = _faultRepository.FindAllByPredicate(f => f.LateralID == PublicDef.gLateralNumber);

				_faultIDs.Clear();
				foreach (var fault in faults)
				{
					_faultIDs.Add(fault.FaultID);
					cboFaultName.Items.Add(fault.Name);
				}

				cmdSave.Text = "OK";
				cmdSave.Enabled = false;
				cmdDel.Enabled = false;
				OpUp.Checked = true;
				Application.DoEvents();

				if (!CanLockMemoryManager()) Close();
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
				MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Clears the name so the buttons' gate starts empty; the Cancel flag is read and written
		/// back unchanged.
		/// </summary>
		private void frmFaultEdit_Closing(object eventSender, CancelEventArgs eventArgs)
		{
			bool cancel = eventArgs.Cancel;
			_faultName = "";
			eventArgs.Cancel = cancel;
		}

		/// <summary>
		/// Changing a radio raises this event on both buttons; only the one becoming checked sets
		/// the direction (1 here, -1 for OpUp).
		/// </summary>
		private void OpDown_CheckedChanged(object eventSender, EventArgs eventArgs)
		{
			if (_isInitializingComponent) return;
			var radioButton = (RadioButton) eventSender;
			if (radioButton.Checked == false) return;
			_direction = 1;

			if (_faultName.Length > 0 && txtMD.Text.Length > 0 && txtThrow.Text.Length > 0)
			{
				cmdSave.Enabled = true;
				cmdDel.Enabled = true;
			}
			else
			{
				cmdSave.Enabled = false;
				cmdDel.Enabled = false;
			}
		}

		private void OpUp_CheckedChanged(object eventSender, EventArgs eventArgs)
		{
			if (_isInitializingComponent) return;
			var radioButton = (RadioButton) eventSender;
			if (radioButton.Checked == false) return;
			_direction = -1;

			if (_faultName.Length > 0 && txtMD.Text.Length > 0 && txtThrow.Text.Length > 0)
			{
				cmdSave.Enabled = true;
				cmdDel.Enabled = true;
			}
			else
			{
				cmdSave.Enabled = false;
				cmdDel.Enabled = false;
			}
		}

		private void cboFaultName_Validating(object eventSender, CancelEventArgs eventArgs)
		{
			bool cancel;

			if (_faultName.Length < 0)
			{
				cmdSave.Enabled = false;
				cmdDel.Enabled = false;
				cancel = true;
			}
			else
			{
				cancel = false;
				// Only turns the buttons on, and only when both numeric fields have text and the
				// direction is exactly 1 or -1.
				if ((txtMD.Text.Length > 0) && (txtThrow.Text.Length > 0) && _faultName.Length > 0)
				{
					if (_doubleUtility.Equals(_direction, 1) || _doubleUtility.Equals(_direction, -1))
					{
						cmdSave.Enabled = true;
						cmdDel.Enabled = true;
					}
				}
			}
			eventArgs.Cancel = cancel;
		}

		private void cboFaultName_TextChanged(object eventSender, EventArgs eventArgs)
		{
			if (_isInitializingComponent) return;
			// The combo text becomes the name that all field handlers test.
			_faultName = cboFaultName.Text;
			if ((txtMD.Text.Length > 0) && (txtThrow.Text.Length > 0) && _faultName.Length > 0
				&& (_doubleUtility.Equals(_direction, 1) || _doubleUtility.Equals(_direction, -1)))
			{
				cmdSave.Enabled = true;
				cmdDel.Enabled = true;
			}
			else
			{
				cmdSave.Enabled = false;
				cmdDel.Enabled = false;
			}
		}


		private void txtMD_TextChanged(object eventSender, EventArgs eventArgs)
		{
			double number;

			// Depth must parse as a number in the current culture, while throw here only needs to
			// be non-empty; txtThrow_TextChanged applies the reverse.
			if ((_faultName.Length > 0) && double.TryParse(txtMD.Text, NumberStyles.Number, CultureInfo.CurrentCulture.NumberFormat, out number) && txtThrow.Text.Length > 0
				&& (_doubleUtility.Equals(_direction, 1) || _doubleUtility.Equals(_direction, -1)))
			{
				cmdSave.Enabled = true;
				cmdDel.Enabled = true;
			}
			else
			{
				cmdSave.Enabled = false;
				cmdDel.Enabled = false;
			}
		}

		private void txtMD_Validating(object eventSender, CancelEventArgs eventArgs)
		{
			bool cancel;
			double number;
			// Empty text passes; text that does not parse is cleared and Cancel keeps focus in the
			// box.
			if ((txtMD.Text.Length > 0) && !double.TryParse(txtMD.Text, NumberStyles.Number, CultureInfo.CurrentCulture.NumberFormat, out number))
			{
				MessageBox.Show("Please enter numeric value", "Add Fault Cut", MessageBoxButtons.OK, MessageBoxIcon.Information);
				txtMD.Text = "";
				cancel = true;
			}
			else
			{
				cancel = false;
				if ((_faultName.Length > 0) && (txtMD.Text.Length > 0) && (txtThrow.Text.Length > 0)
					&& (_doubleUtility.Equals(_direction, 1) || _doubleUtility.Equals(_direction, -1)))
				{
					cmdSave.Enabled = true;
					cmdDel.Enabled = true;
				}
				else
				{
					cmdSave.Enabled = false;
					cmdDel.Enabled = false;
				}
			}
			eventArgs.Cancel = cancel;
		}

		private void txtThrow_TextChanged(object eventSender, EventArgs eventArgs)
		{
			double number;

			if ((_faultName.Length > 0) && (txtMD.Text.Length > 0) && double.TryParse(txtThrow.Text, NumberStyles.Number, CultureInfo.CurrentCulture.NumberFormat, out number)
				&& (_doubleUtility.Equals(_direction, 1) || _doubleUtility.Equals(_direction, -1)))
			{
				cmdSave.Enabled = true;
				cmdDel.Enabled = true;
			}
			else
			{
				cmdSave.Enabled = false;
				cmdDel.Enabled = false;
			}
		}
		private void txtThrow_Validating(object eventSender, CancelEventArgs eventArgs)
		{
			bool cancel;
			double number;
			// Same rule as the depth box: a non-numeric throw is cleared and focus stays until it
			// is fixed or emptied.
			if ((txtThrow.Text.Length > 0) && !double.TryParse(txtThrow.Text, NumberStyles.Number, CultureInfo.CurrentCulture.NumberFormat, out number))
			{
				MessageBox.Show("Please enter numeric value", "Add Fault Cut", MessageBoxButtons.OK, MessageBoxIcon.Information);
				txtThrow.Text = "";
				cancel = true;
			}
			else
			{
				cancel = false;
				if ((_faultName.Length > 0) && (txtMD.Text.Length > 0) && (txtThrow.Text.Length > 0)
					&& (_doubleUtility.Equals(_direction, 1) || _doubleUtility.Equals(_direction, -1)))
				{
					cmdSave.Enabled = true;
					cmdDel.Enabled = true;
				}
				else
				{
					cmdSave.Enabled = false;
					cmdDel.Enabled = false;
				}
			}
			eventArgs.Cancel = cancel;
		}



		#region VB6 Stuff

		#region Designer generated code

		/// <summary>
		/// Set only in the constructor, around InitializeComponent.
		/// </summary>
		private readonly bool _isInitializingComponent;
		private IContainer components = null;
		public ToolTip ToolTip1;
		public Button cmdDel;
		public Button cmdSave;
		public Button cmdCancel;
		public RadioButton OpDown;
		public RadioButton OpUp;
		public ComboBox cboFaultName;
		public TextBox txtThrow;
		public TextBox txtMD;
		public Label Label4;
		public Label Label3;
		public Label Label2;
		public Label Label1;
		public GroupBox Frame1;

		/// <summary>
		/// Disposes the container that owns the tooltip, then the base form.
		/// </summary>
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
		/// Builds and wires every control. cmdCancel has CausesValidation off, so Cancel can close
		/// the dialog even while a text box's Validating handler would hold focus. The combo is a
		/// DropDownList, so its text always comes from the loaded names.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			ToolTip1 = new System.Windows.Forms.ToolTip(components);
			cmdDel = new System.Windows.Forms.Button();
			cmdSave = new System.Windows.Forms.Button();
			cmdCancel = new System.Windows.Forms.Button();
			Frame1 = new System.Windows.Forms.GroupBox();
			txtName = new System.Windows.Forms.TextBox();
			label5 = new System.Windows.Forms.Label();
			OpUp = new System.Windows.Forms.RadioButton();
			txtMD = new System.Windows.Forms.TextBox();
			Label4 = new System.Windows.Forms.Label();
			OpDown = new System.Windows.Forms.RadioButton();
			txtThrow = new System.Windows.Forms.TextBox();
			cboFaultName = new System.Windows.Forms.ComboBox();
			Label3 = new System.Windows.Forms.Label();
			Label2 = new System.Windows.Forms.Label();
			Label1 = new System.Windows.Forms.Label();
			Frame1.SuspendLayout();
			SuspendLayout();
			//
			//cmdDel
			//
			cmdDel.BackColor = System.Drawing.SystemColors.Control;
			cmdDel.Cursor = System.Windows.Forms.Cursors.Default;
			cmdDel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			cmdDel.ForeColor = System.Drawing.SystemColors.ControlText;
			cmdDel.Location = new System.Drawing.Point(68, 177);
			cmdDel.Name = "cmdDel";
			cmdDel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			cmdDel.Size = new System.Drawing.Size(49, 21);
			cmdDel.TabIndex = 6;
			cmdDel.Text = "&Delete";
			cmdDel.UseVisualStyleBackColor = false;
			cmdDel.Click += new EventHandler(this.cmdDel_Click);
			//
			//cmdSave
			//
			cmdSave.BackColor = System.Drawing.SystemColors.Control;
			cmdSave.Cursor = System.Windows.Forms.Cursors.Default;
			cmdSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			cmdSave.ForeColor = System.Drawing.SystemColors.ControlText;
			cmdSave.Location = new System.Drawing.Point(9, 177);
			cmdSave.Name = "cmdSave";
			cmdSave.RightToLeft = System.Windows.Forms.RightToLeft.No;
			cmdSave.Size = new System.Drawing.Size(49, 21);
			cmdSave.TabIndex = 5;
			cmdSave.Text = "&Save";
			cmdSave.UseVisualStyleBackColor = false;
			cmdSave.Click += new EventHandler(this.cmdSave_Click);
			//
			//cmdCancel
			//
			cmdCancel.BackColor = System.Drawing.SystemColors.Control;
			cmdCancel.CausesValidation = false;
			cmdCancel.Cursor = System.Windows.Forms.Cursors.Default;
			cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			cmdCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			cmdCancel.ForeColor = System.Drawing.SystemColors.ControlText;
			cmdCancel.Location = new System.Drawing.Point(128, 177);
			cmdCancel.Name = "cmdCancel";
			cmdCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			cmdCancel.Size = new System.Drawing.Size(49, 21);
			cmdCancel.TabIndex = 7;
			cmdCancel.Text = "&Cancel";
			cmdCancel.UseVisualStyleBackColor = false;
			cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
			//
			//Frame1
			//
			Frame1.BackColor = System.Drawing.Color.Transparent;
			Frame1.Controls.Add(txtName);
			Frame1.Controls.Add(label5);
			Frame1.Controls.Add(OpUp);
			Frame1.Controls.Add(txtMD);
			Frame1.Controls.Add(Label4);
			Frame1.Controls.Add(OpDown);
			Frame1.Controls.Add(txtThrow);
			Frame1.Controls.Add(cboFaultName);
			Frame1.Controls.Add(Label3);
			Frame1.Controls.Add(Label2);
			Frame1.Controls.Add(Label1);
			Frame1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			Frame1.ForeColor = System.Drawing.SystemColors.ControlText;
			Frame1.Location = new System.Drawing.Point(4, 0);
			Frame1.Name = "Frame1";
			Frame1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			Frame1.Size = new System.Drawing.Size(177, 171);
			Frame1.TabIndex = 12;
			Frame1.TabStop = false;
			//
			//txtName
			//
			txtName.Location = new System.Drawing.Point(70, 49);
			txtName.Name = "txtName";
			txtName.Size = new System.Drawing.Size(100, 20);
			txtName.TabIndex = 13;
			//
			//label5
			//
			label5.AutoSize = true;
			label5.ForeColor = System.Drawing.SystemColors.ControlLight;
			label5.Location = new System.Drawing.Point(6, 52);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(35, 13);
			label5.TabIndex = 12;
			label5.Text = "Name";
			//
			//OpUp
			//
			OpUp.BackColor = System.Drawing.Color.Transparent;
			OpUp.Cursor = System.Windows.Forms.Cursors.Default;
			OpUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			OpUp.ForeColor = System.Drawing.SystemColors.ControlLight;
			OpUp.Location = new System.Drawing.Point(70, 144);
			OpUp.Name = "OpUp";
			OpUp.RightToLeft = System.Windows.Forms.RightToLeft.No;
			OpUp.Size = new System.Drawing.Size(41, 17);
			OpUp.TabIndex = 3;
			OpUp.TabStop = true;
			OpUp.Text = "-1";
			OpUp.UseVisualStyleBackColor = false;
			OpUp.CheckedChanged += new EventHandler(this.OpUp_CheckedChanged);
			//
			//txtMD
			//
			txtMD.AcceptsReturn = true;
			txtMD.BackColor = System.Drawing.SystemColors.Window;
			txtMD.Cursor = System.Windows.Forms.Cursors.IBeam;
			txtMD.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			txtMD.ForeColor = System.Drawing.SystemColors.WindowText;
			txtMD.Location = new System.Drawing.Point(70, 80);
			txtMD.MaxLength = 0;
			txtMD.Name = "txtMD";
			txtMD.RightToLeft = System.Windows.Forms.RightToLeft.No;
			txtMD.Size = new System.Drawing.Size(97, 20);
			txtMD.TabIndex = 1;
			txtMD.TextChanged += new EventHandler(this.txtMD_TextChanged);
			txtMD.Validating += new CancelEventHandler(this.txtMD_Validating);
			//
			//Label4
			//
			Label4.BackColor = System.Drawing.Color.Transparent;
			Label4.Cursor = System.Windows.Forms.Cursors.Default;
			Label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			Label4.ForeColor = System.Drawing.SystemColors.ControlLight;
			Label4.Location = new System.Drawing.Point(6, 144);
			Label4.Name = "Label4";
			Label4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			Label4.Size = new System.Drawing.Size(73, 14);
			Label4.TabIndex = 8;
			Label4.Text = "Direction";
			//
			//OpDown
			//
			OpDown.BackColor = System.Drawing.Color.Transparent;
			OpDown.Cursor = System.Windows.Forms.Cursors.Default;
			OpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			OpDown.ForeColor = System.Drawing.SystemColors.ControlLight;
			OpDown.Location = new System.Drawing.Point(118, 144);
			OpDown.Name = "OpDown";
			OpDown.RightToLeft = System.Windows.Forms.RightToLeft.No;
			OpDown.Size = new System.Drawing.Size(52, 17);
			OpDown.TabIndex = 4;
			OpDown.TabStop = true;
			OpDown.Text = "1";
			OpDown.UseVisualStyleBackColor = false;
			OpDown.CheckedChanged += new EventHandler(this.OpDown_CheckedChanged);
			//
			//txtThrow
			//
			txtThrow.AcceptsReturn = true;
			txtThrow.BackColor = System.Drawing.SystemColors.Window;
			txtThrow.Cursor = System.Windows.Forms.Cursors.IBeam;
			txtThrow.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			txtThrow.ForeColor = System.Drawing.SystemColors.WindowText;
			txtThrow.Location = new System.Drawing.Point(70, 112);
			txtThrow.MaxLength = 0;
			txtThrow.Name = "txtThrow";
			txtThrow.RightToLeft = System.Windows.Forms.RightToLeft.No;
			txtThrow.Size = new System.Drawing.Size(97, 20);
			txtThrow.TabIndex = 2;
			txtThrow.TextChanged += new EventHandler(this.txtThrow_TextChanged);
			txtThrow.Validating += new CancelEventHandler(this.txtThrow_Validating);
			//
			//cboFaultName
			//
			cboFaultName.BackColor = System.Drawing.SystemColors.Window;
			cboFaultName.Cursor = System.Windows.Forms.Cursors.Default;
			cboFaultName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cboFaultName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			cboFaultName.ForeColor = System.Drawing.SystemColors.WindowText;
			cboFaultName.Location = new System.Drawing.Point(72, 16);
			cboFaultName.Name = "cboFaultName";
			cboFaultName.RightToLeft = System.Windows.Forms.RightToLeft.No;
			cboFaultName.Size = new System.Drawing.Size(97, 21);
			cboFaultName.TabIndex = 0;
			cboFaultName.SelectedIndexChanged += new EventHandler(this.cboFaultName_SelectedIndexChanged);
			cboFaultName.TextChanged += new EventHandler(this.cboFaultName_TextChanged);
			cboFaultName.Validating += new CancelEventHandler(this.cboFaultName_Validating);
			//
			//Label3
			//
			Label3.BackColor = System.Drawing.Color.Transparent;
			Label3.Cursor = System.Windows.Forms.Cursors.Default;
			Label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			Label3.ForeColor = System.Drawing.SystemColors.ControlLight;
			Label3.Location = new System.Drawing.Point(6, 116);
			Label3.Name = "Label3";
			Label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			Label3.Size = new System.Drawing.Size(73, 25);
			Label3.TabIndex = 9;
			Label3.Text = "Throw";
			//
			//Label2
			//
			Label2.BackColor = System.Drawing.Color.Transparent;
			Label2.Cursor = System.Windows.Forms.Cursors.Default;
			Label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			Label2.ForeColor = System.Drawing.SystemColors.ControlLight;
			Label2.Location = new System.Drawing.Point(6, 84);
			Label2.Name = "Label2";
			Label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			Label2.Size = new System.Drawing.Size(73, 25);
			Label2.TabIndex = 10;
			Label2.Text = "MD";
			//
			//Label1
			//
			Label1.BackColor = System.Drawing.Color.Transparent;
			Label1.Cursor = System.Windows.Forms.Cursors.Default;
			Label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			Label1.ForeColor = System.Drawing.SystemColors.ControlLight;
			Label1.Location = new System.Drawing.Point(8, 20);
			Label1.Name = "Label1";
			Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			Label1.Size = new System.Drawing.Size(73, 25);
			Label1.TabIndex = 11;
			Label1.Text = "Fault Name";
			//
			//frmFaultEdit
			//
			AcceptButton = this.cmdSave;
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			AutoSize = true;
			BackgroundColor = System.Drawing.Color.Gray;
			CancelButton = this.cmdCancel;
			ClientSize = new System.Drawing.Size(184, 201);
			ControlBox = false;
			Controls.Add(cmdCancel);
			Controls.Add(Frame1);
			Controls.Add(cmdSave);
			Controls.Add(cmdDel);
			Cursor = System.Windows.Forms.Cursors.Default;
			Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			Location = new System.Drawing.Point(184, 250);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "frmFaultEdit";
			RightToLeft = System.Windows.Forms.RightToLeft.No;
			ShowInTaskbar = false;
			Text = "Edit Fault Cut";
			VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Office2007Blue;
			FormClosing += new FormClosingEventHandler(this.frmFaultEdit_Closing);
			Load += new EventHandler(this.frmFaultEdit_Load);
			Frame1.ResumeLayout(false);
			Frame1.PerformLayout();
			ResumeLayout(false);
		}
		#endregion
		/// <summary>
		/// Editable name box; Save copies its trimmed text into the fault, apart from the name
		/// chosen in the combo.
		/// </summary>
		private TextBox txtName;
		private Label label5;
		#endregion
	}
}
