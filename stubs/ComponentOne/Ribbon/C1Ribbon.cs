// Stand-in for ComponentOne's C1.Win.C1Ribbon.C1Ribbon and C1RibbonForm, and C1.Framework's
// AutoSizeElement (commercial, not served): only the members LatNavNet calls. Not a ribbon engine:
// the control docks at the top of its form and shows, with plain WinForms controls, the
// quick-access toolbar, a row of buttons for the visible tabs, and the visible groups of the
// selected tab with each visible item as a Button, CheckBox, ComboBox or Label. Clicking those
// controls raises the item's Click, CheckedChanged or ChangeCommitted. A minimized ribbon shows only
// the tab row; a tab clicked then drops its groups down until an item is used. The application
// menu, the toolbar holders and the visual styles are kept and not drawn.

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace C1.Framework
{
    public enum AutoSizeElement
    {
        Width
    }
}

namespace C1.Win.C1Ribbon
{
    /// <summary>A plain Form that carries the ribbon's visual style setting (kept, not drawn).</summary>
    public class C1RibbonForm : Form
    {
        public VisualStyle VisualStyleHolder { get; set; }
    }

    public class C1Ribbon : Control, ISupportInitialize
    {
        private const int BarHeight = 28;
        private const int GroupAreaHeight = 104;
        private const int ItemHeight = 24;
        private const int ItemsPerColumn = 3;

        private readonly FlowLayoutPanel _qatBar;
        private readonly FlowLayoutPanel _tabBar;
        private readonly FlowLayoutPanel _groupArea;
        private readonly Button _toggle;
        private readonly Button _qatCustomize;
        private readonly ToolTip _toolTip = new ToolTip();
        // The control made for each element, reused whenever the ribbon is laid out again (an item
        // on the quick-access toolbar has a second control there).
        private readonly Dictionary<RibbonItem, Control> _itemControls = new Dictionary<RibbonItem, Control>();
        private readonly Dictionary<RibbonItem, Control> _qatControls = new Dictionary<RibbonItem, Control>();
        private readonly Dictionary<RibbonGroup, GroupBox> _groupBoxes = new Dictionary<RibbonGroup, GroupBox>();
        private readonly Dictionary<RibbonTab, Button> _tabHeaders = new Dictionary<RibbonTab, Button>();

        private RibbonQat _qat;
        private RibbonTab _selectedTab;
        private bool _minimized;
        private bool _droppedDown;
        private int _initCount;
        private bool _refreshing;

        public C1Ribbon()
        {
            Tabs = new RibbonTabCollection(this);
            Dock = DockStyle.Top;
            // The ribbon's text colour is its own (the visual style's), not the form's.
            ForeColor = SystemColors.ControlText;

            _groupArea = new FlowLayoutPanel
            {
                Dock = DockStyle.Fill,
                FlowDirection = FlowDirection.LeftToRight,
                WrapContents = false,
                AutoScroll = true,
                Padding = new Padding(2)
            };
            _tabBar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = BarHeight, WrapContents = false };
            _qatBar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = BarHeight, WrapContents = false };
            // Docking lays out the last added first: toolbar on top, then tabs, then the groups.
            Controls.Add(_groupArea);
            Controls.Add(_tabBar);
            Controls.Add(_qatBar);

            _toggle = FlatButton();
            _toggle.Margin = new Padding(6, 1, 1, 1);
            _toggle.Click += (s, e) => Minimized = !Minimized;
            _qatCustomize = FlatButton();
            _qatCustomize.Text = "v";
            _toolTip.SetToolTip(_qatCustomize, "Customize Quick Access Toolbar");
            _qatCustomize.Click += (s, e) => ShowQatMenu();

            QatHolder = new RibbonQat();
        }

        public RibbonTabCollection Tabs { get; }

        public RibbonApplicationMenu ApplicationMenuHolder { get; set; }

        public RibbonTopToolBar TopToolBarHolder { get; set; }

        public RibbonConfigToolBar ConfigToolBarHolder { get; set; }

        public RibbonBottomToolBar BottomToolBarHolder { get; set; }

        public C1.Framework.AutoSizeElement AutoSizeElement { get; set; }

        public bool ChildCaptionInSquareBrackets { get; set; }

        public RibbonQat QatHolder
        {
            get { return _qat; }
            set
            {
                if (_qat != null) _qat.OwnerRibbon = null;
                _qat = value;
                if (_qat != null) _qat.OwnerRibbon = this;
                Rebuild();
            }
        }

        public RibbonQat Qat => QatHolder;

        public RibbonTab SelectedTab
        {
            get { return _selectedTab; }
            set
            {
                if (value != null && !Tabs.Contains(value)) return;
                _selectedTab = value;
                _droppedDown = _minimized && value != null;
                Rebuild();
            }
        }

        public bool Minimized
        {
            get { return _minimized; }
            set
            {
                if (_minimized == value) return;
                _minimized = value;
                _droppedDown = false;
                Rebuild();
                MinimizedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler MinimizedChanged;

        /// <summary>
        /// Names of the items on the quick-access toolbar, separated by semicolons. Setting it puts
        /// the named items of the ribbon's groups there, in that order; unknown names are skipped,
        /// and null leaves the toolbar as it is.
        /// </summary>
        public string QatItemNames
        {
            get { return _qat == null ? "" : string.Join(";", _qat.ItemLinks.Select(i => i.Name)); }
            set
            {
                if (value == null) return;
                if (_qat == null) QatHolder = new RibbonQat();
                var items = value.Split(';')
                    .Select(n => n.Trim())
                    .Where(n => n.Length > 0)
                    .Select(FindItem)
                    .Where(i => i != null)
                    .ToList();
                _initCount++;
                _qat.ItemLinks.Clear();
                foreach (var item in items) _qat.ItemLinks.Add(item);
                _initCount--;
                Rebuild();
            }
        }

        public void BeginInit()
        {
            _initCount++;
        }

        public void EndInit()
        {
            if (_initCount > 0) _initCount--;
            Rebuild();
        }

        private RibbonItem FindItem(string name)
        {
            return Tabs.SelectMany(t => t.Groups).SelectMany(g => g.Items).FirstOrDefault(i => i.Name == name);
        }

        private static Button FlatButton()
        {
            var button = new Button
            {
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                FlatStyle = FlatStyle.Flat,
                Margin = new Padding(1)
            };
            button.FlatAppearance.BorderSize = 0;
            return button;
        }

        /// <summary>Lays the ribbon out again from its tabs, groups and items.</summary>
        internal void Rebuild()
        {
            if (_initCount > 0) return;

            SuspendLayout();
            _qatBar.Controls.Clear();
            _tabBar.Controls.Clear();
            _groupArea.Controls.Clear();

            if (_selectedTab != null && !_selectedTab.Visible) _selectedTab = null;
            if (_selectedTab == null && !_minimized) _selectedTab = Tabs.FirstOrDefault(t => t.Visible);

            var showQat = _qat != null && _qat.Visible;
            if (showQat)
            {
                foreach (var item in _qat.ItemLinks.Where(i => i.Visible))
                {
                    var control = ControlFor(item, _qatControls);
                    if (control == null) continue;
                    if (!(control is ComboBox)) control.Size = new Size(Math.Max(control.GetPreferredSize(Size.Empty).Width, 24), ItemHeight);
                    _qatBar.Controls.Add(control);
                }
                if (_qat.HotItemLinks.Count > 0) _qatBar.Controls.Add(_qatCustomize);
            }
            _qatBar.Visible = showQat;

            var showGroups = _selectedTab != null && (!_minimized || _droppedDown);
            foreach (var tab in Tabs.Where(t => t.Visible))
            {
                _tabBar.Controls.Add(TabHeader(tab, tab == _selectedTab && showGroups));
            }
            _toggle.Text = _minimized ? "v" : "^";
            _toolTip.SetToolTip(_toggle, _minimized ? "Expand the ribbon" : "Minimize the ribbon");
            _tabBar.Controls.Add(_toggle);

            if (showGroups)
            {
                foreach (var group in _selectedTab.Groups.Where(g => g.Visible))
                {
                    _groupArea.Controls.Add(LayoutGroup(group));
                }
            }
            _groupArea.Visible = showGroups;

            Height = (showQat ? BarHeight : 0) + BarHeight + (showGroups ? GroupAreaHeight : 0);
            RefreshStates();
            ResumeLayout(true);
        }

        /// <summary>Brings the item controls in line with their items' text, enabled and check state.</summary>
        internal void RefreshStates()
        {
            if (_initCount > 0 || _refreshing) return;
            _refreshing = true;
            try
            {
                foreach (var pair in _itemControls.Concat(_qatControls))
                {
                    var item = pair.Key;
                    var control = pair.Value;
                    control.Enabled = item.Enabled;
                    switch (item)
                    {
                        case RibbonCheckBox check:
                            ((CheckBox)control).Checked = check.Checked;
                            control.Text = item.DisplayText;
                            break;
                        case RibbonComboBox combo:
                            SetComboEntries((ComboBox)control, combo);
                            if (control.Text != (item.Text ?? "")) control.Text = item.Text ?? "";
                            break;
                        case RibbonLabel _:
                            control.Text = item.Text ?? "";
                            break;
                        case RibbonSeparator _:
                            break;
                        default:
                            control.Text = item.DisplayText;
                            break;
                    }
                    if (!string.IsNullOrEmpty(item.ToolTip)) _toolTip.SetToolTip(control, item.ToolTip);
                }
            }
            finally
            {
                _refreshing = false;
            }
        }

        private Button TabHeader(RibbonTab tab, bool selected)
        {
            if (!_tabHeaders.TryGetValue(tab, out var header))
            {
                header = FlatButton();
                header.Margin = new Padding(1, 1, 1, 0);
                header.Click += (s, e) => OnTabHeaderClick(tab);
                _tabHeaders[tab] = header;
            }
            header.Text = tab.DisplayText;
            header.Enabled = tab.Enabled;
            header.BackColor = selected ? SystemColors.Window : SystemColors.Control;
            header.Font = selected ? new Font(Font, FontStyle.Bold) : Font;
            header.FlatAppearance.BorderSize = selected ? 1 : 0;
            return header;
        }

        private void OnTabHeaderClick(RibbonTab tab)
        {
            if (_minimized)
            {
                // A minimized ribbon drops the tab's groups down, or folds them up again when the
                // dropped tab is clicked a second time.
                var fold = _droppedDown && _selectedTab == tab;
                _selectedTab = tab;
                _droppedDown = !fold;
            }
            else
            {
                _selectedTab = tab;
            }
            Rebuild();
        }

        /// <summary>Folds a dropped-down group area back up once one of its items is used.</summary>
        private void FoldDropDown()
        {
            if (!_droppedDown) return;
            _droppedDown = false;
            Rebuild();
        }

        /// <summary>The group's box with its visible items in columns of up to three; a separator takes a column.</summary>
        private GroupBox LayoutGroup(RibbonGroup group)
        {
            if (!_groupBoxes.TryGetValue(group, out var box))
            {
                box = new GroupBox { Height = GroupAreaHeight - 8, Margin = new Padding(2, 0, 2, 0) };
                _groupBoxes[group] = box;
            }
            box.SuspendLayout();
            box.Controls.Clear();
            box.Text = group.DisplayText;
            box.Enabled = group.Enabled;

            var x = 6;
            var y = 16;
            var columnWidth = 0;
            var inColumn = 0;
            foreach (var item in group.Items.Where(i => i.Visible))
            {
                var control = ControlFor(item, _itemControls);
                if (control == null) continue;

                if (item is RibbonSeparator)
                {
                    if (inColumn > 0) x += columnWidth + 4;
                    control.Location = new Point(x, y);
                    control.Size = new Size(2, ItemsPerColumn * (ItemHeight + 2));
                    box.Controls.Add(control);
                    x += 2 + 6;
                    columnWidth = 0;
                    inColumn = 0;
                    continue;
                }

                if (inColumn == ItemsPerColumn)
                {
                    x += columnWidth + 4;
                    columnWidth = 0;
                    inColumn = 0;
                }
                var size = control.GetPreferredSize(Size.Empty);
                control.Size = new Size(control is ComboBox ? control.Width : Math.Max(size.Width, 24), ItemHeight);
                control.Location = new Point(x, y + inColumn * (ItemHeight + 2));
                box.Controls.Add(control);
                columnWidth = Math.Max(columnWidth, control.Width);
                inColumn++;
            }
            if (inColumn > 0) x += columnWidth;

            var captionWidth = TextRenderer.MeasureText(box.Text, box.Font).Width + 16;
            box.Width = Math.Max(x + 6, captionWidth);
            box.ResumeLayout(false);
            return box;
        }

        /// <summary>The WinForms control that shows one item (made once, wired to the item's events).</summary>
        private Control ControlFor(RibbonItem item, Dictionary<RibbonItem, Control> cache)
        {
            if (cache.TryGetValue(item, out var control)) return control;
            switch (item)
            {
                case RibbonButton button:
                {
                    var b = new Button
                    {
                        Image = button.SmallImage,
                        ImageAlign = ContentAlignment.MiddleLeft,
                        TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText,
                        AutoSize = false,
                        Margin = new Padding(1)
                    };
                    b.Click += (s, e) =>
                    {
                        FoldDropDown();
                        button.RaiseClick();
                    };
                    control = b;
                    break;
                }
                case RibbonCheckBox check:
                {
                    var c = new CheckBox
                    {
                        Image = check.SmallImage,
                        ImageAlign = ContentAlignment.MiddleLeft,
                        TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText,
                        AutoSize = false,
                        Margin = new Padding(1)
                    };
                    c.CheckedChanged += (s, e) =>
                    {
                        if (_refreshing) return;
                        check.Checked = c.Checked;
                    };
                    control = c;
                    break;
                }
                case RibbonComboBox combo:
                    control = CreateComboBox(combo);
                    break;
                case RibbonLabel _:
                    control = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft, Margin = new Padding(1) };
                    break;
                case RibbonSeparator _:
                    control = new Label { BorderStyle = BorderStyle.Fixed3D, AutoSize = false, Width = 2, Height = ItemHeight };
                    break;
                default:
                    return null;
            }
            cache[item] = control;
            // The new control takes the item's text and state before it is first measured.
            var refreshing = _refreshing;
            _refreshing = false;
            RefreshStates();
            _refreshing = refreshing;
            return control;
        }

        private Control CreateComboBox(RibbonComboBox combo)
        {
            var box = new ComboBox
            {
                DropDownStyle = ComboBoxStyle.DropDown,
                Width = 90,
                Margin = new Padding(1)
            };
            box.SelectionChangeCommitted += (s, e) =>
            {
                var entries = (List<RibbonItem>)box.Tag;
                if (box.SelectedIndex < 0 || box.SelectedIndex >= entries.Count) return;
                FoldDropDown();
                combo.CommitItem(entries[box.SelectedIndex]);
            };
            box.KeyDown += (s, e) =>
            {
                if (e.KeyCode != Keys.Enter) return;
                e.SuppressKeyPress = true;
                combo.CommitText(box.Text);
            };
            box.Leave += (s, e) =>
            {
                if (box.Text != (combo.Text ?? "")) combo.CommitText(box.Text);
            };
            return box;
        }

        /// <summary>Fills the combo box's list from the item's visible entries when they changed.</summary>
        private static void SetComboEntries(ComboBox box, RibbonComboBox combo)
        {
            var entries = combo.Items.Where(i => i.Visible).ToList();
            var texts = entries.Select(i => i.DisplayText).ToList();
            if (box.Tag is List<RibbonItem> old && old.SequenceEqual(entries) &&
                box.Items.Cast<string>().SequenceEqual(texts)) return;
            var text = box.Text;
            box.Items.Clear();
            foreach (var t in texts) box.Items.Add(t);
            box.Tag = entries;
            box.Text = text;
        }

        /// <summary>A menu of the toolbar's hot items; checking one puts it on the toolbar.</summary>
        private void ShowQatMenu()
        {
            var menu = new ContextMenuStrip();
            foreach (var item in _qat.HotItemLinks)
            {
                var entry = new ToolStripMenuItem(item.DisplayText) { Checked = _qat.ItemLinks.Contains(item) };
                var hot = item;
                entry.Click += (s, e) =>
                {
                    if (_qat.ItemLinks.Contains(hot))
                    {
                        _qat.ItemLinks.Remove(hot);
                    }
                    else
                    {
                        _qat.ItemLinks.Add(hot);
                    }
                };
                menu.Items.Add(entry);
            }
            menu.Closed += (s, e) => BeginInvoke((Action)menu.Dispose);
            menu.Show(_qatCustomize, new Point(0, _qatCustomize.Height));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Controls not shown at the moment are not children, so they are disposed here.
                var all = _itemControls.Values.Concat(_qatControls.Values).Cast<Control>()
                    .Concat(_groupBoxes.Values).Concat(_tabHeaders.Values)
                    .Concat(new Control[] { _toggle, _qatCustomize });
                foreach (var control in all.Where(c => c.Parent == null).ToList()) control.Dispose();
                _toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
