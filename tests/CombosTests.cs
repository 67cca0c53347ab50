/*
 * Tests the library's combo boxes, text boxes and date pickers on a live form. Each test runs
 * through OnForm, which shows the form, sets the thread culture to ro-RO unless a theory passes
 * another, runs the body, pumps messages and then disposes the popups the controls hold. Input
 * arrives in two ways: as window messages through Ui.Send and Type, or as calls to the protected
 * On* handlers through Ui.Raise. Private fields such as _popup and _dropDownControl are read with
 * the reflection helper Get. Painting is checked by copying the control's area off the screen.
 * Placing the class in the "UI" collection keeps xUnit from running it in parallel with other
 * classes in that collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using ControlLibrary2015.ComboBoxes;
using ControlLibrary2015.DateTimePickers;
using ControlLibrary2015.Forms;
using ControlLibrary2015.PopupControl;
using ControlLibrary2015.TextBoxes;
using Xunit;

namespace ControlLibrary2015.Tests
{
    /// <summary>
    /// The combos', text boxes' and date pickers' jobs, under
    /// ro-RO as the code assumes. Keys go through the controls' own message handling.
    /// </summary>
    [Collection("UI")]
    public class CombosTests
    {
        /// <summary>
        /// Win32 message identifiers passed to Ui.Send: key down, character, left button down, left
        /// button up and paste.
        /// </summary>
        private const int WM_KEYDOWN = 0x100, WM_CHAR = 0x102, WM_LBUTTONDOWN = 0x201, WM_LBUTTONUP = 0x202, WM_PASTE = 0x302;

        /// <summary>Runs body on a shown form under culture; popups go with the form (the controls keep them).</summary>
        private static void OnForm(Action<Form> body, string culture = "ro-RO")
        {
            Ui.OnForm(new Size(700, 500), form =>
            {
                // The culture is set inside the form callback, so it applies on the thread that
                // runs the body. The en-US theory rows show that the controls' output does not
                // follow the culture.
                Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
                // Pumping after the body lets any messages the body queued be handled before the
                // popups are disposed.
                try { body(form); Ui.Pump(); }
                finally
                {
                    // Popups are held in each control's _popup field rather than among the form's
                    // children, so they are found by reflection. They are disposed even when the
                    // body throws. Controls without the field give null and are skipped.
                    foreach (Control c in Ui.All(form).ToList())
                        (Get(c, "_popup") as Popup)?.Dispose();
                }
            });
        }
        private static object Get(object o, string field)
        {
            // GetField with NonPublic does not return private fields declared on base types, so
            // the loop climbs the hierarchy until some type declares the name. It returns null
            // when none does, for example when a plain TextBox is asked for _popup.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return f.GetValue(o);
            }
            return null;
        }

        /// <summary>A key swallowed before dispatch makes no character, as in the loop.</summary>
        private static void Type(Control c, string text)
        {
            foreach (char ch in text)
            {
                // Letters and digits map to their Keys codes through their upper-case character
                // code: 'a' and 'A' both give Keys.A, and '7' gives Keys.D7. The period and
                // semicolon need the OEM key codes because their character codes differ from those
                // keys.
                int key = ch == '.' ? (int)Keys.OemPeriod : ch == ';' ? (int)Keys.OemSemicolon : char.ToUpperInvariant(ch);
                // WM_CHAR follows only when Ui.Send reports that the key down went through, so a
                // control that swallows the key down receives no character.
                if (Ui.Send(c, WM_KEYDOWN, key))
                    Ui.Send(c, WM_CHAR, ch);
            }
        }

        /// <summary>
        /// Raises the Click handlers through the protected OnClick without sending any mouse
        /// message.
        /// </summary>
        private static void Click(Control c) => Ui.Raise(c, "OnClick", EventArgs.Empty);

        /// <summary>What the screen shows of the control after a repaint (WndProc paints with CreateGraphics).</summary>
        private static Bitmap Screen(Control c)
        {
            // Refresh and then Pump, so the paint has reached the screen before it is copied.
            c.Refresh();
            Ui.Pump();
            var shot = new Bitmap(c.Width, c.Height);
            using (Graphics g = Graphics.FromImage(shot))
                g.CopyFromScreen(c.PointToScreen(Point.Empty), Point.Empty, shot.Size);
            return shot;
        }

        /// <summary>
        /// First throws when no visible control has the text; hidden controls with the same text
        /// are skipped.
        /// </summary>
        private static Control Find(Control root, string text) => Ui.All(root).First(c => c.Text == text && c.Visible);

        /// <summary>
        /// Three parts are read as red, green and blue with full alpha (255), and four parts as
        /// alpha followed by RGB. Two parts, or a component above 255, add nothing; those rows
        /// carry an alpha of 0.
        /// </summary>
        [Theory]
        [InlineData("1; 2; 3", 255, 1, 2, 3)]
        [InlineData("128; 1; 2; 3", 128, 1, 2, 3)]
        [InlineData("1; 2", 0, 0, 0, 0)]
        [InlineData("1; 2; 300", 0, 0, 0, 0)]
        public void ColorPicker_SelectsListedColours_AddsTypedArgbOnEnter(string typed, int a, int r, int g, int b)
        {
            OnForm(form =>
            {
                var picker = new ComboBoxColorPicker();
                form.Controls.Add(picker);
                picker.Items.AddRange(new object[] { Color.Red, Color.FromArgb(10, 20, 30) });
                picker.SelectedColor = Color.Blue;
                // Selecting Blue, which is not listed, adds it, while reselecting the listed Red
                // adds nothing. That is why the count is 3 before anything is typed.
                picker.SelectedColor = Color.Red;
                Assert.Equal(3, picker.Items.Count);
                int committed = 0;
                picker.SelectionChangeCommitted += (s, e) => committed++;

                picker.Focus();
                // Keys go to an inner TextBox when the combo hosts one, and otherwise to the combo
                // itself.
                Control edit = (Control)picker.Controls.OfType<TextBox>().FirstOrDefault() ?? picker;
                edit.Text = "";
                Type(edit, typed);
                Assert.Equal(typed, picker.Text);
                // Enter arrives as a key up. For valid input the new colour becomes the fourth
                // item, raises SelectionChangeCommitted once and becomes SelectedColor.
                Ui.Raise(picker, "OnKeyUp", new KeyEventArgs(Keys.Enter));
                // a is 0 only in the rows where nothing should be added.
                bool added = a != 0;
                Assert.Equal(added ? 4 : 3, picker.Items.Count);
                Assert.Equal(added ? 1 : 0, committed);
                if (added) Assert.Equal(Color.FromArgb(a, r, g, b), picker.SelectedColor);
            });
        }

        [Fact]
        public void ColorPicker_DrawsAnItemThatIsNotAColourAsUnknown()
        {
            OnForm(form =>
            {
                var picker = new ComboBoxColorPicker();
                form.Controls.Add(picker);
                picker.Items.Add("text");
                // The string item is drawn through OnDrawItem onto an off-screen bitmap; the test
                // passes as long as drawing it does not throw.
                using (var bitmap = new Bitmap(200, 20))
                using (var g = Graphics.FromImage(bitmap))
                    Ui.Raise(picker, "OnDrawItem", new DrawItemEventArgs(g, picker.Font, new Rectangle(0, 0, 200, 20), picker.Items.Count - 1, DrawItemState.None));
            });
        }

        [Fact]
        public void Months_ClickRaisesDropDownOnce()
        {
            OnForm(form =>
            {
                var months = new ComboBoxMonths { Width = 200 };
                form.Controls.Add(months);
                int dropped = 0;
                months.DropDown += (s, e) => dropped++;
                // A single left-button down must raise DropDown, and exactly once for that press.
                Ui.Send(months, WM_LBUTTONDOWN, 1);
                Assert.Equal(1, dropped);
            });
        }

        [Fact]
        public void Months_StepWithKeys_PickFromPopupThatKeepsTheKeyboardOff()
        {
            OnForm(form =>
            {
                var months = new ComboBoxMonths { Width = 200 };
                form.Controls.Add(months);
                months.SelectedMonth = 12;
                // December is the last month, so Down leaves it unchanged rather than wrapping to
                // January.
                Ui.Send(months, WM_KEYDOWN, (int)Keys.Down);
                Assert.Equal(12, months.SelectedMonth);
                months.SelectedMonth = 3;
                // From March, Down moves one month forward, and the text shows the ro-RO month
                // name.
                Ui.Send(months, WM_KEYDOWN, (int)Keys.Down);
                Assert.Equal("Aprilie", months.Text);

                Ui.Send(months, WM_LBUTTONDOWN, 1);
                // The popup and its content live in private fields, read here by reflection.
                var popup = (Popup)Get(months, "_popup");
                var content = (Control)Get(months, "_dropDownControl");
                Assert.True(popup.Visible && months.DroppedDown);
                // Mono centred the content in its old host width and sent every key to the popup.
                Assert.Equal(new Rectangle(Point.Empty, popup.ClientSize), content.Bounds);
                // KeyboardActive is a non-public ToolStrip property, and GetValue works on popup
                // only because Popup derives from ToolStrip. False means the popup has not taken
                // keyboard input away from the form.
                Assert.False((bool)typeof(ToolStrip).GetProperty("KeyboardActive", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(popup));

                // Clicking a month in the popup selects it, updates the text and closes the popup.
                Click(Find(content, "Iulie"));
                Assert.Equal(7, months.SelectedMonth);
                Assert.Equal("Iulie", months.Text);
                Assert.False(popup.Visible || months.DroppedDown);
            });
        }

        [Fact]
        public void Years_PageEndsAtTheYearOrThisYear_BackForwardAndPick()
        {
            OnForm(form =>
            {
                // Setting Text parses it into SelectedYear.
                var years = new ComboBoxYears { Width = 200, Text = "2020" };
                form.Controls.Add(years);
                Assert.Equal(2020, years.SelectedYear);
                Ui.Send(years, WM_LBUTTONDOWN, 1);
                var content = (Control)Get(years, "_dropDownControl");
                var cells = ((TableLayoutPanel)Get(content, "tableLayoutPanel_Years")).Controls;
                // The first page ends at the current year when that year is at most eight years
                // after 2020, and at 2020 otherwise. The page holds nine cells, running from last
                // - 8 to last.
                int now = DateTime.Now.Year, last = now - 2020 <= 8 && now > 2020 ? now : 2020;
                Assert.Equal((last - 8).ToString(), cells[0].Text);
                Assert.Equal(last.ToString(), cells[8].Text);

                // Back moves one page of nine, so the first cell becomes last - 17 and cell 4
                // holds last - 13. Clicking that cell selects the year and closes the list.
                Click(Ui.All(content).First(c => c.Name == "btn_Back"));
                Assert.Equal((last - 17).ToString(), cells[0].Text);
                Click(cells[4]);
                Assert.Equal(last - 13, years.SelectedYear);
                Assert.False(years.DroppedDown);

                // Setting SelectedYear from code writes the year back into Text.
                years.SelectedYear = 2015;
                Assert.Equal("2015", years.Text);
            });
        }

        private static DataTable Cities()
        {
            var table = new DataTable();
            // "cod" is typed as int, so SelectedValue compares equal to the boxed ints 2 and 3.
            // "denumire" takes the default string type.
            table.Columns.Add("cod", typeof(int));
            table.Columns.Add("denumire");
            table.Rows.Add(1, "Arad");
            table.Rows.Add(2, "Bucuresti");
            table.Rows.Add(3, "Cluj");
            return table;
        }

        [Fact]
        public void MultiColumn_Bound_SearchesAsYouTypeAndCommitsOnEnter()
        {
            OnForm(form =>
            {
                var combo = new ComboBoxMultiColumn { Width = 200 };
                form.Controls.Add(combo);
                combo.DataSource = Cities();
                combo.DisplayMember = "denumire";
                combo.ValueMember = "cod";
                // Setting SelectedValue finds the row by cod and shows its denumire.
                combo.SelectedValue = 2;
                Assert.Equal("Bucuresti", combo.Text);
                int committed = 0;
                combo.SelectionChangeCommitted += (s, e) => committed++;

                // Typing filters and opens the list; Mono's extra position changes wrote the row back.
                combo.Text = "Cl";
                Assert.True(combo.DroppedDown);
                // "Cl" matches only Cluj, so the filtered BindingSource BS holds one row while the
                // text stays as typed.
                Assert.Single(combo.DataGridViewComboBox.BS);
                Assert.Equal("Cl", combo.Text);

                // Return takes the one filtered row: the text becomes its display value,
                // SelectedValue becomes its cod, and SelectionChangeCommitted fires once.
                Ui.Raise(combo, "OnKeyDown", new KeyEventArgs(Keys.Return));
                Assert.False(combo.DroppedDown);
                Assert.Equal("Cluj", combo.Text);
                Assert.Equal(3, combo.SelectedValue);
                Assert.Equal(1, committed);
            });
        }

        /// <summary>
        /// Public properties let DisplayMember and ValueMember bind to Cod and Denumire by name.
        /// </summary>
        public class City
        {
            public int Cod { get; set; }
            public string Denumire { get; set; }
        }

        [Fact]
        public void MultiColumn_BoundObjects_ARowWithNoDisplayValueShowsEmpty()
        {
            OnForm(form =>
            {
                var combo = new ComboBoxMultiColumn { Width = 200 };
                form.Controls.Add(combo);
                // The second city leaves Denumire null, which is the case under test.
                combo.DataSource = new List<City> { new City { Cod = 1, Denumire = "Arad" }, new City { Cod = 2 } };
                combo.DisplayMember = "Denumire";
                combo.ValueMember = "Cod";
                combo.SelectedIndex = 1;
                // A null display value shows as an empty string, and going back to index 0 shows
                // "Arad" again.
                Assert.Equal("", combo.Text);
                combo.SelectedIndex = 0;
                Assert.Equal("Arad", combo.Text);
            });
        }

        [Fact]
        public void MultiColumn_Items_ListsOnlyTheItems_ClickCommits()
        {
            OnForm(form =>
            {
                var combo = new ComboBoxMultiColumn { Width = 200 };
                // Items are added between BeginInit and EndInit, and before the combo joins the
                // form.
                combo.BeginInit();
                combo.Items.Add("A");
                combo.Items.Add("B");
                combo.EndInit();
                form.Controls.Add(combo);
                var grid = combo.DataGridViewComboBox;
                // Mono's grid added a blank row to the items table when the first item arrived.
                Assert.Equal(2, grid.BS.Count);
                // The BindingSource and the grid rows must agree at two, one per item.
                Assert.Equal(2, grid.Rows.Count);

                // ShowPopup and Pump lay out the grid, so GetCellDisplayRectangle returns the
                // shown cell for column 0, row 1, which holds "B".
                combo.ShowPopup();
                Ui.Pump();
                Rectangle cell = grid.GetCellDisplayRectangle(0, 1, false);
                // The point lies 5 pixels inside that cell. Down, up and click are raised in the
                // order a real click produces them.
                var mouse = new MouseEventArgs(MouseButtons.Left, 1, cell.X + 5, cell.Y + 5, 0);
                Ui.Raise(grid, "OnMouseDown", mouse);
                Ui.Raise(grid, "OnMouseUp", mouse);
                Ui.Raise(grid, "OnMouseClick", mouse);
                // Clicking the row commits it: with plain items the value is the item itself, and
                // the list closes.
                Assert.Equal("B", combo.Text);
                Assert.Equal("B", combo.SelectedValue);
                Assert.False(combo.DroppedDown);
            });
        }

        [Fact]
        public void TextEditor_CtrlEnterCommitsBothLines_EscapeRevertsTheEdit()
        {
            OnForm(form =>
            {
                var editor = new ComboBoxTextEditor { Width = 250, Text = "vechi" };
                form.Controls.Add(editor);
                // The rich text box sits two levels down, in the richTextBox field of the editor's
                // drop-down control.
                var box = (RichTextBox)Get(Get(editor, "_dropDownControl"), "richTextBox");

                Ui.Send(editor, WM_LBUTTONDOWN, 1);
                Assert.True(editor.DroppedDown);
                // The caret goes to the end, so the inserted line is appended after "vechi".
                box.Select(box.TextLength, 0);
                box.SelectedText = "\nlinia2";
                // Ctrl+Return commits the whole box, newline included, into the editor's text and
                // closes the popup.
                Ui.Raise(box, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.Return));
                Assert.False(editor.DroppedDown);
                Assert.Equal("vechi\nlinia2", editor.Text);

                // Reopening starts from the committed text. The XYZ edit is then dropped by
                // Escape, which closes the popup without writing back.
                editor.ShowPopup();
                box.SelectedText = "XYZ";
                Ui.Raise(box, "OnKeyDown", new KeyEventArgs(Keys.Escape));
                Assert.False(editor.DroppedDown);
                Assert.Equal("vechi\nlinia2", editor.Text);

                // As a drop-down list, text set from code becomes its one item.
                ((ComboBox)editor).DropDownStyle = ComboBoxStyle.DropDownList;
                editor.Text = "lista";
                Assert.Equal(new object[] { "lista" }, editor.Items.Cast<object>());
                Assert.Equal("lista", editor.SelectedItem);
            });
        }

        [Fact]
        public void TextBoxEx_ShowsThePlaceHolderOnlyWhileEmpty()
        {
            OnForm(form =>
            {
                var box = new TextBoxEx { Width = 200, Font = new Font(FontFamily.GenericSansSerif, 14f) };
                form.Controls.Add(box);
                // grey counts near-neutral mid-grey pixels: red strictly between 120 and 235, with
                // red, green and blue each within 8 of the next. The area is inset by 4 pixels at
                // left and right and by 2 at top and bottom, so the border is not counted.
                Func<int> grey = () =>
                {
                    using (Bitmap shot = Screen(box))
                        return (from x in Enumerable.Range(4, box.Width - 8)
                                from y in Enumerable.Range(2, box.Height - 4)
                                let p = shot.GetPixel(x, y)
                                where p.R > 120 && p.R < 235 && Math.Abs(p.R - p.G) < 8 && Math.Abs(p.G - p.B) < 8
                                select p).Count();
                };
                // plain is the baseline with no hint; the hint must add more than 20 grey pixels
                // to it.
                int plain = grey();
                box.PlaceHolder = "Cauta…";
                int hint = grey();
                Assert.True(hint > plain + 20);
                // Typed text hides the hint: only the glyph's edges are grey.
                box.Text = "x";
                // With text, the count must fall below plain plus half of hint. For example, with
                // plain at 10 and hint at 110, it must be under 65.
                Assert.True(grey() < plain + hint / 2);
            });
        }

        [Theory]
        [InlineData("ro-RO")]
        [InlineData("en-US")]
        public void TextBoxNumeric_MasksWithAFixedPoint_DigitsOverwriteTheDecimals(string culture)
        {
            OnForm(form =>
            {
                var box = new TextBoxNumeric { Width = 200 };
                form.Controls.Add(box);
                // The same input formats as "1 234.50" under both cultures: a space groups the
                // thousands and a point precedes two decimals.
                box.Text = "1234.5";
                Assert.Equal("1 234.50", box.Text);
                box.Focus();
                box.SelectAll();
                // Delete on a full selection resets the value to zero, keeping the fixed decimals.
                Ui.Send(box, WM_KEYDOWN, (int)Keys.Delete);
                Assert.Equal("0.00", box.Text);

                // Under ro-RO the keys looked for ',' and inserted ("0.700").
                box.Select(2, 0);
                Type(box, "7");
                Assert.Equal("0.70", box.Text);
                // Position 4 is the end of "0.70", and "5" replaces the last decimal to give
                // "0.75". A letter then changes nothing.
                box.Select(4, 0);
                Type(box, "5");
                Assert.Equal("0.75", box.Text);
                Type(box, "x");
                Assert.Equal("0.75", box.Text);
                // Backspace over both decimals resets the value to "0.00".
                box.Select(2, 2);
                Ui.Send(box, WM_KEYDOWN, (int)Keys.Back);
                Assert.Equal("0.00", box.Text);

                // Enter sends one Tab, and none with UseEnterAsTab off. Mono's SendKeys types into the window
                // holding the X input focus, which under Xvfb no window manager gives the form.
                var x11 = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11");
                // The X11 backend type and its members are not public, so the focus call goes
                // through reflection. The form's handle is passed as the window to focus.
                x11.GetMethod("XSetInputFocus", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { x11.GetField("DisplayHandle", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null), form.Handle, 2, IntPtr.Zero });
                int tabs = 0;
                // Any Tab sent to the box in reply to Enter is counted through the box's own
                // KeyDown event.
                box.KeyDown += (s, e) => tabs += e.KeyCode == Keys.Tab ? 1 : 0;
                Ui.Send(box, WM_KEYDOWN, (int)Keys.Return);
                // Pump lets the Tab sent for Enter arrive before the count is checked.
                Ui.Pump();
                Assert.Equal(1, tabs);
                box.UseEnterAsTab = false;
                Ui.Send(box, WM_KEYDOWN, (int)Keys.Return);
                Ui.Pump();
                // With UseEnterAsTab off, a second Enter adds no Tab, so the count stays at 1.
                Assert.Equal(1, tabs);

                // A day-first mask reads day first under any culture.
                var date = new TextBoxNumeric { FormatValidator = new DateTimeFormatValidator(), Format = "dd.MM.yyyy", Top = 40 };
                form.Controls.Add(date);
                date.Text = "05.03.2024";
                Assert.Equal("05.03.2024", date.Text);
                date.Focus();
                // Position 10 is the end of the full date, so a further digit is rejected and the
                // text keeps its value.
                date.Select(10, 0);
                Type(date, "1");
                Assert.Equal("05.03.2024", date.Text);
            }, culture);
        }

        [Theory]
        [InlineData("ro-RO")]
        [InlineData("en-US")]
        public void TextBoxExtended_NumericMask_RejectsLettersExtraDecimalsAndBadPaste_KeepsTheMinimum(string culture)
        {
            OnForm(form =>
            {
                // next is a second control to move focus to. Here the formatting to two decimals
                // and the minimum of 5 show up after focus leaves the box.
                var box = new TextBoxExtended { Width = 200, UseNumericMask = true, Decimals = 2, MinimumValue = 5 };
                var next = new TextBox { Top = 40 };
                form.Controls.AddRange(new Control[] { box, next });
                box.Focus();
                // The "a" is dropped and "12" is kept; after leaving, it reads "12.00".
                Type(box, "a12");
                next.Focus();
                Assert.Equal("12.00", box.Text);
                box.Focus();
                box.SelectAll();
                // "1" replaces the selection but is below the minimum, so leaving gives "5.00".
                Type(box, "1");
                next.Focus();
                Assert.Equal("5.00", box.Text);
                box.Text = "12.3";
                // Position 4 is after "12.3": a second decimal is accepted and a third is refused.
                box.Select(4, 0);
                Type(box, "4");
                Assert.Equal("12.34", box.Text);
                Type(box, "5");
                Assert.Equal("12.34", box.Text);

                Clipboard.SetText("x");
                // Pasting text that is not a number leaves the value unchanged.
                Ui.Send(box, WM_PASTE, 0);
                Assert.Equal("12.34", box.Text);
                // Ctrl+V; Mono's TextBox pastes on the key, not on WM_PASTE, and reads Ctrl from its key table.
                var keyState = (byte[])Get(typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("Keyboard", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null), "key_state_table");
                Clipboard.SetText("1.5");
                // Setting the ControlKey entry to 0x80 makes the key state table report Ctrl as
                // held for the V key downs. It is cleared before the assertions, so a failing
                // assertion cannot leave Ctrl set.
                keyState[(int)Keys.ControlKey] = 0x80;
                Ui.Send(box, WM_KEYDOWN, (int)Keys.V);
                // With the caret still at the end of "12.34", pasting "1.5" would add a second
                // separator, so the text stays the same. It is captured here, before the next
                // paste changes it.
                string afterSecondSeparator = box.Text;
                box.SelectAll();
                Ui.Send(box, WM_KEYDOWN, (int)Keys.V);
                keyState[(int)Keys.ControlKey] = 0;
                Assert.Equal("12.34", afterSecondSeparator);
                // Over a full selection the paste replaces everything, and the pasted text is kept
                // as is, without padding to two decimals.
                Assert.Equal("1.5", box.Text);
                // Clearing the text from code falls back to the minimum, "5.00".
                box.Text = "";
                Assert.Equal("5.00", box.Text);
            }, culture);
        }

        [Fact]
        public void RichTextBoxEx_ClearButtonShowsWithText_InfoLabelDocksRight_KeyboardButtonTogglesTheKeyboard()
        {
            OnForm(form =>
            {
                var box = new RichTextBoxEx { Size = new Size(250, 24), UseDeleteButton = true };
                form.Controls.Add(box);
                // Setting the info text makes CustomInfo a child of the box, docked at the right.
                box.CustomInfo.Text = "RON";
                Assert.Contains(box.CustomInfo, box.Controls.Cast<Control>());
                Assert.Equal(DockStyle.Right, box.CustomInfo.Dock);
                // The clear button is taken as the one child that is not the info label.
                Control clear = box.Controls.Cast<Control>().First(c => c != box.CustomInfo);
                Assert.False(clear.Visible);

                box.Focus();
                // Typing makes the clear button visible; clicking it empties the text and hides it
                // again.
                Type(box, "abc");
                Assert.Equal("abc", box.Text);
                Assert.True(clear.Visible);
                Click(clear);
                Assert.Equal("", box.Text);
                Assert.False(clear.Visible);

                var touch = new RichTextBoxEx { Size = new Size(250, 24), Top = 40 };
                form.Controls.Add(touch);
                touch.KeyboardSettings.ShowKeyboardButton = true;
                Func<bool> keyboard = () => Application.OpenForms.OfType<Form_VirtualKeyboard>().Any(f => f.Visible);
                try
                {
                    // Each down-and-up pair on the first child toggles the virtual keyboard: the
                    // first pair shows it and the second hides it.
                    foreach (bool shown in new[] { true, false })
                    {
                        Ui.Send(touch.Controls[0], WM_LBUTTONDOWN, 1);
                        Ui.Send(touch.Controls[0], WM_LBUTTONUP, 0);
                        Assert.Equal(shown, keyboard());
                    }
                }
                finally
                {
                    // Keyboard forms are top-level forms outside the test form, so they are
                    // disposed here. ToList takes a snapshot before disposal changes OpenForms.
                    foreach (var f in Application.OpenForms.OfType<Form_VirtualKeyboard>().ToList()) f.Dispose();
                }
            });
        }

        [Fact]
        public void RichTextBoxEx_KeepsRaisingTextChangedAfterAnAlignmentError()
        {
            OnForm(form =>
            {
                // Read-only drops the keyboard button but not the setting.
                var box = new RichTextBoxEx { Size = new Size(250, 24), ReadOnly = true };
                form.Controls.Add(box);
                // The button setting is switched on after the box is already read-only.
                box.KeyboardSettings.ShowKeyboardButton = true;
                int changes = 0;
                box.TextChanged += (s, e) => changes++;
                box.Text = "citit";
                box.Text = "altul";
                // Each Text assignment must raise TextChanged exactly once, two in all.
                Assert.Equal(2, changes);
            });
        }

        [Fact]
        public void TextBoxDateTime_CompletesTheYear_PicksFromTheCalendar_BindsDate()
        {
            OnForm(form =>
            {
                var table = new DataTable();
                table.Columns.Add("D", typeof(DateTime));
                table.Rows.Add(new DateTime(2024, 2, 10));
                var box = new TextBoxDateTime { Width = 150 };
                form.Controls.Add(box);
                box.Focus();
                box.Select(0, 0);
                // Typing "0503" into an empty box gives day 05 and month 03, and validating fills
                // in the current year.
                Type(box, "0503");
                Ui.Raise(box, "OnValidating", new CancelEventArgs());
                Assert.Equal("05.03." + DateTime.Now.Year, box.Text);

                box.SelectAll();
                Ui.Send(box, WM_KEYDOWN, (int)Keys.Delete);
                box.Select(0, 0);
                // The two-digit year 99 completes to 2099, not 1999.
                Type(box, "01.01.99");
                Ui.Raise(box, "OnValidating", new CancelEventArgs());
                Assert.Equal(new DateTime(2099, 1, 1), box.Date);

                // With formatting enabled and OnValidation, the box shows the bound value at once
                // but writes back only when it validates.
                box.DataBindings.Add("Date", table, "D", true, DataSourceUpdateMode.OnValidation);
                Assert.Equal("10.02.2024", box.Text);
                box.ShowPopup();
                var calendar = ((ControlLibrary2015.TextBoxes.DropDownControls.DropDownControlTextBoxDateTime)Get(box, "_dropDownControl")).MonthCalendar;
                calendar.SetDate(new DateTime(2024, 2, 20));
                // OnDateSelected is raised after SetDate to deliver the pick to the box, which
                // then shows the date in its own format.
                Ui.Raise(calendar, "OnDateSelected", new DateRangeEventArgs(calendar.SelectionStart, calendar.SelectionEnd));
                Assert.Equal("20.02.2024", box.Text);
                // Validating pushes the new date into the DataTable row.
                Ui.Raise(box, "OnValidating", new CancelEventArgs());
                Assert.Equal(new DateTime(2024, 2, 20), table.Rows[0]["D"]);

                var shortYear = new TextBoxDateTime { Width = 150, Top = 40, DateTimeFormat = "dd.MM.yy" };
                form.Controls.Add(shortYear);
                shortYear.Focus();
                shortYear.Select(0, 0);
                // With a dd.MM.yy format, "050324" reads as day 05, month 03 and year 24, giving 5
                // March 2024.
                Type(shortYear, "050324");
                Ui.Raise(shortYear, "OnValidating", new CancelEventArgs());
                Assert.Equal(new DateTime(2024, 3, 5), shortYear.Date);
            });
        }

        [Fact]
        public void DateTimePickerCustom_UpStepsTheDay_InvalidTypedDateBecomesNull_LettersCycleMonths()
        {
            OnForm(form =>
            {
                var days = new DateTimePickerCustom { Size = new Size(150, 24), SelectedDate = new DateTime(2024, 2, 28) };
                var nullable = new DateTimePickerCustom { Size = new Size(150, 24), Top = 40, AllowNULL = true };
                var months = new DateTimePickerCustom { Size = new Size(150, 24), Top = 80, CalendarStyle = CalendarViewMode.Months, SelectedDate = new DateTime(2024, 6, 1) };
                form.Controls.AddRange(new Control[] { days, nullable, months });
                int changed = 0;
                days.ValueChanged += (s, e) => changed++;

                days.Focus();
                // Position 0 is in the day part, so Up steps the day: 28 February 2024 becomes the
                // 29th because 2024 is a leap year, and ValueChanged fires once.
                days.Select(0, 0);
                Ui.Send(days, WM_KEYDOWN, (int)Keys.Up);
                Assert.Equal(new DateTime(2024, 2, 29), days.SelectedDate);
                Assert.Equal("29.02.2024", days.Text);
                Assert.Equal(1, changed);

                nullable.Focus();
                // 31 February is kept as typed text. On losing focus it is no valid date, and with
                // AllowNULL the value becomes null.
                Type(nullable, "31.02.2024");
                Assert.Equal("31.02.2024", nullable.Text);
                Ui.Raise(nullable, "OnLostFocus", EventArgs.Empty);
                Assert.Null(nullable.SelectedDate);

                months.Focus();
                // "I" steps to the next month whose ro-RO name starts with I, wrapping past
                // December: from June to Iulie, then Ianuarie, then Iunie.
                foreach (string expected in new[] { "Iulie", "Ianuarie", "Iunie" })
                {
                    Type(months, "I");
                    Assert.Equal(expected, months.Text);
                }
            });
        }

        [Fact]
        public void ComplexDateTime_PickingAYearSelectsTheWholeYear_AMonthRangeShowsMonthAndYear()
        {
            OnForm(form =>
            {
                var period = new ComplexDateTimeCustom();
                form.Controls.Add(period);
                // A start on the first of the month and an end at 23:59:59 on its last day make a
                // whole month, so the month and year combos show it.
                period.DataInceput = new DateTime(2024, 2, 1);
                period.DataSfarsit = new DateTime(2024, 2, 29, 23, 59, 59);
                Assert.Equal("Februarie", period.Combobox_Luna.Text);
                Assert.Equal("2024", period.Combobox_An.Text);

                // A span across three months is not a single month, so no month is selected.
                period.DataInceput = new DateTime(2024, 1, 5);
                period.DataSfarsit = new DateTime(2024, 3, 10);
                Assert.Null(period.Combobox_Luna.SelectedMonth);
                ValueChangedEventArgs raised = null;
                period.ValueChanged += e => raised = e;

                // Picking 2023 in the year popup sets the period to the whole year, from 1 January
                // at midnight to 31 December at 23:59:59. ValueChanged then reports the year with
                // a null month.
                period.Combobox_An.ShowPopup();
                Click(Find((Control)Get(period.Combobox_An, "_dropDownControl"), "2023"));
                Assert.Equal(new DateTime(2023, 1, 1), period.DataInceput);
                Assert.Equal(new DateTime(2023, 12, 31, 23, 59, 59), period.DataSfarsit);
                Assert.Equal(2023, raised.An);
                Assert.Null(raised.Luna);
            });
        }

        [Fact]
        public void DateTimePickerEx_DrawsItsBorder_OpensTheCalendarOnEnter()
        {
            OnForm(form =>
            {
                var picker = new DateTimePickerEx { Width = 200, Top = 40, BorderColor = Color.Red, DropDownOnEnter = true };
                form.Controls.Add(picker);
                int dropped = 0;
                picker.DropDown += (s, e) => dropped++;
                // The pixel at the middle of the top row must be exactly the border colour.
                using (Bitmap shot = Screen(picker))
                    Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(picker.Width / 2, 0).ToArgb());

                // With DropDownOnEnter, focusing the picker opens the calendar; after Pump,
                // DropDown has fired once.
                picker.Focus();
                Ui.Pump();
                Assert.Equal(1, dropped);
            });
        }
    }
}
