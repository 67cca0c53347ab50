/*
 * Holds per-grid settings for letting users hide columns and rename headers, persisted through
 * XmlSettings. ShowSettingsButton adds or removes a ScrollBarButton on the grid. Clicking that
 * button opens Form_GridSettings, and on OK LoadColumnSettings applies the stored header texts and
 * visibility to every grid column. Columns named in LockedColumns are always left visible by that
 * load.
 */
using ControlLibrary2015.Datagrids.DESIGN;
using ControlLibrary2015.DESIGN;
using ControlLibrary2015.Xml;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace ControlLibrary2015.Datagrids.Classes
{
    [TypeConverter(typeof(GenericTypeConverter<GridSettings>))]
    public class GridSettings
    {
        private ScrollBarButton _settingsButton;
        private bool _showSettingsButton;
        private DataGridViewEx _dataGridView;
        /// <summary>
        /// Names of grid columns that stay visible whatever the stored settings say.
        /// </summary>
        private List<string> _lockedColumns = new List<string>();

        /// <summary>
        /// Set to false after the first LoadColumnSettings, so current column values are written as
        /// defaults only once per instance.
        /// </summary>
        private bool firstTimeLoading = true;

        public GridSettings(DataGridViewEx dataGridView)
        {
            _dataGridView = dataGridView;
        }

        internal DataGridViewEx DataGridView
        {
            get
            {
                return _dataGridView;
            }
        }

        [Editor(typeof(UITypeEditor_LockedColumns), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Coloane care nu se pot ascunde de catre user!")]
        public List<string> LockedColumns
        {
            get
            {
                return _lockedColumns;
            }
            set
            {
                _lockedColumns = value;
            }
        }

        /// <summary>
        /// The designer writes LockedColumns only when the list has entries.
        /// </summary>
        public bool ShouldSerializeLockedColumns()
        {
            return LockedColumns.Count != 0;
        }

        [Category("Proprietatile mele")]
        [DefaultValue(false)]
        [Description("Arata/ascunde butonul de setari coloane!")]
        public bool ShowSettingsButton
        {
            get
            {
                return _showSettingsButton;
            }
            // A button already shown is removed before the new value is applied. Turning the
            // setting on adds the button and attaches it right away.
            set
            {
                if (_showSettingsButton)
                {
                    DataGridView.ScrollBarButtons.Remove(_settingsButton);
                }
                _showSettingsButton = value;
                if (_showSettingsButton)
                {
                    DataGridView.ScrollBarButtons.Add(SettingsButton);
                    DataGridView.ScrollBarButtons.AttachScrollBarButtons();
                }
                else
                {
                    // Dropping the button means the next read of SettingsButton builds a fresh
                    // one.
                    SettingsButton = null;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [AmbientValue(null)]
        [Browsable(false)]
        public ScrollBarButton SettingsButton
        {
            // The button is built on first read: aligned to the top and square, with the side
            // taken from the vertical scroll bar's width.
            get
            {
                if (_settingsButton == null)
                {
                    _settingsButton = new ScrollBarButton();
                    _settingsButton.ButtonAlignment = ScrollBarButtonAlignment.Top;
                    _settingsButton.LookAndFeel.DrawBorder = Buttons.EDrawBorder.False;
                    _settingsButton.Size = new Size(DataGridView.VerticalScrollBar.Width, DataGridView.VerticalScrollBar.Width);
                    _settingsButton.ImageAlign = ContentAlignment.MiddleCenter;
                    _settingsButton.Click += _settingsButton_Click;
                }

                // The SVG path and the 14x14 image size are set again on every read, not only when
                // the button is built.
                _settingsButton.SVGImage.SVGPath = "ControlLibrary2015.Resources.SVG.settings.svg";
                _settingsButton.SVGImage.ImageSize = new Size(14, 14);

                return _settingsButton;
            }
            set
            {
                _settingsButton = value;
            }
        }

        /// <summary>
        /// The dialog is modal and owned by the grid's form. Settings are reloaded only when the
        /// user confirms with OK.
        /// </summary>
        private void _settingsButton_Click(object sender, EventArgs e)
        {
            Forms.Form_GridSettings frm = new Forms.Form_GridSettings(DataGridView);
            DialogResult res = frm.ShowDialog(DataGridView.FindForm());
            frm.Dispose();
            if (res == DialogResult.OK)
            {
                LoadColumnSettings();

                if (DataGridView.DetailsVisible)
                {
                    DataGridView.ToogleDetailsVisibility();
                }
                DataGridView.ShowHideScrollBarHelperColumn();
            }
        }

        /// <summary>
        /// Returns early unless the grid's settings show the settings button and the grid is on a
        /// form, because the keys use the form name.
        /// </summary>
        public void LoadColumnSettings()
        {
            if (!DataGridView.Settings.GridSettings.ShowSettingsButton)
            {
                return;
            }

            if (DataGridView.ParentForm == null)
            {
                return;
            }

            XmlSettings xmlSettings = new XmlSettings("ColumnSettings.xml", "settings");
            bool isLockedColumn = false;
            DataGridViewColumn col = null;
            for (int i = 0; i < DataGridView.Columns.Count; i++)
            {
                isLockedColumn = false;
                col = DataGridView.Columns[i];
                if (col is DataGridViewScrollBarHelperColumn)
                    continue;

                if (LockedColumns.Contains(col.Name))
                {
                    isLockedColumn = true;
                }

                // On the first load, the current header text and visibility are stored as default
                // attributes under FormName/GridName/ColumnSettings/ColumnName. If that fails, the
                // column is skipped.
                if (firstTimeLoading)
                {
                    try
                    {
                        xmlSettings.PutSettingDefaultAttribute(DataGridView.ParentForm.Name + "/" + DataGridView.Name + "/ColumnSettings/" + col.Name + "/HeaderText", col.HeaderText);
                        xmlSettings.PutSettingDefaultAttribute(DataGridView.ParentForm.Name + "/" + DataGridView.Name + "/ColumnSettings/" + col.Name + "/Visible", col.Visible.ToString());
                    }
                    catch
                    {
                        continue;
                    }
                }

                // The current values act as fallbacks, so a column with no stored setting keeps
                // its state.
                col.HeaderText = xmlSettings.GetSetting(DataGridView.ParentForm.Name + "/" + DataGridView.Name + "/ColumnSettings/" + col.Name + "/HeaderText", col.HeaderText);
                // The stored flag is ORed with the lock, so a stored "False" still leaves a locked
                // column visible.
                col.Visible = (Functions.ParseBoolObject(xmlSettings.GetSetting(DataGridView.ParentForm.Name + "/" + DataGridView.Name + "/ColumnSettings/" + col.Name + "/Visible", col.Visible.ToString())) |
                        isLockedColumn);
            }
            firstTimeLoading = false;
            DataGridView.ShowHideScrollBarHelperColumn();
        }

        public override string ToString()
        {
            return "Grid settings";
        }

        /// <summary>
        /// True when there are locked columns or the settings button is shown.
        /// </summary>
        internal bool ShouldSerializeInstance()
        {
            return LockedColumns.Count != 0 || ShowSettingsButton;
          }
    }
}
