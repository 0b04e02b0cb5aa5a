/*
 * Wizard page where the user picks and orders the tracks for one axis orientation, vertical or
 * horizontal, chosen at construction. OnShow loads the track definitions for the report's axis of
 * that orientation into the left list. It loads the matching TrackOptions already in the shared
 * context into the right list. Add, Remove, Up and Down rebuild the right list, and leaving the
 * page in either direction replaces the context's tracks of this orientation with that list in its
 * shown order. GraphStep pages address tracks by position in the same list, so this order decides
 * which track each of them edits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DRANEREL.Application.Reports;
using DRANEREL.DataAccess.Base;
using DRANEREL.Charting.Entity;
using DRANEREL.Infrastructure.Entity;
using LinqKit;

namespace LatNavNet.ReportCreateWizard
{
    public class TrackStep : UserControl, IWizardStep
    {
        #region Events

        /// <summary>
        /// Raised through OnUpdateButtons after Add or Remove change the chosen list.
        /// </summary>
        public event UpdateButtons UpdateButtons;

        #endregion

        #region Data Members

        private readonly ReportCreateContext _context;
        private readonly IEntityRepository<XAxis> _xaxisRepository = new DranerelRepository<XAxis>();
        private readonly bool _isVertical;
        private readonly IEntityRepository<TrackDefinition> _tdRepository = new DranerelRepository<TrackDefinition>();

        private System.ComponentModel.IContainer components = null;
        private ListBox lstSource;
        private ListBox lstChosen;
        private Button btnAdd;
        private Button btnRemove;
        private Button btnUp;
        private Button btnDown;
        private Label lblDirections;

        #endregion

        #region Construction

        public TrackStep(ReportCreateContext context, bool isVertical)
        {
            _context = context;
            _isVertical = isVertical;

            InitializeComponent();
        }

        #endregion

        #region IWizardStep Members

        public UserControl UserControl { get { return this; } }

        public void OnMoveNext()
        {
            SaveToContext();
        }

        /// <summary>
        /// Drops every context track of this orientation and appends the chosen ones in list order,
        /// so tracks of the other orientation keep their places ahead of them. Tracks removed here,
        /// or hidden in OnShow, are lost from the context.
        /// </summary>
        private void SaveToContext()
        {
            var trackOptions = lstChosen.Items.OfType<TrackOption>().ToList();
            _context.TrackOptions.RemoveAll(to => to.IsVertical == _isVertical);  // remove old track options for this report
            _context.TrackOptions.AddRange(trackOptions);
        }

        public void OnMoveBack()
        {
            SaveToContext();
        }

        public void OnShow()
        {
            // The label uses the display name of the axis for this orientation, or an empty name
            // when no axis matches.
            var axisId = _isVertical ? _context.ReportOption.VerticalYAxisID : _context.ReportOption.XAxisID;
            var axis = _xaxisRepository.FindByPredicate(x => x.XAxisID == axisId);
            var trackAxisName = axis != null ? axis.DisplayName : "";
            lblDirections.Text = String.Format("Select and order the desired {0} tracks.", trackAxisName);

            btnAdd.Enabled = true;
            btnRemove.Enabled = true;

            var xAxisID = _isVertical ? _context.ReportOption.VerticalYAxisID : _context.ReportOption.XAxisID;
            var availableTds = _tdRepository.FindAllByPredicate(td => td.XAxisID == xAxisID).ToList();  // fetch from db...
            lstSource.DataSource = availableTds;

            // pull any currently bound to the context from the source...
            var sourceIds = availableTds.Select(td => td.TrackDefinitionID);
            // Only context tracks of this orientation whose definition is among those now
            // available are shown. The rest disappear at the next save.
            var chosenItems = _context.TrackOptions.Where(to => to.IsVertical == _isVertical && sourceIds.Contains(to.TrackDefinition.TrackDefinitionID)).ToList();
            lstChosen.DataSource = chosenItems;

            lstSource.DisplayMember = "TrackTitle";
            lstChosen.DisplayMember = "TrackDefinitionTitle";

            lstSource.ClearSelected();
            lstChosen.ClearSelected();
        }

        public bool CanMoveBack()
        {
            return true;
        }

        public bool CanMoveNext()
        {
            if (!lstChosen.Items.OfType<TrackOption>().Any())
            {
                MessageBox.Show("At least one track must be chosen.", "Validation Error",
                       MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            return true;
        }

        public bool ShouldSkip {
            get
            {
                // don't show axis step if we don't have at least one track axis set...
                if (!_isVertical && !_context.ReportOption.XAxisID.HasValue)
                {
                    return true;
                }
                
                // if this is the Y axis and it wasn't chosen (it's now optional), skip the step...
                if (_isVertical && !_context.ReportOption.VerticalYAxisID.HasValue)
                {
                    return true;
                }

                return false;
            }
        } 

        #endregion

        public void OnAfterShow()
        {
        }

        private void TrackStep_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Each selected definition becomes a new TrackOption named with its translated title and
        /// appended after the current ones. Nothing stops the same definition from being added
        /// twice. The Items of a bound ListBox cannot be edited directly, so a new list is built
        /// and rebound.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            var newTracks = lstSource.SelectedItems.OfType<TrackDefinition>().Select(td => new TrackOption() { IsVertical = _isVertical, Name = RptSupport.TranslateAxisTitle(td.TrackTitle), TrackDefinition = td });
            var currentTracks = lstChosen.Items.OfType<TrackOption>().ToList();
            currentTracks.AddRange(newTracks);

            lstChosen.DataSource = currentTracks;
            lstSource.ClearSelected();
            lstChosen.ClearSelected();
            this.OnUpdateButtons();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            var selected = lstChosen.SelectedIndices.Cast<int>().ToList();
            var chosen = lstChosen.Items.OfType<TrackOption>().ToList();

            // Indices are removed from highest to lowest so that each removal leaves the positions
            // still to be removed unchanged.
            selected.OrderByDescending(i => i).ForEach(i =>
            {
                chosen.RemoveAt(i);
            });

            lstChosen.DataSource = chosen;
            lstSource.ClearSelected();
            lstChosen.ClearSelected();
            this.OnUpdateButtons();
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            MoveUpOrDown(true);
        }

        /// <summary>
        /// Moves each selected track one place up. Down reuses the same pass by mirroring the
        /// indices and the list first and mirroring both back afterwards; the moved tracks are then
        /// reselected.
        /// </summary>
        private void MoveUpOrDown(bool isUp)
        {
            var selected = lstChosen.SelectedIndices.Cast<int>().ToList();
            var chosen = lstChosen.Items.OfType<TrackOption>().ToList();

            if (!isUp)
            {
                // reverse the indices and data if we're doing a down
                selected = selected.Select(i => chosen.Count - 1 - i).ToList();
                chosen.Reverse();
            }

            var newList = new List<TrackOption>();
            var newIndexes = new List<int>();
            foreach (var tuple in chosen.Select((to, i) => new { TrackOption = to, Index = i }))
            {
                if (selected.Contains(tuple.Index))
                {
                    // For A,B,C,D with B and C selected, B goes to max(0,0)=0 and C to max(1,1)=1,
                    // giving B,C,A,D. The lower bound keeps a selected block already at the top in
                    // place and keeps adjacent selected items in their order.
                    var modIndex = Math.Max(newIndexes.Count > 0 ? newIndexes.Max() + 1 : 0, tuple.Index - 1);
                    newList.Insert(modIndex, tuple.TrackOption);
                    newIndexes.Add(modIndex);
                }
                else
                {
                    newList.Add(tuple.TrackOption);
                }
            }

            if (!isUp)
            {
                // reverse the indices and data back if we're doing a down
                newIndexes = newIndexes.Select(i => newList.Count - 1 - i).ToList();
                newList.Reverse();
            }

            lstChosen.DataSource = newList;
            // Every row's selection is set, so only the moved tracks end up selected, at their new
            // positions.
            Enumerable.Range(0, newList.Count).ForEach(i => lstChosen.SetSelected(i, newIndexes.Contains(i)));
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            MoveUpOrDown(false);
        }

        private void OnUpdateButtons()
        {
            this.UpdateButtons?.Invoke();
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
            this.lstSource = new ListBox();
            this.lstChosen = new ListBox();
            this.btnAdd = new Button();
            this.btnRemove = new Button();
            this.btnUp = new Button();
            this.btnDown = new Button();
            this.lblDirections = new Label();
            this.SuspendLayout();
            // 
            // lstSource
            // 
            this.lstSource.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)));
            this.lstSource.FormattingEnabled = true;
            this.lstSource.Location = new System.Drawing.Point(3, 32);
            this.lstSource.Name = "lstSource";
            this.lstSource.SelectionMode = SelectionMode.MultiExtended;
            this.lstSource.Size = new System.Drawing.Size(181, 251);
            this.lstSource.TabIndex = 0;
            // 
            // lstChosen
            // 
            this.lstChosen.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.lstChosen.FormattingEnabled = true;
            this.lstChosen.Location = new System.Drawing.Point(246, 32);
            this.lstChosen.Name = "lstChosen";
            this.lstChosen.SelectionMode = SelectionMode.MultiExtended;
            this.lstChosen.Size = new System.Drawing.Size(182, 251);
            this.lstChosen.TabIndex = 1;
            // 
            // btnAdd
            // 
            this.btnAdd.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnAdd.Location = new System.Drawing.Point(190, 32);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(50, 23);
            this.btnAdd.TabIndex = 2;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = false;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnRemove.Location = new System.Drawing.Point(190, 61);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(50, 23);
            this.btnRemove.TabIndex = 3;
            this.btnRemove.Text = "Rem";
            this.btnRemove.UseVisualStyleBackColor = false;
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            // 
            // btnUp
            // 
            this.btnUp.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnUp.Location = new System.Drawing.Point(190, 130);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(50, 23);
            this.btnUp.TabIndex = 4;
            this.btnUp.Text = "Up";
            this.btnUp.UseVisualStyleBackColor = false;
            this.btnUp.Click += new EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnDown.Location = new System.Drawing.Point(190, 159);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(50, 23);
            this.btnDown.TabIndex = 5;
            this.btnDown.Text = "Down";
            this.btnDown.UseVisualStyleBackColor = false;
            this.btnDown.Click += new EventHandler(this.btnDown_Click);
            // 
            // lblDirections
            // 
            this.lblDirections.AutoSize = true;
            this.lblDirections.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.lblDirections.Location = new System.Drawing.Point(13, 9);
            this.lblDirections.Name = "lblDirections";
            this.lblDirections.Size = new System.Drawing.Size(288, 13);
            this.lblDirections.TabIndex = 6;
            this.lblDirections.Text = "Select and order the desired tracks for the horizontal charts.";
            // 
            // TrackStep
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(139)))), ((int)(((byte)(139)))), ((int)(((byte)(139)))));
            this.Controls.Add(this.lblDirections);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.lstChosen);
            this.Controls.Add(this.lstSource);
            this.Name = "TrackStep";
            this.Size = new System.Drawing.Size(431, 293);
            this.Load += new EventHandler(this.TrackStep_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
