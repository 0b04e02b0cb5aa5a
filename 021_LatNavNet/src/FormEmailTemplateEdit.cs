/*
 * Edits the email templates kept by an EmailTemplateService, and lets users drag field names from
 * a grid into the Subject, Report Name and Body boxes. On load, the combo box is filled with
 * template names, and the grid lists the non-generic properties of the output object mapped from
 * the current well. Picking a template fills the text boxes from it. Save checks the name, asks
 * before overwriting, writes one template under that name, then rebinds the combo. A drag starts
 * in the grid's CellMouseMove, DragOver moves the caret under the pointer, and DragDrop inserts
 * the field name wrapped in braces.
 */
using DRANEREL.Application.Output;
using DRANEREL.Application.Templates.Email;
using DRANEREL.Application.Well.Service;
using DRANEREL.Charting.Entity;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Infrastructure.File;
using DRANEREL.Infrastructure.Strings;
using DRANEREL.Well.Entity;
using LatNavNet.Controls;
using LatNavNet.Custom.Classes;
using LatNavNet.Properties;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace LatNavNet
{
	public class FormEmailTemplateEdit : FormBase
	{
		private System.ComponentModel.IContainer components;
		private Label label1;
		private ComboBox cmbTemplates;
		private Label label2;
		private TextBox txtTo;
		private TextBox txtCC;
		private TextBox txtSubject;
		private TextBox txtReportName;
		private TextBox txtBody;
		private Label label3;
		private Label label4;
		private Label label5;
		private Label label6;
		private Button cmdOk;
		private Button cmdCancel;
		private Button cmdOther;
		private OpenFileDialog dlgOpenTemplate;
		private Button cmdClear;
		private Button cmdDelete;
		private DataGridView dgvAvailable;
		private Label label7;
		private Panel panel1;
		private SplitContainer splitContainer1;

		/// <summary>
		/// A single service instance, built with the default template resource, serves every
		/// handler in the form.
		/// </summary>
		private readonly EmailTemplateService _service = new EmailTemplateService(Resources.default_email_template);

		protected override Point? DefaultLocation => GetLocationCenter();

		public FormEmailTemplateEdit()
		{
			InitializeComponent();
		}

		private void cmdOk_Click(object sender, EventArgs e)
		{
			var name = cmbTemplates.Text;
			if (string.IsNullOrEmpty(name))
			{
				MessageBox.Show("Template name cannot be blank.", "Template Name Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			var charCheck = new FileNameHelper();
			if (!charCheck.FileNameHasValidChars(name))
			{
				MessageBox.Show("Template name contains invalid characters.", "Template Name Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// The comparison is exact and case-sensitive, so a name such as "default" passes this
			// check.
			if (name.Equals("Default"))
			{
				MessageBox.Show("Default template may not be saved.\n\nPlease change the name and try again.", "Template Name Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// The overwrite prompt appears only when the name is already in the list from
			// GetTemplates(true), the same list the combo box is bound to.
			var exists = _service.GetTemplates(true).Contains(name);
			if (exists)
			{
				var result = MessageBox.Show("A template with this name already exists.\n\nPress ok to overwrite the existing template.", "Confirm Overwrite", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
				if (result == DialogResult.Cancel)
				{
					return;
				}
			}

			var template = new EmailTemplate
			{
				ToAddresses = txtTo.Text.Split(new[] { ' ', ';', ',' }, StringSplitOptions.RemoveEmptyEntries),
				CcAddresses = txtCC.Text.Split(new[] { ' ', ';', ',' }, StringSplitOptions.RemoveEmptyEntries),
				Subject = txtSubject.Text,
				FileName = txtReportName.Text,
				Body = txtBody.Text
			};

			_service.SaveTemplates(new[] { template }, name);
			MessageBox.Show("Template saved successfully.", "Success", MessageBoxButtons.OK, MessageBoxIcon.None);

			// Rebinding puts a newly saved name into the list and selects it.
			BindTemplateList(name);
		}

		private void FormEmailTemplateEdit_Load(object sender, EventArgs e)
		{
			BindTemplateList();
			BindAvailableList();
		}

		private void BindAvailableList()
		{
			using (var wellSession = new DranerelRepository<Well>().CreateEntitySession())
			{
				var well = WellOutputMapper.GetWellForOutput(wellSession, PublicDef.gWellID);
				var output = new WellOutputMapper(well, PublicDef.gUserLogonID, 0, null, true, null, new LateralNoteService()).MapToOutput();


				// Properties whose type is generic, such as collections, are left out. Each
				// remaining property becomes a name/value row read from the output now, and the
				// rows are sorted by name.
				var values = output.GetType()
					.GetProperties()
					.Where(p => !p.PropertyType.IsGenericType)
					.Select(p => new FieldValue<string, object>(p.Name, p.GetValue(output)))
					.OrderBy(a => a.FieldName);

				// ToList turns the query into a concrete list for the grid while the session is
				// still open.
				dgvAvailable.DataSource = values.ToList();
			}
		}

		private void BindTemplateList(string templateName = null)
		{
			var templates = _service.GetTemplates(true).ToList();
			cmbTemplates.DataSource = templates;

			if (templateName != null)
			{
				// When this changes the selection, SelectedIndexChanged fires and loads the
				// template's fields into the text boxes.
				cmbTemplates.SelectedItem = templateName;
			}
		}

		private void cmdCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void cmbTemplates_SelectedIndexChanged(object sender, EventArgs e)
		{
			var name = cmbTemplates.Text;
			// A name the service does not know, such as text still being typed, leaves the text
			// boxes as they are.
			var exists = _service.DoesTemplateNameExist(name);
			if (!exists)
			{
				return;
			}

			var templates = _service.GetTemplates(name).ToList();
			if (!templates.Any())
			{
				return;
			}

			// Only the first template returned for the name is shown.
			var template = templates.First();
			// A null address array is shown as an empty box instead of throwing.
			txtTo.Text = template.ToAddresses == null ? string.Empty : string.Join(", ", template.ToAddresses);
			txtCC.Text = template.CcAddresses == null ? string.Empty : string.Join(", ", template.CcAddresses);
			txtSubject.Text = template.Subject;
			txtReportName.Text = template.FileName;
			txtBody.Text = template.Body;
		}

		private void cmdOther_Click(object sender, EventArgs e)
		{
			var result = dlgOpenTemplate.ShowDialog();
			if (result == DialogResult.Cancel)
			{
				return;
			}

			var fileName = dlgOpenTemplate.FileName;
			if (!File.Exists(fileName))
			{
				MessageBox.Show("Template file does not exist.", "Template File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			var isValidTemplate = _service.IsValidFile(fileName);
			if (!isValidTemplate)
			{
				MessageBox.Show("Template file is not the correct format.  Check log file for details.", "Template File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			//move to templates folder and bind name to template name
			var newName = _service.CopyFileToTemplates(fileName);
			// The combo box is rebound and the name returned for the copied file is selected.
			BindTemplateList(newName);
		}

		private void cmdClear_Click(object sender, EventArgs e)
		{
			txtTo.Clear();
			txtCC.Clear();
			txtSubject.Clear();
			txtReportName.Clear();
			txtBody.Clear();
		}

		private void cmdDelete_Click(object sender, EventArgs e)
		{
			// The name comes from the combo box's current text.
			var name = cmbTemplates.Text;
			var result = MessageBox.Show("The current template will be deleted.  Press Ok to continue.", "Delete Template?", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
			if (result == DialogResult.Cancel)
			{
				return;
			}

			_service.DeleteTemplate(name);
			MessageBox.Show("Template deleted successfully.", "Success", MessageBoxButtons.OK, MessageBoxIcon.None);
			// No name is passed, so the combo box falls back to its default selection.
			BindTemplateList();
		}

		private void txtBody_DragEnter(object sender, DragEventArgs e)
		{
			DoDragEnter(e);
		}

		private void txtBody_DragDrop(object sender, DragEventArgs e)
		{
			DropField(txtBody, e);
		}

		private void DropField(TextBox textBox, DragEventArgs e)
		{
			// The payload is the string that dgvAvailable_CellMouseMove passed to DoDragDrop.
			var droppedData = e.Data.GetData(DataFormats.Text).ToString();

			var index = textBox.SelectionStart;
			// The caret left by DoDragOver goes through InTag, and the index it returns becomes
			// the insertion point.
			var inTag = textBox.Text.InTag(index, '{', '}');
			textBox.SelectionStart = inTag;
			textBox.SelectionLength = 0;
			// The doubled braces are escapes in the interpolated string, so a dropped field
			// WellName is inserted as {WellName}.
			textBox.SelectedText = $"{{{droppedData}}}";
			textBox.HideSelection = true;
		}

		private void txtSubject_DragDrop(object sender, DragEventArgs e)
		{
			DropField(txtSubject, e);
		}

		private void txtReportName_DragDrop(object sender, DragEventArgs e)
		{
			DropField(txtReportName, e);
		}

		private void txtReportName_DragEnter(object sender, DragEventArgs e)
		{
			DoDragEnter(e);
		}

		private void txtSubject_DragEnter(object sender, DragEventArgs e)
		{
			DoDragEnter(e);
		}

		private void txtSubject_DragOver(object sender, DragEventArgs e)
		{
			DoDragOver(txtSubject, e);
		}

		private void DoDragOver(TextBox textBox, DragEventArgs e)
		{
			// Focus comes first so that the caret is visible in the target box while the drag
			// moves.
			textBox.Focus();
			// set the text editor selection and caret to the actual drop location
			var textBoxLocation = textBox.PointToClient(new Point(e.X, e.Y));
			// The screen point from the event is turned into client coordinates and then into a
			// character index for the caret.
			var charIndex = textBox.GetTrueCharIndexFromPosition(textBoxLocation);
			textBox.SelectionStart = charIndex;
			textBox.SelectionLength = 0;
		}

		private void txtReportName_DragOver(object sender, DragEventArgs e)
		{
			DoDragOver(txtReportName, e);
		}

		private void txtBody_DragOver(object sender, DragEventArgs e)
		{
			DoDragOver(txtBody, e);
		}

		private void DoDragEnter(DragEventArgs e)
		{
			// Only text payloads are accepted; the string the grid drags meets this.
			e.Effect = e.Data.GetDataPresent(DataFormats.Text) ? DragDropEffects.All : DragDropEffects.None;
		}

		private void dgvAvailable_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
		{
			// Dragging starts only while the left button is held down.
			if (e.Button != MouseButtons.Left)
			{
				return;
			}

			var hitTest = dgvAvailable.HitTest(e.X, e.Y);
			// When the pointer is not over a data row, for example on the header where RowIndex is
			// -1, the first column of the selected row is dragged instead.
			var value = hitTest.RowIndex < 0 ? dgvAvailable.SelectedRows[0].Cells[0].Value.ToString() : dgvAvailable.Rows[hitTest.RowIndex].Cells[0].Value.ToString();
			dgvAvailable.DoDragDrop(value, DragDropEffects.Copy);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			dlgOpenTemplate = new OpenFileDialog();
			cmdCancel = new Button();
			cmdOther = new Button();
			cmdOk = new Button();
			label6 = new Label();
			label5 = new Label();
			label4 = new Label();
			label3 = new Label();
			txtBody = new TextBox();
			txtReportName = new TextBox();
			txtSubject = new TextBox();
			txtCC = new TextBox();
			txtTo = new TextBox();
			label2 = new Label();
			cmbTemplates = new ComboBox();
			label1 = new Label();
			cmdClear = new Button();
			cmdDelete = new Button();
			dgvAvailable = new DataGridView();
			label7 = new Label();
			panel1 = new Panel();
			splitContainer1 = new SplitContainer();
			((System.ComponentModel.ISupportInitialize)dgvAvailable).BeginInit();
			panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)splitContainer1).BeginInit();
			splitContainer1.Panel1.SuspendLayout();
			splitContainer1.Panel2.SuspendLayout();
			splitContainer1.SuspendLayout();
			SuspendLayout();
			// 
			// dlgOpenTemplate
			// 
			dlgOpenTemplate.DefaultExt = "json";
			dlgOpenTemplate.Filter = "Template files|*.json";
			// 
			// cmdCancel
			// 
			cmdCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			cmdCancel.BackColor = SystemColors.ControlLight;
			cmdCancel.DialogResult = DialogResult.Cancel;
			cmdCancel.Location = new Point(655, 3);
			cmdCancel.Name = "cmdCancel";
			cmdCancel.Size = new Size(75, 23);
			cmdCancel.TabIndex = 11;
			cmdCancel.Text = "Close";
			cmdCancel.UseVisualStyleBackColor = false;
			cmdCancel.Click += new EventHandler(cmdCancel_Click);
			// 
			// cmdOther
			// 
			cmdOther.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			cmdOther.BackColor = SystemColors.ControlLight;
			cmdOther.Location = new Point(361, 14);
			cmdOther.Name = "cmdOther";
			cmdOther.Size = new Size(75, 23);
			cmdOther.TabIndex = 1;
			cmdOther.Text = "Other";
			cmdOther.UseVisualStyleBackColor = false;
			cmdOther.Click += new EventHandler(cmdOther_Click);
			// 
			// cmdOk
			// 
			cmdOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			cmdOk.BackColor = SystemColors.ControlLight;
			cmdOk.Location = new Point(574, 3);
			cmdOk.Name = "cmdOk";
			cmdOk.Size = new Size(75, 23);
			cmdOk.TabIndex = 10;
			cmdOk.Text = "Save";
			cmdOk.UseVisualStyleBackColor = false;
			cmdOk.Click += new EventHandler(cmdOk_Click);
			// 
			// label6
			// 
			label6.AutoSize = true;
			label6.ForeColor = SystemColors.ControlLight;
			label6.Location = new Point(44, 232);
			label6.Name = "label6";
			label6.Size = new Size(34, 13);
			label6.TabIndex = 11;
			label6.Text = "Body:";
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.ForeColor = SystemColors.ControlLight;
			label5.Location = new Point(5, 206);
			label5.Name = "label5";
			label5.Size = new Size(73, 13);
			label5.TabIndex = 10;
			label5.Text = "Report Name:";
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.ForeColor = SystemColors.ControlLight;
			label4.Location = new Point(32, 180);
			label4.Name = "label4";
			label4.Size = new Size(46, 13);
			label4.TabIndex = 9;
			label4.Text = "Subject:";
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.ForeColor = SystemColors.ControlLight;
			label3.Location = new Point(54, 118);
			label3.Name = "label3";
			label3.Size = new Size(24, 13);
			label3.TabIndex = 8;
			label3.Text = "CC:";
			// 
			// txtBody
			// 
			txtBody.AllowDrop = true;
			txtBody.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			txtBody.HideSelection = false;
			txtBody.Location = new Point(84, 229);
			txtBody.Multiline = true;
			txtBody.Name = "txtBody";
			txtBody.ScrollBars = ScrollBars.Vertical;
			txtBody.Size = new Size(352, 171);
			txtBody.TabIndex = 6;
			txtBody.DragDrop += new DragEventHandler(txtBody_DragDrop);
			txtBody.DragEnter += new DragEventHandler(txtBody_DragEnter);
			txtBody.DragOver += new DragEventHandler(txtBody_DragOver);
			// 
			// txtReportName
			// 
			txtReportName.AllowDrop = true;
			txtReportName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			txtReportName.Location = new Point(84, 203);
			txtReportName.Name = "txtReportName";
			txtReportName.Size = new Size(352, 20);
			txtReportName.TabIndex = 5;
			txtReportName.DragDrop += new DragEventHandler(txtReportName_DragDrop);
			txtReportName.DragEnter += new DragEventHandler(txtReportName_DragEnter);
			txtReportName.DragOver += new DragEventHandler(txtReportName_DragOver);
			// 
			// txtSubject
			// 
			txtSubject.AllowDrop = true;
			txtSubject.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			txtSubject.Location = new Point(84, 177);
			txtSubject.Name = "txtSubject";
			txtSubject.Size = new Size(352, 20);
			txtSubject.TabIndex = 4;
			txtSubject.DragDrop += new DragEventHandler(txtSubject_DragDrop);
			txtSubject.DragEnter += new DragEventHandler(txtSubject_DragEnter);
			txtSubject.DragOver += new DragEventHandler(txtSubject_DragOver);
			// 
			// txtCC
			// 
			txtCC.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			txtCC.Location = new Point(84, 115);
			txtCC.Multiline = true;
			txtCC.Name = "txtCC";
			txtCC.ScrollBars = ScrollBars.Vertical;
			txtCC.Size = new Size(352, 56);
			txtCC.TabIndex = 3;
			// 
			// txtTo
			// 
			txtTo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			txtTo.Location = new Point(84, 54);
			txtTo.Multiline = true;
			txtTo.Name = "txtTo";
			txtTo.ScrollBars = ScrollBars.Vertical;
			txtTo.Size = new Size(352, 55);
			txtTo.TabIndex = 2;
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.ForeColor = SystemColors.ControlLight;
			label2.Location = new Point(55, 57);
			label2.Name = "label2";
			label2.Size = new Size(23, 13);
			label2.TabIndex = 2;
			label2.Text = "To:";
			// 
			// cmbTemplates
			// 
			cmbTemplates.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			cmbTemplates.FormattingEnabled = true;
			cmbTemplates.Location = new Point(84, 16);
			cmbTemplates.Name = "cmbTemplates";
			cmbTemplates.Size = new Size(271, 21);
			cmbTemplates.TabIndex = 0;
			cmbTemplates.SelectedIndexChanged += new EventHandler(cmbTemplates_SelectedIndexChanged);
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.ForeColor = SystemColors.ControlLight;
			label1.Location = new Point(24, 19);
			label1.Name = "label1";
			label1.Size = new Size(54, 13);
			label1.TabIndex = 0;
			label1.Text = "Template:";
			// 
			// cmdClear
			// 
			cmdClear.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			cmdClear.BackColor = SystemColors.ControlLight;
			cmdClear.Location = new Point(412, 3);
			cmdClear.Name = "cmdClear";
			cmdClear.Size = new Size(75, 23);
			cmdClear.TabIndex = 8;
			cmdClear.Text = "Clear";
			cmdClear.UseVisualStyleBackColor = false;
			cmdClear.Click += new EventHandler(cmdClear_Click);
			// 
			// cmdDelete
			// 
			cmdDelete.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			cmdDelete.BackColor = SystemColors.ControlLight;
			cmdDelete.Location = new Point(493, 3);
			cmdDelete.Name = "cmdDelete";
			cmdDelete.Size = new Size(75, 23);
			cmdDelete.TabIndex = 9;
			cmdDelete.Text = "Delete";
			cmdDelete.UseVisualStyleBackColor = false;
			cmdDelete.Click += new EventHandler(cmdDelete_Click);
			// 
			// dgvAvailable
			// 
			dgvAvailable.AllowUserToAddRows = false;
			dgvAvailable.AllowUserToDeleteRows = false;
			dgvAvailable.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			dgvAvailable.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
			dgvAvailable.BorderStyle = BorderStyle.Fixed3D;
			dgvAvailable.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dgvAvailable.Location = new Point(9, 19);
			dgvAvailable.MultiSelect = false;
			dgvAvailable.Name = "dgvAvailable";
			dgvAvailable.RowHeadersVisible = false;
			dgvAvailable.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			dgvAvailable.ShowCellErrors = false;
			dgvAvailable.ShowCellToolTips = false;
			dgvAvailable.ShowEditingIcon = false;
			dgvAvailable.ShowRowErrors = false;
			dgvAvailable.Size = new Size(260, 381);
			dgvAvailable.TabIndex = 1;
			dgvAvailable.TabStop = false;
			dgvAvailable.CellMouseMove += new DataGridViewCellMouseEventHandler(dgvAvailable_CellMouseMove);
			// 
			// label7
			// 
			label7.AutoSize = true;
			label7.ForeColor = SystemColors.ControlLight;
			label7.Location = new Point(6, 3);
			label7.Name = "label7";
			label7.Size = new Size(83, 13);
			label7.TabIndex = 0;
			label7.Text = "Available Fields:";
			// 
			// panel1
			// 
			panel1.Controls.Add(cmdOk);
			panel1.Controls.Add(cmdCancel);
			panel1.Controls.Add(cmdClear);
			panel1.Controls.Add(cmdDelete);
			panel1.Dock = DockStyle.Bottom;
			panel1.Location = new Point(0, 418);
			panel1.Name = "panel1";
			panel1.Size = new Size(733, 31);
			panel1.TabIndex = 1;
			// 
			// splitContainer1
			// 
			splitContainer1.Dock = DockStyle.Fill;
			splitContainer1.Location = new Point(0, 0);
			splitContainer1.Name = "splitContainer1";
			splitContainer1.Panel1.Controls.Add(label1);
			splitContainer1.Panel1.Controls.Add(cmbTemplates);
			splitContainer1.Panel1.Controls.Add(cmdOther);
			splitContainer1.Panel1.Controls.Add(label2);
			splitContainer1.Panel1.Controls.Add(label6);
			splitContainer1.Panel1.Controls.Add(txtTo);
			splitContainer1.Panel1.Controls.Add(label5);
			splitContainer1.Panel1.Controls.Add(txtCC);
			splitContainer1.Panel1.Controls.Add(label4);
			splitContainer1.Panel1.Controls.Add(txtSubject);
			splitContainer1.Panel1.Controls.Add(label3);
			splitContainer1.Panel1.Controls.Add(txtReportName);
			splitContainer1.Panel1.Controls.Add(txtBody);
			splitContainer1.Panel2.Controls.Add(label7);
			splitContainer1.Panel2.Controls.Add(dgvAvailable);
			splitContainer1.Size = new Size(733, 418);
			splitContainer1.SplitterDistance = 448;
			splitContainer1.TabIndex = 0;
			splitContainer1.TabStop = false;
			// 
			// FormEmailTemplateEdit
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = cmdCancel;
			ClientSize = new Size(733, 449);
			ControlBox = false;
			Controls.Add(splitContainer1);
			Controls.Add(panel1);
			ForeColor = SystemColors.ControlText;
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FormEmailTemplateEdit";
			ShowIcon = false;
			ShowInTaskbar = false;
			Text = "Edit Email Template";
			VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Office2010Blue;
			Load += new EventHandler(FormEmailTemplateEdit_Load);
			((System.ComponentModel.ISupportInitialize)dgvAvailable).EndInit();
			panel1.ResumeLayout(false);
			splitContainer1.Panel1.ResumeLayout(false);
			splitContainer1.Panel1.PerformLayout();
			splitContainer1.Panel2.ResumeLayout(false);
			splitContainer1.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)splitContainer1).EndInit();
			splitContainer1.ResumeLayout(false);
			ResumeLayout(false);
		}
	}

	/// <summary>
	/// An immutable name/value pair that is bound as one grid row; its two get-only properties
	/// become the grid's columns.
	/// </summary>
	public class FieldValue<TName, TValue>
	{
		public FieldValue(TName fieldName, TValue value)
		{
			FieldName = fieldName;
			Value = value;
		}

		public TName FieldName { get; }

		public TValue Value { get; }
	}
}
