using ControlLibrary2015.Datagrids.DESIGN;
using ControlLibrary2015.DESIGN;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace ControlLibrary2015.Datagrids.Classes
{
    /// <summary>
    /// Groups the copy/paste, search, export and grid settings for one grid. Each part is created
    /// lazily and receives the grid passed to the constructor.
    /// </summary>
    [TypeConverter(typeof(GenericTypeConverter<DataGridViewSettings>))]
    public class DataGridViewSettings
    {
        /// <summary>
        /// Referinta catre gridul curent
        /// </summary>
        private DataGridViewEx _dataGridView;
        /// <summary>
        /// Folosit la cautare si sortare
        /// </summary>
        private SearchSettings _searchSettings;
        /// <summary>
        /// Folosit la export!
        /// </summary>
        private ExportSettings _exportSettings;
        /// <summary>
        /// Setari legate de coloanele din grid!
        /// </summary>
        private GridSettings _gridSettings;
        /// <summary>
        /// Coloane excluse in timpul operatiei de 'Copy/Paste'
        /// </summary>
        private List<string> _copyPasteExcludedColumns = new List<string>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dataGrid"></param>
        public DataGridViewSettings(DataGridViewEx dataGrid)
        {
            // Every part created later receives this same reference, even if it is null.
            this._dataGridView = dataGrid;
        }

        /// <summary>
        /// Referinta catre gridul curent
        /// </summary>
        internal DataGridViewEx DataGridView
        {
            get { return this._dataGridView; }
        }

        /// <summary>
        /// Coloane excluse in timpul operatiei de 'Copy/Paste'
        /// </summary>
        [Editor(typeof(UITypeEditor_CopyPasteExcludedColumns), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Coloane care sunt excluse din operatia Copy/Paste")]
        [AmbientValue(null)]
        public List<string> CopyPasteExcludedColumns
        {
            get
            {
                try
                {
                    // Assigning null is undone on the next read, which creates an empty list, so
                    // callers never see null here.
                    if (_copyPasteExcludedColumns == null)
                    {
                        _copyPasteExcludedColumns = new List<string>();
                    }

                    return _copyPasteExcludedColumns;
                }
                catch (Exception ex)
                {
                    // A failure is shown to the user, and the field is returned as it stands.
                    MessageBox.Show(ex.Message, "Eroare la export columns get");
                }

                return _copyPasteExcludedColumns;
            }
            set
            {
                _copyPasteExcludedColumns = value;
            }
        }

        /// <summary>
        /// Monitorizeaza daca se salveaza coloanele sau nu
        /// </summary>
        public bool ShouldSerializeCopyPasteExcludedColumns()
        {
            // The list is written only when at least one column is excluded. An empty list leaves
            // no designer code.
            return CopyPasteExcludedColumns.Count > 0;
        }

        /// <summary>
        /// Setari care controleaza modul in care functioneaza cautarea in grid!
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Setari legate de cautarea in grid!")]
        [AmbientValue(null)]
        public SearchSettings SearchSettings
        {
            get
            {
                if (_searchSettings == null)
                {
                    // Created on first read, using the grid captured at construction.
                    _searchSettings = new SearchSettings(this._dataGridView);
                }

                return _searchSettings;
            }
            set
            {
                _searchSettings = value;
            }
        }

        /// <summary>
        /// Se verifica daca in proprietatea 'SearchSettings' se pastreaza valorile predefinite
        /// </summary>
        public bool ShouldSerializeSearchSettings()
        {
            // Asking this question creates SearchSettings if it does not exist yet.
            return this.SearchSettings.ShouldSerializeInstance();
        }

        /// <summary>
        /// Setarile folosite in timpul exportului!
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Setari legate de exportul datelor!")]
        [AmbientValue(null)]
        public ExportSettings ExportSettings
        {
            get
            {
                if (_exportSettings == null)
                {
                    _exportSettings = new ExportSettings(this._dataGridView);
                }

                return _exportSettings;
            }
            set
            {
                _exportSettings = value;
            }
        }

        /// <summary>
        /// Se verifica daca in proprietatea 'ExportSettings' se pastreaza valorile predefinite
        /// </summary>
        public bool ShouldSerializeExportSettings()
        {
            return this.ExportSettings.ShouldSerializeInstance();
        }

        /// <summary>
        /// Setari legate de coloanele din grid!
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Setari legate de coloanele din grid!")]
        [AmbientValue(null)]
        public GridSettings GridSettings
        {
            get
            {
                if (_gridSettings == null)
                {
                    _gridSettings = new GridSettings(_dataGridView);
                }

                return _gridSettings;
            }
            set
            {
                _gridSettings = value;
            }
        }

        /// <summary>
        /// Se verifica daca mai pastrez setari predefinite
        /// </summary>
        public bool ShouldSerializeGridSettings()
        {
            return this.GridSettings.ShouldSerializeInstance();
        }

        public override string ToString()
        {
            return "Settings";
        }

        /// <summary>
        /// Verificam daca in elementul de grid mai tine pastreaza setarile initiale pentru 'CopyPasteExcludedColumns', 'SearchSettings', 'ExportSettings' si 'GridSettings'.
        /// </summary>
        internal bool ShouldSerializeInstance()
        {
            // The whole object is serialized as soon as any part differs from its defaults.
            // Because the check stops at the first true result, later parts may not be read or
            // created.
            return ShouldSerializeCopyPasteExcludedColumns() ||
                   ShouldSerializeSearchSettings() ||
                   ShouldSerializeExportSettings() ||
                   ShouldSerializeGridSettings();
        }


        #region deprecated

        /// <summary>
        /// These are hidden from the property grid and never serialized. They are kept so that code
        /// which still sets them continues to compile.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Obsolete]
        public List<string> LockedColumns { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Obsolete]
        public bool ShowSettingsButton { get; set; }

        #endregion deprecated
    }
}
