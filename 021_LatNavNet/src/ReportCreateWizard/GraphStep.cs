/*
 * Wizard page that edits one track of the report being built: its name, its share of space, and
 * which curves or graphs it shows. The page reads and writes the track at position _trackIndex in
 * the shared ReportCreateContext.TrackOptions list. When that position is past the end, OnShow and
 * the save path return early. OnShow fills the controls from the track and from the options the
 * report service offers for its axes. OnMoveNext and OnMoveBack both write the edited values and
 * checked options back through the context.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DRANEREL.Application.Reports;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Charting.Entity;
using DRANEREL.DataAccess.Base;
using Fabrik.Common;
using LinqKit;

namespace LatNavNet.ReportCreateWizard
{
    public class GraphStep : UserControl, IWizardStep
    {
        #region Data Members

        private readonly ReportCreateContext _context;
        /// <summary>
        /// Position of this page's track within _context.TrackOptions, fixed at construction, so
        /// the track it edits changes if that list is reordered or shortened.
        /// </summary>
        private readonly int _trackIndex;
        private readonly ReportEditService _reportEditService = new ReportEditService();

        private System.ComponentModel.IContainer components = null;
        private CheckedListBox clbGraphs;
        private TextBox txtProportion;
        private TextBox txtTrackTitle;
        private Label lblTrackName;
        private Label label1;
        private Label lblDirections;

        #endregion

        #region Construction

        public GraphStep(ReportCreateContext context, int trackIndex)
        {
            _context = context;
            _trackIndex = trackIndex;

            InitializeComponent();
        }

        #endregion

        #region IWizardStep Members

        public UserControl UserControl { get { return this; } }

        public void OnMoveNext()
        {
            SaveToContext();
        }

        public void OnMoveBack()
        {
            SaveToContext();
        }

        /// <summary>
        /// The percent is written as 0 when the proportion text is not a whole number, because
        /// int.TryParse sets its out value to 0 on failure. The checked GraphOption items become
        /// the track's graphs in the context.
        /// </summary>
        private void SaveToContext()
        {
            if (ShouldSkip)
            {
                return;
            }

            var trackOption = TrackOption;
            trackOption.Name = txtTrackTitle.Text;
            var percent = 0;
            int.TryParse(txtProportion.Text, out percent);
            trackOption.Percent = percent;
            var checkedOptions = clbGraphs.CheckedItems.OfType<GraphOption>();

            _context.AddGraphOptions(this.TrackOption, checkedOptions);
        }

        public void OnShow()
        {
            if (ShouldSkip)
            {
                return;
            }

            // The offered graph options depend on two axes: the report's axis for this track's
            // orientation and the Y axis of the track's own definition.
            var xAxisID = TrackOption.IsVertical
                                 ? _context.ReportOption.VerticalYAxisID ?? Guid.Empty
                                 : _context.ReportOption.XAxisID ?? Guid.Empty;
                    // if this track is independent of the other axes, just use empty guid for that, it won't be used

            var yAxisID = TrackOption.TrackDefinition.YAxisID;

            txtTrackTitle.Text = this.TrackOption.Name;
            SetSpaceProportion();

            this.LoadList(xAxisID, yAxisID);

            var title = TrackOption.TrackDefinition.TrackTitle;
            lblDirections.Text = String.Format("Select curves/graphs for {0}.", title);
        }

        public bool CanMoveBack()
        {
            return true;
        }

        /// <summary>
        /// A saved percent above 0 is shown as is. Otherwise, when every other track of the same
        /// orientation has a percent, the box gets what is left of 100, floored at 0. For example,
        /// others at 30 and 40 give 30, others summing to 120 give 0, and no others give 100
        /// because All is true on an empty set. If any other track still has 0, the box is left
        /// unchanged.
        /// </summary>
        private void SetSpaceProportion()
        {
            if (this.TrackOption.Percent > 0)
            {
                txtProportion.Text = String.Format("{0}", this.TrackOption.Percent);
            }
            else
            {
                var all = _context.TrackOptions.Where(to => to.IsVertical == TrackOption.IsVertical).ToList();
                if (!all.Any())
                {
                    txtProportion.Text = "100";
                }
                else
                {
                    var others = all.Where(to => to != TrackOption).ToList();
                    if (others.All(to => to.Percent > 0))
                    {
                        var sum = others.Sum(to => to.Percent);
                        var remainder = Math.Max(0, 100 - sum);
                        txtProportion.Text = String.Format("{0}", remainder);
                    }
                }
            }
        }

        /// <summary>
        /// The track is looked up by position on every read. ElementAt throws when _trackIndex is
        /// past the end, which is why ShouldSkip is checked first.
        /// </summary>
        private TrackOption TrackOption
        {
            get
            {
                return _context.TrackOptions.ElementAt(_trackIndex);
            }
        }

        /// <summary>
        /// A single offered option is checked automatically. Otherwise, options saved for this
        /// track earlier are checked again.
        /// </summary>
        private void LoadList(Guid xAxisID, Guid yAxisID)
        {
            var options = _reportEditService.GetAllAvailableOptions(PublicDef.gLateralNumber, xAxisID, yAxisID).ToList();

            clbGraphs.DataSource = options;
            clbGraphs.DisplayMember = "Description";

            // If there's only one option, check it
            if (options.Count == 1)
            {
                clbGraphs.SetItemCheckState(0, CheckState.Checked);
            }
            else
            {
                // check the default values, if any
                if (!_context.Graphs.ContainsKey(this.TrackOption))
                {
                    return;
                }
                foreach (var option in _context.Graphs[this.TrackOption])
                {
                    // Saved options are matched on GraphDefinitionID and ExKeyName rather than by
                    // reference, so they line up with the newly loaded list. Saved entries with no
                    // match are ignored.
                    var index = options.FindIndex(o => o.GraphDefinition.GraphDefinitionID == option.GraphDefinition.GraphDefinitionID && o.ExKeyName == option.ExKeyName);
                    if (index >= 0)
                    {
                        clbGraphs.SetItemCheckState(index, CheckState.Checked);
                    }
                }
            }
        }

        /// <summary>
        /// Stops at the first failure, focusing the field and showing a message. The checks are:
        /// the title is not empty, the proportion parses as a short (so values outside
        /// -32768..32767 fail), and at least one curve is checked.
        /// </summary>
        public bool CanMoveNext()
        {
            if(txtTrackTitle.Text.IsNullOrEmpty())
            {
                txtTrackTitle.Focus();
                MessageBox.Show("Track name is required.", "Validation Error",
                       MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            short val;
            if (!short.TryParse(txtProportion.Text, out val))
            {
                txtProportion.Focus();
                MessageBox.Show("Track proportion must be numeric.", "Validation Error",
                       MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            if (clbGraphs.CheckedItems.Count == 0)
            {
                MessageBox.Show("At least one curve must be chosen.", "Validation Error",
                       MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            return true;
        }

        /// <summary>
        /// With two tracks, indices 0 and 1 are shown and index 2 is skipped.
        /// </summary>
        public bool ShouldSkip
        {
            get
            {
                // if there are fewer than n tracks and this is more than m tracks
                return _trackIndex > (_context.TrackOptions.Count - 1);
            }
        }

        #endregion

        public void OnAfterShow()
        {
        }

        private void TrackStep_Load(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.clbGraphs = new CheckedListBox();
            this.txtProportion = new TextBox();
            this.txtTrackTitle = new TextBox();
            this.lblTrackName = new Label();
            this.label1 = new Label();
            this.lblDirections = new Label();
            this.SuspendLayout();
            // 
            // clbGraphs
            // 
            this.clbGraphs.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.clbGraphs.CheckOnClick = true;
            this.clbGraphs.FormattingEnabled = true;
            this.clbGraphs.Location = new System.Drawing.Point(3, 98);
            this.clbGraphs.Name = "clbGraphs";
            this.clbGraphs.Size = new System.Drawing.Size(421, 274);
            this.clbGraphs.TabIndex = 0;
            // 
            // txtProportion
            // 
            this.txtProportion.Location = new System.Drawing.Point(107, 34);
            this.txtProportion.Name = "txtProportion";
            this.txtProportion.Size = new System.Drawing.Size(47, 20);
            this.txtProportion.TabIndex = 3;
            // 
            // txtTrackTitle
            // 
            this.txtTrackTitle.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.txtTrackTitle.Location = new System.Drawing.Point(107, 8);
            this.txtTrackTitle.Name = "txtTrackTitle";
            this.txtTrackTitle.Size = new System.Drawing.Size(317, 20);
            this.txtTrackTitle.TabIndex = 4;
            // 
            // lblTrackName
            // 
            this.lblTrackName.AutoSize = true;
            this.lblTrackName.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.lblTrackName.Location = new System.Drawing.Point(12, 11);
            this.lblTrackName.Name = "lblTrackName";
            this.lblTrackName.Size = new System.Drawing.Size(69, 13);
            this.lblTrackName.TabIndex = 7;
            this.lblTrackName.Text = "Track Name:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.label1.Location = new System.Drawing.Point(12, 37);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Track Proportion:";
            // 
            // lblDirections
            // 
            this.lblDirections.AutoSize = true;
            this.lblDirections.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.lblDirections.Location = new System.Drawing.Point(12, 66);
            this.lblDirections.Name = "lblDirections";
            this.lblDirections.Size = new System.Drawing.Size(173, 13);
            this.lblDirections.TabIndex = 9;
            this.lblDirections.Text = "Select curves and graphs for track.";
            // 
            // GraphStep
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(139)))), ((int)(((byte)(139)))), ((int)(((byte)(139)))));
            this.Controls.Add(this.lblDirections);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblTrackName);
            this.Controls.Add(this.txtTrackTitle);
            this.Controls.Add(this.txtProportion);
            this.Controls.Add(this.clbGraphs);
            this.Name = "GraphStep";
            this.Size = new System.Drawing.Size(427, 380);
            this.Load += new EventHandler(this.TrackStep_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
