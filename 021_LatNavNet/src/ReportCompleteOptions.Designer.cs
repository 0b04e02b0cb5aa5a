namespace LatNavNet
{
    partial class ReportCompleteOptions
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private C1.Win.C1Input.C1CheckBox chkUploadReport;
        private C1.Win.C1Input.C1CheckBox chkOpenReport;
        private C1.Win.C1Input.C1CheckBox chkOpenFolder;
        private C1.Win.C1Input.C1CheckBox chkEmail;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbTemplate;
        private System.Windows.Forms.Button btnOk;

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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportCompleteOptions));
            this.chkUploadReport = new C1.Win.C1Input.C1CheckBox();
            this.chkOpenReport = new C1.Win.C1Input.C1CheckBox();
            this.chkOpenFolder = new C1.Win.C1Input.C1CheckBox();
            this.chkEmail = new C1.Win.C1Input.C1CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbTemplate = new System.Windows.Forms.ComboBox();
            this.btnOk = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.chkUploadReport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOpenReport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOpenFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEmail)).BeginInit();
            this.SuspendLayout();
            // 
            // chkUploadReport
            // 
            this.chkUploadReport.BackColor = System.Drawing.Color.Transparent;
            this.chkUploadReport.BorderColor = System.Drawing.Color.Transparent;
            this.chkUploadReport.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.chkUploadReport.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.chkUploadReport.Location = new System.Drawing.Point(12, 31);
            this.chkUploadReport.Name = "chkUploadReport";
            this.chkUploadReport.Padding = new System.Windows.Forms.Padding(1);
            this.chkUploadReport.Size = new System.Drawing.Size(104, 24);
            this.chkUploadReport.TabIndex = 0;
            this.chkUploadReport.Text = "Upload report";
            this.chkUploadReport.UseVisualStyleBackColor = true;
            this.chkUploadReport.Value = null;
            this.chkUploadReport.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            // 
            // chkOpenReport
            // 
            this.chkOpenReport.BackColor = System.Drawing.Color.Transparent;
            this.chkOpenReport.BorderColor = System.Drawing.Color.Transparent;
            this.chkOpenReport.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.chkOpenReport.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.chkOpenReport.Location = new System.Drawing.Point(12, 91);
            this.chkOpenReport.Name = "chkOpenReport";
            this.chkOpenReport.Padding = new System.Windows.Forms.Padding(1);
            this.chkOpenReport.Size = new System.Drawing.Size(104, 24);
            this.chkOpenReport.TabIndex = 1;
            this.chkOpenReport.Text = "Open report";
            this.chkOpenReport.UseVisualStyleBackColor = true;
            this.chkOpenReport.Value = null;
            this.chkOpenReport.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            // 
            // chkOpenFolder
            // 
            this.chkOpenFolder.BackColor = System.Drawing.Color.Transparent;
            this.chkOpenFolder.BorderColor = System.Drawing.Color.Transparent;
            this.chkOpenFolder.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.chkOpenFolder.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.chkOpenFolder.Location = new System.Drawing.Point(12, 61);
            this.chkOpenFolder.Name = "chkOpenFolder";
            this.chkOpenFolder.Padding = new System.Windows.Forms.Padding(1);
            this.chkOpenFolder.Size = new System.Drawing.Size(165, 24);
            this.chkOpenFolder.TabIndex = 2;
            this.chkOpenFolder.Text = "Open reports folder";
            this.chkOpenFolder.UseVisualStyleBackColor = true;
            this.chkOpenFolder.Value = null;
            this.chkOpenFolder.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            // 
            // chkEmail
            // 
            this.chkEmail.BackColor = System.Drawing.Color.Transparent;
            this.chkEmail.BorderColor = System.Drawing.Color.Transparent;
            this.chkEmail.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.chkEmail.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.chkEmail.Location = new System.Drawing.Point(12, 121);
            this.chkEmail.Name = "chkEmail";
            this.chkEmail.Padding = new System.Windows.Forms.Padding(1);
            this.chkEmail.Size = new System.Drawing.Size(211, 24);
            this.chkEmail.TabIndex = 3;
            this.chkEmail.Text = "Attach to email with template:";
            this.chkEmail.UseVisualStyleBackColor = true;
            this.chkEmail.Value = null;
            this.chkEmail.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(199, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Please select option to complete report...";
            // 
            // cmbTemplate
            // 
            this.cmbTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTemplate.FormattingEnabled = true;
            this.cmbTemplate.Location = new System.Drawing.Point(11, 151);
            this.cmbTemplate.Name = "cmbTemplate";
            this.cmbTemplate.Size = new System.Drawing.Size(199, 21);
            this.cmbTemplate.TabIndex = 7;
            // 
            // btnOk
            // 
            this.btnOk.BackColor = System.Drawing.SystemColors.Control;
            this.btnOk.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnOk.Location = new System.Drawing.Point(70, 178);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // ReportCompleteOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CausesValidation = false;
            this.ClientSize = new System.Drawing.Size(222, 208);
            this.ControlBox = false;
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.cmbTemplate);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chkEmail);
            this.Controls.Add(this.chkOpenFolder);
            this.Controls.Add(this.chkOpenReport);
            this.Controls.Add(this.chkUploadReport);
            this.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ReportCompleteOptions";
            this.ShowInTaskbar = false;
            this.Text = "Report Complete";
            this.TopMost = true;
            this.VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Office2010Blue;
            this.Load += new System.EventHandler(this.ReportCompleteOptions_Load);
            ((System.ComponentModel.ISupportInitialize)(this.chkUploadReport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOpenReport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOpenFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEmail)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
