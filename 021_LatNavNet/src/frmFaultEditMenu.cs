/*
 * A WinForms dialog lists the faults of the current lateral (PublicDef.gLateralNumber) and lets
 * the user add, edit or delete them. On load the list columns are built once, then RefreshList
 * builds a new FaultHelper through GetContent and walks its cursor to add one row per fault. Edit
 * and Delete both move that helper's cursor to the selected row index, so row order must match the
 * helper's record order. A delete removes the fault, recalculates, persists memory, refreshes TVD
 * data and charts, then reloads the list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LatNavNet
{
	internal class frmFaultEditMenu : FormBase
	{
		private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(frmFaultEditMenu));

		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.Button cmdOK;
		public System.Windows.Forms.Button cmdCancel;
		public System.Windows.Forms.ListView lvwFaults;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		public System.Windows.Forms.Button cmdDelete;
		public System.Windows.Forms.Button cmdAdd;

		public frmFaultEditMenu()
		{
			InitializeComponent();
		}

		protected override Point? DefaultLocation => GetLocationCenter();

		private void cmdCancel_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Close();
		}

		private void cmdOK_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The list is rebuilt after the edit form returns from ShowForm so the rows show any
			// changes.
			Edit_Click();
			RefreshList();
		}

		private void frmFaultEditMenu_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			// FormatList adds columns and runs only here; calling it again would add duplicate
			// columns.
			FormatList();
			RefreshList();
		}

		/// <summary>
		/// Replaced on every refresh; record N of the helper backs row N of the list.
		/// </summary>
		private FaultHelper _faultsHelper;

		private void FormatList()
		{
			lvwFaults.Font = new Font("Arial", 8.25f);
			lvwFaults.View = View.Details;
			lvwFaults.FullRowSelect = true;
			lvwFaults.GridLines = true;
			lvwFaults.LabelWrap = false;
			// Overrides the designer's LabelEdit = true, so names can't be edited in place.
			lvwFaults.LabelEdit = false;
			lvwFaults.AllowColumnReorder = false;
			lvwFaults.HotTracking = false;
			lvwFaults.HoverSelection = false;
			lvwFaults.Columns.Add("NAME", "Name", 85);
			lvwFaults.Columns.Add("MD", "MD", 85);
			lvwFaults.Columns.Add("THROW", "Throw", 85);
			lvwFaults.Columns.Add("VS", "VS", 85);
			lvwFaults.Columns.Add("TVD", "TVD", 85);
		}

		public void RefreshList()
		{
			// Only the rows are cleared; the columns stay.
			lvwFaults.Items.Clear();
			GetContent();

			_faultsHelper.MoveFirst();
			// MoveFirst runs before the count check; with no faults the list stays empty.
			if (_faultsHelper.Count == 0)
				return;

			do
			{
				var item = lvwFaults.Items.Add(_faultsHelper.Name);
				// A new item holds only its label, so the insert branches normally run. Each value
				// is shown to two decimals, e.g. 1234.5 becomes "1234.50".
				if (item.SubItems.Count > 1)
				{
					item.SubItems[1].Text = string.Format("{0:0.00}", _faultsHelper.MD);
				}
				else
				{
					item.SubItems.Insert(1, new ListViewItem.ListViewSubItem(null, string.Format("{0:0.00}", _faultsHelper.MD)));
				}
				if (item.SubItems.Count > 2)
				{
					item.SubItems[2].Text = string.Format("{0:0.00}", _faultsHelper.ThrowRenamed);
				}
				else
				{
					item.SubItems.Insert(2, new ListViewItem.ListViewSubItem(null, string.Format("{0:0.00}", _faultsHelper.ThrowRenamed)));
				}
				if (item.SubItems.Count > 3)
				{
					item.SubItems[3].Text = string.Format("{0:0.00}", _faultsHelper.VS);
				}
				else
				{
					item.SubItems.Insert(3, new ListViewItem.ListViewSubItem(null, string.Format("{0:0.00}", _faultsHelper.VS)));
				}
				if (item.SubItems.Count > 4)
				{
					item.SubItems[4].Text = string.Format("{0:0.00}", _faultsHelper.TVD);
				}
				else
				{
					item.SubItems.Insert(4, new ListViewItem.ListViewSubItem(null, string.Format("{0:0.00}", _faultsHelper.TVD)));
				}
			} while (_faultsHelper.MoveNext());
		}

		private void GetContent()
		{
			try
			{
				_faultsHelper = new FaultHelper();
				_faultsHelper.FillFaultData(PublicDef.gLateralNumber);
				Application.DoEvents();
			}
			catch (Exception ex)
			{
				// A failure is only logged, and the user sees no message.
				Logger.Error(" Could not access Fault information for lateral " + PublicDef.gLateralNumber, ex);
			}
		}

		private void lvwFaults_DoubleClick(System.Object sender, System.EventArgs e)
		{
			Edit_Click();
		}

		private void Edit_Click()
		{
			if (lvwFaults.SelectedIndices.Count == 0)
				return;

			// MultiSelect is false, so at most one index is selected.
			int index = lvwFaults.SelectedIndices[0];

			_faultsHelper.MoveTo(index);

			// The throw is passed as its absolute value, with the direction passed separately.
			var f = new frmFaultDyna(_faultsHelper.FaultID, _faultsHelper.Name, _faultsHelper.MD, _faultsHelper.Direction, Math.Abs(_faultsHelper.ThrowRenamed));
			modMain.FrmMainForm.ShowForm(f, true);
		}

		private void cmdDelete_Click(System.Object sender, System.EventArgs e)
		{
			if (lvwFaults.SelectedIndices.Count == 0)
				return;

			int index = lvwFaults.SelectedIndices[0];

			_faultsHelper.MoveTo(index);

			// The id is read before the prompt and the database work.
			var id = _faultsHelper.FaultID;
			if (MessageBox.Show(string.Format("Delete fault \"{0}\"?", _faultsHelper.Name), "Delete Fault", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				return;

			// If the memory manager can't be locked, nothing is deleted.
			if (!CanLockMemoryManager())
				return;

			// delete slide and stations
			if (DbTools.DeleteFault(id))
				modMain.FrmMainForm.SetSbText("Fault deleted...", false, 1);
			else
			{
				modMain.FrmMainForm.SetSbText("Fault deletion failed...", false, 1);
				return;
			}

			// These steps run only after a successful delete, and the list is reloaded last.
			CalcEngine.CalculateFaultEdit(true);

			modMain.MemoryManager.Persist(this, true);
			modMain.MemoryManager.FormTVD.FillTVDData(0d);
			modMain.FrmMainForm.CallUpdateCharts(false);

			var dataStateService = new DRANEREL.Application.Transfer.Service.DataStateService();
			// The helper is not reloaded until RefreshList, so its cursor still gives the deleted
			// fault's MD here.
			dataStateService.SetDepths(PublicDef.DataState, _faultsHelper.MD, new clsDataState().DipLastMD);

			RefreshList();
		}

		private void cmdAdd_Click(System.Object sender, System.EventArgs e)
		{
			// The add form opens with its MD set to zero.
			frmFltAdd f = new frmFltAdd() { MD = 0 };
			modMain.FrmMainForm.ShowForm(f, true);
			RefreshList();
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

		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			ToolTip1 = new System.Windows.Forms.ToolTip(components);
			cmdOK = new System.Windows.Forms.Button();
			cmdCancel = new System.Windows.Forms.Button();
			lvwFaults = new System.Windows.Forms.ListView();
			panel1 = new System.Windows.Forms.Panel();
			cmdAdd = new System.Windows.Forms.Button();
			cmdDelete = new System.Windows.Forms.Button();
			panel2 = new System.Windows.Forms.Panel();
			panel1.SuspendLayout();
			panel2.SuspendLayout();
			SuspendLayout();
			//
			// cmdOK
			//
			cmdOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			cmdOK.BackColor = SystemColors.Control;
			cmdOK.Cursor = Cursors.Default;
			cmdOK.Font = new Font("Microsoft Sans Serif", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
			cmdOK.ForeColor = SystemColors.ControlText;
			cmdOK.Location = new Point(193, 3);
			cmdOK.Name = "cmdOK";
			cmdOK.RightToLeft = RightToLeft.No;
			cmdOK.Size = new Size(75, 23);
			cmdOK.TabIndex = 2;
			cmdOK.Text = "Edit";
			cmdOK.UseVisualStyleBackColor = false;
			cmdOK.Click += new EventHandler(cmdOK_Click);
			//
			// cmdCancel
			//
			cmdCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			cmdCancel.BackColor = SystemColors.Control;
			cmdCancel.Cursor = Cursors.Default;
			cmdCancel.DialogResult = DialogResult.Cancel;
			cmdCancel.Font = new Font("Microsoft Sans Serif", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
			cmdCancel.ForeColor = SystemColors.ControlText;
			cmdCancel.Location = new Point(355, 3);
			cmdCancel.Name = "cmdCancel";
			cmdCancel.RightToLeft = RightToLeft.No;
			cmdCancel.Size = new Size(75, 23);
			cmdCancel.TabIndex = 1;
			cmdCancel.Text = "Close";
			cmdCancel.UseVisualStyleBackColor = false;
			cmdCancel.Click += new EventHandler(cmdCancel_Click);
			//
			// lvwFaults
			//
			lvwFaults.BackColor = SystemColors.Window;
			lvwFaults.Dock = DockStyle.Fill;
			lvwFaults.Font = new Font("Microsoft Sans Serif", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
			lvwFaults.ForeColor = SystemColors.WindowText;
			lvwFaults.LabelEdit = true;
			lvwFaults.Location = new Point(0, 0);
			lvwFaults.MultiSelect = false;
			lvwFaults.Name = "lvwFaults";
			lvwFaults.Size = new Size(433, 86);
			lvwFaults.TabIndex = 0;
			lvwFaults.UseCompatibleStateImageBehavior = false;
			lvwFaults.DoubleClick += new EventHandler(lvwFaults_DoubleClick);
			//
			// panel1
			//
			panel1.Controls.Add(cmdAdd);
			panel1.Controls.Add(cmdDelete);
			panel1.Controls.Add(cmdOK);
			panel1.Controls.Add(cmdCancel);
			panel1.Dock = DockStyle.Bottom;
			panel1.Location = new Point(0, 86);
			panel1.Name = "panel1";
			panel1.Size = new Size(433, 31);
			panel1.TabIndex = 3;
			//
			// cmdAdd
			//
			cmdAdd.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			cmdAdd.BackColor = SystemColors.Control;
			cmdAdd.Cursor = Cursors.Default;
			cmdAdd.Font = new Font("Microsoft Sans Serif", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
			cmdAdd.ForeColor = SystemColors.ControlText;
			cmdAdd.Location = new Point(112, 3);
			cmdAdd.Name = "cmdAdd";
			cmdAdd.RightToLeft = RightToLeft.No;
			cmdAdd.Size = new Size(75, 23);
			cmdAdd.TabIndex = 4;
			cmdAdd.Text = "Add";
			cmdAdd.UseVisualStyleBackColor = false;
			cmdAdd.Click += new EventHandler(cmdAdd_Click);
			//
			// cmdDelete
			//
			cmdDelete.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			cmdDelete.BackColor = SystemColors.Control;
			cmdDelete.Cursor = Cursors.Default;
			cmdDelete.Font = new Font("Microsoft Sans Serif", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
			cmdDelete.ForeColor = SystemColors.ControlText;
			cmdDelete.Location = new Point(274, 3);
			cmdDelete.Name = "cmdDelete";
			cmdDelete.RightToLeft = RightToLeft.No;
			cmdDelete.Size = new Size(75, 23);
			cmdDelete.TabIndex = 3;
			cmdDelete.Text = "Delete";
			cmdDelete.UseVisualStyleBackColor = false;
			cmdDelete.Click += new EventHandler(cmdDelete_Click);
			//
			// panel2
			//
			panel2.Controls.Add(lvwFaults);
			panel2.Dock = DockStyle.Fill;
			panel2.Location = new Point(0, 0);
			panel2.Name = "panel2";
			panel2.Size = new Size(433, 86);
			panel2.TabIndex = 4;
			//
			// frmFaultEditMenu
			//
			AutoScaleBaseSize = new Size(5, 13);
			AutoSize = true;
			CancelButton = cmdCancel;
			ClientSize = new Size(433, 117);
			ControlBox = false;
			Controls.Add(panel2);
			Controls.Add(panel1);
			Cursor = Cursors.Default;
			Font = new Font("Microsoft Sans Serif", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			Location = new Point(184, 242);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "frmFaultEditMenu";
			RightToLeft = RightToLeft.No;
			ShowIcon = false;
			ShowInTaskbar = false;
			Text = "Edit Fault Selection";
			VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Office2010Blue;
			Load += new EventHandler(frmFaultEditMenu_Load);
			panel1.ResumeLayout(false);
			panel2.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
