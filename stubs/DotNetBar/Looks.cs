// Stand-in for the DevComponents.DotNetBar UI library, written for this project on plain
// Windows Forms: the enums the program names, and the colour and style settings of bars and
// panels. The settings that only change looks are kept and ignored.
using System.Drawing;

namespace DevComponents.DotNetBar
{
    /// <summary>DockContainer: the bar shows DockContainerItems as tabs; Toolbar: buttons or a menu.</summary>
    public enum eLayoutType { Toolbar, DockContainer }

    /// <summary>Caption: a dock container shows its Text as a title.</summary>
    public enum eGrabHandleStyle { None, Caption, ResizeHandle }

    public enum eDotNetBarStyle { VS2005, Office2003 }
    public enum ePredefinedColorScheme { VS2008LunaBlue }
    public enum eDockSide { None, Top }
    public enum eOrientation { Horizontal, Vertical }
    public enum eTabStripAlignment { Top, Left }
    public enum eBorderType { None, SingleLine }

    public enum eColorSchemePart
    {
        None, BarBackground, BarBackground2, BarDockedBorder, ItemText, PanelBorder, PanelText
    }

    /// <summary>Colours of a bar; ignored.</summary>
    public class ColorScheme
    {
        public ePredefinedColorScheme PredefinedColorScheme { get; set; }
        public Color BarBackground { get; set; }
        public Color BarBackground2 { get; set; }
        public Color BarCaptionBackground { get; set; }
        public Color BarCaptionInactiveBackground { get; set; }
    }

    /// <summary>Background, border and text style of a PanelDockContainer; ignored.</summary>
    public class ItemStyle
    {
        public ItemStyle()
        {
            BackColor1 = new ItemStyleColor();
            BackColor2 = new ItemStyleColor();
            BorderColor = new ItemStyleColor();
            ForeColor = new ItemStyleColor();
        }

        public StringAlignment Alignment { get; set; }
        public ItemStyleColor BackColor1 { get; private set; }
        public ItemStyleColor BackColor2 { get; private set; }
        public ItemStyleColor BorderColor { get; private set; }
        public ItemStyleColor ForeColor { get; private set; }
        public eBorderType Border { get; set; }
        public int GradientAngle { get; set; }
    }

    /// <summary>A colour given directly or as a part of the colour scheme.</summary>
    public class ItemStyleColor
    {
        public Color Color { get; set; }
        public eColorSchemePart ColorSchemePart { get; set; }
    }
}
