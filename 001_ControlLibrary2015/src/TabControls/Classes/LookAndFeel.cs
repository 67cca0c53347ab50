/*
 * Groups the tab colours and header options of a TabControlEx so the designer can show them
 * together. Setting DisplayManager rewrites the owning control's paint styles, item size and
 * padding, switching between owner-drawn and system-drawn tabs. Each of the three SelectionColor
 * properties is built lazily on first read. It comes from a per-instance default if one was
 * assigned, or else from the library-wide defaults in DEFAULT_VALUES. Matching ShouldSerialize
 * methods compare against that same source. Equality is by value over the colours, DisplayManager
 * and HideTabHeader.
 */
using ControlLibrary2015.DESIGN;
using ControlLibrary2015.Datagrids.Classes;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ControlLibrary2015.TabControls.Classes
{
    [TypeConverter(typeof(GenericTypeConverter<LookAndFeel>))]
    public class LookAndFeel
    {
        //private variables
        private DisplayManager _displayManager = DisplayManager.Custom;
        /// <summary>
        /// The owning control, which the DisplayManager setter reconfigures. It is taken from the
        /// constructor and never reassigned here.
        /// </summary>
        private TabControlEx _tabControl;
        private SelectionColor _tabColor, _tabHoverColor, _tabSelectedColor;
        private DrawingStyle _tabDrawStyle;
        /// <summary>
        /// Per-instance defaults. While one is null, its getter and ShouldSerialize method fall
        /// back to DEFAULT_VALUES.DefaultTabControlLook.LookAndFeel.
        /// </summary>
        private SelectionColor _defaultTabColor;
        private SelectionColor _defaultTabSelectedColor;
        private SelectionColor _defaultTabHoverColor;

        public LookAndFeel(TabControlEx tabControl)
        {
            _tabControl = tabControl;
        }




        /// <summary>
        /// The field initializer only stores Custom; the control's styles change only when this
        /// setter is actually called.
        /// </summary>
        [Category("Appearance"), DefaultValue(typeof(DisplayManager), "Custom")]
        public DisplayManager DisplayManager
        {
            get { return _displayManager; }
            set
            {
                _displayManager = value;
                // Both branches assign the same five ControlStyles flags plus ItemSize and
                // Padding, so a switch overwrites every setting of the previous mode. For example,
                // leaving Custom changes the header height from 25 to 0 and the padding from 6,1
                // to 6,3.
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
                    // System-drawn tabs turn off transparency, double buffering and resize redraw,
                    // while AllPaintingInWmPaint stays on in both modes.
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
                // Built on first read. A new SelectionColor is passed to Functions.CloneFields
                // together with the instance default when one is set, and otherwise the
                // library-wide default.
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
                // Assigning null clears the cached colour, so the next read rebuilds it from
                // whichever default is current then.
                if (_tabColor == value)
                    return;
                _tabColor = value;
            }
        }

        /// <summary>
        /// Reading TabColor here builds the colour if it is still null. The result is compared,
        /// using SelectionColor's != operator, with the same default source the getter draws from.
        /// </summary>
        public bool ShouldSerializeTabColor()
        {
            if (_defaultTabColor != null)
                return TabColor != _defaultTabColor;
            else
                return TabColor != DEFAULT_VALUES.DefaultTabControlLook.LookAndFeel.DefaultTabColor;
        }
        /// <summary>
        /// Hidden from the grid and from generated code. It is consulted only while _tabColor is
        /// null, so a default assigned after TabColor was first read has no effect until TabColor
        /// is set to null.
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
                // Same lazy rule as TabColor, drawing on DefaultTabSelectedColor or the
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
        /// Serialized only when the selected colour differs from its default source; reading the
        /// property may build it first.
        /// </summary>
        public bool ShouldSerializeTabSelectedColor()
        {
            if (_defaultTabSelectedColor != null)
                return TabSelectedColor != _defaultTabSelectedColor;
            else
                return TabSelectedColor != DEFAULT_VALUES.DefaultTabControlLook.LookAndFeel.DefaultTabSelectedColor;
        }
        /// <summary>
        /// Only read while _tabSelectedColor is null, like DefaultTabColor.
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
                // Same lazy rule, drawing on DefaultTabHoverColor or the library-wide hover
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
        /// Hover colour is written to designer code only when it differs from the default the
        /// getter would use.
        /// </summary>
        public bool ShouldSerializeTabHoverColor()
        {
            if (_defaultTabHoverColor != null)
                return TabHoverColor != _defaultTabHoverColor;
            else
                return TabHoverColor != DEFAULT_VALUES.DefaultTabControlLook.LookAndFeel.DefaultTabHoverColor;
        }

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
        /// Internal and only stored here; it takes no part in Equals.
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
        /// Routes to the typed overload. An argument that is not a LookAndFeel becomes null there
        /// and compares unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as LookAndFeel);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// Compares by value over the three colours, DisplayManager and HideTabHeader; TabDrawStyle
        /// and the Default* properties are ignored. Reading the colour properties on both sides
        /// builds any that were still null.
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
        /// ReferenceEquals is used instead of == so these checks do not call this operator again
        /// and recurse.
        /// </summary>
        public static bool operator ==(LookAndFeel lookAndFeel1, LookAndFeel lookAndFeel2)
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
        /// Defined as the negation of ==, so the two operators always agree.
        /// </summary>
        public static bool operator !=(LookAndFeel lookAndFeel1, LookAndFeel lookAndFeel2)
        {
            return !(lookAndFeel1 == lookAndFeel2);
        }
        #endregion
    }
}
