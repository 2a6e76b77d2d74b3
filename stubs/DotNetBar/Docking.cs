// Stand-in for the DevComponents.DotNetBar UI library, written for this project on plain
// Windows Forms: DotNetBarManager (shortcut keys of the main window), DockSite (the form edges
// and the fill area that hold the bars), the document containers the designer records, and
// PanelDockContainer (the scrollable page of a dock tab).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// Clicks the item whose Shortcuts hold the key pressed anywhere in ParentForm. The keys are
    /// taken from the message loop (an IMessageFilter) before any control sees them, so they work
    /// wherever the focus is and whatever the form's KeyPreview is, and fire once.
    /// </summary>
    public class DotNetBarManager : Component, IMessageFilter
    {
        public delegate void DockTabChangeEventHandler(object sender, DockTabChangeEventArgs e);

        private const int WM_KEYDOWN = 0x0100;
        private const int WM_SYSKEYDOWN = 0x0104;

        private Form parentForm;
        private bool filtering;

        public DotNetBarManager()
        {
            AutoDispatchShortcuts = new List<eShortcut>();
        }

        public DotNetBarManager(IContainer container) : this()
        {
            container.Add(this);
        }

        /// <summary>
        /// The editing keys (Ctrl+C, Del, ...) that stay with a text box while it has the focus,
        /// instead of clicking an item.
        /// </summary>
        public List<eShortcut> AutoDispatchShortcuts { get; private set; }

        public Form ParentForm
        {
            get { return parentForm; }
            set
            {
                parentForm = value;
                if (value != null && !filtering)
                {
                    Application.AddMessageFilter(this);
                    filtering = true;
                }
            }
        }

        // The dock sites the designer names; the bars are found in the form itself.
        public DockSite TopDockSite { get; set; }
        public DockSite BottomDockSite { get; set; }
        public DockSite LeftDockSite { get; set; }
        public DockSite RightDockSite { get; set; }
        public DockSite FillDockSite { get; set; }
        public DockSite ToolbarTopDockSite { get; set; }
        public DockSite ToolbarBottomDockSite { get; set; }
        public DockSite ToolbarLeftDockSite { get; set; }
        public DockSite ToolbarRightDockSite { get; set; }

        // Looks only; ignored.
        public eDotNetBarStyle Style { get; set; }
        public string DefinitionName { get; set; }
        public bool EnableFullSizeDock { get; set; }

        public bool PreFilterMessage(ref Message m)
        {
            if (parentForm == null || (m.Msg != WM_KEYDOWN && m.Msg != WM_SYSKEYDOWN)) return false;
            Control target = Control.FromChildHandle(m.HWnd);
            if (target == null || target.FindForm() != parentForm) return false;

            Keys keys = ((Keys)(int)m.WParam.ToInt64() & Keys.KeyCode) | Control.ModifierKeys;
            eShortcut shortcut = (eShortcut)keys;
            if (target is TextBoxBase && target.Visible && AutoDispatchShortcuts.Contains(shortcut)) return false;

            foreach (Bar bar in BarsIn(parentForm))
            {
                ButtonItem item = FindItem(bar.Items, shortcut);
                if (item != null)
                {
                    item.RaiseClick();
                    return true;
                }
            }
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (filtering)
            {
                Application.RemoveMessageFilter(this);
                filtering = false;
            }
            base.Dispose(disposing);
        }

        /// <summary>The menu bars and toolbars on screen, in the form's order.</summary>
        private static IEnumerable<Bar> BarsIn(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                Bar bar = control as Bar;
                if (bar != null)
                {
                    if (bar.Visible && bar.LayoutType != eLayoutType.DockContainer) yield return bar;
                }
                else
                {
                    foreach (Bar inner in BarsIn(control)) yield return inner;
                }
            }
        }

        /// <summary>
        /// The first item with the shortcut that would do something: shown and enabled, under
        /// shown and enabled parents, with a Click handler.
        /// </summary>
        private static ButtonItem FindItem(ItemCollection items, eShortcut shortcut)
        {
            foreach (BaseItem item in items)
            {
                ButtonItem button = item as ButtonItem;
                if (button == null || !button.Visible || !button.Enabled) continue;
                if (button.HasClickHandler && button.Shortcuts.Contains(shortcut)) return button;
                ButtonItem inner = FindItem(button.SubItems, shortcut);
                if (inner != null) return inner;
            }
            return null;
        }
    }

    /// <summary>
    /// A form edge (Dock Top, Bottom, Left, Right) or the fill area that lays out its bars: on a
    /// top or bottom edge one row per DockLine with the bars side by side at their own width
    /// (Stretch: the rest of the row), as high as its rows; on a left or right edge as wide as its
    /// widest shown bar; in the fill area each bar fills it. An edge without shown bars shrinks to
    /// nothing.
    /// </summary>
    public class DockSite : Control
    {
        public DocumentDockContainer DocumentDockContainer { get; set; }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            List<Bar> bars = Controls.OfType<Bar>().Where(b => b.Shown)
                .OrderBy(b => b.DockLine).ThenBy(b => b.Left).ToList();

            if (Dock == DockStyle.Top || Dock == DockStyle.Bottom)
            {
                int y = 0;
                foreach (IGrouping<int, Bar> line in bars.GroupBy(b => b.DockLine))
                {
                    int x = 0, lineHeight = 0;
                    foreach (Bar bar in line)
                    {
                        Size preferred = bar.GetPreferredSize(Size.Empty);
                        int width = bar.Stretch ? ClientSize.Width - x : preferred.Width;
                        bar.SetBounds(x, y, Math.Max(width, 0), preferred.Height);
                        x += width;
                        lineHeight = Math.Max(lineHeight, preferred.Height);
                    }
                    y += lineHeight;
                }
                if (Height != y) Height = y;
            }
            else if (Dock == DockStyle.Left || Dock == DockStyle.Right)
            {
                int width = bars.Count == 0 ? 0 : bars.Max(b => b.Width);
                foreach (Bar bar in bars) bar.SetBounds(0, 0, width, ClientSize.Height);
                if (Width != width) Width = width;
            }
            else
            {
                foreach (Bar bar in bars) bar.SetBounds(0, 0, ClientSize.Width, ClientSize.Height);
            }
        }
    }

    /// <summary>What the designer records of how bars share a dock site; kept, not used.</summary>
    public abstract class DocumentBaseContainer
    {
    }

    public class DocumentBarContainer : DocumentBaseContainer
    {
        public DocumentBarContainer(Bar bar, int width, int height)
        {
            Bar = bar;
            Width = width;
            Height = height;
        }

        public Bar Bar { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }
    }

    public class DocumentDockContainer : DocumentBaseContainer
    {
        public DocumentDockContainer() : this(new DocumentBaseContainer[0], eOrientation.Horizontal)
        {
        }

        public DocumentDockContainer(DocumentBaseContainer[] documents, eOrientation orientation)
        {
            Documents = documents;
            Orientation = orientation;
        }

        public DocumentBaseContainer[] Documents { get; private set; }
        public eOrientation Orientation { get; private set; }
    }

    /// <summary>
    /// The page of a dock tab: a scrollable panel. It does not scroll on the mouse wheel by
    /// itself; it raises MouseWheel and the program's handler moves VerticalScroll. It can take
    /// the focus, and keeps it on the arrow keys, which the program uses to move in the ladder.
    /// </summary>
    public class PanelDockContainer : Panel
    {
        public PanelDockContainer()
        {
            Style = new ItemStyle();
            SetStyle(ControlStyles.Selectable, true);
        }

        public new event MouseEventHandler MouseWheel;

        // Looks only; ignored.
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public ItemStyle Style { get; private set; }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (MouseWheel != null) MouseWheel(this, e);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    return true;
            }
            return base.IsInputKey(keyData);
        }
    }
}
