/*
 * Lists the series data files whose LateralID is the open lateral, sorted by Name but labelled by
 * Description. It opens the add form empty to import a file, or on the chosen file to view it. The
 * list is read when the form loads and again each time the add form's ShowForm call returns.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DRANEREL.DataAccess.Base;
using DRANEREL.Well.Entity;

namespace LatNavNet
{
    /// <summary>
    /// Lists the open lateral's series data files. Add opens frmAddSeriesData to import a new
    /// file; View opens it read-only on the selected file.
    /// </summary>
    internal class frmSeriesData : FormBase
    {
        private readonly DranerelRepository<SeriesDataFile> _sdfRepository = new DranerelRepository<SeriesDataFile>();

        private ListBox lstSeriesData;
        private Button cmdAdd;
        private Button cmdView;
        private Button cmdClose;

        public frmSeriesData()
        {
            InitializeComponent();
        }

        protected override Point? DefaultLocation => GetLocationCenter();

        private void LoadList()
        {
            lstSeriesData.DataSource = _sdfRepository.FindAllByPredicate(sdf => sdf.LateralID == PublicDef.gLateralNumber)
                .OrderBy(sdf => sdf.Name).ToList();
            lstSeriesData.DisplayMember = "Description";
            // View is enabled only when there is an item to pick. A double click on an empty list
            // still reaches cmdView_Click, which finds no selection and returns.
            cmdView.Enabled = lstSeriesData.Items.Count > 0;
        }

        private void frmSeriesData_Load(object sender, EventArgs e)
        {
            LoadList();
        }

        private void cmdAdd_Click(object sender, EventArgs e)
        {
            modMain.FrmMainForm.ShowForm(new frmAddSeriesData(), true);
            LoadList();
        }

        private void cmdView_Click(object sender, EventArgs e)
        {
            var sdf = lstSeriesData.SelectedItem as SeriesDataFile;
            if (sdf == null) return;
            modMain.FrmMainForm.ShowForm(new frmAddSeriesData(sdf), true);
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            lstSeriesData = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            lstSeriesData.DoubleClick += cmdView_Click;
            cmdAdd = new Button { Text = "&Add...", Size = new Size(75, 23), Location = new Point(6, 6) };
            cmdAdd.Click += cmdAdd_Click;
            cmdView = new Button { Text = "&View...", Size = new Size(75, 23), Location = new Point(87, 6) };
            cmdView.Click += cmdView_Click;
            cmdClose = new Button { Text = "&Close", Size = new Size(75, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(335, 6) };
            cmdClose.Click += cmdClose_Click;
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 35, Width = 416 }; // the form's width, so the right-anchored buttons stay in place
            buttons.Controls.AddRange(new Control[] { cmdAdd, cmdView, cmdClose });

            Controls.Add(lstSeriesData);
            Controls.Add(buttons);
            CancelButton = cmdClose;
            ClientSize = new Size(416, 260);
            Name = "frmSeriesData";
            Text = "Series Data";
            Load += frmSeriesData_Load;
        }
    }
}
