// Stand-in for the DevComponents.DotNetBar UI library, written for this project on plain
// Windows Forms: Bar, which is a menu bar (MenuBar), a toolbar, or (LayoutType DockContainer) a
// set of tabs, one for each DockContainerItem, and the events of those tabs.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class DockTabChangeEventArgs : EventArgs
    {
        public DockTabChangeEventArgs(DockContainerItem newTab) { NewTab = newTab; }

        /// <summary>The tab that is selected now.</summary>
        public DockContainerItem NewTab { get; private set; }
    }

    public class DockTabClosingEventArgs : EventArgs
    {
        public DockTabClosingEventArgs(DockContainerItem item) { DockContainerItem = item; }

        /// <summary>The tab being closed; it is hidden once the handlers have run.</summary>
        public DockContainerItem DockContainerItem { get; private set; }
    }

    public delegate void DockTabClosingEventHandler(object sender, DockTabClosingEventArgs e);

    public class Bar : Control, ISupportInitialize
    {
        private bool initializing;
        private bool shown = true;

        // Menu bar or toolbar: the strip showing the items.
        private ToolStrip strip;

        // Dock container: a caption, a strip of tab buttons and the page area.
        private Label caption;
        private ToolStrip tabStrip;
        private Panel pages;
        private DockContainerItem selected;

        public Bar()
        {
            Items = new ItemCollection(this, null);
            ColorScheme = new ColorScheme();
        }

        public ItemCollection Items { get; private set; }
        public bool MenuBar { get; set; }
        public eLayoutType LayoutType { get; set; }

        /// <summary>Top and bottom dock sites put bars of the same DockLine side by side.</summary>
        public int DockLine { get; set; }

        /// <summary>The bar takes the whole width of its line.</summary>
        public bool Stretch { get; set; }

        /// <summary>Caption shows Text as a title above a dock container.</summary>
        public eGrabHandleStyle GrabHandleStyle { get; set; }

        /// <summary>A dock container shows its tab strip even for a single tab.</summary>
        public bool AlwaysDisplayDockTab { get; set; }

        /// <summary>The tab strip of a dock container has a button that closes the selected tab.</summary>
        public bool CanHide { get; set; }

        // Looks and docking behaviour the program never relies on; kept and ignored.
        public ColorScheme ColorScheme { get; private set; }
        public eDotNetBarStyle Style { get; set; }
        public eDockSide DockSide { get; set; }
        public int DockOffset { get; set; }
        public eOrientation DockOrientation { get; set; }
        public eTabStripAlignment DockTabAlignment { get; set; }
        public Color SingleLineColor { get; set; }
        public bool TabNavigation { get; set; }
        public bool CanCustomize { get; set; }
        public bool CanDockBottom { get; set; }
        public bool CanDockDocument { get; set; }
        public bool CanDockLeft { get; set; }
        public bool CanDockRight { get; set; }
        public bool CanDockTop { get; set; }
        public bool CanUndock { get; set; }
        public bool CanAutoHide { get; set; }
        public bool CloseSingleTab { get; set; }

        /// <summary>Raised whenever another tab becomes the selected one, by the user or by code.</summary>
        public event DotNetBarManager.DockTabChangeEventHandler DockTabChange;

        /// <summary>Raised when the user closes a tab, before it is hidden.</summary>
        public event DockTabClosingEventHandler DockTabClosing;

        /// <summary>Index in Items of the selected tab, -1 when none is.</summary>
        public int SelectedDockTab
        {
            get { return Items.IndexOf(selected); }
            set
            {
                if (value < 0 || value >= Items.Count) return;
                DockContainerItem item = Items[value] as DockContainerItem;
                if (item == null) return;
                item.SetVisibleQuietly(true);
                Select(item);
            }
        }

        /// <summary>Visible as set on this bar, whether or not its parents are shown.</summary>
        internal bool Shown { get { return shown; } }

        void ISupportInitialize.BeginInit() { initializing = true; }

        void ISupportInitialize.EndInit()
        {
            initializing = false;
            if (LayoutType == eLayoutType.DockContainer && selected == null)
                selected = Items.OfType<DockContainerItem>().FirstOrDefault(item => item.Visible);
            OnItemsChanged();
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            if (strip == null) return Size;
            return strip.GetPreferredSize(Size.Empty);
        }

        protected override void SetVisibleCore(bool value)
        {
            shown = value;
            base.SetVisibleCore(value);
            if (Parent != null) Parent.PerformLayout();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (caption != null) caption.Text = Text;
        }

        internal void OnItemsChanged()
        {
            if (initializing) return;
            if (LayoutType == eLayoutType.DockContainer)
            {
                // A removed tab is no longer selected; no DockTabChange then, since the
                // program's own lists still hold the removed tab at this point.
                if (selected != null && !Items.Contains(selected)) selected = null;
                ShowTabs();
            }
            else
            {
                BuildStrip();
            }
        }

        /// <summary>Text, Icon, Control or Visible of one of the tabs was set.</summary>
        internal void OnTabItemChanged(DockContainerItem item, bool visibleSet)
        {
            if (visibleSet && item.Visible && selected == null) Select(item);
            else if (visibleSet && !item.Visible && item == selected) Select(NeighbourOf(item));
            else ShowTabs();
        }

        private void BuildStrip()
        {
            if (strip != null)
            {
                Controls.Remove(strip);
                strip.Dispose();
            }
            strip = MenuBar ? new AltMenuStrip() : new ToolStrip();
            strip.GripStyle = ToolStripGripStyle.Hidden;
            strip.ShowItemToolTips = true;
            strip.Dock = DockStyle.Fill;
            foreach (BaseItem item in Items)
            {
                ButtonItem button = item as ButtonItem;
                if (button != null) button.AddViewTo(strip.Items, MenuBar);
            }
            Controls.Add(strip);
            if (Parent != null) Parent.PerformLayout();
        }

        private void Select(DockContainerItem item)
        {
            if (item == selected)
            {
                ShowTabs();
                return;
            }
            selected = item;
            ShowTabs();
            if (item != null && DockTabChange != null) DockTabChange(this, new DockTabChangeEventArgs(item));
        }

        /// <summary>The nearest shown tab before item, else after it; null when there is none.</summary>
        private DockContainerItem NeighbourOf(DockContainerItem item)
        {
            int index = Items.IndexOf(item);
            for (int i = index - 1; i >= 0; i--)
                if (Items[i].Visible && Items[i] is DockContainerItem) return (DockContainerItem)Items[i];
            for (int i = index + 1; i < Items.Count; i++)
                if (Items[i].Visible && Items[i] is DockContainerItem) return (DockContainerItem)Items[i];
            return null;
        }

        private void CloseTab(DockContainerItem item)
        {
            if (DockTabClosing != null) DockTabClosing(this, new DockTabClosingEventArgs(item));
            item.Visible = false;
        }

        /// <summary>Brings the tab strip and the pages in step with Items and the selection.</summary>
        private void ShowTabs()
        {
            if (initializing || LayoutType != eLayoutType.DockContainer) return;
            if (pages == null)
            {
                // Added in this order, the caption docks at the very top, the tabs below it
                // and the pages fill the rest.
                pages = new Panel { Dock = DockStyle.Fill };
                tabStrip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
                caption = new Label
                {
                    Dock = DockStyle.Top,
                    Height = 20,
                    TextAlign = ContentAlignment.MiddleLeft,
                    BackColor = SystemColors.ActiveCaption,
                    ForeColor = SystemColors.ActiveCaptionText,
                    Text = Text,
                };
                Controls.Add(pages);
                Controls.Add(tabStrip);
                Controls.Add(caption);
            }

            // Each tab's page moves into the page area, where only the selected one shows.
            List<Control> itemControls = new List<Control>();
            foreach (BaseItem item in Items)
            {
                DockContainerItem tab = item as DockContainerItem;
                if (tab == null || tab.Control == null) continue;
                itemControls.Add(tab.Control);
                if (tab.Control.Parent != pages)
                {
                    pages.Controls.Add(tab.Control);
                    tab.Control.Dock = DockStyle.Fill;
                }
                tab.Control.Visible = tab == selected;
            }
            foreach (Control control in pages.Controls.Cast<Control>().ToList())
                if (!itemControls.Contains(control)) pages.Controls.Remove(control);

            tabStrip.Items.Clear();
            int shownTabs = 0;
            foreach (BaseItem item in Items)
            {
                DockContainerItem tab = item as DockContainerItem;
                if (tab == null || !tab.Visible) continue;
                ToolStripButton button = new ToolStripButton(tab.Text, tab.TabImage);
                button.Checked = tab == selected;
                button.AutoToolTip = false;
                button.Click += delegate { Select(tab); };
                tabStrip.Items.Add(button);
                shownTabs++;
            }
            if (CanHide && selected != null)
            {
                ToolStripButton close = new ToolStripButton("×");
                close.Alignment = ToolStripItemAlignment.Right;
                close.ToolTipText = "关闭";
                DockContainerItem closing = selected;
                close.Click += delegate { CloseTab(closing); };
                tabStrip.Items.Add(close);
            }
            tabStrip.Visible = shownTabs > 1 || (AlwaysDisplayDockTab && shownTabs > 0);
            caption.Visible = GrabHandleStyle == eGrabHandleStyle.Caption;
        }
    }

    /// <summary>
    /// Mono's menu strip opens a menu on its bare mnemonic letter; here, as on Windows, only with
    /// Alt, so letters typed on the ladder reach it.
    /// </summary>
    internal class AltMenuStrip : MenuStrip
    {
        protected override bool ProcessMnemonic(char charCode)
        {
            return (Control.ModifierKeys & Keys.Alt) == Keys.Alt && base.ProcessMnemonic(charCode);
        }
    }
}
