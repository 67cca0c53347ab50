/*
 * A twin of LookAndFeel bound to a TabControlEx1. It has the same three lazily built
 * SelectionColor properties, the DisplayManager switch that reconfigures the owning control's
 * painting, and the designer serialization hooks. Colours come from a per-instance default when
 * one has been assigned, and from DEFAULT_VALUES.DefaultTabControlLook.LookAndFeel otherwise. The
 * ShouldSerialize methods compare with that same source. Equals(object) does the value comparison
 * itself, and a second Equals overload compares against a LookAndFeel instance using the same five
 * properties.
 */
using ControlLibrary2015.DESIGN;
using ControlLibrary2015.Datagrids.Classes;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ControlLibrary2015.TabControls.Classes
{
    [TypeConverter(typeof(GenericTypeConverter<LookAndFeelEx1>))]
    public class LookAndFeelEx1
    {
        //private variables
        private DisplayManager _displayManager = DisplayManager.Custom;
        /// <summary>
        /// The control whose styles, ItemSize and Padding the DisplayManager setter rewrites. It
        /// comes from the constructor and is not replaced afterwards.
        /// </summary>
        private TabControlEx1 _tabControl;
        private SelectionColor _tabColor, _tabHoverColor, _tabSelectedColor;
        private DrawingStyle _tabDrawStyle;
        /// <summary>
        /// Optional per-instance defaults. Each is used only while its matching colour field is
        /// still null; otherwise the library-wide defaults apply.
        /// </summary>
        private SelectionColor _defaultTabColor;
        private SelectionColor _defaultTabSelectedColor;
        private SelectionColor _defaultTabHoverColor;

        public LookAndFeelEx1(TabControlEx1 tabControl)
        {
            _tabControl = tabControl;
        }




        /// <summary>
        /// The Custom initializer does not touch the control; only an explicit assignment applies
        /// the styles below.
        /// </summary>
        [Category("Appearance"), DefaultValue(typeof(DisplayManager), "Custom")]
        public DisplayManager DisplayManager
        {
            get { return _displayManager; }
            set
            {
                _displayManager = value;
                // Each branch sets UserPaint, SupportsTransparentBackColor, OptimizedDoubleBuffer,
                // ResizeRedraw, AllPaintingInWmPaint, ItemSize and Padding. Going back to Custom
                // therefore restores the 25-pixel header and the 6,1 padding in full.
                if (_displayManager == DisplayManager.Custom)
                {
                    //required to draw an custom drawed tabs
                    _tabControl.SetStyle(ControlStyles.UserPaint, true);
                    //set tabs size (needed for painting)
                    _tabControl.ItemSize = new Size(0, 25);
                    //Sets a location for the tab icon or text (padding)
                    _tabControl.Padding = new Point(6,1);
                    //Sets the drawing style to transparent. In other words, we see the background color which this control is colored
                    _tabControl.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
                    //Enables double buffering (flickering reduced)
                    _tabControl.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                    //Enables redrawing after resizing
                    _tabControl.SetStyle(ControlStyles.ResizeRedraw, true);
                    //Allows to handle painting manually instead of by the OS or another control (Required to do some drawing manually)
                    _tabControl.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                }
                else
                {
                    //Do not use custom drawing for tabs by OS
                    _tabControl.SetStyle(ControlStyles.UserPaint, false);
                    //tabs size (3D painting)
                    _tabControl.ItemSize = new Size(0, 0);
                    //padding around the icon
                    _tabControl.Padding = new Point(6,3);
                    // With system drawing, transparency, double buffering and resize redraw are
                    // switched off, while AllPaintingInWmPaint is kept on as in Custom.
                    _tabControl.SetStyle(ControlStyles.SupportsTransparentBackColor, false);
                    _tabControl.SetStyle(ControlStyles.OptimizedDoubleBuffer, false);
                    _tabControl.SetStyle(ControlStyles.ResizeRedraw, false);
                    _tabControl.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Description("Culoarea tab-ului pentru un TabPage neselectat"), AmbientValue(null)]
        public SelectionColor TabColor
        {
            get
            {
                // On first read the colour is filled through Functions.CloneFields into a new
                // SelectionColor. The source is DefaultTabColor when set, else the library-wide
                // unselected colour.
                if (_tabColor == null)
                {
                    if (_defaultTabColor != null)
                        _tabColor = (SelectionColor)Functions.CloneFields(_defaultTabColor, new SelectionColor());
                    else
                        _tabColor = (SelectionColor)Functions.CloneFields(DEFAULT_VALUES.DefaultTabControlLook.LookAndFeel.DefaultTabColor, new SelectionColor());
                }
                return _tabColor;
            }
            set
            {
                // Setting null discards the cached colour so the next read rebuilds it from the
                // default that is current at that time.
                if (_tabColor == value)
                    return;
                _tabColor = value;
            }
        }

        /// <summary>
        /// The getter call may build the colour. Only a colour that SelectionColor's != finds
        /// different from its default source is written to designer code.
        /// </summary>
        public bool ShouldSerializeTabColor()
        {
            if (_defaultTabColor != null)
                return TabColor != _defaultTabColor;
            else
                return TabColor != DEFAULT_VALUES.DefaultTabControlLook.LookAndFeel.DefaultTabColor;
        }
        /// <summary>
        /// Not shown or serialized. Changing it after TabColor has been read does not alter
        /// TabColor unless TabColor is first set to null.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public SelectionColor DefaultTabColor
        {
            get { return _defaultTabColor; }
            set { _defaultTabColor = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Description("Culoarea tab-ului pentru un TabPage selectat."), AmbientValue(null)]
        public SelectionColor TabSelectedColor
        {
            get
            {
                // Same lazy construction as TabColor, using DefaultTabSelectedColor or the
                // library-wide selected colour.
                if (_tabSelectedColor == null)
                {
                    if (_defaultTabSelectedColor != null)
                        _tabSelectedColor = (SelectionColor)Functions.CloneFields(_defaultTabSelectedColor, new SelectionColor());
                    else
                        _tabSelectedColor = (SelectionColor)Functions.CloneFields(DEFAULT_VALUES.DefaultTabControlLook.LookAndFeel.DefaultTabSelectedColor, new SelectionColor());
                }
                return _tabSelectedColor;
            }
            set
            {
                if (_tabSelectedColor == value)
                    return;
                _tabSelectedColor = value;
            }
        }

        /// <summary>
        /// Mirrors ShouldSerializeTabColor for the selected state.
        /// </summary>
        public bool ShouldSerializeTabSelectedColor()
        {
            if (_defaultTabSelectedColor != null)
                return TabSelectedColor != _defaultTabSelectedColor;
            else
                return TabSelectedColor != DEFAULT_VALUES.DefaultTabControlLook.LookAndFeel.DefaultTabSelectedColor;
        }
        /// <summary>
        /// Read only while _tabSelectedColor is null.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public SelectionColor DefaultTabSelectedColor
        {
            get { return _defaultTabSelectedColor; }
            set { _defaultTabSelectedColor = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Description("Culoarea tab-ului pentru un TabPage selectat."), AmbientValue(null)]
        public SelectionColor TabHoverColor
        {
            get
            {
                // Same lazy construction, using DefaultTabHoverColor or the library-wide hover
                // colour.
                if (_tabHoverColor == null)
                {
                    if (_defaultTabHoverColor != null)
                        _tabHoverColor = (SelectionColor)Functions.CloneFields(_defaultTabHoverColor, new SelectionColor());
                    else
                        _tabHoverColor = (SelectionColor)Functions.CloneFields(DEFAULT_VALUES.DefaultTabControlLook.LookAndFeel.DefaultTabHoverColor, new SelectionColor());
                }
                return _tabHoverColor;
            }
            set
            {
                if (_tabHoverColor == value)
                    return;
                _tabHoverColor = value;
            }
        }

        /// <summary>
        /// Mirrors ShouldSerializeTabColor for the hover state.
        /// </summary>
        public bool ShouldSerializeTabHoverColor()
        {
            if (_defaultTabHoverColor != null)
                return TabHoverColor != _defaultTabHoverColor;
            else
                return TabHoverColor != DEFAULT_VALUES.DefaultTabControlLook.LookAndFeel.DefaultTabHoverColor;
        }

        /// <summary>
        /// Read only while _tabHoverColor is null.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public SelectionColor DefaultTabHoverColor
        {
            get { return _defaultTabHoverColor; }
            set { _defaultTabHoverColor = value; }
        }

        [DefaultValue(false), Description("Ascunde header-ul. Functioneaza doar la RUNTIME!")]
        public bool HideTabHeader
        {
            get;
            set;
        }

        /// <summary>
        /// Stored here only; Equals does not compare it.
        /// </summary>
        [DefaultValue(DrawingStyle.SharpEdge)]
        internal DrawingStyle TabDrawStyle
        {
            get { return _tabDrawStyle; }
            set
            {
                _tabDrawStyle = value;
            }
        }

        public override string ToString()
        {
            return "Look and feel";
        }

        #region Compare

        /// <summary>
        /// Does the value comparison inline. A null or other-typed argument gives false, and
        /// reading the colour getters on both sides builds any colours that are still null.
        /// </summary>
        public override bool Equals(object obj)
        {
            LookAndFeelEx1 other = obj as LookAndFeelEx1;
            if (Object.ReferenceEquals(other, null)) return false;
            if (Object.ReferenceEquals(this, other)) return true;
            return TabColor == other.TabColor && TabSelectedColor == other.TabSelectedColor &&
                    TabHoverColor == other.TabHoverColor && DisplayManager == other.DisplayManager && HideTabHeader == other.HideTabHeader;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// Compares against a LookAndFeel rather than a LookAndFeelEx1, over the same five
        /// properties. Each side's colours are read through its own getters, so either side may
        /// build them lazily.
        /// </summary>
        public bool Equals(LookAndFeel other)
        {
            // Check whether the compared object is null.
            if (Object.ReferenceEquals(other, null)) return false;

            // Check whether the compared object references the same data.
            if (Object.ReferenceEquals(this, other)) return true;

            // Check whether the products' properties are equal.
            return TabColor == other.TabColor && TabSelectedColor == other.TabSelectedColor &&
                    TabHoverColor == other.TabHoverColor && DisplayManager == other.DisplayManager && HideTabHeader == other.HideTabHeader;
        }
        /// <summary>
        /// Identity and null are settled with ReferenceEquals so this operator is not re-entered.
        /// lookAndFeel1.Equals then resolves to Equals(object), because a LookAndFeelEx1 argument
        /// does not convert to LookAndFeel.
        /// </summary>
        public static bool operator ==(LookAndFeelEx1 lookAndFeel1, LookAndFeelEx1 lookAndFeel2)
        {
            // Check whether the compared objects reference the same data.
            if (Object.ReferenceEquals(lookAndFeel1, lookAndFeel2))
            {
                return true;
            }

            // Check whether any of the compared objects are null.
            if (Object.ReferenceEquals(lookAndFeel1, null) || Object.ReferenceEquals(lookAndFeel2, null))
            {
                return false;
            }

            // Check whether the product's properties are equal.
            return lookAndFeel1.Equals(lookAndFeel2);
        }
        /// <summary>
        /// Defined as the negation of ==, so the two operators cannot disagree.
        /// </summary>
        public static bool operator !=(LookAndFeelEx1 lookAndFeel1, LookAndFeelEx1 lookAndFeel2)
        {
            return !(lookAndFeel1 == lookAndFeel2);
        }
        #endregion
    }
}
