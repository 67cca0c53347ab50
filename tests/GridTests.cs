/*
 * UI tests for DataGridViewEx and its companion controls, each run on a shown form under the ro-RO
 * culture, so decimals read as 35,50. Grid builds a grid as designer code does and binds it to the
 * three-row Table. Each test then drives the grid through raised handlers or sent window messages
 * and checks the bound data, the Filter, Sort, Count or Current of the binding source, or pixels
 * drawn with DrawToBitmap. Modal dialogs are handled through OnDialog, which must be armed before
 * the call that shows the dialog. The first BindingSourceEx test and the SelectionColor test need
 * no form.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using ControlLibrary2015.Collections;
using ControlLibrary2015.Datagrids;
using ControlLibrary2015.Datagrids.Classes;
using ControlLibrary2015.Datagrids.DESIGN;
using ControlLibrary2015.Extensions.DataGridView;
using ControlLibrary2015.Extensions.IO;
using ControlLibrary2015.Forms;
using ControlLibrary2015.TextBoxes;
using Xunit;

namespace ControlLibrary2015.Tests
{
    /// <summary>
    /// The grid's jobs on a shown form under ro-RO. Mouse and
    /// keys go through the controls' own handlers and message processing.
    /// </summary>
    [Collection("UI")]
    public class GridTests
    {
        /// <summary>
        /// These are the Win32 message numbers for key-down and character. Key-up is sent as the
        /// literal 0x101 in the loops below.
        /// </summary>
        private const int WM_KEYDOWN = 0x100, WM_CHAR = 0x102;

        /// <summary>
        /// Sets ro-RO on the thread that runs the body, so "N2" formats with a decimal comma (135.5
        /// becomes "135,50") and typed numbers parse the same way.
        /// </summary>
        private static void OnForm(Action<Form> body)
        {
            Ui.OnForm(new Size(700, 500), form =>
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("ro-RO");
                body(form);
            }, "GridTestsForm");
        }

        /// <summary>
        /// The amounts are 10, 20.5 and 5, which total 35.5. The names are chosen so that "ab"
        /// occurs in two of them, only "abc" starts with it, and only "xaby" ends in "y".
        /// </summary>
        private static DataTable Table()
        {
            var dt = new DataTable();
            dt.Columns.Add("id", typeof(int));
            dt.Columns.Add("name", typeof(string));
            dt.Columns.Add("amount", typeof(decimal));
            dt.Rows.Add(1, "abc", 10m);
            dt.Rows.Add(2, "xaby", 20.5m);
            dt.Rows.Add(3, "zzz", 5m);
            return dt;
        }

        /// <summary>A grid as designer code builds it: columns and settings between BeginInit and EndInit.</summary>
        private static DataGridViewEx Grid(Form form, DataTable dt, Action<DataGridViewEx> init = null)
        {
            var grid = new DataGridViewEx { Name = "grid1", Location = new Point(10, 40), Size = new Size(400, 200) };
            ((ISupportInitialize)grid).BeginInit();
            // With AutoGenerateColumns off, the grid has only the explicit columns, one per table
            // column. Their header text is upper-cased, which the export test relies on ("ID",
            // "AMOUNT").
            grid.AutoGenerateColumns = false;
            foreach (DataColumn c in dt.Columns)
                grid.Columns.Add(new DataGridViewTextBoxColumn { Name = c.ColumnName, DataPropertyName = c.ColumnName, HeaderText = c.ColumnName.ToUpper(), Width = 80 });
            // N2 gives the amount column and its totals two decimals, so 35.5 shows as "35,50".
            grid.Columns["amount"].DefaultCellStyle.Format = "N2";
            // init runs inside the init block, before the grid is on the form, so footer rows,
            // search columns and settings are in place when EndInit runs.
            init?.Invoke(grid);
            form.Controls.Add(grid);
            ((ISupportInitialize)grid).EndInit();
            // Binding happens only after EndInit, through a BindingSource over the whole table
            // with no filter.
            grid.DataSource = new BindingSource(dt, "");
            Ui.Pump();
            return grid;
        }

        /// <summary>
        /// Renders the whole control into a new bitmap and reads one pixel in the control's own
        /// coordinates. Each call repaints, so it reflects the current state.
        /// </summary>
        private static Color Pixel(Control c, int x, int y)
        {
            using (var bmp = new Bitmap(c.Width, c.Height))
            {
                c.DrawToBitmap(bmp, new Rectangle(0, 0, c.Width, c.Height));
                return bmp.GetPixel(x, y);
            }
        }

        private static Point Cell(DataGridViewEx grid, string column, int row)
        {
            // cutOverflow is true, so only the visible part of the cell counts. The centre point
            // stays clear of grid lines and borders.
            Rectangle r = grid.GetCellDisplayRectangle(grid.Columns[column].Index, row, true);
            return new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);
        }

        /// <summary>Closes the next dialog of type T from the loop, after act has run on it.</summary>
        private static void OnDialog<T>(Action<T> act) where T : Form
        {
            // ShowDialog blocks the caller until the dialog closes, so the dialog can only be
            // reached from a timer that ticks inside its modal loop. The timer polls every 150 ms.
            var timer = new System.Windows.Forms.Timer { Interval = 150 };
            timer.Tick += (s, e) =>
            {
                // Before the dialog is visible the tick just returns and waits for the next one.
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog == null) return;
                // The timer is disposed as soon as a dialog is found, so act runs only once even
                // if more ticks were due.
                timer.Dispose();
                // BeginInvoke defers act until the current message is done, on the dialog's own
                // thread. act is expected to close the dialog, which lets the blocked caller
                // continue.
                dialog.BeginInvoke(new Action(() => act(dialog)));
            };
            timer.Start();
        }

        [Fact]
        public void Look_PaintsLookColours_CurrentRow_Hover_AndRequestedRowColour()
        {
            OnForm(form =>
            {
                var grid = Grid(form, Table());
                grid.LookAndFeel.DrawColor = Color.LightYellow;
                grid.LookAndFeel.CurrentRowColor = Color.LightGreen;
                grid.LookAndFeel.CurrentCellColor = Color.Green;
                grid.LookAndFeel.HoverEffect.HoverColor = Color.Orange;
                grid.LookAndFeel.HoverEffect.ShowHoverEffect = true;
                // The row with id 2 (row index 1) gets the custom colour pink. CellFormatting then
                // paints only that row's id cell red, and the test expects red to win there.
                grid.RequestCustomColor += e => { if ((int)e.RowView["id"] == 2) { e.DrawMode = DrawingMode.Custom; e.DrawColor = Color.Pink; } };
                grid.CellFormatting += (s, e) => { if (e.RowIndex == 1 && e.ColumnIndex == grid.Columns["id"].Index) e.CellStyle.BackColor = Color.Red; };
                // Row 0 becomes the current row: light green across, with its current cell, id, in
                // dark green.
                grid.BS.Position = 0;
                // The hover enters row 2, the "zzz" row, so only that row should show the orange
                // hover colour.
                Ui.Raise(grid, "OnCellMouseEnter", new DataGridViewCellEventArgs(0, 2));
                Ui.Pump();

                Assert.Equal(Color.LightGreen.ToArgb(), Pixel(grid, Cell(grid, "name", 0).X, Cell(grid, "name", 0).Y).ToArgb());
                Assert.Equal(Color.Green.ToArgb(), Pixel(grid, Cell(grid, "id", 0).X + 15, Cell(grid, "id", 0).Y).ToArgb());
                Assert.Equal(Color.Pink.ToArgb(), Pixel(grid, Cell(grid, "name", 1).X, Cell(grid, "name", 1).Y).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), Pixel(grid, Cell(grid, "id", 1).X + 15, Cell(grid, "id", 1).Y).ToArgb());
                Assert.Equal(Color.Orange.ToArgb(), Pixel(grid, Cell(grid, "name", 2).X, Cell(grid, "name", 2).Y).ToArgb());

                // After the mouse leaves, the hovered row goes back to the base DrawColor.
                Ui.Raise(grid, "OnMouseLeave", EventArgs.Empty);
                Assert.Equal(Color.LightYellow.ToArgb(), Pixel(grid, Cell(grid, "name", 2).X, Cell(grid, "name", 2).Y).ToArgb());
            });
        }

        [Fact]
        public void Totals_BoxesUnderColumns_FollowDataFilterAndErrors()
        {
            OnForm(form =>
            {
                var dt = Table();
                var grid = Grid(form, dt, g =>
                {
                    // The footer row holds a Sum box under amount and a Count box under id. The
                    // header row adds a Max box above amount.
                    var footer = new FooterRow();
                    footer.Columns.Add(new ComputedColumn { DataGridColumn = "amount", Operation = "Sum" });
                    footer.Columns.Add(new ComputedColumn { DataGridColumn = "id", Operation = "Count" });
                    g.FooterRows.Add(footer);
                    var header = new FooterRow();
                    header.Columns.Add(new ComputedColumn { DataGridColumn = "amount", Operation = "Max" });
                    g.HeaderRows.Add(header);
                });
                TextBox sum = grid.FooterRows[0].Columns[0].TextBox, count = grid.FooterRows[0].Columns[1].TextBox;
                TextBox max = grid.HeaderRows[0].Columns[0].TextBox;
                // The sum is 10 + 20.5 + 5 = 35.5, shown as "35,50". The count is 3 and the
                // maximum is 20.5.
                Assert.Equal("35,50", sum.Text);
                Assert.Equal("3", count.Text);
                Assert.Equal("20,50", max.Text);

                // Under the column, below (above) the grid, as wide as the column: Mono keeps a
                // hidden scrollbar at 0,0, which would cut the box to nothing.
                Rectangle column = grid.GetColumnDisplayRectangle(grid.Columns["amount"].Index, true);
                // The footer box starts at the grid's left edge plus the column's left, sits
                // directly at grid.Bottom, and is exactly as wide as the column.
                Assert.Equal(new Rectangle(grid.Left + column.Left, grid.Bottom, column.Width, sum.Height), sum.Bounds);
                // The header box ends exactly at the grid's top edge.
                Assert.Equal(grid.Top - max.Height, max.Top);

                // Adding a row recomputes the totals at once: 35.5 + 100 = 135.5.
                dt.Rows.Add(4, "new", 100m);
                Assert.Equal("135,50", sum.Text);
                // The filter keeps only amounts 10 and 5, so the total becomes 15,00. Totals
                // follow the visible rows, not the whole table.
                grid.BS.Filter = "amount < 15";
                Assert.Equal("15,00", sum.Text);

                // The handler writes its own text and cancels, so the built-in refresh is skipped.
                // The count stays 2 although three rows (10, 5 and 1) now pass the filter.
                grid.RefreshFooterRowsValues += (s, e) => { ((FooterRowCollection)s)[0].Columns[0].TextBox.Text = "own"; e.Cancel = true; };
                dt.Rows.Add(5, "x", 1m);
                Assert.Equal("own", sum.Text);
                Assert.Equal("2", count.Text);
            });
        }

        /// <summary>
        /// Against the names abc, xaby and zzz: Contains "ab" finds two, StartsWith one, EndsWith
        /// "Y" (case-insensitive) finds xaby, and Equals finds zzz. A case-sensitive "AB" finds
        /// none. Without filtering, "ZZ" keeps all three rows and moves Current to zzz.
        /// </summary>
        [Theory]
        [InlineData(SearchMethod.Contains, true, false, "ab", 2, null)]
        [InlineData(SearchMethod.StartsWith, true, false, "ab", 1, null)]
        [InlineData(SearchMethod.EndsWith, true, false, "Y", 1, null)]
        [InlineData(SearchMethod.Equals, true, false, "zzz", 1, null)]
        [InlineData(SearchMethod.Contains, true, true, "AB", 0, null)]
        [InlineData(SearchMethod.Contains, false, false, "ZZ", 1, "zzz")]
        public void Search_TypedInBox_FiltersOrMovesByTheGridsSettings(SearchMethod method, bool filter, bool caseSensitive, string typed, int found, string current)
        {
            OnForm(form =>
            {
                var grid = Grid(form, Table(), g => g.Settings.SearchSettings.SearchColumns.Add("name"));
                grid.Settings.SearchSettings.SearchMethod = method;
                grid.Settings.SearchSettings.FilterWhenSearch = filter;
                grid.Settings.SearchSettings.CaseSensitive = caseSensitive;
                // An existing filter of the grid keeps all three rows. It must survive both the
                // search and the clearing that follows.
                grid.BS.Filter = "id < 10";
                var box = new TextBoxDataGridViewSearch { Location = new Point(10, 10), DataGridView = grid };
                form.Controls.Add(box);
                box.Focus();
                // Each character goes as key-down, character and key-up messages, so the box's own
                // key handling runs.
                foreach (char ch in typed)
                {
                    Ui.Send(box, WM_KEYDOWN, char.ToUpperInvariant(ch));
                    Ui.Send(box, WM_CHAR, ch);
                    Ui.Send(box, 0x101, char.ToUpperInvariant(ch));
                }

                Assert.Equal(typed, box.Text);
                // When filtering, Count equals the number of matches. When only moving, all three
                // rows stay.
                Assert.Equal(filter ? found : 3, grid.BS.Count);
                if (!filter) Assert.Equal(current, ((DataRowView)grid.BS.Current)["name"]);
                // Search, called directly, returns the number of matching rows with the same
                // settings.
                Assert.Equal(found, grid.Search(typed));

                // Clearing the text leaves the grid's own filter, and no blank row (Mono starts one
                // when the grid lands on the new row of an empty or not yet shown list).
                box.Text = "";
                Ui.Send(box, 0x101, (int)Keys.Back);
                Assert.Equal("id < 10", grid.BS.Filter);
                Assert.Equal(3, grid.BS.Count);
            });
        }

        [Fact]
        public void Search_HeaderBoxWithFooterSum_ClearedAfterNoMatch_ShowsAllRows()
        {
            OnForm(form =>
            {
                var grid = Grid(form, Table(), g =>
                {
                    g.Settings.SearchSettings.SearchColumns.Add("name");
                    var header = new FooterRow();
                    // The header row's box over name acts as a search box instead of showing a
                    // total.
                    header.Columns.Add(new ComputedColumn { DataGridColumn = "name", IsSearchColumn = true });
                    g.HeaderRows.Add(header);
                    var footer = new FooterRow();
                    footer.Columns.Add(new ComputedColumn { DataGridColumn = "amount", Operation = "Sum" });
                    g.FooterRows.Add(footer);
                });
                TextBox box = grid.HeaderRows[0].Columns[0].TextBox;
                box.Focus();
                // No name contains "apaxq", so the rows drop to zero before the text is cleared.
                foreach (char ch in "apaxq")
                {
                    Ui.Send(box, WM_KEYDOWN, char.ToUpperInvariant(ch));
                    Ui.Send(box, WM_CHAR, ch);
                    Ui.Send(box, 0x101, char.ToUpperInvariant(ch));
                }
                Assert.Equal(0, grid.BS.Count);
                // Selecting all and pressing backspace empties the box. All three rows, the footer
                // total and the original order must come back.
                box.SelectAll();
                Ui.Send(box, WM_KEYDOWN, (int)Keys.Back);
                Ui.Send(box, WM_CHAR, 8);
                Ui.Send(box, 0x101, (int)Keys.Back);
                Ui.Pump();

                Assert.Equal("", box.Text);
                Assert.Equal(3, grid.BS.Count);
                Assert.Equal("35,50", grid.FooterRows[0].Columns[0].TextBox.Text);
                // The rows are listed in their original order, skipping the new row.
                Assert.Equal(new[] { "abc", "xaby", "zzz" }, grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells["name"].FormattedValue));
            });
        }

        [Fact]
        public void Search_QuotesAndWildcardsAreText()
        {
            OnForm(form =>
            {
                var dt = Table();
                // This name holds an apostrophe and a percent sign, the characters that matter in
                // a filter expression.
                dt.Rows.Add(4, "O'Brien 50%", 1m);
                var grid = Grid(form, dt, g => g.Settings.SearchSettings.SearchColumns.Add("name"));
                // The apostrophe and the percent sign must match as literal text. "[a" matches no
                // row and must not raise an error.
                Assert.Equal(1, grid.Search("O'B"));
                Assert.Equal(1, grid.Search("50%"));
                Assert.Equal(0, grid.Search("[a"));
            });
        }

        [Fact]
        public void Search_NoColumnsChosen_FollowsTheGridsColumns_AndTheBoxUntickingOneStopsSearchingIt()
        {
            OnForm(form =>
            {
                var dt = Table();
                var grid = Grid(form, dt);
                // With no search columns chosen, the search covers the grid's columns.
                // ShouldSerializeSearchColumns is false, so that empty choice is not written into
                // designer code.
                Assert.Equal(1, grid.Search("xaby"));
                Assert.False(grid.Settings.SearchSettings.ShouldSerializeSearchColumns());
                dt.Columns.Add("note");
                dt.Rows[2]["note"] = "qq";
                // A column added to the grid after binding is searched as well, so the set of
                // columns is read at search time.
                grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "note", DataPropertyName = "note" });
                Assert.Equal(1, grid.Search("qq"));

                var box = new TextBoxDataGridViewSearch { Location = new Point(10, 10), DataGridView = grid };
                form.Controls.Add(box);
                // The click opens the box's context menu. The menu and its columns item are
                // private fields, reached by reflection.
                Ui.Raise(box.Controls.OfType<ControlLibrary2015.Buttons.VistaButton>().First(), "OnClick", EventArgs.Empty);
                var menu = (ContextMenuStrip)typeof(TextBoxDataGridViewSearch).GetField("contextMenuStrip1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
                var columns = (ToolStripMenuItem)typeof(TextBoxDataGridViewSearch).GetField("toolStripMenuItem_Columns", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
                // Clicking the item tagged "name" unticks that column, so "xaby" no longer matches
                // while the note column still does.
                columns.DropDownItems.Cast<ToolStripItem>().First(i => (string)i.Tag == "name").PerformClick();
                menu.Close();
                Assert.Equal(0, grid.Search("xaby"));
                Assert.Equal(1, grid.Search("qq"));
            });
        }

        [Fact]
        public void ColumnSettings_SettingsButtonDialog_HidesRenames_KeepsLockedColumns()
        {
            // Deletes the saved column settings, so a file left by an earlier run cannot change
            // the starting columns.
            File.Delete(Path.Combine(IOExtensions.GetSettingsFolder(), "ColumnSettings.xml"));
            OnForm(form =>
            {
                var grid = Grid(form, Table(), g =>
                {
                    // id is locked, and the settings button is placed among the grid's own child
                    // controls.
                    g.Settings.GridSettings.LockedColumns.Add("id");
                    g.Settings.GridSettings.ShowSettingsButton = true;
                });
                ScrollBarButton button = grid.Settings.GridSettings.SettingsButton;
                Assert.Contains(button, grid.Controls.Cast<Control>());

                int listed = 0;
                // Armed before the click, because PerformClick shows the dialog modally and only
                // returns after the dialog closes.
                OnDialog<Form_GridSettings>(dialog =>
                {
                    var list = (DataGridViewEx)dialog.Controls.Find("extendedDataGridView_SetariColoane", true)[0];
                    listed = list.Rows.Count;
                    using (var bitmap = new Bitmap(list.Width, list.Height))
                        list.DrawToBitmap(bitmap, new Rectangle(Point.Empty, list.Size));
                    foreach (DataRowView row in list.BS)
                    {
                        // Renames name to "Denumire" and tries to hide the locked id column.
                        if ((string)row["column_name"] == "name") row["header_text"] = "Denumire";
                        if ((string)row["column_name"] == "id") row["visible"] = false;
                    }
                    list.BS.EndEdit();
                    // The visible box is read-only: a click on it toggles it.
                    Ui.Raise(list, "OnCellClick", new DataGridViewCellEventArgs(list.Columns["Column_Ok"].Index, 1));
                    ((IButtonControl)dialog.Controls.Find("vistaButton_Salvez", true)[0]).PerformClick();
                });
                button.PerformClick();

                // One row per column of the grid, and no new row: the list is filled after binding.
                Assert.Equal(3, listed);
                Assert.Equal("Denumire", grid.Columns["name"].HeaderText);
                Assert.False(grid.Columns["name"].Visible);
                // id stays visible despite the hide request, because it is locked. The cell click
                // on row 1 is what hid name.
                Assert.True(grid.Columns["id"].Visible);
                Assert.True(grid.Columns["amount"].Visible);
            });
        }

        [Fact]
        public void Export_ColumnSets_DropHiddenColumns_AndFeedTheDialog()
        {
            OnForm(form =>
            {
                var dt = Table();
                // Each row holds the bytes of a small PNG. The text column Grid made for img is
                // swapped for an image column.
                dt.Columns.Add("img", typeof(byte[]));
                var png = new MemoryStream();
                new Bitmap(2, 2).Save(png, System.Drawing.Imaging.ImageFormat.Png);
                foreach (DataRow r in dt.Rows) r["img"] = png.ToArray();
                var grid = Grid(form, dt, g => g.Settings.ExportSettings.HiddenColumns.Add("name"));
                grid.Columns.Remove("img");
                grid.Columns.Add(new DataGridViewImageColumn { Name = "img", DataPropertyName = "img" });

                // The list fills itself only with an entry assembly, which the test host lacks.
                grid.Settings.ExportSettings.ExportColumns = new System.Collections.Generic.List<string> { "id", "name", "amount", "" };
                // The setter drops "name", which is in HiddenColumns, and the empty entry, leaving
                // only id and amount.
                Assert.Equal(new[] { "id", "amount" }, grid.Settings.ExportSettings.ExportColumns);

                string[] listed = null;
                OnDialog<Form_Export>(dialog =>
                {
                    var list = (DataGridViewEx)dialog.Controls.Find("extendedDataGridView_ExportColumns", true)[0];
                    // Each listed row reads as header text and tick state.
                    listed = list.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + "=" + r.Cells[1].Value).ToArray();
                    dialog.Close();
                });
                grid.ExportData();
                // id and amount are listed ticked under their upper-cased headers, img is listed
                // unticked because it is not in ExportColumns, and the hidden name is absent.
                Assert.Equal(new[] { "ID=True", "AMOUNT=True", "img=False" }, listed);
            });
        }

        [Fact]
        public void ProgressBarColumn_DrawsBarByValueAndPercentText()
        {
            OnForm(form =>
            {
                var dt = Table();
                dt.Columns.Add("pct", typeof(int));
                dt.Rows[0]["pct"] = 50;
                dt.Rows[1]["pct"] = 100;
                // The text column Grid made for pct is removed and replaced by a progress bar
                // column 105 pixels wide. Without a new row, only the three data rows show.
                var grid = Grid(form, dt, g => g.Columns.Remove("pct"));
                grid.AllowUserToAddRows = false;
                grid.Columns.Add(new DataGridViewProgressBarColumn { Name = "pct", DataPropertyName = "pct", Width = 105 });
                Ui.Pump();

                Rectangle half = grid.GetCellDisplayRectangle(grid.Columns["pct"].Index, 0, false);
                Rectangle full = grid.GetCellDisplayRectangle(grid.Columns["pct"].Index, 1, false);
                // A value of 50 fills the left part: a point 10 pixels in is bar colour, while one
                // 80 pixels in is not. A value of 100 reaches a point 95 pixels in.
                Assert.Equal(Color.LimeGreen.ToArgb(), Pixel(grid, half.Left + 10, half.Top + 3).ToArgb());
                Assert.NotEqual(Color.LimeGreen.ToArgb(), Pixel(grid, half.Left + 80, half.Top + 3).ToArgb());
                Assert.Equal(Color.LimeGreen.ToArgb(), Pixel(grid, full.Left + 95, full.Top + 3).ToArgb());
            });
        }

        [Fact]
        public void ProgressBarColumn_EmptyValueAndNewRow_DrawAsNull()
        {
            OnForm(form =>
            {
                var dt = Table();
                dt.Columns.Add("pct", typeof(string));
                dt.Rows[0]["pct"] = "";
                var grid = Grid(form, dt, g => g.Columns.Remove("pct"));
                grid.Columns.Add(new DataGridViewProgressBarColumn { Name = "pct", DataPropertyName = "pct", Width = 105 });
                // Row 1 is made current, so the compared rows 0, 2 and 3 all share the non-current
                // look.
                grid.BS.Position = 1;
                Ui.Pump();

                // Row 2 holds DBNull; the empty text of row 0 and the new row (3) draw as it does.
                using (var bmp = new Bitmap(grid.Width, grid.Height))
                {
                    grid.DrawToBitmap(bmp, new Rectangle(Point.Empty, grid.Size));
                    Func<int, string> cell = row =>
                    {
                        Rectangle r = grid.GetCellDisplayRectangle(grid.Columns["pct"].Index, row, false);
                        // Each cell is flattened into one string of ARGB values, row by row, so
                        // equal strings mean identical pixels.
                        return string.Concat(Enumerable.Range(0, r.Width * r.Height).Select(i => bmp.GetPixel(r.X + i % r.Width, r.Y + i / r.Width).ToArgb()));
                    };
                    Assert.Equal(cell(2), cell(0));
                    Assert.Equal(cell(2), cell(3));
                }
            });
        }

        /// <summary>
        /// Adds a DateTime column with a value only in row 0, leaving rows 1 and 2 at DBNull, and
        /// shows it through the date column instead of the text column Grid made.
        /// </summary>
        private static DataGridViewEx DateGrid(Form form, DataTable dt)
        {
            dt.Columns.Add("d", typeof(DateTime));
            dt.Rows[0]["d"] = new DateTime(2025, 12, 14);
            var grid = Grid(form, dt, g => g.Columns.Remove("d"));
            grid.Columns.Add(new DataGridViewDateTimeColumn { Name = "d", DataPropertyName = "d" });
            return grid;
        }

        [Fact]
        public void DateColumn_ShowsDdMmYyyy_EditsWithTheDateBox()
        {
            OnForm(form =>
            {
                var dt = Table();
                var grid = DateGrid(form, dt);
                // The value shows day first, with dots, and a four-digit year.
                Assert.Equal("14.12.2025", grid.Rows[0].Cells["d"].FormattedValue);

                grid.CurrentCell = grid.Rows[1].Cells["d"];
                Assert.True(grid.BeginEdit(true));
                Assert.IsType<DataGridViewDateTimeColumnEditingControl>(grid.EditingControl);
                // Text typed into the editing control is parsed day first when EndEdit commits it:
                // 25.03 becomes day 25 of month 3.
                grid.EditingControl.Text = "25.03.2025";
                Assert.True(grid.EndEdit());
                Assert.Equal(new DateTime(2025, 3, 25), dt.Rows[1]["d"]);
            });
        }

        [Fact]
        public void DateColumn_UnderAMonthFirstCulture_ReadsAndWritesItsDayFirstFormat()
        {
            OnForm(form =>
            {
                var dt = Table();
                var grid = DateGrid(form, dt);
                // The culture is switched to en-US after the grid is built. Display and parsing
                // stay day first, so 25.03 is still read as day 25 of month 3.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                Assert.Equal("14.12.2025", grid.Rows[0].Cells["d"].FormattedValue);

                grid.CurrentCell = grid.Rows[0].Cells["d"];
                Assert.True(grid.BeginEdit(true));
                grid.EditingControl.Text = "25.03.2025";
                Assert.True(grid.EndEdit());
                Assert.Equal(new DateTime(2025, 3, 25), dt.Rows[0]["d"]);
            });
        }

        /// <summary>
        /// "" clears the value. "31022024" names day 31 of month 2, which does not exist. Both
        /// store DBNull and show as empty text.
        /// </summary>
        [Theory]
        [InlineData("")]
        [InlineData("31022024")]
        public void DateColumn_EmptiedOrImpossibleDate_StoresNull(string typed)
        {
            OnForm(form =>
            {
                var dt = Table();
                var grid = DateGrid(form, dt);
                grid.CurrentCell = grid.Rows[0].Cells["d"];
                Assert.True(grid.BeginEdit(true));
                Control box = grid.EditingControl;
                // Delete clears the box before typing, and Return commits and closes the edit,
                // which the null EditingControl confirms.
                Ui.Send(box, WM_KEYDOWN, (int)Keys.Delete);
                foreach (char ch in typed)
                {
                    Ui.Send(box, WM_KEYDOWN, ch);
                    Ui.Send(box, WM_CHAR, ch);
                }
                Ui.Send(box, WM_KEYDOWN, (int)Keys.Return);

                Assert.Null(grid.EditingControl);
                Assert.Equal(DBNull.Value, dt.Rows[0]["d"]);
                Assert.Equal("", grid.Rows[0].Cells["d"].FormattedValue);
            });
        }

        /// <summary>A lookup column "cod" (codes "code=name") that writes the name into "den".</summary>
        private static DataGridViewEx LookupGrid(Form form, DataTable dt, string code0, string code1, params string[] codes)
        {
            dt.Columns.Add("cod", typeof(string));
            dt.Columns.Add("den", typeof(string));
            dt.Rows[0]["cod"] = code0;
            dt.Rows[1]["cod"] = code1;
            var list = new DataTable();
            list.Columns.Add("cod");
            list.Columns.Add("nume");
            foreach (string code in codes)
                list.Rows.Add(code.Split('='));
            var grid = Grid(form, dt, g => { g.Columns.Remove("cod"); g.Columns.Remove("den"); });
            // The column shows nume, stores cod, and copies the chosen name into den through
            // UpdateField.
            var column = new DataGridViewComboBoxColumnEx { Name = "cod", DataPropertyName = "cod", DataSource = list, ValueMember = "cod", DisplayMember = "nume", UpdateField = "den" };
            column.DataGridViewComboBox.Columns.Add(new DataGridViewTextBoxColumn { Name = "nume", DataPropertyName = "nume" });
            grid.Columns.Add(column);
            return grid;
        }

        [Fact]
        public void LookupColumn_ShowsName_EnterInOpenListWritesCodeAndUpdateField()
        {
            OnForm(form =>
            {
                var dt = Table();
                var grid = LookupGrid(form, dt, "1", "9", "1=Ana", "3=Cristi");
                Assert.Equal("Ana", grid.Rows[0].Cells["cod"].FormattedValue);
                // Code 9 is not in the list, so its cell shows the raw code instead of a name.
                Assert.Equal("9", grid.Rows[1].Cells["cod"].FormattedValue);

                grid.CurrentCell = grid.Rows[2].Cells["cod"];
                Assert.True(grid.BeginEdit(true));
                var combo = Assert.IsType<DataGridViewComboBoxExEditingControl>(grid.EditingControl);
                combo.ShowPopup();
                // The second list item (code 3) is chosen in the open popup. Enter then writes its
                // code into cod and its name into den.
                combo.DataGridViewComboBox.BS.Position = 1;
                Ui.Send(combo, WM_KEYDOWN, (int)Keys.Return);
                Assert.True(grid.EndEdit());
                Assert.Equal("3", dt.Rows[2]["cod"]);
                Assert.Equal("Cristi", dt.Rows[2]["den"]);
                Assert.Equal("Cristi", grid.Rows[2].Cells["cod"].FormattedValue);
            });
        }

        /// <summary>Enter on the list just opened keeps the row's item; a typed name writes its code and name.</summary>
        [Theory]
        [InlineData("", "A", "Ana")]
        [InlineData("bau", "B", "Bau")]
        public void LookupColumn_EnterOnOpenListOrTypedName_WritesThatItem(string typed, string code, string name)
        {
            // With "", Enter on the freshly opened list keeps the row's current item A. With
            // "bau", the typed text picks B by its name, regardless of case.
            OnForm(form =>
            {
                var dt = Table();
                var grid = LookupGrid(form, dt, "A", "C", "A=Ana", "B=Bau", "C=Cristi", "D=Dan");
                grid.CurrentCell = grid.Rows[0].Cells["cod"];
                Assert.True(grid.BeginEdit(true));
                var combo = (DataGridViewComboBoxExEditingControl)grid.EditingControl;
                if (typed == "") combo.ShowPopup();
                foreach (char ch in typed)
                {
                    Ui.Send(combo, WM_KEYDOWN, char.ToUpperInvariant(ch));
                    Ui.Send(combo, WM_CHAR, ch);
                }
                Ui.Send(combo, WM_KEYDOWN, (int)Keys.Return);
                Assert.True(grid.EndEdit());
                // The list still holds all four items after the edit, so typing did not leave it
                // filtered.
                Assert.Equal(4, combo.DataGridViewComboBox.Rows.Count);
                Assert.Equal(code, dt.Rows[0]["cod"]);
                Assert.Equal(name, dt.Rows[0]["den"]);
            });
        }

        [Fact]
        public void CheckAllHeader_SetsEveryBoundRow_AndBack()
        {
            OnForm(form =>
            {
                var dt = Table();
                dt.Columns.Add("ok", typeof(bool));
                foreach (DataRow r in dt.Rows) r["ok"] = false;
                var grid = Grid(form, dt, g => g.Columns.Remove("ok"));
                var column = new DataGridViewCheckBoxColumnEx { Name = "ok", DataPropertyName = "ok" };
                // Showing the header check box makes the column place its CheckBox among the
                // grid's controls once the column is added.
                var header = (DataGridViewCheckBoxColumnHeaderCell)column.HeaderCell;
                header.ShowHeaderCheckBox = true;
                grid.Columns.Add(column);
                Assert.Contains(column.CheckBox, grid.Controls.Cast<Control>());

                // A click on the header box checks every row by default.
                Ui.Raise(column.CheckBox, "OnClick", EventArgs.Empty);
                Assert.All(dt.Rows.Cast<DataRow>(), r => Assert.True((bool)r["ok"]));
                // A second click clears every row again.
                Ui.Raise(column.CheckBox, "OnClick", EventArgs.Empty);
                Assert.All(dt.Rows.Cast<DataRow>(), r => Assert.False((bool)r["ok"]));
            });
        }

        [Fact]
        public void SpacerColumn_ShownWhileAColumnFills_AndNoScrollbar()
        {
            OnForm(form =>
            {
                var dt = Table();
                var grid = Grid(form, dt, g => g.UseScrollBarHelperColumn = true);
                // UseScrollBarHelperColumn adds exactly one helper column. It stays hidden until
                // some column is set to fill.
                DataGridViewColumn helper = grid.Columns.OfType<DataGridViewScrollBarHelperColumn>().Single();
                Assert.False(helper.Visible);
                grid.Columns["name"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                Assert.True(helper.Visible);
                // Twenty more rows, 23 in all, overflow the 200-pixel grid, and the helper hides
                // again.
                for (int i = 0; i < 20; i++) dt.Rows.Add(10 + i, "r", 1m);
                Ui.Pump();
                Assert.False(helper.Visible);
            });
        }

        [Fact]
        public void ScrollBarButtons_SitOverTheScrollbar_TopAndBottom()
        {
            OnForm(form =>
            {
                ScrollBarButton top = new ScrollBarButton(), bottom = new ScrollBarButton { ButtonAlignment = ScrollBarButtonAlignment.Bottom };
                var grid = Grid(form, Table(), g => { g.ScrollBarButtons.Add(top); g.ScrollBarButtons.Add(bottom); });
                int clicks = 0;
                top.Click += (s, e) => clicks++;
                int width = grid.ClientSize.Width, bar = grid.Controls.OfType<VScrollBar>().First().Width;
                // For a 17-pixel bar, the top button is 18 pixels wide and 21 high, starting 18
                // pixels from the right client edge. The bottom button ends 21 pixels above the
                // client bottom.
                Assert.Equal(new Rectangle(width - bar - 1, 0, bar + 1, bar + 4), top.Bounds);
                Assert.Equal(new Rectangle(width - bar - 1, grid.ClientSize.Height - bar - 4, bar + 1, bar + 4), bottom.Bounds);
                top.PerformClick();
                Assert.Equal(1, clicks);
            });
        }

        [Fact]
        public void SortExtender_HeaderClickSortsBySortColumnThenBasicSort()
        {
            OnForm(form =>
            {
                var dt = Table();
                dt.Columns.Add("name_sort", typeof(string));
                // name_sort holds 3, 1 and 2, so sorting by it puts xaby first, unlike sorting by
                // name.
                dt.Rows[0]["name_sort"] = "3";
                dt.Rows[1]["name_sort"] = "1";
                dt.Rows[2]["name_sort"] = "2";
                var grid = Grid(form, dt);
                var sorter = new SortExtender();
                sorter.SetSortColumn(grid.Columns["name"], "name_sort");
                sorter.SetBasicSortColumn(grid, "id");
                Assert.Same(sorter, grid.SortExtender);

                // A left click on the header row (index -1) of the name column.
                var click = new DataGridViewCellMouseEventArgs(grid.Columns["name"].Index, -1, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Ui.Raise(grid, "OnColumnHeaderMouseClick", click);
                // The mapped column is sorted ascending, and the basic sort column id is appended
                // as a tie-breaker.
                Assert.Equal("name_sort ASC, id", grid.BS.Sort);
                Assert.Equal("xaby", ((DataRowView)grid.BS[0])["name"]);
                Ui.Raise(grid, "OnColumnHeaderMouseClick", click);
                Assert.Equal("name_sort DESC, id", grid.BS.Sort);
                Assert.Equal(SortOrder.Descending, grid.Columns["name"].HeaderCell.SortGlyphDirection);

                // An empty value removes the mapping: the column sorts by its own field.
                sorter.SetSortColumn(grid.Columns["name"], "");
                Assert.Equal("", sorter.GetSortColumn(grid.Columns["name"]));
                Ui.Raise(grid, "OnColumnHeaderMouseClick", click);
                // With the mapping removed, name sorts by its own field, again ascending with id
                // appended.
                Assert.Equal("name ASC, id", grid.BS.Sort);
            });
        }

        [Fact]
        public void BindingSourceEx_SortChangingCancels_SortChangedFollows()
        {
            var bs = new BindingSourceEx(Table(), "");
            int changed = 0;
            // Any sort that ends in DESC is refused.
            bs.SortChanging += (s, e) => e.Cancel = e.NewSort.EndsWith("DESC");
            bs.SortChanged += (s, e) => changed++;
            bs.Sort = "name DESC";
            // The refused sort leaves no sort (null or ""), and SortChanged is not raised.
            Assert.Equal("", bs.Sort ?? "");
            Assert.Equal(0, changed);
            bs.Sort = "amount ASC";
            Assert.Equal("amount ASC", bs.Sort);
            Assert.Equal(1, changed);
            // While the event is suppressed, setting a sort leaves the counter at 1.
            bs.SuspendSortChangedEvent = true;
            bs.Sort = "id ASC";
            Assert.Equal(1, changed);
        }

        [Fact]
        public void BindingSourceEx_HeaderClickSortRaisesSortEvents_RefusedSortHolds()
        {
            OnForm(form =>
            {
                var dt = Table();
                var grid = Grid(form, dt);
                new SortExtender().SetBasicSortColumn(grid, "id");
                var bs = new BindingSourceEx(dt, "");
                string changing = "";
                int changed = 0;
                // Records every proposed sort and refuses any that starts with amount.
                bs.SortChanging += (s, e) => { changing += e.NewSort + ";"; e.Cancel = e.NewSort.StartsWith("amount"); };
                bs.SortChanged += (s, e) => changed++;
                grid.DataSource = bs;
                foreach (string column in new[] { "name", "amount" })
                {
                    int index = grid.Columns[column].Index;
                    Ui.Raise(grid, "OnColumnHeaderMouseClick", new DataGridViewCellMouseEventArgs(index, -1, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)));
                }

                // Both header clicks proposed a sort with id appended. Only the name sort was kept
                // and reported once.
                Assert.Equal("name ASC, id;amount ASC, id;", changing);
                Assert.Equal(1, changed);
                Assert.Equal("name ASC, id", bs.Sort);
            });
        }

        [Fact]
        public void GridToBitmap_WritesTheVisibleClientArea()
        {
            OnForm(form =>
            {
                var grid = Grid(form, Table());
                grid.LookAndFeel.DrawColor = Color.LightYellow;
                // Row 2 is current, so row 0 shows plain DrawColor in the saved image.
                grid.BS.Position = 2;
                string file = Path.Combine(Path.GetTempPath(), "GridTests.bmp");
                grid.DataGridViewToBitmap(file);
                using (var bmp = new Bitmap(file))
                {
                    // The file covers the visible client area only, matching ClientSize.
                    Assert.Equal(grid.ClientSize, bmp.Size);
                    Point cell = Cell(grid, "name", 0);
                    Assert.Equal(Color.LightYellow.ToArgb(), bmp.GetPixel(cell.X, cell.Y).ToArgb());
                }
                File.Delete(file);
            });
        }

        [Fact]
        public void SelectionColor_ConvertsFromAndToText()
        {
            var converter = new TypeConverter_SelectionColor();
            // "Red;Blue" splits into Color1 and Color2.
            var color = (SelectionColor)converter.ConvertFrom(null, CultureInfo.InvariantCulture, "Red;Blue");
            Assert.Equal(Color.Red, color.Color1);
            Assert.Equal(Color.Blue, color.Color2);
            // == compares both colours, so a pair with a different second colour is not equal.
            Assert.True(color == new SelectionColor(Color.Red, Color.Blue));
            Assert.False(color == new SelectionColor(Color.Red, Color.Red));
            Assert.Equal("Red;Blue", converter.ConvertTo(null, CultureInfo.InvariantCulture, color, typeof(string)));
            // A single name has no second part, so parsing throws IndexOutOfRangeException.
            Assert.Throws<IndexOutOfRangeException>(() => converter.ConvertFrom(null, CultureInfo.InvariantCulture, "Red"));
        }
    }
}
