// Stand-in for the DevComponents.DotNetBar UI library, written for this project on plain
// Windows Forms: the items that menus, toolbars and dock tabs are made of (BaseItem, ButtonItem,
// DockContainerItem), their collection, and the shortcut keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>What a menu entry, toolbar button or dock tab has in common.</summary>
    public abstract class BaseItem
    {
        private string text = "";
        private bool visible = true;

        public string Name { get; set; }
        public object Tag { get; set; }

        public string Text
        {
            get { return text; }
            set { text = value ?? ""; OnChanged(false); }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; OnChanged(true); }
        }

        /// <summary>The collection the item is in, set by ItemCollection.</summary>
        internal ItemCollection Collection { get; set; }

        /// <summary>Sets Visible without telling the owner (the owner itself is changing it).</summary>
        internal void SetVisibleQuietly(bool value) { visible = value; }

        /// <summary>Called after Text or Visible (visibleSet) was set.</summary>
        protected abstract void OnChanged(bool visibleSet);
    }

    /// <summary>
    /// The items of a Bar or the sub-items of a ButtonItem. Whoever owns it hears of every change.
    /// </summary>
    public class ItemCollection : IEnumerable
    {
        private readonly List<BaseItem> list = new List<BaseItem>();

        internal ItemCollection(Bar ownerBar, ButtonItem ownerItem)
        {
            OwnerBar = ownerBar;
            OwnerItem = ownerItem;
        }

        internal Bar OwnerBar { get; private set; }
        internal ButtonItem OwnerItem { get; private set; }

        public int Count { get { return list.Count; } }
        public BaseItem this[int index] { get { return list[index]; } }

        public void Add(BaseItem item) { Add(item, list.Count); }

        public void Add(BaseItem item, int index)
        {
            list.Insert(index, item);
            item.Collection = this;
            Changed();
        }

        public void AddRange(BaseItem[] items)
        {
            foreach (BaseItem item in items)
            {
                list.Add(item);
                item.Collection = this;
            }
            Changed();
        }

        public void RemoveAt(int index)
        {
            list[index].Collection = null;
            list.RemoveAt(index);
            Changed();
        }

        public int IndexOf(BaseItem item) { return list.IndexOf(item); }
        public bool Contains(BaseItem item) { return list.Contains(item); }
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }

        private void Changed()
        {
            if (OwnerBar != null) OwnerBar.OnItemsChanged();
            if (OwnerItem != null) OwnerItem.OnSubItemsChanged();
        }
    }

    /// <summary>
    /// A menu entry (in a menu bar or a drop-down) or a toolbar button. Each item is shown in one
    /// place; the Bar that holds it makes its on-screen ToolStripItem ("view") and every property
    /// set afterwards is passed on to that view at once.
    /// </summary>
    public class ButtonItem : BaseItem
    {
        private bool enabled = true;
        private Image image;
        private Image iconImage;
        private Icon icon;
        private string tooltip = "";
        private ToolStripItem view;
        private ToolStripSeparator separator;

        public ButtonItem()
        {
            SubItems = new ItemCollection(null, this);
            Shortcuts = new List<eShortcut>();
        }

        public ItemCollection SubItems { get; private set; }
        public List<eShortcut> Shortcuts { get; private set; }

        /// <summary>A separator is shown before the item.</summary>
        public bool BeginGroup { get; set; }

        /// <summary>Looks only; ignored.</summary>
        public int ImagePaddingHorizontal { get; set; }

        public event EventHandler Click;

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; ShowState(); }
        }

        public Image Image
        {
            get { return image; }
            set { image = value; ShowState(); }
        }

        public Icon Icon
        {
            get { return icon; }
            set
            {
                icon = value;
                iconImage = value == null ? null : value.ToBitmap();
                ShowState();
            }
        }

        public string Tooltip
        {
            get { return tooltip; }
            set { tooltip = value ?? ""; ShowState(); }
        }

        internal bool HasClickHandler { get { return Click != null; } }

        internal void RaiseClick()
        {
            if (Click != null) Click(this, EventArgs.Empty);
        }

        protected override void OnChanged(bool visibleSet) { ShowState(); }

        internal void OnSubItemsChanged()
        {
            ToolStripMenuItem menuItem = view as ToolStripMenuItem;
            if (menuItem != null) FillDropDown(menuItem);
        }

        /// <summary>
        /// Makes the item's view (a menu entry when asMenuItem, otherwise a toolbar button) and
        /// adds it, after a separator when BeginGroup, to target.
        /// </summary>
        internal void AddViewTo(ToolStripItemCollection target, bool asMenuItem)
        {
            separator = null;
            if (BeginGroup)
            {
                separator = new ToolStripSeparator();
                target.Add(separator);
            }

            if (asMenuItem)
            {
                ToolStripMenuItem menuItem = new ToolStripMenuItem();
                FillDropDown(menuItem);
                view = menuItem;
            }
            else
            {
                view = new ToolStripButton();
            }
            view.AutoToolTip = false;
            view.Click += delegate { if (enabled) RaiseClick(); };
            ShowState();
            target.Add(view);
        }

        private void FillDropDown(ToolStripMenuItem menuItem)
        {
            menuItem.DropDownItems.Clear();
            foreach (BaseItem sub in SubItems)
            {
                ButtonItem button = sub as ButtonItem;
                if (button != null) button.AddViewTo(menuItem.DropDownItems, true);
            }
        }

        private void ShowState()
        {
            if (view == null) return;
            Image shown = image ?? iconImage;
            view.Text = Text;
            view.Image = shown;
            view.ToolTipText = tooltip;
            view.Enabled = enabled;
            view.Available = Visible;
            if (separator != null) separator.Available = Visible;

            ToolStripMenuItem menuItem = view as ToolStripMenuItem;
            if (menuItem != null)
            {
                menuItem.ShortcutKeyDisplayString = Shortcuts.Count > 0 ? ShortcutText.Of(Shortcuts[0]) : null;
            }
            else
            {
                // A toolbar button shows its picture, or its text when it has none.
                view.DisplayStyle = shown != null ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.Text;
            }
        }
    }

    /// <summary>
    /// One tab of a Bar whose LayoutType is DockContainer: Control is the page shown while the
    /// tab is selected, Text and Icon label the tab. The Bar does the showing.
    /// </summary>
    public class DockContainerItem : BaseItem
    {
        private Control control;
        private Icon icon;

        public Control Control
        {
            get { return control; }
            set { control = value; OnChanged(false); }
        }

        public Icon Icon
        {
            get { return icon; }
            set
            {
                icon = value;
                TabImage = value == null ? null : value.ToBitmap();
                OnChanged(false);
            }
        }

        internal Image TabImage { get; private set; }

        protected override void OnChanged(bool visibleSet)
        {
            Bar bar = Collection == null ? null : Collection.OwnerBar;
            if (bar != null) bar.OnTabItemChanged(this, visibleSet);
        }
    }

    /// <summary>Shortcut keys; each value is the Keys combination it stands for.</summary>
    public enum eShortcut
    {
        None = 0,
        F1 = (int)Keys.F1,
        F2 = (int)Keys.F2,
        F3 = (int)Keys.F3,
        F4 = (int)Keys.F4,
        F5 = (int)Keys.F5,
        F6 = (int)Keys.F6,
        F7 = (int)Keys.F7,
        F8 = (int)Keys.F8,
        F9 = (int)Keys.F9,
        Del = (int)Keys.Delete,
        Ins = (int)Keys.Insert,
        ShiftF2 = (int)(Keys.Shift | Keys.F2),
        CtrlShiftF2 = (int)(Keys.Control | Keys.Shift | Keys.F2),
        AltF4 = (int)(Keys.Alt | Keys.F4),
        Ctrl2 = (int)(Keys.Control | Keys.D2),
        CtrlA = (int)(Keys.Control | Keys.A),
        CtrlB = (int)(Keys.Control | Keys.B),
        CtrlC = (int)(Keys.Control | Keys.C),
        CtrlI = (int)(Keys.Control | Keys.I),
        CtrlL = (int)(Keys.Control | Keys.L),
        CtrlN = (int)(Keys.Control | Keys.N),
        CtrlO = (int)(Keys.Control | Keys.O),
        CtrlR = (int)(Keys.Control | Keys.R),
        CtrlS = (int)(Keys.Control | Keys.S),
        CtrlT = (int)(Keys.Control | Keys.T),
        CtrlV = (int)(Keys.Control | Keys.V),
        CtrlX = (int)(Keys.Control | Keys.X),
        CtrlY = (int)(Keys.Control | Keys.Y),
        CtrlZ = (int)(Keys.Control | Keys.Z),
    }

    internal static class ShortcutText
    {
        /// <summary>The text a menu shows for a shortcut, for example "Ctrl+Shift+F2".</summary>
        public static string Of(eShortcut shortcut)
        {
            Keys keys = (Keys)shortcut;
            Keys code = keys & Keys.KeyCode;
            string text = "";
            if ((keys & Keys.Control) != 0) text += "Ctrl+";
            if ((keys & Keys.Shift) != 0) text += "Shift+";
            if ((keys & Keys.Alt) != 0) text += "Alt+";
            if (code == Keys.Delete) return text + "Del";
            if (code == Keys.Insert) return text + "Ins";
            if (code >= Keys.D0 && code <= Keys.D9) return text + (char)('0' + (code - Keys.D0));
            return text + code;
        }
    }
}
