/*
 * A report field marker control: a bordered box that shows its text through an inner label, plus a
 * small properties button that opens a ProprietatiReper editor inside a Popup. Properties hold
 * report metadata such as field name, data source, format, NumarZecimale, alignment and
 * suppression, and several setters push their values into the editor's controls and raise change
 * events. Mouse and key events from the inner label and button are re-raised as the control's own
 * events. Each instance also keeps a list of child Reper, a ParentReper link and an offset, and
 * OnPropertyChanged is silenced by either its own or its parent's SuppressPropertyChanged flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using ControlLibrary2015.Helpers;
using ControlLibrary2015.PopupControl;

using Popup = ControlLibrary2015.PopupControl.Popup;


namespace ControlLibrary2015.CrystalReports
{
    public partial class Reper : UserControl, ControlLibrary2015.Helpers.IDragHelper
    {
        /// <summary>
        /// Raised only through OnPropertyChanged, so the suppression flags can swallow it.
        /// </summary>
        public event EventHandler PropertyChanged;
        /// <summary>
        /// Raised by the Allow* setters: AllowText, AllowTextAlign and AllowTextFont raise it only
        /// on a real change, AllowImage on every assignment, and AllowNumarZecimale never.
        /// </summary>
        public event EventHandler AllowPropertyChanged;
        public event EventHandler DescriereChanged;
        public event EventHandler AlignmentChanged;
        public event EventHandler SupressChanged;
        /// <summary>
        /// Used both by the constructor and by the DefaultValue attribute on Font, so the designer
        /// sees this font as the default and leaves it out of generated code; the two uses must
        /// stay equal.
        /// </summary>
        private const string DEFAULT_FONT = "Arial, 9pt, style=Regular";

        private ResizingOptions _resizingOptions = ResizingOptions.ResizeAll;
        private string _descriere = string.Empty;
        private int _numarZecimale = 2;
        private string _dataSourceName = string.Empty;
        private string _dataSource = string.Empty;
        private string _customStringFormat = "";
        private string _fieldName = string.Empty;
        /// <summary>
        /// Created once per instance in the constructor; the Descriere, Supress, NumarZecimale and
        /// ResizingOptions setters write straight into its controls, so it must exist before any of
        /// them run.
        /// </summary>
        private ProprietatiReper _proprietatiReper;
        private Popup popup;
        ContentAlignment _contentAlignment = ContentAlignment.MiddleLeft;
        private bool _allowText = true;
        private bool _allowTextAlign = true;
        private bool _allowTextFont = true;
        /// <summary>
        /// Only stored and returned through DragHelper; nothing in this class calls into it.
        /// </summary>
        internal ControlLibrary2015.Helpers.DragHelper _dragHelper;
        /// <summary>
        /// Backing field for PopupControlVisible; it can stay true after the popup has been closed.
        /// </summary>
        private bool _showPopup;
        private bool _supress;
        private Image _image;
        private ReportFieldKind _reportFieldKind;
        /// <summary>
        /// When true on this instance or on its ParentReper, OnPropertyChanged raises nothing.
        /// </summary>
        public bool SuppressPropertyChanged = false;
        private bool _allowImage = false;
        private bool _allowNumarZecimale;
        /// <summary>
        /// Starts as an empty list, so Repere is never null unless a caller assigns null.
        /// </summary>
        private List<Reper> _repere = new List<Reper>();
        private Reper _parentReper;
        private Point _deltaPoint = new Point(0, 0);


        public Reper()
        {
            // Must run first: it creates label_Text and btn_ShowProperties, which Text, the color
            // handlers and the lines below rely on.
            InitializeComponent();

            // The editor receives this control, and the popup hosts the editor; the popup is not
            // resizable, closes by itself and does not take focus when it opens.
            _proprietatiReper = new ProprietatiReper(this);
            popup = new Popup(_proprietatiReper);
            popup.Resizable = false;
            popup.AutoClose = true;
            popup.FocusOnOpen = false;

            this.ForeColor = Color.Gray;
            // Parses the same string the Font DefaultValue names, so a fresh instance matches the
            // designer's default.
            this.Font = Extensions.Font.FontExtensions.FontConverter.FromString(DEFAULT_FONT);
            popup.ShowingAnimation = PopupAnimations.TopToBottom |
                                     PopupAnimations.Slide;
            // In design mode the properties button stays visible; at run time it is shown only
            // while the pointer is over the control.
            if (Functions.DesignMode)
            {
                btn_ShowProperties.Visible = true;
            }


        }

        /// <summary>
        /// Shows the popup anchored to this control and refreshes the editor, then sizes the popup
        /// from the refreshed layout: for a 200x150 table panel and a 30-pixel bottom panel it
        /// becomes 200x185 (150 + 30 + 5). Focus moves to the editor last.
        /// </summary>
        public void ShowPopup()
        {
            popup.Show(this);
            _proprietatiReper.RefreshDesignInterface();
            popup.Size = new Size(_proprietatiReper.tableLayoutPanel1.Width, _proprietatiReper.tableLayoutPanel1.Height + _proprietatiReper.panel_Bottom.Height + 5);
            _proprietatiReper.Focus();
        }

        /// <summary>
        /// Hidden from designer serialization. If the popup is already open, any assignment closes
        /// it, even true; otherwise true opens it sized to the editor's own Size and false closes
        /// it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(false)]
        public bool PopupControlVisible
        {
            get { return _showPopup; }
            set
            {
                _showPopup = value;
                if (popup.Visible)
                {
                    popup.Close();
                }
                else if (_showPopup)
                {
                    popup.Show(this);
                    popup.Size = _proprietatiReper.Size;
                }
                else
                {
                    popup.Close();
                }
            }
        }

        private void vistaButton_Proprietati_Click(object sender, EventArgs e)
        {
            ShowPopup();
        }

        [DefaultValue("")]
        [Category("ReportOptions")]
        public string CustomStringFormat
        {
            get { return _customStringFormat; }
            set
            {
                _customStringFormat = value;
            }
        }


        [DefaultValue(ReportFieldKind.DataBaseField)]
        [Category("ReportOptions")]
        public ReportFieldKind ReportFieldKind
        {
            get { return _reportFieldKind; }
            set
            {
                _reportFieldKind = value;
            }
        }

        protected void OnAllowPropertyChanged(EventArgs e)
        {
            AllowPropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Checks only this instance and its direct ParentReper; a flag set further up the chain is
        /// not consulted.
        /// </summary>
        internal void OnPropertyChanged(EventArgs e)
        {
            if (SuppressPropertyChanged)
                return;

            if (ParentReper != null && ParentReper.SuppressPropertyChanged)
                return;

            PropertyChanged?.Invoke(this, e);
        }

        [DefaultValue("")]
        [Category("ReportOptions")]
        public string DataSourceName
        {
            get { return _dataSourceName; }
            set
            {
                _dataSourceName = value;
            }
        }

        [DefaultValue("")]
        [Category("ReportOptions")]
        public string DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
            }
        }

        [DefaultValue(null)]
        [Browsable(false)]
        public ControlLibrary2015.Helpers.DragHelper DragHelper
        {
            get
            {
                return _dragHelper;
            }
            set
            {
                _dragHelper = value;
            }
        }

        /// <summary>
        /// The text lives in label_Text rather than in the base control, and TextChanged is raised
        /// on every assignment, even when the value is unchanged. The Editor attribute gives a
        /// multi-line editor in the property grid.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        [Category("ReportOptions")]
        public override string Text
        {
            get { return label_Text.Text; }
            set
            {
                label_Text.Text = value;
                this.OnTextChanged(new EventArgs());
            }
        }

        /// <summary>
        /// The three button key handlers call the base On* methods, so key events on the properties
        /// button surface as this control's own KeyDown, KeyUp and PreviewKeyDown.
        /// </summary>
        private void button1_KeyDown(object sender, KeyEventArgs e)
        {
            base.OnKeyDown(e);
            
        }

        private void button1_KeyUp(object sender, KeyEventArgs e)
        {
            base.OnKeyUp(e);
        }

        private void button1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Mirrors the value into the editor's label_Descriere and raises DescriereChanged on every
        /// assignment, changed or not.
        /// </summary>
        [DefaultValue("")]
        [Category("ReportOptions")]
        public string Descriere
        {
            get { return _descriere; }
            set
            {
                _descriere = value;
                _proprietatiReper.label_Descriere.Text = value;
                if (DescriereChanged != null)
                {
                    DescriereChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Mirrors the value into the editor's chk_Afiseaza checkbox and raises SupressChanged on
        /// every assignment.
        /// </summary>
        [DefaultValue(false)]
        [Category("ReportOptions")]
        public bool Supress
        {
            get { return _supress; }
            set
            {
                _supress = value;
                _proprietatiReper.chk_Afiseaza.Checked = value;
                if (SupressChanged != null)
                {
                    SupressChanged(this, new EventArgs());
                }
            }
        }


        [DefaultValue("")]
        [Category("ReportOptions")]
        public string FieldName
        {
            get
            {
                return _fieldName;
            }
            set
            {
                _fieldName = value;
            }
        }

        /// <summary>
        /// Acts only when the value differs, so setting the current alignment neither touches the
        /// label nor raises AlignmentChanged.
        /// </summary>
        [DefaultValue(ContentAlignment.MiddleLeft)]
        [Category("ReportOptions")]
        public ContentAlignment Alignment
        {
            get { return _contentAlignment; }
            set
            {
                if (_contentAlignment != value)
                {
                    _contentAlignment = value;
                    label_Text.TextAlign = _contentAlignment;
                    if (AlignmentChanged != null)
                    {
                        AlignmentChanged(this, new EventArgs());
                    }
                }
            }
        }

        [Category("ReportOptions")]
        [DefaultValue(null)]
        public System.Drawing.Image Image
        {
            get
            {
                return _image;
            }
            set
            {
                _image = value;
            }
        }

        /// <summary>
        /// No range check: any int, negative included, is stored and shown in the editor's textbox.
        /// </summary>
        [Category("ReportOptions")]
        [DefaultValue(2)]
        public int NumarZecimale
        {
            get
            {
                return _numarZecimale;
            }
            set
            {
                _numarZecimale = value;
                this._proprietatiReper.textBoxEx_NumarZecimale.Text = _numarZecimale.ToString();
            }
        }

        [DefaultValue(true)]
        [Category("ReportOptions")]
        public bool AllowText
        {
            get
            {
                return _allowText;
            }
            set
            {
                if (_allowText != value)
                {
                    _allowText = value;
                    OnAllowPropertyChanged(new EventArgs());
                }
            }
        }

        [DefaultValue(true)]
        [Category("ReportOptions")]
        public bool AllowTextAlign
        {
            get
            {
                return _allowTextAlign;
            }
            set
            {
                if (_allowTextAlign != value)
                {
                    _allowTextAlign = value;
                    OnAllowPropertyChanged(new EventArgs());
                }
            }
        }

        [DefaultValue(true)]
        [Category("ReportOptions")]
        public bool AllowTextFont
        {
            get
            {
                return _allowTextFont;
            }
            set
            {
                if (_allowTextFont != value)
                {
                    _allowTextFont = value;
                    OnAllowPropertyChanged(new EventArgs());
                }
            }
        }

        [DefaultValue(false)]
        [Category("ReportOptions")]
        public bool AllowImage
        {
            get
            {
                return _allowImage;
            }
            set
            {
                _allowImage = value;
                OnAllowPropertyChanged(new EventArgs());
            }
        }

        [DefaultValue(false)]
        [Category("ReportOptions")]
        public bool AllowNumarZecimale
        {
            get
            {
                return _allowNumarZecimale;
            }
            set
            {
                _allowNumarZecimale = value;
            }
        }

        /// <summary>
        /// Content serialization makes the designer write out the list items rather than a new
        /// list. Assigning a list does not set ParentReper on its items.
        /// </summary>
        [Description("Lista de repere copil legate de acest reper.\r\nAcestea se vor muta automat cu reperul parinte.\r\nDe asemenea vor prelua si proprietatile acestui")]
        [Editor(typeof(ControlLibrary2015.CrystalReports.DESIGN.UITypeEditor_Reper), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("ReportOptions")]
        public List<Reper> Repere
        {
            get
            {
                return _repere;
            }
            set
            {
                _repere = value;
            }
        }

        /// <summary>
        /// Only stored here; no code in this class reads it.
        /// </summary>
        [Description("Distanta initiala fata de reperul parinte.")]
        [Category("ReportOptions")]
        [DefaultValue(typeof(Point), "0,0")]
        public Point DeltaPoint
        {
            get
            {
                return _deltaPoint;
            }
            set
            {
                _deltaPoint = value;
            }
        }

        /// <summary>
        /// A plain reference: setting it does not add this control to the parent's Repere. The only
        /// use here is the suppression check in OnPropertyChanged.
        /// </summary>
        [Description("Reperul parinte al acestui reper.")]
        [Category("ReportOptions")]
        [DefaultValue(null)]
        public Reper ParentReper
        {
            get
            {
                return _parentReper;
            }
            set
            {
                _parentReper = value;
            }
        }


        /// <summary>
        /// Re-declared only to attach a DefaultValue matching the FixedSingle set in
        /// InitializeComponent, so the designer omits it when unchanged.
        /// </summary>
        [DefaultValue(BorderStyle.FixedSingle)]
        public new BorderStyle BorderStyle
        {
            get => base.BorderStyle;
            set => base.BorderStyle = value;
        }

        [DefaultValue(typeof(Color), "Gray")]
        public override Color ForeColor
        {
            get => base.ForeColor;
            set => base.ForeColor = value;
        }

        /// <summary>
        /// Shared by the control and the label. The bounds check confirms the pointer really is
        /// over the control before the button is shown.
        /// </summary>
        private void Reper_MouseEnter(object sender, EventArgs e)
        {
            if (Functions.MouseIsInsideControl(this))
            {
                this.btn_ShowProperties.Visible = true;
            }
        }

        /// <summary>
        /// Shared by the control, the label and the button. Moving from the label onto the button
        /// keeps the pointer inside the control, so the button stays visible until the pointer
        /// leaves the whole control.
        /// </summary>
        private void Reper_MouseLeave(object sender, EventArgs e)
        {
            if (!Functions.MouseIsInsideControl(this))
            {
                this.btn_ShowProperties.Visible = false;
            }
        }

        [DefaultValue(ImageLayout.Stretch)]
        public override ImageLayout BackgroundImageLayout
        {
            get => base.BackgroundImageLayout;
            set => base.BackgroundImageLayout = value;
        }

        /// <summary>
        /// Making the label transparent lets the image show through the label that covers the
        /// control. A later BackColor change sets the label's color again through
        /// Reper_BackColorChanged.
        /// </summary>
        public override Image BackgroundImage
        {
            get => base.BackgroundImage;
            set
            {
                base.BackgroundImage = value;
                label_Text.BackColor = Color.Transparent;
            }
        }

        [DefaultValue(typeof(Font), DEFAULT_FONT)]
        public override Font Font
        {
            get => base.Font;
            set => base.Font = value;
        }

        /// <summary>
        /// Keeps the label's colors in step with the control, since the label covers almost all of
        /// it.
        /// </summary>
        private void Reper_BackColorChanged(object sender, EventArgs e)
        {
            this.label_Text.BackColor = this.BackColor;
        }

        private void Reper_ForeColorChanged(object sender, EventArgs e)
        {
            this.label_Text.ForeColor = ForeColor;
        }

        /// <summary>
        /// The label handlers re-raise its events as the control's own, so subscribers get clicks,
        /// moves and presses even over the label. Mouse coordinates stay relative to the label,
        /// which sits at (0, -1), so they differ from control coordinates by one pixel vertically.
        /// </summary>
        private void label_Text_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            this.OnPreviewKeyDown(e);
        }

        private void label_Text_Click(object sender, EventArgs e)
        {
            this.OnClick(e);
        }

        private void label_Text_MouseMove(object sender, MouseEventArgs e)
        {
            this.OnMouseMove(e);
        }

        private void label_Text_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }

        private void label_Text_MouseUp(object sender, MouseEventArgs e)
        {
            this.OnMouseUp(e);
        }

        /// <summary>
        /// If building the string throws, it falls back to the base type's description.
        /// </summary>
        public override string ToString()
        {
            try
            {
                return "Fieldname: " + this.FieldName + "; DataSourceName:" + this.DataSourceName + "; DataSource: " + this.DataSource + "; Text: " + Text + "; ";
            }
            catch
            {
                return base.ToString();
            }
        }

        /// <summary>
        /// The setter sets which of the editor's height (Inaltime) and width (Latime) boxes are
        /// read-only: None locks both, ResizeAll locks neither, ResizeHeight locks only width,
        /// ResizeWidth locks only height. Any other value leaves both as they were.
        /// </summary>
        [DefaultValue(ResizingOptions.ResizeAll)]
        public ResizingOptions ResizingOptions
        {
            get
            {
                return _resizingOptions;
            }
            set
            {
                _resizingOptions = value;
                 
                switch(_resizingOptions)
                {
                    default:
                            break;
                    case ResizingOptions.None:
                        {
                            _proprietatiReper.textBoxEx_Inaltime.ReadOnly = true;
                            _proprietatiReper.textBoxEx_Latime.ReadOnly = true;
                            break;
                        }
                    case ResizingOptions.ResizeAll:
                        {
                            _proprietatiReper.textBoxEx_Inaltime.ReadOnly = false;
                            _proprietatiReper.textBoxEx_Latime.ReadOnly = false;
                            break;
                        }
                    case ResizingOptions.ResizeHeight:
                        {
                            _proprietatiReper.textBoxEx_Inaltime.ReadOnly = false;
                            _proprietatiReper.textBoxEx_Latime.ReadOnly = true;
                            break;
                        }
                    case ResizingOptions.ResizeWidth:
                        {
                            _proprietatiReper.textBoxEx_Inaltime.ReadOnly = true;
                            _proprietatiReper.textBoxEx_Latime.ReadOnly = false;
                            break;
                        }
                }
            }
        }

    }
}
