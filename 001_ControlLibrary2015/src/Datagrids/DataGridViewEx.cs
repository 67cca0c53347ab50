/*
 * Extends DataGridView with a per-grid look, header and footer box rows, scrollbar buttons, a
 * helper column and designer serialization for all of them. The constructor only creates the owned
 * collections and the header style. EndInit runs the base init first, then attaches header and
 * footer rows and scrollbar buttons, loads column settings, refreshes row values and lays out.
 * RefreshLayout returns early while _initializing is set, so during designer loading the layout
 * runs once, at the end of EndInit. LookAndFeel and the column header style are built lazily from
 * defaults and handed to the base grid, and the ShouldSerialize methods tell the designer which
 * values to write.
 */
using ControlLibrary2015.Datagrids.Classes;
using ControlLibrary2015.Datagrids.DESIGN;
using ControlLibrary2015.DESIGN;
using ControlLibrary2015.Extensions.Font;
using ControlLibrary2015.UserControls;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;

namespace ControlLibrary2015.Datagrids
{
    /// <summary>
    /// DataGridView with the library's look, search, header and footer rows, scrollbar buttons and
    /// per-grid settings. Data, search and commands are in DataGridViewEx.Data.cs; painting and
    /// layout in DataGridViewEx.Paint.cs.
    /// </summary>
    [Designer(typeof(ControlDesigner_DataGridViewEx))]
    [ToolboxBitmap(typeof(DataGridView))]
    public partial class DataGridViewEx : DataGridView, ISupportInitialize
    {
        /// <summary>
        /// DataGridView implements ISupportInitialize explicitly, so its methods are reached
        /// through the interface map.
        /// </summary>
        private static readonly MethodInfo _baseBeginInit = GetBaseInitMethod("BeginInit");
        /// <summary>
        /// Both methods are looked up once for the type, when static fields are initialized, and
        /// are later invoked on each instance.
        /// </summary>
        private static readonly MethodInfo _baseEndInit = GetBaseInitMethod("EndInit");

        /// <summary>
        /// True between BeginInit and EndInit; rows and buttons are attached only after it.
        /// </summary>
        internal bool _initializing;

        private DataGridViewSettings _settings;
        private LookAndFeel _lookAndFeel;
        private LookAndFeel _defaultLookAndFeel;
        private HeaderRowCollection _headerRows;
        private FooterRowCollection _footerRows;
        private ScrollBarButtonCollection _scrollBarButtons;
        /// <summary>
        /// The same object is also the base RowTemplate; the RowTemplateEx setter keeps the two in
        /// step.
        /// </summary>
        private DataGridViewRowEx _rowTemplateEx;
        private bool _useScrollBarHelperColumn;
        private Form _parentForm;

        /// <summary>
        /// Guards OnColumnHeadersDefaultCellStyleChanged against itself: assigning
        /// base.ColumnHeadersDefaultCellStyle inside that handler raises the changed event again.
        /// </summary>
        private bool skip = false;
        private DataGridViewCellStyle _columnHeadersDefaultCellStyleEx;
        private DataGridViewCellStyle _defaultColumnHeadersDefaultCellStyle;

        /// <summary>
        /// Filtrul BS-ului pastrat inainte de o resetare a BindingContext-ului.
        /// </summary>
        internal string oldBSFilter;
        internal bool oldBSFilterSet;

        public DataGridViewEx()
        {
            // Nothing here may read LookAndFeel or HoverEffect: their defaults come from a
            // template DataGridViewEx, so reading them would build grids without end.
            _settings = new DataGridViewSettings(this);
            // Each collection is given the grid, which it later uses to attach its rows or buttons
            // in EndInit and OnParentChanged.
            _headerRows = new HeaderRowCollection(this);
            _footerRows = new FooterRowCollection(this);
            _scrollBarButtons = new ScrollBarButtonCollection(this);
            // Going through the property rather than the field also sets base.RowTemplate, so the
            // base builds new rows from a DataGridViewRowEx.
            RowTemplateEx = new DataGridViewRowEx();

            // A field copy of the default style (7-point Arial), so later edits to it do not
            // change DefaultColumnHeadersDefaultCellStyle; the setter also hands it to the base
            // grid.
            ColumnHeadersDefaultCellStyleEx =
                (DataGridViewCellStyle)Functions.CloneFields(DefaultColumnHeadersDefaultCellStyle,
                    new DataGridViewCellStyle());

            // Showing or hiding either scrollbar reruns RefreshLayout, which moves the boxes and
            // buttons and shows or hides the helper column.
            base.VerticalScrollBar.VisibleChanged += ScrollBar_VisibleChanged;
            base.HorizontalScrollBar.VisibleChanged += ScrollBar_VisibleChanged;
        }

        /// <summary>
        /// GetInterfaceMap returns two parallel arrays, where InterfaceMethods[i] is implemented by
        /// TargetMethods[i]. For "EndInit" the loop finds the interface's EndInit and returns
        /// DataGridView's own explicit implementation. It returns null when no method has that
        /// name.
        /// </summary>
        private static MethodInfo GetBaseInitMethod(string name)
        {
            InterfaceMapping map = typeof(DataGridView).GetInterfaceMap(typeof(ISupportInitialize));
            for (int i = 0; i < map.InterfaceMethods.Length; i++)
            {
                if (map.InterfaceMethods[i].Name == name)
                    return map.TargetMethods[i];
            }
            return null;
        }

        #region ISupportInitialize

        public void BeginInit()
        {
            // The flag is set before the base BeginInit runs, so layout events raised during
            // designer loading are ignored by RefreshLayout.
            _initializing = true;
            _baseBeginInit.Invoke(this, null);
        }

        public void EndInit()
        {
            _baseEndInit.Invoke(this, null);
            // The flag is cleared only after the base EndInit, so layout events raised by the
            // base's own end of init are still skipped.
            _initializing = false;

            // The designer writes the header style into the Ex style; the base shares it.
            base.ColumnHeadersDefaultCellStyle = ColumnHeadersDefaultCellStyleEx;

            // Rows and buttons are attached only now, when the designer has filled the
            // collections; RefreshLayout comes last so it places what was just attached.
            HeaderRows.AttachRows();
            FooterRows.AttachRows();
            ScrollBarButtons.AttachScrollBarButtons();
            Settings.GridSettings.LoadColumnSettings();
            RefreshRowsValues();
            RefreshLayout();
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised from OnRowPrePaint only for rows whose index falls inside the binding source and
        /// holds a DataRowView; a handler that leaves the draw mode unchanged keeps the look's
        /// colours.
        /// </summary>
        [Category("Proprietatile mele")]
        [Description("Se declanseaza pentru fiecare rand la desenare; cu DrawMode = Custom randul primeste culorile date.")]
        public event CustomColorEventHandler RequestCustomColor;

        [Category("Proprietatile mele")]
        [Description("Se declanseaza inainte de calculul valorilor din HeaderRows; Cancel = valorile au fost completate de handler.")]
        public event CancelEventHandler RefreshHeaderRowsValues;

        [Category("Proprietatile mele")]
        [Description("Se declanseaza inainte de calculul valorilor din FooterRows; Cancel = valorile au fost completate de handler.")]
        public event CancelEventHandler RefreshFooterRowsValues;

        [Category("Proprietatile mele")]
        public event EventHandler DetailsVisibleChanged;

        /// <summary>
        /// Passes on the caller's sender and arguments unchanged; with no subscribers nothing runs
        /// and e.Cancel keeps the value it came in with.
        /// </summary>
        internal void OnRefreshHeaderRowsValues(object sender, CancelEventArgs e)
        {
            RefreshHeaderRowsValues?.Invoke(sender, e);
        }

        internal void OnRefreshFooterRowsValues(object sender, CancelEventArgs e)
        {
            RefreshFooterRowsValues?.Invoke(sender, e);
        }

        #endregion

        #region Settings, rows and buttons

        [Category("Proprietatile mele")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Setari legate de cautare, export si coloane!")]
        public DataGridViewSettings Settings
        {
            get { return _settings; }
            set { _settings = value; }
        }

        /// <summary>
        /// The designer finds ShouldSerializeSettings by its name and writes Settings only when
        /// this returns true; the decision is left to the settings object.
        /// </summary>
        public bool ShouldSerializeSettings()
        {
            return Settings.ShouldSerializeInstance();
        }

        [Category("Proprietatile mele")]
        [Editor(typeof(CollectionEditor_FooterRows), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Randuri de casete afisate deasupra gridului.")]
        public HeaderRowCollection HeaderRows
        {
            get { return _headerRows; }
        }

        [Category("Proprietatile mele")]
        [Editor(typeof(CollectionEditor_FooterRows), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Randuri de casete afisate sub grid.")]
        public FooterRowCollection FooterRows
        {
            get { return _footerRows; }
        }

        [Category("Proprietatile mele")]
        [Editor(typeof(CollectionEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Butoane afisate peste scrollbar-ul vertical.")]
        public ScrollBarButtonCollection ScrollBarButtons
        {
            get { return _scrollBarButtons; }
        }

        /// <summary>
        /// Redeclared only to attach the extended column collection editor; it returns the base
        /// collection itself.
        /// </summary>
        [Editor(typeof(DataGridViewColumnCollectionEditorEx), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [MergableProperty(false)]
        public new DataGridViewColumnCollection Columns
        {
            get { return base.Columns; }
        }

        /// <summary>
        /// The base row template itself, so new rows are cloned from it.
        /// </summary>
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DataGridViewRowEx RowTemplateEx
        {
            get { return _rowTemplateEx; }
            set
            {
                _rowTemplateEx = value;
                base.RowTemplate = value;
            }
        }

        /// <summary>
        /// Like ShouldSerializeSettings, the row template decides for itself whether it differs
        /// enough to be written.
        /// </summary>
        public bool ShouldSerializeRowTemplateEx()
        {
            return RowTemplateEx.ShouldSerializeInstance();
        }

        // hide base property, RowTemplateEx is serialized instead
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DataGridViewRow RowTemplate
        {
            // Setting this changes only the base template; RowTemplateEx keeps pointing to its
            // earlier object.
            get { return base.RowTemplate; }
            set { base.RowTemplate = value; }
        }

        #endregion

        #region Look and feel

        [Category("Proprietatile mele")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [AmbientValue(null)]
        [Description("Setari legate de modul in care arata gridul.")]
        public LookAndFeel LookAndFeel
        {
            get
            {
                // The copy is made on the first read, so a grid whose look is never read never
                // builds one.
                if (_lookAndFeel == null)
                {
                    // Each grid gets its own copy of the default look, pointing back to the grid.
                    _lookAndFeel = Functions.Copy(DefaultLookAndFeel);
                    _lookAndFeel.DataGridView = this;
                }
                return _lookAndFeel;
            }
            set
            {
                // Null makes the next read copy DefaultLookAndFeel again.
                _lookAndFeel = value;
                if (_lookAndFeel != null)
                    _lookAndFeel.DataGridView = this;
                // Invalidate repaints the grid, so the next OnRowPrePaint reads the new colours.
                Invalidate();
            }
        }

        public bool ShouldSerializeLookAndFeel()
        {
            return LookAndFeel != DefaultLookAndFeel;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public LookAndFeel DefaultLookAndFeel
        {
            // With no default set on this grid, it falls back to the shared template grid's look.
            // Per the constructor's note, that template is itself a DataGridViewEx.
            get
            {
                if (_defaultLookAndFeel == null)
                    return DEFAULT_VALUES.DefaultDataGridViewLook.LookAndFeel;
                return _defaultLookAndFeel;
            }
            set
            {
                _defaultLookAndFeel = value;
            }
        }

        protected override void OnColumnHeadersDefaultCellStyleChanged(EventArgs e)
        {
            base.OnColumnHeadersDefaultCellStyleChanged(e);

            // Parent is null while the grid is being built or not yet placed, so then the style is
            // left as given.
            if (Parent != null && !skip)
            {
                skip = true;

                // When the header font equals the parent's font, the base gets a new 7-point Arial
                // style object. From then on the base style and _columnHeadersDefaultCellStyleEx
                // are separate objects.
                if (ColumnHeadersDefaultCellStyle.Font.FontEquals(Parent.Font))
                {
                    base.ColumnHeadersDefaultCellStyle = new DataGridViewCellStyle();
                    base.ColumnHeadersDefaultCellStyle.Font = new Font("Arial", 7.0f, FontStyle.Regular, GraphicsUnit.Point);
                }

                skip = false;
            }
        }

        // hide base property, need for shouldserialize method to be used
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DataGridViewCellStyle ColumnHeadersDefaultCellStyle
        {
            get => base.ColumnHeadersDefaultCellStyle;
            private set => base.ColumnHeadersDefaultCellStyle = value;
        }

        // shows new property
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [AmbientValue(null)]
        public DataGridViewCellStyle ColumnHeadersDefaultCellStyleEx
        {
            get
            {
                if (_columnHeadersDefaultCellStyleEx == null)
                {
                    // The Ex style is built as a copy of the default and shared with the base
                    // header style, so edits to it reach the grid.
                    _columnHeadersDefaultCellStyleEx =
                        (DataGridViewCellStyle)Functions.CloneFields(DefaultColumnHeadersDefaultCellStyle,
                            new DataGridViewCellStyle());

                    base.ColumnHeadersDefaultCellStyle = _columnHeadersDefaultCellStyleEx;
                }

                return _columnHeadersDefaultCellStyleEx;
            }
            set
            {
                _columnHeadersDefaultCellStyleEx = value;
                // The same object goes to the base, so later edits to the passed object reach
                // the base header style.
                base.ColumnHeadersDefaultCellStyle = value;
            }
        }

        public bool ShouldSerializeColumnHeadersDefaultCellStyleEx()
        {
            // Side effect: when the default font matches the parent's font and the Ex style is not
            // customized, the Ex style is reset to 7-point Arial and always serialized.
            if (Parent != null && DefaultColumnHeadersDefaultCellStyle.Font.FontEquals(Parent.Font)
                && Equals(ColumnHeadersDefaultCellStyleEx, DefaultColumnHeadersDefaultCellStyle))
            {
                _columnHeadersDefaultCellStyleEx = new DataGridViewCellStyle();
                _columnHeadersDefaultCellStyleEx.Font = new Font("Arial", 7.0f, FontStyle.Regular, GraphicsUnit.Point);
                base.ColumnHeadersDefaultCellStyle = _columnHeadersDefaultCellStyleEx;
                return true;
            }

            // Equals(a, b) goes through DataGridViewCellStyle's value comparison, so an Ex style
            // that still matches the default field for field is not written.
            return !Equals(ColumnHeadersDefaultCellStyleEx, DefaultColumnHeadersDefaultCellStyle);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public DataGridViewCellStyle DefaultColumnHeadersDefaultCellStyle
        {
            get
            {
                // Built on the first read and kept; assigning null makes the next read build a
                // fresh 7-point Arial style.
                if (_defaultColumnHeadersDefaultCellStyle == null)
                {
                    _defaultColumnHeadersDefaultCellStyle = new DataGridViewCellStyle();
                    _defaultColumnHeadersDefaultCellStyle.Font = new Font("Arial", 7.0f, FontStyle.Regular, GraphicsUnit.Point);
                }
                return _defaultColumnHeadersDefaultCellStyle;
            }
            set
            {
                _defaultColumnHeadersDefaultCellStyle = value;
            }
        }

        #endregion

        #region Behaviour

        [Category("Proprietatile mele")]
        [DefaultValue(false)]
        [Description("Adauga o coloana DataGridViewScrollBarHelperColumn care tine locul scrollbar-ului vertical cat timp acesta nu se vede.")]
        public bool UseScrollBarHelperColumn
        {
            get { return _useScrollBarHelperColumn; }
            set
            {
                _useScrollBarHelperColumn = value;
                // A helper column already added by the designer is kept; false adds none.
                if (value && !HasScrollBarHelperColumn())
                    Columns.Add(new DataGridViewScrollBarHelperColumn());
                // Runs even when value is false, so an existing helper column is hidden unless a
                // visible fill column and a hidden vertical scrollbar call for it.
                ShowHideScrollBarHelperColumn();
            }
        }

        private bool HasScrollBarHelperColumn()
        {
            // Stops at the first helper column found; the column's position in the collection does
            // not matter.
            foreach (DataGridViewColumn column in Columns)
            {
                if (column is DataGridViewScrollBarHelperColumn)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The initializer and DefaultValue agree on true, so the designer writes this property
        /// only when it is false.
        /// </summary>
        [Category("Proprietatile mele")]
        [DefaultValue(true)]
        [Description("Dupa incarcarea datelor se pozitioneaza pe ultimul rand.")]
        public bool AllwaysPositionOnLastRow { get; set; } = true;

        /// <summary>
        /// The default is false, as it is for an unset bool, so the designer writes this property
        /// only when it is true.
        /// </summary>
        [Category("Proprietatile mele")]
        [DefaultValue(false)]
        [Description("Textul celulelor se afiseaza fara spatiile de la inceput si sfarsit (campuri CHAR).")]
        public bool EliminateEmptySpaces { get; set; }

        /// <summary>
        /// PARENT MUST BE NON-POPUP FORM: a grid hosted in a popup takes the form's BindingContext
        /// and uses the form's name for its settings.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Form ParentForm
        {
            // A form set explicitly wins; otherwise FindForm returns the nearest form that
            // contains the grid, or null when there is none.
            get { return _parentForm ?? FindForm(); }
            set
            {
                _parentForm = value;
                // Sharing the form's BindingContext makes the grid use the same currency managers
                // as the form's other bound controls. Setting null leaves the current
                // BindingContext in place.
                if (_parentForm != null)
                    BindingContext = _parentForm.BindingContext;
            }
        }

        /// <summary>
        /// Bara de editare care lucreaza pe acest grid; cat timp e in editare nu se sorteaza.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IAMSControl draderexControl { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SortExtender SortExtender { get; set; }

        /// <summary>
        /// Exposes the base's protected scrollbars to the rest of the assembly. RefreshLayout and
        /// ShowHideScrollBarHelperColumn read their visibility, and RefreshLayout can move the
        /// vertical bar.
        /// </summary>
        internal new ScrollBar VerticalScrollBar
        {
            get { return base.VerticalScrollBar; }
        }

        internal new ScrollBar HorizontalScrollBar
        {
            get { return base.HorizontalScrollBar; }
        }

        #endregion
    }
}
