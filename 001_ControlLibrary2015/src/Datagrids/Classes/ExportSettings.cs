using ControlLibrary2015.Datagrids.DESIGN;
using ControlLibrary2015.DESIGN;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ControlLibrary2015.Datagrids.Classes
{
    /// <summary>
    /// Clasa pentru coloane folosite in timpul exportului
    /// </summary>
    public class ExportColumn
    {
        /// <summary>
        /// Referitor la proprietatea 'DataPropertyName'
        /// </summary>
        public string ColumnName;
        /// <summary>
        /// Referitor la proprietatea 'HeaderText'
        /// </summary>
        public string HeaderText;
    }

    /// <summary>
    /// Holds the columns chosen for export (ExportColumns) and the columns never exported
    /// (HiddenColumns).
    /// </summary>
    [TypeConverter(typeof(GenericTypeConverter<ExportSettings>))]
    public class ExportSettings
    {
        /// <summary>
        /// Coloane care SUNT exportate
        /// </summary>
        private List<string> _exportColumns;
        /// <summary>
        /// Coloane care NU SUNT exportate
        /// </summary>
        private List<string> _hiddenExportColumns;
        /// <summary>
        /// Gridul curent
        /// </summary>
        private DataGridViewEx _dataGrid;

        /// <summary>
        /// Constructor
        /// </summary>
        public ExportSettings(DataGridViewEx dataGrid)
        {
            this._dataGrid = dataGrid;
        }

        /// <summary>
        /// Gridul curent!
        /// </summary>
        internal DataGridViewEx DataGridView
        {
            get { return this._dataGrid; }
        }

        /// <summary>
        /// Coloane care se exporta implicit
        /// </summary>
        [Editor(typeof(UITypeEditor_ExportColumns), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Coloane alese implicit la export!")]
        [AmbientValue(null)]
        public List<string> ExportColumns
        {
            get
            {
                try
                {
                    if (_exportColumns == null)
                    {
                        _exportColumns = new List<string>();
                    }
                    if (_exportColumns != null)
                    {
                        // The loop runs backwards so RemoveAt does not shift entries that have not
                        // been visited yet. Every read drops empty names and names listed in
                        // HiddenColumns.
                        for (int i = _exportColumns.Count - 1; i >= 0; i--)
                        {
                            if (HiddenColumns != null && HiddenColumns.Contains(_exportColumns[i]) ||
                                string.IsNullOrEmpty(_exportColumns[i]))
                            {
                                _exportColumns.RemoveAt(i);
                            }
                        }

                        // La design-time se previn coloanele create automat!
                        if (_exportColumns.Count == 0 && Assembly.GetEntryAssembly() != null)
                        {
                            string columnName = string.Empty;

                            // An empty list gets one entry per visible, bound, non-image column,
                            // and duplicates and hidden columns are skipped. Combo columns give
                            // their UpdateField instead. A null grid throws here and ends in the
                            // message box.
                            foreach (DataGridViewColumn c in _dataGrid.Columns)
                            {
                                if (c.DataPropertyName != string.Empty && c.Visible && (!(c is DataGridViewImageColumn)))
                                {
                                    columnName = c.DataPropertyName;
                                    if (c is DataGridViewComboBoxColumnEx)
                                    {
                                        columnName = ((DataGridViewComboBoxColumnEx)c).UpdateField;
                                    }

                                    if (!_exportColumns.Contains(columnName) && !HiddenColumns.Contains(columnName))
                                    {
                                        _exportColumns.Add(columnName);
                                    }
                                }
                            }
                        }
                    }

                    return _exportColumns;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Eroare la export columns get");
                }

                return _exportColumns;
            }
            set
            {
                _exportColumns = value;
            }
        }

        /// <summary>
        /// Se verifica daca setarile sunt pe cele predefinite.
        /// </summary>
        public bool ShouldSerializeExportColumns()
        {
            // Reading ExportColumns can fill the list itself, so this can be true even when
            // nothing was set.
            return ExportColumns.Count > 0;
        }

        /// <summary>
        /// Coloane care nu SUNT exportate
        /// </summary>
        [Editor(typeof(UITypeEditor_HiddenExportColumns), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Coloane care nu apar la export!")]
        [AmbientValue(null)]
        public List<string> HiddenColumns
        {
            get
            {
                if (_hiddenExportColumns == null)
                {
                    _hiddenExportColumns = new List<string>();
                }
                if (_hiddenExportColumns != null)
                {
                    for (int i = _hiddenExportColumns.Count - 1; i >= 0; i--)
                    {
                        // Null and empty names are removed on every read, not only when the list
                        // is assigned.
                        if (string.IsNullOrEmpty(_hiddenExportColumns[i]))
                        {
                            _hiddenExportColumns.RemoveAt(i);
                        }
                    }
                }

                return _hiddenExportColumns;
            }
            set
            {
                _hiddenExportColumns = value;
            }
        }

        /// <summary>
        /// Se verifica daca setarile sunt pe cele predefinite.
        /// </summary>
        public bool ShouldSerializeHiddenColumns()
        {
            return HiddenColumns != null && HiddenColumns.Count != 0;
        }

        public override string ToString()
        {
            return "Export settings";
        }

        /// <summary>
        /// Se verifica daca setarile de aici se deosebesc de cele predefinite
        /// </summary>
        internal bool ShouldSerializeInstance()
        {
            // This is the same test as ShouldSerializeExportColumns or
            // ShouldSerializeHiddenColumns.
            return ExportColumns.Count > 0 ||
                   (HiddenColumns != null && HiddenColumns.Count > 0);
        }
    }
}
