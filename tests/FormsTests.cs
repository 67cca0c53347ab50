/*
 * Drives the library's forms, dialogs and controls through xUnit tests, reaching designer fields
 * and protected handlers by reflection through F and Call. Modal dialogs are handled by WhenOpen,
 * which arms a polling timer before the blocking Show, ShowDialog or ExportData call, so that the
 * timer's tick, run by the dialog's own message loop, finds the dialog and clicks or keys it. Grid
 * and Fruits build a designer-style grid over a small keyed table that most grid tests share, and
 * Draderex wraps the same table in the toolbar control. Every test sits in the "UI" collection, so
 * xUnit runs them one after another rather than in parallel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using ControlLibrary2015.Buttons;
using ControlLibrary2015.ComboBoxes;
using ControlLibrary2015.Datagrids;
using ControlLibrary2015.DESIGN;
using ControlLibrary2015.Forms;
using ControlLibrary2015.Helpers;
using ControlLibrary2015.UserControls;
using ControlLibrary2015.Xml;
using Xunit;
using BoxButtons = ControlLibrary2015.Forms.Form_MessageBox.MessageBoxButtons;
using DefaultButton = ControlLibrary2015.Forms.Form_MessageBox.MessageBoxDefaultButton;

namespace ControlLibrary2015.Tests
{
    /// <summary>
    /// The forms' jobs through the library's own classes.
    /// </summary>
    [Collection("UI")]
    public class FormsTests
    {
        /// <summary>
        /// GetField and GetMethod need these flags to find private, protected and public instance
        /// members alike: designer fields such as "lbl_Title" are private and handlers such as
        /// OnKeyUp are protected.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>
        /// Looks the field up on the owner's runtime type and casts it to T. A private field
        /// declared only on a base class is not found this way. A wrong name makes GetField return
        /// null and the call throw NullReferenceException, and a wrong T throws
        /// InvalidCastException.
        /// </summary>
        private static T F<T>(object owner, string field) => (T)owner.GetType().GetField(field, Any).GetValue(owner);

        /// <summary>
        /// Finds the overload on the given type whose parameter types equal the runtime types of
        /// args: a boxed Keys.Escape matches ProcessDialogKey(Keys) and EventArgs.Empty matches an
        /// EventArgs parameter. Invoke on a virtual method still dispatches to the owner's
        /// override, so a protected handler named on Control runs the derived behaviour. A null
        /// argument throws at a.GetType().
        /// </summary>
        private static object Call(object owner, Type type, string method, params object[] args) =>
            type.GetMethod(method, Any, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(owner, args);

        /// <summary>Runs body on a shown form; an exception raised in the message loop fails the test.</summary>
        private static void OnForm(string name, Action<Form> body)
        {
            // Every OnForm test gets the same 600 by 400 size. The export tests pass a name made
            // unique with a fresh GUID.
            Ui.OnForm(new Size(600, 400), body, name);
        }

        /// <summary>Once a modal T is open, act on it (the user's click or key).</summary>
        private static void WhenOpen<T>(Action<T> act) where T : Form
        {
            // A Windows Forms timer ticks on the UI thread inside whatever loop is pumping,
            // including the nested loop of a modal dialog. Polling every 100 ms therefore lets the
            // test act after the caller's blocking call has started.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Only a visible instance of T counts, so a hidden dialog still listed in
                // OpenForms is passed over until the real one shows.
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                // Until the dialog appears the tick does nothing and the timer keeps polling.
                if (dialog == null) return;
                // Disposing the timer first stops further ticks, so the action runs once even if
                // it pumps messages or opens another dialog. A WhenOpen nested inside act arms a
                // separate timer of its own.
                timer.Dispose();
                // A failing action closes the dialog before rethrowing, so the modal loop ends and
                // the blocking Show call returns instead of leaving the test hanging.
                try { act(dialog); }
                catch { dialog.Close(); throw; }
            };
            // Started before the caller's blocking call, so the first tick can only come once that
            // call pumps messages.
            timer.Start();
        }

        private static void PumpUntil(Func<bool> done)
        {
            // Bounded at 100 rounds: if done never turns true the loop still ends, and the
            // assertions after it report the failure.
            for (int i = 0; i < 100 && !done(); i++) Ui.Pump();
        }

        /// <summary>A grid as the designer builds it (columns between BeginInit and EndInit).</summary>
        private static DataGridViewEx Grid(Form form, DataTable table, bool settingsButton = false)
        {
            var grid = new DataGridViewEx();
            ((System.ComponentModel.ISupportInitialize)grid).BeginInit();
            grid.Name = "g";
            grid.Dock = DockStyle.Fill;
            // With automatic columns off, only the columns added below appear: one text column per
            // table column, bound by name through DataPropertyName, for example "c1" and "c2" for
            // Fruits.
            grid.AutoGenerateColumns = false;
            foreach (DataColumn column in table.Columns)
                grid.Columns.Add(new DataGridViewTextBoxColumn { Name = column.ColumnName, HeaderText = column.ColumnName, DataPropertyName = column.ColumnName });
            // Every caller in this class leaves settingsButton at its default false.
            grid.Settings.GridSettings.ShowSettingsButton = settingsButton;
            // The grid joins the form while initialization is still open, in the same order as
            // designer code.
            form.Controls.Add(grid);
            ((System.ComponentModel.ISupportInitialize)grid).EndInit();
            // The data source is set after EndInit, so the columns already exist when binding
            // starts.
            grid.DataSource = table;
            return grid;
        }

        private static DataTable Fruits()
        {
            // c1 is the int primary key, which lets later tests use Rows.Find(1) and lets a typed
            // key 1 collide with Banana's row.
            var table = new DataTable("Fructe");
            table.Columns.Add("c1", typeof(int));
            table.Columns.Add("c2", typeof(string));
            table.PrimaryKey = new[] { table.Columns[0] };
            table.Rows.Add(1, "Banana");
            table.Rows.Add(2, "Apple");
            // AcceptChanges marks both rows Unchanged. A later Delete on one of them then leaves
            // it in the table as Deleted, whereas an Added row would be removed outright.
            table.AcceptChanges();
            return table;
        }

        // The default button gets the focus (Enter) and Escape answers as Renunt/Nu.
        [Theory]
        [InlineData(BoxButtons.DaNu, DefaultButton.NotSet, "btn_No", DialogResult.No, DialogResult.No)]
        [InlineData(BoxButtons.DaNuRenunt, DefaultButton.NotSet, "btn_No", DialogResult.No, DialogResult.Cancel)]
        [InlineData(BoxButtons.AcceptRenunt, DefaultButton.Renunt, "btn_No", DialogResult.No, DialogResult.No)]
        [InlineData(BoxButtons.Accept, DefaultButton.Accept, "btn_Yes", DialogResult.Yes, DialogResult.Yes)]
        public void MessageBox_default_button_and_escape(BoxButtons buttons, DefaultButton defaultButton, string focused, DialogResult enter, DialogResult escape)
        {
            // Each case opens the box twice on the same form. The first time it clicks the focused
            // control; the second time it sends Escape. For example, DaNuRenunt without a default
            // has btn_No focused, answering No, while Escape answers Cancel.
            OnForm("F", form =>
            {
                string active = null;
                // Records the name of the focused control before pressing it through
                // IButtonControl, so the test checks both which button holds the focus and what it
                // returns.
                WhenOpen<Form_MessageBox>(box => { active = box.ActiveControl.Name; ((IButtonControl)box.ActiveControl).PerformClick(); });
                // Show blocks in its modal loop until the timer's action closes the box, then
                // returns the DialogResult that is compared.
                Assert.Equal(enter, Form_MessageBox.Show(form, "Salvati?", "T", buttons, defaultButton, ESVGImage.Question));
                Assert.Equal(focused, active);

                // ProcessDialogKey is protected on Form, so it is reached through Call with the
                // Escape key boxed as Keys.
                WhenOpen<Form_MessageBox>(box => Call(box, typeof(Form), "ProcessDialogKey", Keys.Escape));
                Assert.Equal(escape, Form_MessageBox.Show(form, "Salvati?", "T", buttons, defaultButton, ESVGImage.Question));
            });
        }

        [Fact]
        public void MessageBox_grows_to_a_long_text()
        {
            Ui.Run(() =>
            {
                // Neither box is ever shown, so the comparisons use the sizes the constructors
                // leave.
                using (var small = new Form_MessageBox("Da?", "T", BoxButtons.Accept))
                using (var big = new Form_MessageBox(string.Join("\n", Enumerable.Repeat("Un rand de text destul de lung pentru caseta", 12)), "T", BoxButtons.Accept))
                {
                    // Twelve lines of text joined with "\n" must make the box both taller and
                    // wider than the one-word box.
                    Assert.True(big.ClientSize.Height > small.ClientSize.Height);
                    Assert.True(big.ClientSize.Width > small.ClientSize.Width);
                }
            });
        }

        // Own title bar, hidden maximize button, Escape closes.
        [Fact]
        public void BaseEx_title_maximize_box_and_escape()
        {
            Ui.Run(() =>
            {
                var form = new Form_BaseEx { Text = "Titlu", MaximizeBox = false };
                Ui.Show(form);
                // The form's Text must reach the private title label.
                Assert.Equal("Titlu", F<Label>(form, "lbl_Title").Text);
                Assert.False(F<VistaButton>(form, "btn_Maximize").Visible);
                // OnKeyUp is called directly with Escape. Closing a shown, non-modal form disposes
                // it, which IsDisposed checks.
                Call(form, typeof(Form_BaseEx), "OnKeyUp", new KeyEventArgs(Keys.Escape));
                Ui.Pump();
                Assert.True(form.IsDisposed);
            });
        }

        // The MDI client takes the form's colour, and Escape closes by default.
        [Fact]
        public void Base_mdi_colour_and_escape()
        {
            Ui.Run(() =>
            {
                var form = new Form_Base { IsMdiContainer = true, BackColor = Color.Red };
                Ui.Show(form);
                // WinForms adds an MdiClient when IsMdiContainer is true. Single() also asserts
                // that there is exactly one, and its colour must follow the form's red BackColor.
                Assert.Equal(Color.Red, form.Controls.OfType<MdiClient>().Single().BackColor);
                // The initializer leaves CloseOnEscape unset, so true here is its default.
                Assert.True(form.CloseOnEscape);
                Call(form, typeof(Form_Base), "OnKeyUp", new KeyEventArgs(Keys.Escape));
                Ui.Pump();
                Assert.True(form.IsDisposed);
            });
        }

        // The keyboard opens under the field without taking its focus, and its keys type into it.
        [Fact]
        public void VirtualKeyboard_shows_under_the_field_and_types()
        {
            OnForm("F", form =>
            {
                var field = new TextBox { Location = new Point(100, 200), Width = 150 };
                form.Controls.Add(field);
                field.Focus();
                Form_VirtualKeyboard.ShowKeyboard(field, Form_VirtualKeyboard.KeyboardFormat.FullKeyboard, Form_VirtualKeyboard.KeyboardPreferredPosition.BottomLeft, null, true);
                Ui.Pump();
                var keyboard = Application.OpenForms.OfType<Form_VirtualKeyboard>().Single();
                // The field is a direct child of the form, so its Bounds are in the form's client
                // coordinates, and RectangleToScreen turns them into the screen rectangle whose
                // bottom-left corner must equal the keyboard's Location.
                Rectangle bounds = form.RectangleToScreen(field.Bounds);
                Assert.Equal(new Point(bounds.Left, bounds.Bottom), keyboard.Location);
                Assert.True(keyboard.Visible);
                // Showing the keyboard must leave the focus on the field.
                Assert.True(field.Focused);

                // The expected "5q-" traces as: 5, then q in lower case, then Shift and Minus,
                // whose character BackSpace removes, then the final Minus typing "-".
                foreach (string key in new[] { "vistaButton_Digit_5", "vistaButton_Letter_Q", "vistaButton_Shift", "vistaButton_Digit_Minus", "vistaButton_BackSpace", "vistaButton_Digit_Minus" })
                    F<VistaButton>(keyboard, key).PerformClick();
                Assert.Equal("5q-", field.Text);

                // HideKeyboard only hides the window, so the test still owns and disposes the
                // instance.
                Form_VirtualKeyboard.HideKeyboard(true);
                Assert.False(keyboard.Visible);
                keyboard.Dispose(); // the shared keyboard belongs to this test's thread
            });
        }

        // Each format writes the grid's rows; TAB is a tab, a quote inside a value is doubled; a missing file viewer does not fail the export.
        [Theory]
        [InlineData("TXT", "TAB", "c1\tc2|\"1\"\t\"Banana\"|\"2\"\t\"Apple\"|\"3\"\t\"Mar \"\"Ionatan\"\"\"")]
        [InlineData("XML", null, "<c2>Apple</c2>")]
        [InlineData("XLS", null, "Apple")]
        public void Export_writes_each_format(string format, string delimiter, string expected)
        {
            // The temporary path ends in the lower-cased format, giving ".txt", ".xml" or ".xls",
            // and a GUID keeps runs from sharing a file.
            string file = Path.Combine(Path.GetTempPath(), "export_" + Guid.NewGuid().ToString("N") + "." + format.ToLower());
            OnForm("FE" + Guid.NewGuid().ToString("N"), form =>
            {
                DataTable fruits = Fruits();
                // A third row carries embedded quotes. The TXT case expects Mar "Ionatan" written
                // as "Mar ""Ionatan""" inside its own quotes.
                fruits.Rows.Add(3, "Mar \"Ionatan\"");
                DataGridViewEx grid = Grid(form, fruits);
                // Both table columns are listed for export.
                grid.Settings.ExportSettings.ExportColumns.AddRange(new[] { "c1", "c2" });
                WhenOpen<Form_Export>(dialog =>
                {
                    var formats = F<ComboBoxMultiColumn>(dialog, "multiColumnComboboxEx_Format");
                    formats.SelectedValue = format;
                    // Setting SelectedValue in code does not raise SelectionChangeCommitted, which
                    // WinForms raises only for user picks. The protected handler is therefore
                    // invoked so the dialog reacts as if the user chose the format.
                    Call(formats, typeof(ComboBox), "OnSelectionChangeCommitted", EventArgs.Empty);
                    // Only the TXT case sets a delimiter, "TAB", which gives the tab-separated
                    // lines expected.
                    if (delimiter != null) F<ComboBoxMultiColumn>(dialog, "multiColumnComboboxEx_DelimitatorColoane").SelectedValue = delimiter;
                    F<Control>(dialog, "txt_Fisier").Text = file;
                    F<VistaButton>(dialog, "vistaButton_Accept").PerformClick();
                });
                // ExportData blocks until the timer's action accepts the dialog. The file is read
                // only after OnForm has returned.
                grid.ExportData();
            });
            string text;
            // The XLS check opens the workbook with NPOI and reads sheet 0, row index 2, cell
            // index 1, where "Apple" is expected. The other formats are joined line by line with
            // "|", matching the TXT expectation.
            if (format == "XLS")
                using (var stream = File.OpenRead(file))
                    text = new NPOI.HSSF.UserModel.HSSFWorkbook(stream).GetSheetAt(0).GetRow(2).GetCell(1).StringCellValue;
            else
                text = string.Join("|", File.ReadAllLines(file));
            // The file is deleted before asserting, so a failed Contains does not leave it behind.
            File.Delete(file);
            Assert.Contains(expected, text);
        }

        // O.1: a blank file name gets the dialog's own message and the dialog stays open.
        [Fact]
        public void Export_with_a_blank_file_name_asks_for_one()
        {
            string message = null;
            OnForm("FE" + Guid.NewGuid().ToString("N"), form =>
            {
                DataGridViewEx grid = Grid(form, Fruits());
                WhenOpen<Form_Export>(dialog =>
                {
                    // Armed inside the export dialog's action because the message box opens
                    // modally within the Accept click, and only its loop will run the new timer's
                    // tick.
                    WhenOpen<Form_MessageBox>(box => { message = F<Label>(box, "lbl_Message").Text; F<VistaButton>(box, "btn_Yes").PerformClick(); });
                    // A single space must count as blank.
                    F<Control>(dialog, "txt_Fisier").Text = " ";
                    F<VistaButton>(dialog, "vistaButton_Accept").PerformClick();
                    // After the message box is dismissed the export dialog is still open. The test
                    // then closes it itself so that ExportData returns.
                    Assert.True(dialog.Visible);
                    dialog.Close();
                });
                grid.ExportData();
            });
            Assert.Equal("Completati numele fisierului!", message);
        }

        // Search text in the grid; exact mode needs the whole value.
        [Theory]
        [InlineData(false, 1)]
        [InlineData(true, 0)]
        public void Cautare_finds_text_in_the_grid(bool exact, int hits)
        {
            OnForm("F", form =>
            {
                DataGridViewEx grid = Grid(form, Fruits());
                // Position 1 starts on Apple. The non-exact search finds only Banana, since it
                // contains "ana", and moves to 0. The exact search finds nothing, so the position
                // stays at 1.
                grid.BS.Position = 1;
                // The search reads each cell on the grid's own thread.
                var threads = new HashSet<Thread>();
                // Each CellFormatting call records its thread. The final assertion requires that
                // set to hold only the test's own thread.
                grid.CellFormatting += (s, e) => threads.Add(Thread.CurrentThread);
                using (var search = new Form_Cautare(grid))
                {
                    search.Show(form);
                    Ui.Pump();
                    F<CheckBox>(search, "checkBox_CautareExacta").Checked = exact;
                    F<ComboBox>(search, "comboBox_TextToSearch").Text = "ana";
                    F<Button>(search, "btn_Cauta").PerformClick();
                    // Waits, bounded, until the search writes its result into label_Info.
                    PumpUntil(() => F<Label>(search, "label_Info").Text != "");
                    // Zero hits must read "Nici un rezultat"; otherwise the label reads the count
                    // followed by " elemente", for example "1 elemente".
                    Assert.Equal(hits == 0 ? "Nici un rezultat" : hits + " elemente", F<Label>(search, "label_Info").Text);
                    Assert.Equal(hits, F<ListView>(search, "listView_Rezultate").Items.Count);
                    Assert.Equal(exact ? 1 : 0, grid.BS.Position);
                    Assert.Equal(new[] { Thread.CurrentThread }, threads);
                }
            });
        }

        [Fact]
        public void Cautare_a_click_while_the_stopped_search_still_ends_is_ignored()
        {
            OnForm("F", form =>
            {
                DataGridViewEx grid = Grid(form, Fruits());
                using (var search = new Form_Cautare(grid))
                {
                    search.Show(form);
                    Ui.Pump();
                    F<ComboBox>(search, "comboBox_TextToSearch").Text = "ana";
                    Button button = F<Button>(search, "btn_Cauta");
                    button.PerformClick();
                    // Three clicks in a row. BackgroundWorker throws InvalidOperationException if
                    // RunWorkerAsync is called while it is busy, so the test passes only if the
                    // later clicks neither throw nor leave the worker running.
                    button.PerformClick();
                    button.PerformClick();
                    var worker = F<System.ComponentModel.BackgroundWorker>(search, "backgroundWorker_Find");
                    PumpUntil(() => !worker.IsBusy);
                    Assert.False(worker.IsBusy);
                }
            });
        }

        [Fact]
        public void DataSourceView_shows_an_object_list()
        {
            OnForm("F", form =>
            {
                using (var view = new Form_DataSourceView(new BindingSource { DataSource = new List<Point> { new Point(1, 2), new Point(3, 4) } }, "Sursa"))
                {
                    view.Show(form);
                    Ui.Pump();
                    // Two Point items in the BindingSource must be counted as "2 inregistrari".
                    Assert.Equal("2 inregistrari", F<ToolStripItem>(view, "lbl_Info").Text);
                }
            });
        }

        // The record count and the data errors of a shown source.
        [Fact]
        public void DataSourceView_counts_rows_and_keeps_data_errors()
        {
            OnForm("F", form =>
            {
                using (var view = new Form_DataSourceView(Fruits(), "Sursa"))
                {
                    view.Show(form);
                    Ui.Pump();
                    Assert.Equal("2 inregistrari", F<ToolStripItem>(view, "lbl_Info").Text);
                    var grid = F<DataGridViewEx>(view, "dataGridViewEx_SourceView");
                    // "abc" typed into c1, an int column, cannot be stored. After EndEdit the
                    // view's errors list must hold an entry.
                    grid.CurrentCell = grid[0, 0];
                    grid.BeginEdit(true);
                    grid.EditingControl.Text = "abc";
                    grid.EndEdit();
                    Assert.NotEmpty(F<List<string>>(view, "errors"));
                }
            });
        }

        // ExtraInfo beside the table, the column filter, DBNull shown in red.
        [Fact]
        public void CollectionVisualizer_extra_info_filter_and_dbnull()
        {
            var data = new DataSet();
            DataTable table = data.Tables.Add("T");
            table.Columns.Add("nume");
            table.Columns.Add("varsta", typeof(int));
            table.Rows.Add("Ana", DBNull.Value);
            // A second table named ExtraInfo sits beside T, and T's only row has DBNull in its int
            // column varsta.
            data.Tables.Add("ExtraInfo").Columns.Add("property");
            OnForm("F", form =>
            {
                using (var view = new Form_CustomCollectionVisualizer(data))
                {
                    view.Show(form);
                    Ui.Pump();
                    var grid = F<DataGridViewEx>(view, "dataGridViewEx_Data");
                    // With ExtraInfo present the side panel must be visible, and the grid must be
                    // bound to the same T instance.
                    Assert.True(F<Panel>(view, "panel_ExtraInfo").Visible);
                    Assert.Same(table, grid.DataTable);
                    Assert.Equal("DBNull", grid[1, 0].FormattedValue);
                    // The filter text "num" must keep nume visible and hide varsta.
                    F<Control>(view, "txt_FiltreazaColoane").Text = "num";
                    Assert.False(grid.Columns["varsta"].Visible);
                    Assert.True(grid.Columns["nume"].Visible);
                }
            });
        }

        // The debug window and debug.log; DEBUG.Log feeds one shared window.
        [Fact]
        public void Debug_logs_to_window_and_file()
        {
            Ui.Run(() =>
            {
                // Takes the current size of debug.log in the working directory, or 0 if the file
                // is absent, so the test only needs the log to grow.
                long before = File.Exists("debug.log") ? new FileInfo("debug.log").Length : 0;
                using (var debug = new Form_Debug())
                {
                    // The class and method arguments must appear in the window's text joined as
                    // "Clasa.Metoda".
                    debug.Log("mesaj", "Clasa", "Metoda", false, true);
                    Assert.Contains("ORIGIN: Clasa.Metoda", F<RichTextBox>(debug, "richTextBox1").Text);
                }
                // Checked after disposal, since the file must have grown once the call returned.
                Assert.True(new FileInfo("debug.log").Length > before);

                // Given only a message, the origin must come from the calling test. The first
                // Form_Debug was never shown, so Single() must find exactly the one shared window.
                DEBUG.Log("din test");
                Form_Debug shared = Application.OpenForms.OfType<Form_Debug>().Single();
                Assert.Contains("ORIGIN: FormsTests.Debug_logs_to_window_and_file", F<RichTextBox>(shared, "richTextBox1").Text);
                // Closed so that no shared window stays open.
                shared.Close();
            });
        }

        // The error dialogs.
        [Theory]
        [InlineData("", false)]
        [InlineData("System.Exception: detalii", true)]
        public void Error_dialogs_details_and_accept(string details, bool hasDetails)
        {
            Ui.Run(() =>
            {
                using (var dialog = new Form_ShowError("Nu s-a salvat", details, "Eroare", SystemIcons.Error))
                {
                    Ui.Show(dialog);
                    Assert.Equal("Nu s-a salvat", F<Label>(dialog, "label_Message").Text);
                    var button = F<VistaButton>(dialog, "vistaButton_Details");
                    Assert.Equal(hasDetails, button.Visible);
                    // With details the click must leave the dialog 450 pixels tall. With empty
                    // details the button is hidden, and its click must leave any other height.
                    button.PerformClick();
                    Assert.Equal(hasDetails, dialog.Height == 450);
                }
                using (var host = new Form())
                {
                    Ui.Show(host);
                    WhenOpen<Form_Exception>(box => F<VistaButton>(box, "btn_Accept").PerformClick());
                    // The Accept button on Form_Exception is expected to end the dialog with
                    // DialogResult.Cancel.
                    Assert.Equal(DialogResult.Cancel, new Form_Exception().ShowDialog(host));
                }
            });
        }

        /// <summary>The toolbar over its grid, bound to table, on a shown form.</summary>
        private static DRADEREXControlEx Draderex(Form form, DataTable table)
        {
            var control = new DRADEREXControlEx { Dock = DockStyle.Fill };
            form.Controls.Add(control);
            // The table is bound to the grid inside the control, not to the control itself.
            control.DataGridView.DataSource = table;
            Ui.Pump();
            return control;
        }

        // Add/save, modify/cancel, delete with confirmation on a bound grid.
        [Fact]
        public void Draderex_add_save_cancel_and_delete()
        {
            OnForm("F", form =>
            {
                DataTable table = Fruits();
                DRADEREXControlEx control = Draderex(form, table);
                DRADEREXControl toolbar = control.DRADEREXControl;
                var saved = new List<string>();
                // Each save is recorded as the operation name plus the c2 value of the row, for
                // example "Salvare:Cherry".
                toolbar.SaveData += e => saved.Add(e.Operatie + ":" + e.Data["c2"]);

                // Add enters edit mode and turns the edit button into the save button, "&Salvez".
                toolbar.ButtonAdd.PerformClick();
                Assert.True(toolbar.InEditMode);
                Assert.Equal("&Salvez", toolbar.ButtonEdit.Text);
                var row = (DataRowView)control.DataGridView.BS.Current;
                row["c1"] = 3;
                row["c2"] = "Cherry";
                // The edit button now saves: the new row 3 joins the table and the SaveData
                // handler records Salvare.
                toolbar.ButtonEdit.PerformClick();
                Assert.False(toolbar.InEditMode);
                Assert.Equal(3, table.Rows.Count);

                control.DataGridView.BS.Position = 0;
                // Editing Banana and then pressing the delete button, which acts as Renunt while
                // editing, must restore "Banana" without raising SaveData; the saved list ends
                // with only two entries.
                toolbar.ButtonEdit.PerformClick();
                ((DataRowView)control.DataGridView.BS.Current)["c2"] = "Mango";
                toolbar.ButtonDelete.PerformClick();
                Assert.Equal("Banana", table.Rows.Find(1)["c2"]);

                control.DataGridView.BS.Position = 1;
                // The delete confirmation is answered with btn_Yes. The Apple row stays in the
                // table as Deleted because it was Unchanged before.
                WhenOpen<Form_MessageBox>(box => F<VistaButton>(box, "btn_Yes").PerformClick());
                toolbar.ButtonDelete.PerformClick();
                Assert.Equal(new[] { "Salvare:Cherry", "Stergere:Apple" }, saved);
                Assert.Equal(DataRowState.Deleted, table.Rows[1].RowState);
            });
        }

        // Q: Renunt clicked with the mouse (PreventFocus: the grid keeps the focus and its edit) removes the new row
        // from the grid too, after a typed value and after refused saves, and a click on a row then raises nothing.
        [Fact]
        public void Draderex_Renunt_clicked_while_the_new_row_is_in_edit_leaves_the_grid_on_the_table()
        {
            OnForm("F", form =>
            {
                DataTable table = Fruits();
                DRADEREXControlEx control = Draderex(form, table);
                DRADEREXControl toolbar = control.DRADEREXControl;
                int saves = 0;
                // Each save is counted and accepted at once, so the new row becomes Unchanged.
                toolbar.SaveData += e => { saves++; table.AcceptChanges(); };
                DataGridViewEx grid = control.DataGridView;
                var refused = new List<string>();
                // Unlike WhenOpen, this timer stays armed for the whole test. Each tick records
                // and closes any visible form whose type is named "MessageBoxForm", so every
                // refusal is collected in order for the last assertion.
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                    if (box != null) { refused.Add(F<string>(box, "msgbox_text")); box.Close(); }
                };
                timer.Start();
                // Clicks reach the button as raw window messages through Ui.Send rather than
                // through PerformClick.
                Action<Control> click = b => { Ui.Send(b, 0x201, 1); Ui.Send(b, 0x202, 0); };
                // Focuses the grid, makes the first cell of the last row current, opens its
                // editor, and sends each character to the editing control. An empty string only
                // enters the cell.
                Action<string> type = text =>
                {
                    grid.Focus();
                    grid.CurrentCell = grid[0, grid.RowCount - 1];
                    grid.BeginEdit(true);
                    foreach (char ch in text) Ui.Send(grid.EditingControl, 0x102, ch);
                };

                click(toolbar.ButtonAdd);
                type("106");
                click(toolbar.ButtonDelete);
                // Renunt after typing "106" must drop the new row from the grid as well, leaving
                // the two table rows.
                Assert.Equal(2, grid.RowCount);
                Rectangle row = grid.GetRowDisplayRectangle(0, true);
                Ui.Raise(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, row.X + 60, row.Y + 5, 0));
                // A mouse press inside row 0 must then move the current cell there without any
                // refusal being recorded.
                Assert.Equal(0, grid.CurrentCell.RowIndex);

                click(toolbar.ButtonAdd);
                grid.Focus();
                // Saving with nothing typed yields the first refusal, "Completati toate campurile
                // obligatorii.". The key 1 typed next collides with Banana's key and yields
                // "Valoarea introdusa exista deja.".
                click(toolbar.ButtonEdit);
                type("1");
                click(toolbar.ButtonEdit);
                Assert.True(toolbar.InEditMode);
                click(toolbar.ButtonDelete);
                Assert.Equal(2, table.Rows.Count);
                Assert.Equal(2, grid.RowCount);

                // R: Salvez with the key cell entered and left empty is refused and stays in edit; Renunt then leaves
                // the grid on the table, and a key typed after a refusal saves the row.
                click(toolbar.ButtonAdd);
                type("");
                // An entered but empty key cell is refused again; this is the third message.
                click(toolbar.ButtonEdit);
                Assert.True(toolbar.InEditMode);
                click(toolbar.ButtonDelete);
                Assert.Equal(2, grid.RowCount);
                Ui.Raise(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, row.X + 60, row.Y + 5, 0));
                click(toolbar.ButtonAdd);
                type("");
                // The fourth refusal. After it, "3" is typed and the save succeeds, giving exactly
                // one save and three table rows.
                click(toolbar.ButtonEdit);
                type("3");
                click(toolbar.ButtonEdit);
                // Disposed before asserting so that no later box is recorded.
                timer.Dispose();
                Assert.False(toolbar.InEditMode);
                Assert.Equal(1, saves);
                Assert.Equal(3, table.Rows.Count);
                const string empty = "Completati toate campurile obligatorii.";
                Assert.Equal(new[] { empty, "Valoarea introdusa exista deja.", empty, empty }, refused);
            });
        }

        // The shared default looks.
        [Fact]
        public void Default_values_give_the_shared_looks()
        {
            Ui.Run(() =>
            {
                // The shared looks must have the name and border setting the library's defaults
                // give.
                Assert.Equal("DEFAULT_DATAGRIDVIEW", DEFAULT_VALUES.DefaultDataGridViewLook.Name);
                Assert.Equal(EDrawBorder.NotSet, DEFAULT_VALUES.DefaultButtonLook.LookAndFeel.DrawBorder);
                using (var form = new Form_Base())
                    Assert.Equal(new Font("Arial", 8f), form.Font);
            });
        }

        // Keys move the selection, the mouse drags it, the menu aligns it.
        [Fact]
        public void DragHelper_moves_drags_and_aligns()
        {
            OnForm("F", form =>
            {
                var a = new Button { Location = new Point(10, 10) };
                var c = new Button { Location = new Point(150, 100) };
                form.Controls.AddRange(new Control[] { a, c });
                var helper = new DragHelper();
                helper.SetEnableMove(a, true);
                helper.SetEnableMove(c, true);
                var ended = new List<string>();
                helper.DragEnded += (s, e) => ended.Add(e.DragMethod + " " + e.DragOperation);

                helper.AddControlToSelection(a);
                // One Right arrow press on the selected button moves it one pixel, from 10 to 11.
                Call(a, typeof(Control), "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Right));
                Assert.Equal(11, a.Left);

                // Pressing at (5,5) and releasing at (25,15) drags the button by (20,10), from
                // (11,10) to (31,20).
                Call(a, typeof(Control), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Call(a, typeof(Control), "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 25, 15, 0));
                Call(a, typeof(Control), "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 25, 15, 0));
                Assert.Equal(new Point(31, 20), a.Location);
                // The keyboard move and the mouse drag each raise DragEnded once, in that order.
                Assert.Equal(new[] { "Keyboard Move", "Mouse Move" }, ended);

                helper.AddControlToSelection(c);
                helper.CurrentControl = c;
                // With c current, this menu item must give a the Left of c, 150.
                F<ToolStripMenuItem>(helper, "toolStripMenuItem3").PerformClick();
                Assert.Equal(150, a.Left);
            });
        }

        // The ruler starts in pixels as its menu shows; it flips, drags and moves with the arrow keys.
        [Fact]
        public void Ruler_flips_drags_and_moves_with_keys()
        {
            OnForm("F", form =>
            {
                var ruler = new Ruler { Location = new Point(50, 50) };
                form.Controls.Add(ruler);
                Ui.Pump();
                // A fresh ruler must start in pixels.
                Assert.Equal(RulerUnits.Pixel, ruler.Units);
                Size size = ruler.Size;
                // Turning the ruler vertical must swap its width and height.
                ruler.Orientation = RulerOrientation.Vertical;
                Assert.Equal(new Size(size.Height, size.Width), ruler.Size);

                // Pressing at (20,100) and releasing at (30,120) drags the ruler by (10,20), from
                // (50,50) to (60,70).
                Call(ruler, typeof(Control), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 20, 100, 0));
                Call(ruler, typeof(Control), "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 30, 120, 0));
                Call(ruler, typeof(Control), "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 30, 120, 0));
                Assert.Equal(new Point(60, 70), ruler.Location);

                ruler.Focus();
                var key = Message.Create(ruler.Handle, 0x0100, (IntPtr)Keys.Right, IntPtr.Zero); // WM_KEYDOWN
                // Follows the message loop's order: PreProcessMessage first and, if it does not
                // handle the key, the window's own handler. Right must move the ruler one pixel,
                // to 61.
                if (!ruler.PreProcessMessage(ref key)) ruler.WindowTarget.OnMessage(ref key);
                Assert.Equal(61, ruler.Left);
            });
        }

        // O.3: chosen from the menu, centimetres put the label "1" a real centimetre (37.8 px at 96 DPI, within a pixel) from "0", either way round.
        [Theory]
        [InlineData(RulerOrientation.Horizontal)]
        [InlineData(RulerOrientation.Vertical)]
        public void Ruler_in_centimetres_labels_each_real_centimetre(RulerOrientation orientation)
        {
            OnForm("F", form =>
            {
                var ruler = new Ruler();
                form.Controls.Add(ruler);
                ruler.Orientation = orientation;
                // Centimetres are chosen through the ruler's own menu item rather than through a
                // property.
                F<MenuItem>(ruler, "menuItemCentimeter").PerformClick();
                bool vertical = orientation == RulerOrientation.Vertical;
                using (var bitmap = new Bitmap(ruler.Width, ruler.Height))
                {
                    ruler.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
                    // The labels lie past the longest ticks (15 px from the edge); their dark pixels, read along the ruler.
                    var labels = Enumerable.Range(0, vertical ? bitmap.Height : bitmap.Width).Where(a => Enumerable.Range(17, 20)
                        .Any(b => bitmap.GetPixel(vertical ? bitmap.Width - 1 - b : a, vertical ? a : b).GetBrightness() < 0.5)).ToList();
                    // Adding the first dark position past 20 to the last one before 50 gives twice
                    // the middle of the label between them. For example, a "1" spanning 35 to 40
                    // sums to 75, and the range 74 to 77 puts its middle near 37.8 pixels.
                    Assert.InRange(labels.First(a => a > 20) + labels.Last(a => a < 50), 74, 77);
                }
            });
        }

        // The touch keypad's keys.
        [Fact]
        public void NumericKeypad_has_the_digit_keys()
        {
            OnForm("F", form =>
            {
                var keypad = new UserControl_NumericKeyboard();
                form.Controls.Add(keypad);
                var keys = new List<string>();
                // Walks every nested control with a stack, collecting the text of each VistaButton
                // found at any depth.
                var pending = new Stack<Control>(new[] { keypad });
                while (pending.Count > 0)
                    foreach (Control child in pending.Pop().Controls) { pending.Push(child); if (child is VistaButton) keys.Add(child.Text); }
                // The keypad has 15 buttons. Exactly 12 have text: the digits, "-" and ".". The
                // other three have empty text.
                Assert.Equal(15, keys.Count);
                Assert.Equal(new[] { "-", ".", "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" }, keys.Where(k => k != "").OrderBy(k => k));
            });
        }
    }
}
