// Stand-in for ComponentOne's C1.Win.C1Ribbon (commercial, not served): the ribbon's elements
// (tabs, groups, buttons, check boxes, combo box, labels, separators, the quick-access toolbar, the
// application menu and the toolbar holders), with only the members LatNavNet sets and reads. They
// are plain components: C1Ribbon shows each one as an ordinary WinForms control.

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace C1.Win.C1Ribbon
{
    public enum VisualStyle
    {
        System,
        LunaBlue,
        Office2007Blue,
        Office2007Black,
        Office2010Blue,
        Office2010Black,
        Office2013White,
        Windows7
    }

    public enum ColoredButton
    {
        Red
    }

    public enum TextImageRelation
    {
        Overflow
    }

    /// <summary>
    /// One element of the ribbon. A change of Enabled or a check state updates the control that
    /// shows it; a change of Text or Visible (or of a collection) lays the ribbon out again.
    /// </summary>
    public class RibbonItem : Component
    {
        private string _text;
        private bool _visible = true;
        private bool _enabled = true;

        public string Name { get; set; }

        public string Text
        {
            get { return _text; }
            set
            {
                if (_text == value) return;
                _text = value;
                OnTextSet();
                // A combo box's text does not change its size; other items are measured again.
                if (this is RibbonComboBox) OnStateChanged();
                else OnLayoutChanged();
            }
        }

        public string ToolTip { get; set; }

        public object Tag { get; set; }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible == value) return;
                _visible = value;
                OnLayoutChanged();
            }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                OnStateChanged();
            }
        }

        /// <summary>The group, tab or combo box whose Items/Groups hold this element.</summary>
        internal RibbonItem ParentItem { get; set; }

        /// <summary>Set on tabs and on the quick-access toolbar by the ribbon that holds them.</summary>
        internal C1Ribbon OwnerRibbon { get; set; }

        internal C1Ribbon Ribbon
        {
            get
            {
                for (var e = this; e != null; e = e.ParentItem)
                {
                    if (e.OwnerRibbon != null) return e.OwnerRibbon;
                }
                return null;
            }
        }

        /// <summary>Text to show; an element without text (no resources) shows its name.</summary>
        internal string DisplayText => string.IsNullOrEmpty(_text) ? (Name ?? "") : _text;

        internal virtual void OnTextSet()
        {
        }

        internal void OnStateChanged()
        {
            Ribbon?.RefreshStates();
        }

        internal void OnLayoutChanged()
        {
            Ribbon?.Rebuild();
        }
    }

    public class RibbonButton : RibbonItem
    {
        public Image LargeImage { get; set; }

        public Image SmallImage { get; set; }

        public TextImageRelation TextImageRelation { get; set; }

        public event EventHandler Click;

        internal void RaiseClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RibbonCheckBox : RibbonItem
    {
        private bool _checked;

        public Image SmallImage { get; set; }

        /// <summary>Raises CheckedChanged on every change, whether made in code or by a click.</summary>
        public bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked == value) return;
                _checked = value;
                OnStateChanged();
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler CheckedChanged;
    }

    /// <summary>
    /// An editable combo box whose list is its Items. Picking an entry selects that item; typing a
    /// value (committed with Enter or by leaving the box) leaves no item selected. Either raises
    /// ChangeCommitted.
    /// </summary>
    public class RibbonComboBox : RibbonItem
    {
        private RibbonItem _selectedItem;
        private bool _committing;

        public RibbonComboBox()
        {
            Items = new RibbonItemCollection(this, false);
        }

        public RibbonItemCollection Items { get; }

        public Image SmallImage { get; set; }

        /// <summary>The entry last picked from the list; null after a typed value.</summary>
        public RibbonItem SelectedItem
        {
            get { return _selectedItem; }
            private set
            {
                _selectedItem = value;
                if (value != null)
                {
                    _committing = true;
                    Text = value.DisplayText;
                    _committing = false;
                }
            }
        }

        public event EventHandler ChangeCommitted;

        internal override void OnTextSet()
        {
            // Text set in code selects the item showing that text, or none.
            if (!_committing)
            {
                _selectedItem = Items.FirstOrDefault(i => i.DisplayText == Text);
            }
        }

        internal void CommitItem(RibbonItem item)
        {
            SelectedItem = item;
            ChangeCommitted?.Invoke(this, EventArgs.Empty);
        }

        internal void CommitText(string text)
        {
            _committing = true;
            Text = text;
            _committing = false;
            _selectedItem = null;
            ChangeCommitted?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RibbonLabel : RibbonItem
    {
    }

    public class RibbonSeparator : RibbonItem
    {
    }

    public class RibbonGroup : RibbonItem
    {
        public RibbonGroup()
        {
            Items = new RibbonItemCollection(this, false);
        }

        public RibbonItemCollection Items { get; }
    }

    public class RibbonTab : RibbonItem
    {
        public RibbonTab()
        {
            Groups = new RibbonGroupCollection(this);
        }

        public RibbonGroupCollection Groups { get; }

        /// <summary>True while this is the ribbon's selected tab; setting it true selects it.</summary>
        public bool Selected
        {
            get { return Ribbon != null && Ribbon.SelectedTab == this; }
            set
            {
                var ribbon = Ribbon;
                if (ribbon == null) return;
                if (value)
                {
                    ribbon.SelectedTab = this;
                }
                else if (ribbon.SelectedTab == this)
                {
                    ribbon.SelectedTab = null;
                }
            }
        }
    }

    /// <summary>
    /// The quick-access toolbar: ItemLinks are the items it shows, HotItemLinks the items its
    /// customize menu offers. Both only link items that live in the ribbon's groups.
    /// </summary>
    public class RibbonQat : RibbonItem
    {
        public RibbonQat()
        {
            ItemLinks = new RibbonItemCollection(this, true);
            HotItemLinks = new RibbonItemCollection(this, true);
        }

        public RibbonItemCollection ItemLinks { get; }

        public RibbonItemCollection HotItemLinks { get; }
    }

    public class RibbonApplicationMenu : RibbonItem
    {
        public ColoredButton ColoredButton { get; set; }
    }

    public class RibbonTopToolBar : RibbonItem
    {
    }

    public class RibbonConfigToolBar : RibbonItem
    {
    }

    public class RibbonBottomToolBar : RibbonItem
    {
    }

    /// <summary>
    /// Elements kept by a ribbon element: each one added becomes the owner's child (unless the
    /// collection only links to it), and any change lays the ribbon out again.
    /// </summary>
    public abstract class RibbonCollection<T> : Collection<T> where T : RibbonItem
    {
        private readonly RibbonItem _owner;
        private readonly bool _links;

        internal RibbonCollection(RibbonItem owner, bool links)
        {
            _owner = owner;
            _links = links;
        }

        public T this[string name] => this.FirstOrDefault(i => i.Name == name);

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            if (!_links) item.ParentItem = _owner;
            _owner.OnLayoutChanged();
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            if (!_links) item.ParentItem = _owner;
            _owner.OnLayoutChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            _owner.OnLayoutChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            _owner.OnLayoutChanged();
        }
    }

    /// <summary>
    /// Items of a group, combo box or toolbar. A link collection (the toolbar's) does not take the
    /// items over: they stay in their groups.
    /// </summary>
    public class RibbonItemCollection : RibbonCollection<RibbonItem>
    {
        internal RibbonItemCollection(RibbonItem owner, bool links) : base(owner, links)
        {
        }
    }

    public class RibbonGroupCollection : RibbonCollection<RibbonGroup>
    {
        internal RibbonGroupCollection(RibbonTab owner) : base(owner, false)
        {
        }
    }

    public class RibbonTabCollection : Collection<RibbonTab>
    {
        private readonly C1Ribbon _owner;

        internal RibbonTabCollection(C1Ribbon owner)
        {
            _owner = owner;
        }

        public RibbonTab this[string name] => this.FirstOrDefault(t => t.Name == name);

        protected override void InsertItem(int index, RibbonTab item)
        {
            base.InsertItem(index, item);
            item.OwnerRibbon = _owner;
            _owner.Rebuild();
        }

        protected override void SetItem(int index, RibbonTab item)
        {
            base.SetItem(index, item);
            item.OwnerRibbon = _owner;
            _owner.Rebuild();
        }

        protected override void RemoveItem(int index)
        {
            this[index].OwnerRibbon = null;
            base.RemoveItem(index);
            _owner.Rebuild();
        }

        protected override void ClearItems()
        {
            foreach (var tab in this) tab.OwnerRibbon = null;
            base.ClearItems();
            _owner.Rebuild();
        }
    }
}
