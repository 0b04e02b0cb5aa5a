/*
 * Gathers the options for a lateral's PDF report and passes them to a preview form. On load it
 * reads the lateral whose id is in PublicDef.gLateralNumber, along with its well, operator and
 * location. It then builds a default file name stamped with the operator's local time, restores
 * two saved checkbox settings and lists the lateral's reports, all checked. On OK it saves any
 * edited well, location and API code values, collects the checked report IDs, copies the options
 * into a frmReportCreatePDFPreview, shows it modally and closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using C1.Win.C1Ribbon;
using DRANEREL.Application.UserSetting.Service;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Infrastructure.File;
using DRANEREL.DataAccess.Base;
using DRANEREL.Well.Entity;
using DRANEREL.Charting.Entity;
using System.Data.Entity;

namespace LatNavNet
{
    public class frmReportCreatePDF : FormBase
    {
        private readonly IEntityRepository<Well> _wellRepository = new DranerelRepository<Well>();
        private readonly IEntityRepository<WellLocation> _wellLocationRepository = new DranerelRepository<WellLocation>();
        private readonly IEntityRepository<Lateral> _lateralRepository = new DranerelRepository<Lateral>();
        private readonly IEntityRepository<Report> _reportRepository = new DranerelRepository<Report>();
        private readonly UserSettingService _userSettingService = new UserSettingService();

        /// <summary>
        /// Full path the PDF goes to; set on load from the saved folder and replaced when the user
        /// picks a file through lnkReportPath.
        /// </summary>
        private string _finalReportName;
        private Well _well;
        private frmReportCreatePDFPreview _formPreview;
        /// <summary>
        /// Reports of this lateral in ReportOrder; btnOK_Click maps checked list text back to these
        /// by name.
        /// </summary>
        private IEnumerable<Report> _reportCollection;
        private Lateral _lateral;

        private IContainer components;
        private Button btnOK;
        private Button btnCancel;
        private Label label2;
        private CheckBox chkTSPCustom;
        private Label label3;
        private TextBox txtFromDepth;
        private Label label4;
        private TextBox txtToDepth;
        private Label label5;
        private CheckBox cbIncludeCL;
        private LinkLabel lnkReportPath;
        private SaveFileDialog saveReportAs;
        private Label lblWellName;
        private Label lblCounty;
        private Label lblState;
        private TextBox tbCounty;
        private TextBox tbState;
        private Label lblAPICode;
        private TextBox tbAPICode;
        private TextBox tbWellName;
        private TextBox tbWellNumber;
        private Label lblWellNumber;
        private CheckedListBox chkListBoxReportTypes;
        private Label lblAvailableReports;
        private Label label1;
        private TextBox txtGrid;
        private Label label6;
        private TextBox txtGridMinor;
        private CheckBox chkReverseAxisX;
        private CheckBox chkShowShading;
        private CheckBox chkRotateTSP;
        private Panel panel1;
        private CheckBox chk1Page;

        public frmReportCreatePDF()
        {
            InitializeComponent();
        }

        protected override Point? DefaultLocation
        {
            get { return GetLocationCenter(); }
        }

        private void frmReportCreatePDF_Load(object sender, EventArgs e)
        {
            // One session serves both queries; results are materialised with First and ToList
            // before it is disposed, and First throws if no lateral has the current id.
            using (var entitySession = _lateralRepository.CreateEntitySession(false))
            {
                _lateral =
                    _lateralRepository.QueryAll(entitySession)
                        .Where(l => l.LateralID == PublicDef.gLateralNumber)
                        .Include(l => l.Well.OperatorContact.Operator)
                        .Include(l => l.Well.WellLocation)
                        .First();

                // Falls back to this machine's zone id when no operator zone was saved for the
                // lateral.
                var operatorTimeZoneId = _userSettingService.GetUserSetting(PublicDef.gLateralNumber,
                    UserSettingKey.Lateral_OperatorTimeZone, TimeZoneInfo.Local.Id);
                
                // Throws if the stored time zone id is not among the zones installed on this
                // machine (looked up by id: Mono's zone list leaves out Etc/UTC, the local zone here).
                var timeZone =
                    TimeZoneInfo.FindSystemTimeZoneById(operatorTimeZoneId);

                var localTzInfo = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
                var operatorTzInfo = timeZone.GetUtcOffset(DateTime.Now);
                // Operator offset minus local offset: local -6h and operator -5h give +1, so the
                // stamp reads one hour ahead of local time.
                var hoursDifferenceToOperator = operatorTzInfo.Subtract(localTzInfo).TotalHours;

                const string reportExt = ".pdf";
                // The stamp uses a 12-hour clock with an AM/PM designator and no separator between
                // hours and minutes.
                var reportName = string.Format("{0} - {1:d MMM yyyy hhmm tt}" + reportExt, _lateral.Well.QualifiedName, DateTime.Now.AddHours(hoursDifferenceToOperator));
                // The default folder sits under the user's Personal folder, with a trailing
                // backslash, and is used only when no report path was saved.
                var defaultReportPath = string.Concat(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"\LatNav Reports\");
                var reportPath = _userSettingService.GetUserSetting(PublicDef.gLateralNumber,
                    UserSettingKey.Lateral_Report_Path, defaultReportPath);
                // The combined result is split below into folder and file name to seed the save
                // dialog.
                _finalReportName = new FileNameHelper().CreateValidFileNameAndPath(reportPath, reportName);

                saveReportAs.InitialDirectory = Path.GetDirectoryName(_finalReportName);
                saveReportAs.FileName = Path.GetFileName(_finalReportName);

                _well = _lateral.Well;

                // The designer hides this checkbox, so it only appears when the lateral has a
                // centre-line target TSP; when hidden it stays unchecked.
                if (_lateral.CenterLineTargetTSP.HasValue)
                {
                    cbIncludeCL.Visible = true;
                }

                tbWellName.Text = _well.Name;
                tbWellNumber.Text = _well.Number;
                tbCounty.Text = _well.WellLocation.County;
                tbState.Text = _well.WellLocation.State;
                tbAPICode.Text = _lateral.APICode;

                // These two options persist per lateral; the values read here override the
                // designer defaults.
                chkShowShading.Checked = GetChecked(UserSettingKey.ReportCreatePdf_ShowShading);
                chkRotateTSP.Checked = GetChecked(UserSettingKey.ReportCreatePdf_RotateTsp);

                _reportCollection =
                        _reportRepository
                            .QueryAll(entitySession)
                            .Where(r => r.LateralID == PublicDef.gLateralNumber)
                            .OrderBy(r => r.ReportOrder)
                            .ToList();

                foreach (var rptType in _reportCollection)
                {
                    // Each report is added already checked, so by default every report is
                    // produced.
                    chkListBoxReportTypes.Items.Add(rptType.Name, true);
                }
            }
        }

        /// <summary>
        /// Settings are stored as strings with "True" as the default, so a key never saved reads as
        /// checked; a stored value other than True/False makes Convert.ToBoolean throw.
        /// </summary>
        private bool GetChecked(UserSettingKey key)
        {
            return
                Convert.ToBoolean(_userSettingService.GetUserSetting(PublicDef.gLateralNumber, key,
                    true.ToString()));
        }

        /// <summary>
        /// Writes the bool in the same string form GetChecked reads back.
        /// </summary>
        private void SetChecked(UserSettingKey key, bool setting)
        {
            _userSettingService.SaveUserSetting(PublicDef.gLateralNumber, key, setting.ToString(), false);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Compares trimmed text, so only real edits hit the repository; ChangeState.Modified
            // marks the entity before Save.
            if (_well.Name != tbWellName.Text.Trim() || _well.Number != tbWellNumber.Text.Trim())
            {
                _well.Name = tbWellName.Text.Trim();
                _well.Number = tbWellNumber.Text.Trim();
                _well.ChangeState = ChangeState.Modified;
                _wellRepository.Save(_well);
            }

            var wellLocation = _well.WellLocation;
            if (wellLocation.County != tbCounty.Text.Trim() || wellLocation.State != tbState.Text.Trim())
            {
                wellLocation.County = tbCounty.Text.Trim();
                wellLocation.State = tbState.Text.Trim();
                wellLocation.ChangeState = ChangeState.Modified;
                _wellLocationRepository.Save(wellLocation);
            }

            // Only a truly empty box becomes "N/A"; a box of spaces is not empty and trims to "".
            var apiCode = string.IsNullOrEmpty(tbAPICode.Text) 
                ? "N/A" 
                : tbAPICode.Text.Trim();

            if (_lateral.APICode != apiCode)
            {
                _lateral.APICode = apiCode;
                _lateral.ChangeState = ChangeState.Modified;
                _lateralRepository.Save(_lateral);
            }

            // Each checked item's text is matched to the first report of that name, and its
            // ReportID is kept in list order.
            var selectedReportIDs = (from object checkedItem in chkListBoxReportTypes.CheckedItems
                                     select _reportCollection.First(report => report.Name == checkedItem.ToString())
                                         into selectedReport
                                         where selectedReport != null
                                         select selectedReport.ReportID).ToList();

            // The reports come from modMain.MemoryManager and are re-sorted by ReportOrder, so the
            // checked order does not decide output order.
            var reports = modMain.MemoryManager.GetReports(_lateral.LateralID, selectedReportIDs).OrderBy(r => r.ReportOrder);
            _formPreview = new frmReportCreatePDFPreview(_finalReportName, chk1Page.Checked)
            {
                Well = _well,
                WellLocation = wellLocation,
                ReportLateral = _lateral,
                Reports = reports,
                IncludeCl = cbIncludeCL.Checked,
                TSPCustom = chkTSPCustom.Checked,
                ReverseAxisX = chkReverseAxisX.Checked,
                RotateTSP = chkRotateTSP.Checked,
                ShowShading = chkShowShading.Checked
            };

            // Only shading and rotation are remembered; they are saved before the preview opens.
            SetChecked(UserSettingKey.ReportCreatePdf_ShowShading, chkShowShading.Checked);
            SetChecked(UserSettingKey.ReportCreatePdf_RotateTsp, chkRotateTSP.Checked);

            // Each numeric box is optional: text that fails to parse under the current culture
            // leaves the preview's property unset.
            double fromDepth;
            if (double.TryParse(txtFromDepth.Text.Trim(), out fromDepth))
            {
                _formPreview.FromDepth = fromDepth;
            }

            double toDepth;
            if (double.TryParse(txtToDepth.Text.Trim(), out toDepth))
            {
                _formPreview.ToDepth = toDepth;
            }

            double grid;
            if (double.TryParse(txtGrid.Text.Trim(), out grid))
            {
                _formPreview.GridSize = grid;
            }

            double minorGrid;
            if (double.TryParse(txtGridMinor.Text.Trim(), out minorGrid))
            {
                _formPreview.MinorGridSize = minorGrid;
            }

            // Published globally before ShowDialog so other code can reach the preview while it is
            // open.
            modMain.FrmRptPDFPreview = _formPreview;

            // Blocks until the preview closes, then this form closes too.
            _formPreview.ShowDialog();
            Close();
        }

        private void cbIncludeCL_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void lnkReportPath_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Only an OK result changes the target; its folder is saved per lateral and becomes
            // the default path on the next load.
            if (saveReportAs.ShowDialog() == DialogResult.OK)
            {
                _finalReportName = saveReportAs.FileName;
                var directory = Path.GetDirectoryName(_finalReportName);
                new UserSettingService().SaveUserSetting(PublicDef.gLateralNumber,
                    UserSettingKey.Lateral_Report_Path, directory, false);
                saveReportAs.InitialDirectory = directory;
            }
        }

        /// <summary>
        /// Flips the check whenever the selection moves, so one click on a new item toggles it
        /// instead of only selecting it.
        /// </summary>
        private void chkListBoxReportTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            var idx = chkListBoxReportTypes.SelectedIndex;
            // SelectedIndex is -1 when nothing is selected.
            if (idx < 0)
                return;

            var @checked = !chkListBoxReportTypes.GetItemChecked(idx);
            chkListBoxReportTypes.SetItemChecked(idx, @checked);
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only when it has been set.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It wires the Load, OK, Cancel, save link and report list handlers; with
        /// ControlBox off, Cancel and OK are the buttons that close the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.label2 = new Label();
            this.chkTSPCustom = new CheckBox();
            this.label3 = new Label();
            this.txtFromDepth = new TextBox();
            this.label4 = new Label();
            this.txtToDepth = new TextBox();
            this.label5 = new Label();
            this.cbIncludeCL = new CheckBox();
            this.lnkReportPath = new LinkLabel();
            this.saveReportAs = new SaveFileDialog();
            this.tbWellName = new TextBox();
            this.lblWellName = new Label();
            this.lblCounty = new Label();
            this.lblState = new Label();
            this.tbCounty = new TextBox();
            this.tbState = new TextBox();
            this.lblAPICode = new Label();
            this.tbAPICode = new TextBox();
            this.tbWellNumber = new TextBox();
            this.lblWellNumber = new Label();
            this.chkListBoxReportTypes = new CheckedListBox();
            this.lblAvailableReports = new Label();
            this.label1 = new Label();
            this.txtGrid = new TextBox();
            this.label6 = new Label();
            this.txtGridMinor = new TextBox();
            this.chkReverseAxisX = new CheckBox();
            this.chkShowShading = new CheckBox();
            this.chkRotateTSP = new CheckBox();
            this.panel1 = new Panel();
            this.chk1Page = new CheckBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnOK.BackColor = SystemColors.Control;
            this.btnOK.Location = new Point(392, 3);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCancel.BackColor = SystemColors.Control;
            this.btnCancel.Location = new Point(473, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = SystemColors.ControlLight;
            this.label2.Location = new Point(42, 188);
            this.label2.Name = "label2";
            this.label2.Size = new Size(69, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Attachments:";
            // 
            // chkTSPCustom
            // 
            this.chkTSPCustom.AutoSize = true;
            this.chkTSPCustom.ForeColor = SystemColors.ControlLight;
            this.chkTSPCustom.Location = new Point(112, 187);
            this.chkTSPCustom.Name = "chkTSPCustom";
            this.chkTSPCustom.Size = new Size(136, 17);
            this.chkTSPCustom.TabIndex = 6;
            this.chkTSPCustom.Text = "Custom-Scale TSP Log";
            this.chkTSPCustom.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = SystemColors.ControlLight;
            this.label3.Location = new Point(40, 217);
            this.label3.Name = "label3";
            this.label3.Size = new Size(66, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "X-axis scale:";
            // 
            // txtFromDepth
            // 
            this.txtFromDepth.Location = new Point(112, 213);
            this.txtFromDepth.Name = "txtFromDepth";
            this.txtFromDepth.Size = new Size(40, 20);
            this.txtFromDepth.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = SystemColors.ControlLight;
            this.label4.Location = new Point(158, 217);
            this.label4.Name = "label4";
            this.label4.Size = new Size(16, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "to";
            // 
            // txtToDepth
            // 
            this.txtToDepth.Location = new Point(180, 213);
            this.txtToDepth.Name = "txtToDepth";
            this.txtToDepth.Size = new Size(40, 20);
            this.txtToDepth.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = SystemColors.ControlLight;
            this.label5.Location = new Point(34, 168);
            this.label5.Name = "label5";
            this.label5.Size = new Size(77, 13);
            this.label5.TabIndex = 14;
            this.label5.Text = "Lateral Report:";
            // 
            // cbIncludeCL
            // 
            this.cbIncludeCL.AutoSize = true;
            this.cbIncludeCL.ForeColor = SystemColors.ControlLight;
            this.cbIncludeCL.Location = new Point(112, 167);
            this.cbIncludeCL.Name = "cbIncludeCL";
            this.cbIncludeCL.Size = new Size(150, 17);
            this.cbIncludeCL.TabIndex = 5;
            this.cbIncludeCL.Text = "Include Drilling Target Info";
            this.cbIncludeCL.UseVisualStyleBackColor = true;
            this.cbIncludeCL.Visible = false;
            this.cbIncludeCL.CheckedChanged += new EventHandler(this.cbIncludeCL_CheckedChanged);
            // 
            // lnkReportPath
            // 
            this.lnkReportPath.AutoSize = true;
            this.lnkReportPath.LinkColor = Color.White;
            this.lnkReportPath.Location = new Point(268, 265);
            this.lnkReportPath.Name = "lnkReportPath";
            this.lnkReportPath.Size = new Size(91, 13);
            this.lnkReportPath.TabIndex = 15;
            this.lnkReportPath.TabStop = true;
            this.lnkReportPath.Text = "Save Report As...";
            this.lnkReportPath.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkReportPath_LinkClicked);
            // 
            // tbWellName
            // 
            this.tbWellName.Location = new Point(81, 16);
            this.tbWellName.Name = "tbWellName";
            this.tbWellName.Size = new Size(154, 20);
            this.tbWellName.TabIndex = 0;
            // 
            // lblWellName
            // 
            this.lblWellName.AutoSize = true;
            this.lblWellName.BackColor = Color.Transparent;
            this.lblWellName.ForeColor = SystemColors.ControlLight;
            this.lblWellName.Location = new Point(19, 19);
            this.lblWellName.Name = "lblWellName";
            this.lblWellName.Size = new Size(62, 13);
            this.lblWellName.TabIndex = 21;
            this.lblWellName.Text = "Well Name:";
            // 
            // lblCounty
            // 
            this.lblCounty.AutoSize = true;
            this.lblCounty.BackColor = Color.Transparent;
            this.lblCounty.ForeColor = SystemColors.ControlLight;
            this.lblCounty.Location = new Point(38, 75);
            this.lblCounty.Name = "lblCounty";
            this.lblCounty.Size = new Size(43, 13);
            this.lblCounty.TabIndex = 22;
            this.lblCounty.Text = "County:";
            // 
            // lblState
            // 
            this.lblState.AutoSize = true;
            this.lblState.BackColor = Color.Transparent;
            this.lblState.ForeColor = SystemColors.ControlLight;
            this.lblState.Location = new Point(44, 102);
            this.lblState.Name = "lblState";
            this.lblState.Size = new Size(35, 13);
            this.lblState.TabIndex = 23;
            this.lblState.Text = "State:";
            // 
            // tbCounty
            // 
            this.tbCounty.Location = new Point(81, 72);
            this.tbCounty.Name = "tbCounty";
            this.tbCounty.Size = new Size(154, 20);
            this.tbCounty.TabIndex = 2;
            // 
            // tbState
            // 
            this.tbState.Location = new Point(81, 99);
            this.tbState.Name = "tbState";
            this.tbState.Size = new Size(154, 20);
            this.tbState.TabIndex = 3;
            // 
            // lblAPICode
            // 
            this.lblAPICode.AutoSize = true;
            this.lblAPICode.BackColor = Color.Transparent;
            this.lblAPICode.ForeColor = SystemColors.ControlLight;
            this.lblAPICode.Location = new Point(26, 135);
            this.lblAPICode.Name = "lblAPICode";
            this.lblAPICode.Size = new Size(55, 13);
            this.lblAPICode.TabIndex = 26;
            this.lblAPICode.Text = "API Code:";
            // 
            // tbAPICode
            // 
            this.tbAPICode.Location = new Point(81, 128);
            this.tbAPICode.Name = "tbAPICode";
            this.tbAPICode.Size = new Size(154, 20);
            this.tbAPICode.TabIndex = 4;
            // 
            // tbWellNumber
            // 
            this.tbWellNumber.Location = new Point(81, 43);
            this.tbWellNumber.Name = "tbWellNumber";
            this.tbWellNumber.Size = new Size(154, 20);
            this.tbWellNumber.TabIndex = 1;
            // 
            // lblWellNumber
            // 
            this.lblWellNumber.AutoSize = true;
            this.lblWellNumber.BackColor = Color.Transparent;
            this.lblWellNumber.ForeColor = SystemColors.ControlLight;
            this.lblWellNumber.Location = new Point(12, 46);
            this.lblWellNumber.Name = "lblWellNumber";
            this.lblWellNumber.Size = new Size(71, 13);
            this.lblWellNumber.TabIndex = 31;
            this.lblWellNumber.Text = "Well Number:";
            // 
            // chkListBoxReportTypes
            // 
            this.chkListBoxReportTypes.FormattingEnabled = true;
            this.chkListBoxReportTypes.Location = new Point(271, 35);
            this.chkListBoxReportTypes.Name = "chkListBoxReportTypes";
            this.chkListBoxReportTypes.Size = new Size(273, 109);
            this.chkListBoxReportTypes.TabIndex = 11;
            this.chkListBoxReportTypes.SelectedIndexChanged += new EventHandler(this.chkListBoxReportTypes_SelectedIndexChanged);
            // 
            // lblAvailableReports
            // 
            this.lblAvailableReports.AutoSize = true;
            this.lblAvailableReports.ForeColor = SystemColors.ControlLight;
            this.lblAvailableReports.Location = new Point(268, 19);
            this.lblAvailableReports.Name = "lblAvailableReports";
            this.lblAvailableReports.Size = new Size(93, 13);
            this.lblAvailableReports.TabIndex = 33;
            this.lblAvailableReports.Text = "Available Reports:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = SystemColors.ControlLight;
            this.label1.Location = new Point(27, 240);
            this.label1.Name = "label1";
            this.label1.Size = new Size(79, 13);
            this.label1.TabIndex = 34;
            this.label1.Text = "X-axis grid size:";
            // 
            // txtGrid
            // 
            this.txtGrid.Location = new Point(112, 237);
            this.txtGrid.Name = "txtGrid";
            this.txtGrid.Size = new Size(40, 20);
            this.txtGrid.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = Color.Transparent;
            this.label6.ForeColor = SystemColors.ControlLight;
            this.label6.Location = new Point(-1, 265);
            this.label6.Name = "label6";
            this.label6.Size = new Size(107, 13);
            this.label6.TabIndex = 36;
            this.label6.Text = "X-axis minor grid size:";
            // 
            // txtGridMinor
            // 
            this.txtGridMinor.Location = new Point(112, 262);
            this.txtGridMinor.Name = "txtGridMinor";
            this.txtGridMinor.Size = new Size(40, 20);
            this.txtGridMinor.TabIndex = 10;
            // 
            // chkReverseAxisX
            // 
            this.chkReverseAxisX.AutoSize = true;
            this.chkReverseAxisX.ForeColor = SystemColors.ControlLight;
            this.chkReverseAxisX.Location = new Point(271, 167);
            this.chkReverseAxisX.Name = "chkReverseAxisX";
            this.chkReverseAxisX.Size = new Size(139, 17);
            this.chkReverseAxisX.TabIndex = 12;
            this.chkReverseAxisX.Text = "Reverse Cross Sections";
            this.chkReverseAxisX.UseVisualStyleBackColor = true;
            // 
            // chkShowShading
            // 
            this.chkShowShading.AutoSize = true;
            this.chkShowShading.Checked = true;
            this.chkShowShading.CheckState = CheckState.Checked;
            this.chkShowShading.ForeColor = SystemColors.ControlLight;
            this.chkShowShading.Location = new Point(271, 190);
            this.chkShowShading.Name = "chkShowShading";
            this.chkShowShading.Size = new Size(163, 17);
            this.chkShowShading.TabIndex = 13;
            this.chkShowShading.Text = "Show Cross Section Shading";
            this.chkShowShading.UseVisualStyleBackColor = true;
            // 
            // chkRotateTSP
            // 
            this.chkRotateTSP.AutoSize = true;
            this.chkRotateTSP.ForeColor = SystemColors.ControlLight;
            this.chkRotateTSP.Location = new Point(271, 216);
            this.chkRotateTSP.Name = "chkRotateTSP";
            this.chkRotateTSP.Size = new Size(152, 17);
            this.chkRotateTSP.TabIndex = 14;
            this.chkRotateTSP.Text = "Rotate TSP in PDF Output";
            this.chkRotateTSP.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 292);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(552, 31);
            this.panel1.TabIndex = 41;
            // 
            // chk1Page
            // 
            this.chk1Page.AutoSize = true;
            this.chk1Page.ForeColor = SystemColors.ControlLight;
            this.chk1Page.Location = new Point(271, 239);
            this.chk1Page.Name = "chk1Page";
            this.chk1Page.Size = new Size(124, 17);
            this.chk1Page.TabIndex = 42;
            this.chk1Page.Text = "Use 1-page template";
            this.chk1Page.UseVisualStyleBackColor = true;
            // 
            // frmReportCreatePDF
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new Size(552, 323);
            this.ControlBox = false;
            this.Controls.Add(this.chk1Page);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.chkRotateTSP);
            this.Controls.Add(this.chkShowShading);
            this.Controls.Add(this.chkReverseAxisX);
            this.Controls.Add(this.txtGridMinor);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtGrid);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblAvailableReports);
            this.Controls.Add(this.tbWellNumber);
            this.Controls.Add(this.chkListBoxReportTypes);
            this.Controls.Add(this.lblWellNumber);
            this.Controls.Add(this.tbWellName);
            this.Controls.Add(this.tbState);
            this.Controls.Add(this.lnkReportPath);
            this.Controls.Add(this.lblWellName);
            this.Controls.Add(this.tbCounty);
            this.Controls.Add(this.cbIncludeCL);
            this.Controls.Add(this.lblState);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.tbAPICode);
            this.Controls.Add(this.txtToDepth);
            this.Controls.Add(this.lblCounty);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblAPICode);
            this.Controls.Add(this.txtFromDepth);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.chkTSPCustom);
            this.Controls.Add(this.label2);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "frmReportCreatePDF";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Create Report PDF";
            this.VisualStyleHolder = VisualStyle.Windows7;
            this.Load += new EventHandler(this.frmReportCreatePDF_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
