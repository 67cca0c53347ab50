/*
 * Builds and caches one shared, preconfigured instance for each default look (grids, tab control,
 * button, check box, tab button, menu item) and the default fonts. Each getter creates its object
 * only on first read, replaces or fills its look-and-feel settings, stores it in a static field
 * and then returns that same instance on every later read. Because the instances are shared,
 * changing a property on a returned object changes the default seen by every later caller. The
 * fonts come from parsing a font string through FontExtensions.FontConverter, and the grid's cell
 * font is cloned from the cached default font.
 */
using ControlLibrary2015.Buttons;
using ControlLibrary2015.Buttons.Classes;
using ControlLibrary2015.CheckBoxes;
using ControlLibrary2015.Common;
using ControlLibrary2015.Common.DeepClone;
using ControlLibrary2015.Datagrids;
using ControlLibrary2015.Datagrids.Classes;
using ControlLibrary2015.Extensions.Font;
using ControlLibrary2015.Menus;
using ControlLibrary2015.TabControls;
using ControlLibrary2015.TabControls.CustomUserControl;
using ControlLibrary2015.ToolStripCustomItems;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ControlLibrary2015.DESIGN
{
    public static class DEFAULT_VALUES
    {
        /// <summary>
        /// Font description in the text form read by FontExtensions.FontConverter.FromString in the
        /// getters below: family, point size and style.
        /// </summary>
        internal const string DEFAULT_FONT_STRING = "Arial, 8pt, style=Regular";
        internal const string DEFAULT_FONT_BUTTON_STRING = "Arial, 8pt, style=Regular";

        private static DataGridViewEx _defaultDataGridView;
        private static DataGridViewEx _defaultComboboxDataGridView;
        private static TabControlEx _tabControl;
        private static VistaButtonBase _defaultButton;
        private static VistaCheckBox _defaultCheckBox;
        private static TabButton _defaultTabButton;
        private static ToolStripMenuItemCustomText _defaultToolStripMenuItemCustomText;
        private static Color _defaultSvgImageFillColor = Color.Empty;
        private static Font _defaultFont = null;
        private static Font _defaultFontButton = null;
        /// <summary>
        /// Parsed once on first read and kept in _defaultFont; callers that need an object of their
        /// own clone it, as the grid cell style below does.
        /// </summary>
        internal static Font DEFAULT_FONT
        {
            get
            {
                if (_defaultFont == null)
                {
                    _defaultFont = FontExtensions.FontConverter.FromString(DEFAULT_FONT_STRING);
                }
                return _defaultFont;
            }
        }

        /// <summary>
        /// The setter replaces the cached font; assigning null makes the next read parse
        /// DEFAULT_FONT_STRING again and cache the result.
        /// </summary>
        internal static Font DEFAULT_FONT_BUTTON
        {
            get
            {
                if (_defaultFontButton == null)
                {
                    _defaultFontButton = FontExtensions.FontConverter.FromString(DEFAULT_FONT_STRING);
                }
                return _defaultFontButton;
            }
            set
            {
                _defaultFontButton = value;
            }
        }

        [IgnoreClone]
        public static DataGridViewEx DefaultDataGridViewLook
        {
            get
            {
                // Built only while the field is null, so the configuration below runs once and
                // later reads return the configured instance unchanged.
                if (_defaultDataGridView == null)
                {
                    _defaultDataGridView = new DataGridViewEx();
                    _defaultDataGridView.SuspendLayout();
                    _defaultDataGridView.BeginInit();

                    _defaultDataGridView.Name = "DEFAULT_DATAGRIDVIEW"; //set name so we will be able to identify default values while loading
                    // A new LookAndFeel replaces whatever the grid was constructed with, so only
                    // the values set below apply.
                    _defaultDataGridView.LookAndFeel = new Datagrids.Classes.LookAndFeel();
                    // Each drawn colour is paired with its Default counterpart set to the same
                    // value, here SystemColors.Info for both, so both properties start out equal.
                    _defaultDataGridView.LookAndFeel.DrawColor = SystemColors.Info;
                    _defaultDataGridView.LookAndFeel.DefaultDrawColor = SystemColors.Info;
                    _defaultDataGridView.LookAndFeel.CurrentRowColor = Color.White;
                    _defaultDataGridView.LookAndFeel.DefaultCurrentRowColor = Color.White;
                    _defaultDataGridView.LookAndFeel.CurrentCellColor = Color.White;
                    _defaultDataGridView.LookAndFeel.DefaultCurrentCellColor = Color.White;
                    _defaultDataGridView.LookAndFeel.HoverEffect = new HoverEffect(Color.White, true);
                    _defaultDataGridView.LookAndFeel.DrawFocus = false;
                    _defaultDataGridView.BackgroundColor = SystemColors.Info;
                    _defaultDataGridView.GridColor = SystemColors.Control;
                    // A fresh cell style is assigned, so the selection colour, padding and font
                    // below do not change a style object the row template already held.
                    _defaultDataGridView.RowTemplateEx.DefaultCellStyle = new DataGridViewCellStyle();
                    _defaultDataGridView.RowTemplateEx.DefaultCellStyle.SelectionForeColor = SystemColors.ControlText;
                    // Padding arguments are left, top, right, bottom: no side padding, and one
                    // pixel above and one below each cell's content.
                    _defaultDataGridView.RowTemplateEx.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
                    // Cloned so the cell style owns a separate Font; disposing or replacing it
                    // does not touch the cached DEFAULT_FONT.
                    _defaultDataGridView.RowTemplateEx.DefaultCellStyle.Font = (Font)DEFAULT_FONT.Clone();
                }

                return _defaultDataGridView;
            }
        }

        /// <summary>
        /// The combo box grid follows the same lazy pattern with a white base and LightSkyBlue
        /// highlights; unlike the main grid it also sets DefaultHoverEffect and leaves the row
        /// template and background colour as constructed.
        /// </summary>
        public static DataGridViewEx DefaultDataGridViewComboBoxLook
        {
            get
            {
                if (_defaultComboboxDataGridView == null)
                {
                    _defaultComboboxDataGridView = new DataGridViewEx();
                    _defaultComboboxDataGridView.Name = "DEFAULT_DATAGRIDVIEW_COMBOBOX"; //set name so we will be able to identify default values while loading
                    _defaultComboboxDataGridView.LookAndFeel = new Datagrids.Classes.LookAndFeel();
                    _defaultComboboxDataGridView.LookAndFeel.DrawColor = Color.White;
                    _defaultComboboxDataGridView.LookAndFeel.DefaultDrawColor = Color.White;
                    _defaultComboboxDataGridView.LookAndFeel.CurrentRowColor = Color.LightSkyBlue;
                    _defaultComboboxDataGridView.LookAndFeel.DefaultCurrentRowColor = Color.LightSkyBlue;
                    _defaultComboboxDataGridView.LookAndFeel.CurrentCellColor = Color.LightSkyBlue;
                    _defaultComboboxDataGridView.LookAndFeel.DefaultCurrentCellColor = Color.LightSkyBlue;
                    _defaultComboboxDataGridView.LookAndFeel.DrawFocus = false;
                    _defaultComboboxDataGridView.LookAndFeel.HoverEffect = new HoverEffect(Color.LightSkyBlue, true);
                    _defaultComboboxDataGridView.LookAndFeel.DefaultHoverEffect = new HoverEffect(Color.LightSkyBlue, true);
                    _defaultComboboxDataGridView.GridColor = SystemColors.ControlLight;
                }

                return _defaultComboboxDataGridView;
            }

        }

        public static TabControlEx DefaultTabControlLook
        {
            get
            {
                if (_tabControl == null)
                {
                    // No LookAndFeel is assigned here, so the three default tab colours are
                    // written into the one that the TabControlEx instance already holds.
                    _tabControl = new TabControlEx();
                    _tabControl.LookAndFeel.DefaultTabColor = new SelectionColor(Color.White, Color.Gainsboro);
                    _tabControl.LookAndFeel.DefaultTabSelectedColor = new SelectionColor(Color.White, Color.White);
                    _tabControl.LookAndFeel.DefaultTabHoverColor = new SelectionColor(SystemColors.GradientInactiveCaption, SystemColors.GradientInactiveCaption);
                }

                return _tabControl;
            }
        }

        public static VistaButtonBase DefaultButtonLook
        {
            get
            {
                // Any exception thrown while building the button is shown in a message box instead
                // of reaching the caller.
                try
                {
                    if (_defaultButton == null)
                    {
                        _defaultButton = new VistaButtonBase(false);
                        _defaultButton.Name = "DEFAULT_BUTTON";
                        _defaultButton.ForeColor = Color.Black;
                        // The look-and-feel is constructed with the button it belongs to, the same
                        // way the check box and tab button pass themselves below.
                        _defaultButton.LookAndFeel = new Buttons.Classes.LookAndFeel(_defaultButton);
                        // NotSet here, where the check box and tab button defaults use
                        // EDrawBorder.True.
                        _defaultButton.LookAndFeel.DrawBorder = EDrawBorder.NotSet;
                        _defaultButton.SVGImage = new SVGImageButton();
                        // The button's SVG image is flagged as belonging to the default-values
                        // instance, as the menu item's image is below.
                        _defaultButton.SVGImage.UsedForDefaultValues = true;
                    }
                    return _defaultButton;
                }
                catch (Exception Ex)
                {
                    MessageBox.Show(Ex.Message);
                    // The fallback button is returned without being stored in _defaultButton, so
                    // the next read runs the creation block again if the field is still null.
                    return new VistaButtonBase(false);
                }
            }
        }

        public static VistaCheckBox DefaultCheckBoxLook
        {
            get
            {
                if (_defaultCheckBox == null)
                {
                    _defaultCheckBox = new VistaCheckBox();
                    // The flag is set on both the check box and its look-and-feel.
                    _defaultCheckBox.UsedForDefaultValues = true;
                    _defaultCheckBox.Name = "DEFAULT_CHECKBOX";
                    _defaultCheckBox.LookAndFeel = new CheckBoxes.Classes.LookAndFeelCheckBox(_defaultCheckBox);
                    _defaultCheckBox.LookAndFeel.UsedForDefaultValues = true;
                    _defaultCheckBox.LookAndFeel.ButtonStyle = Style.Default;
                    _defaultCheckBox.LookAndFeel.BorderColor = Color.Gray;
                    _defaultCheckBox.LookAndFeel.CornerRadius = 0;
                    _defaultCheckBox.LookAndFeel.HoverColor = SystemColors.GradientActiveCaption;
                    _defaultCheckBox.LookAndFeel.DrawHoverEffect = true;
                    _defaultCheckBox.LookAndFeel.DrawButtonColor = true;
                    _defaultCheckBox.LookAndFeel.DrawBorder = EDrawBorder.True;
                    // Focus is left allowed here, while the tab button default below sets
                    // PreventFocus to true.
                    _defaultCheckBox.LookAndFeel.PreventFocus = false;
                }

                return _defaultCheckBox;
            }
        }

        /// <summary>
        /// this has been created as an extension of the CheckBox control and is used for lookandfeel for generating tabs
        /// </summary>
        public static TabButton DefaultTabButtonLook
        {
            get
            {
                if (_defaultTabButton == null)
                {
                    // Unlike the check box default, only the look-and-feel is flagged
                    // UsedForDefaultValues; the control itself is not.
                    _defaultTabButton = new TabButton(true);
                    _defaultTabButton.Name = "DEFAULT_TABBUTTON";
                    _defaultTabButton.LookAndFeel = new CheckBoxes.Classes.LookAndFeelCheckBox(_defaultTabButton);
                    _defaultTabButton.LookAndFeel.UsedForDefaultValues = true;
                    _defaultTabButton.LookAndFeel.ButtonStyle = Style.Default;
                    _defaultTabButton.LookAndFeel.BorderColor = Color.Silver;
                    // CheckColor and ForeColorWhenChecked give the checked state steel-blue
                    // colouring with white text, which the check box default does not set.
                    _defaultTabButton.LookAndFeel.CheckColor = Color.SteelBlue;
                    _defaultTabButton.LookAndFeel.ForeColorWhenChecked = System.Drawing.Color.White;
                    _defaultTabButton.LookAndFeel.CornerRadius = 0;
                    _defaultTabButton.LookAndFeel.HoverColor = SystemColors.GradientActiveCaption;
                    _defaultTabButton.LookAndFeel.DrawHoverEffect = true;
                    _defaultTabButton.LookAndFeel.DrawButtonColor = true;
                    _defaultTabButton.LookAndFeel.DrawBorder = EDrawBorder.True;
                    _defaultTabButton.LookAndFeel.PreventFocus = true;
                }

                return _defaultTabButton;
            }
        }

        public static ToolStripMenuItemCustomText DefaultToolStripMenuItemCustomText
        {
            get
            {
                if (_defaultToolStripMenuItemCustomText == null)
                {
                    // Only the name and an SVG image flagged for default values are set; every
                    // other property keeps the value from the constructor.
                    _defaultToolStripMenuItemCustomText = new ToolStripMenuItemCustomText();
                    _defaultToolStripMenuItemCustomText.Name = "DEFAULT_TOOLSTRIPMENUITEMCUSTOMTEXT";
                    _defaultToolStripMenuItemCustomText.SVGImage = new SVGImageToolStrip();
                    _defaultToolStripMenuItemCustomText.SVGImage.UsedForDefaultValues = true;
                }

                return _defaultToolStripMenuItemCustomText;
            }
        }
    }
}
