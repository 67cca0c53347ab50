/*
 * Exercises the library's custom WinForms controls in xUnit tests, mostly by building each control
 * on a form supplied through OnForm, then driving it and checking its state, raised events or
 * sampled pixels. Controls are driven by direct calls, by protected handlers invoked through
 * reflection, or by sent window messages. Raise, Left, Snap and Near are the shared helpers: Raise
 * reaches protected Control methods, Left builds a left-button mouse event, Snap renders a control
 * to a bitmap and Near compares colours with a tolerance. HostTabs and ClickTab set up and click a
 * TabControlEx for the tab tests. Only the TransparentPanel and SVGImage tests run without a form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using ControlLibrary2015.Buttons;
using ControlLibrary2015.CheckBoxes;
using ControlLibrary2015.GroupBoxes;
using ControlLibrary2015.Menus;
using ControlLibrary2015.Panels;
using ControlLibrary2015.PictureBoxes;
using ControlLibrary2015.ProgressBars;
using ControlLibrary2015.RadioButtons;
using ControlLibrary2015.SVG;
using ControlLibrary2015.TabControls;
using ControlLibrary2015.TabControls.CustomUserControl;
using ControlLibrary2015.ToolStripCustomItems;
using Xunit;
using BorderStyle = System.Windows.Forms.BorderStyle;

namespace ControlLibrary2015.Tests
{
    /// <summary>
    /// The jobs of the buttons, check and radio buttons, tabs, group boxes, menus and tool
    /// strips, pictures, progress bar and panels, and SVGImage.
    /// </summary>
    [Collection("UI")]
    public class ControlsTests
    {
        /// <summary>
        /// Prefix of the library's embedded resource names for SVG files; tests append a file name
        /// such as question.svg to it to build the full resource path given to SVGPath.
        /// </summary>
        private const string Svg = "ControlLibrary2015.Resources.SVG.";

        /// <summary>Runs body on a shown form; an exception raised inside the message loop fails the test.</summary>
        private static void OnForm(Action<Form> body, int width = 600, int height = 400)
        {
            // Width and height default to 600 by 400; the one tab test that needs a taller area
            // passes 600 by 420.
            Ui.OnForm(new Size(width, height), body);
        }

        /// <summary>Calls a protected handler of Control as the message loop would (virtual dispatch).</summary>
        private static object Raise(Control control, string method, object arg)
        {
            // Searches the non-public instance methods of Control for the first one with the given
            // name and a single parameter that accepts arg, so OnMouseDown is matched by a
            // MouseEventArgs, and OnClick by one too because it is an EventArgs. Invoking the base
            // MethodInfo still runs the most derived override. First throws if nothing matches,
            // and an exception thrown by the handler arrives wrapped in TargetInvocationException.
            // The result is boxed, which lets ProcessMnemonic's bool be cast back, and is null for
            // void handlers.
            return typeof(Control).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
                .First(m => m.Name == method && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(arg))
                .Invoke(control, new[] { arg });
        }

        /// <summary>
        /// One left-button click at x, y with no wheel delta, used by ClickTab and several direct
        /// handler calls.
        /// </summary>
        private static MouseEventArgs Left(int x, int y) => new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);

        /// <summary>
        /// Draws the control at its current size into a new bitmap so tests can sample pixels; the
        /// caller owns the returned bitmap.
        /// </summary>
        private static Bitmap Snap(Control control)
        {
            var bmp = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bmp, new Rectangle(0, 0, control.Width, control.Height));
            return bmp;
        }

        /// <summary>
        /// Compares only red, green and blue, each within less than 24, so gradients or
        /// antialiasing near the sampled point still pass; alpha is ignored. For example
        /// LightSkyBlue (135, 206, 250) is near (150, 200, 240) but not near (160, 206, 250), whose
        /// red differs by 25.
        /// </summary>
        private static bool Near(Color expected, Color actual) =>
            Math.Abs(expected.R - actual.R) < 24 && Math.Abs(expected.G - actual.G) < 24 && Math.Abs(expected.B - actual.B) < 24;

        [Fact]
        public void VistaButton_ClicksByMouseSpaceEnterAndMnemonic_HoverRepaints_SetsDialogResult()
        {
            OnForm(form =>
            {
                // The ampersand makes S the mnemonic that ProcessMnemonic must match below, and
                // DialogResult OK is what the form must hold after the clicks.
                var save = new VistaButton { Text = "&Save", Size = new Size(120, 40), DialogResult = DialogResult.OK };
                save.LookAndFeel.ButtonColor = Color.LightSkyBlue;
                save.LookAndFeel.HoverColor = Color.Orange;
                save.SVGImage.SVGPath = Svg + "question.svg";
                save.TextCustom.Text = "F2";
                // The disabled button sits at x 200, clear of save, and must ignore PerformClick
                // entirely.
                var disabled = new VistaButton { Text = "Nu", Location = new Point(200, 0), Enabled = false };
                int clicks = 0, disabledClicks = 0;
                save.Click += (s, e) => clicks++;
                disabled.Click += (s, e) => disabledClicks++;
                form.Controls.Add(save);
                form.Controls.Add(disabled);
                Ui.Pump();
                // Pixel (10, 35) is near the bottom-left corner of the 120 by 40 button, away from
                // caption and image, so it shows the plain ButtonColor before any hover.
                Assert.True(Near(Color.LightSkyBlue, Snap(save).GetPixel(10, 35)));

                // The expected count of four is this PerformClick, one key down and up pair for
                // Space, one for Return, and the matched mnemonic S; the unmatched X and the
                // disabled button add nothing.
                save.PerformClick();
                foreach (Keys key in new[] { Keys.Space, Keys.Return })
                {
                    // Down and up are raised for each key in that order, as a real key press
                    // delivers them.
                    Raise(save, "OnKeyDown", new KeyEventArgs(key));
                    Raise(save, "OnKeyUp", new KeyEventArgs(key));
                }
                Assert.True((bool)Raise(save, "ProcessMnemonic", 'S'));
                Assert.False((bool)Raise(save, "ProcessMnemonic", 'X'));
                disabled.PerformClick();
                Assert.Equal(4, clicks);
                Assert.Equal(0, disabledClicks);
                Assert.Equal(DialogResult.OK, form.DialogResult);
                // Setting SVGPath must have produced an Image for the button.
                Assert.NotNull(save.Image);

                // Text set to run vertically is laid out anew, on the disabled path as well.
                Func<Bitmap, string> pixels = b => string.Join(",", Enumerable.Range(0, b.Width * b.Height).Select(i => b.GetPixel(i % b.Width, i / b.Width).ToArgb()));
                string across = pixels(Snap(disabled));
                disabled.TextDirection = TextDirection.Vertical;
                Assert.NotEqual(across, pixels(Snap(disabled)));

                // Hover is taken only while the pointer is really over the button.
                Cursor.Position = save.PointToScreen(new Point(60, 20));
                Raise(save, "OnMouseEnter", EventArgs.Empty);
                // The same sample point that showed ButtonColor above must now be near HoverColor.
                Assert.True(Near(Color.Orange, Snap(save).GetPixel(10, 35)));

                // A background image is drawn as laid out: at the corner for None, fitted and centred for Zoom.
                var pictured = new VistaButton { Location = new Point(0, 60), Size = new Size(120, 40), BackgroundImage = new Bitmap(10, 10) };
                // The using block disposes only the Graphics; the bitmap stays with the button.
                using (var red = Graphics.FromImage(pictured.BackgroundImage)) red.Clear(Color.Red);
                pictured.LookAndFeel.ButtonColor = Color.LightSkyBlue;
                form.Controls.Add(pictured);
                // With None the image is drawn unscaled from the corner, covering 0 to 9 on both
                // axes, so (5, 5) is red while the middle point (60, 20) still shows ButtonColor.
                pictured.BackgroundImageLayout = ImageLayout.None;
                Assert.True(Near(Color.Red, Snap(pictured).GetPixel(5, 5)) && Near(Color.LightSkyBlue, Snap(pictured).GetPixel(60, 20)));
                // Zoom scales by the smaller of 120 / 10 and 40 / 10, that is 4, giving 40 by 40
                // centred at x 40 to 79, so (60, 20) is red and (10, 20) to its left is not.
                pictured.BackgroundImageLayout = ImageLayout.Zoom;
                Assert.True(Near(Color.Red, Snap(pictured).GetPixel(60, 20)) && !Near(Color.Red, Snap(pictured).GetPixel(10, 20)));
            });
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void VistaButtonIesire_ClosesItsForm_UnlessClickCancels(bool cancel)
        {
            OnForm(form =>
            {
                var exit = new VistaButtonIesire();
                // The Click event here carries a Cancel flag; setting it true must keep the form
                // open.
                exit.Click += (s, e) => e.Cancel = cancel;
                form.Controls.Add(exit);
                Assert.Equal("&Iesire", exit.Text);
                exit.PerformClick();
                Ui.Pump();
                // The form counts as still open only while it is neither disposed nor hidden, and
                // that has to equal cancel.
                Assert.Equal(cancel, !form.IsDisposed && form.Visible);
            });
        }

        [Fact]
        public void VistaButtonRenunt_ShowsItsCaption_AndCancelsTheDialog()
        {
            OnForm(form =>
            {
                // A separate modal dialog is used because ShowDialog returns only once the dialog
                // ends; the using block disposes it afterwards.
                using (var dialog = new Form())
                {
                    var cancel = new VistaButtonRenunt();
                    dialog.Controls.Add(cancel);
                    // Clicking from Shown runs inside the modal loop, so the button's click alone
                    // has to end the dialog with Cancel.
                    dialog.Shown += (s, e) => cancel.PerformClick();
                    Assert.Equal(DialogResult.Cancel, dialog.ShowDialog(form));
                    Assert.Equal("&Renunt", cancel.Text);
                }
            });
        }

        [Fact]
        public void VistaButtonDropDownArrow_DrawsTheArrow_AndRedrawsWhenPressed()
        {
            OnForm(form =>
            {
                var arrow = new VistaButtonDropDownArrow();
                form.Controls.Add(arrow);
                // Kept to compare references after the press: the pressed state must install a
                // different image object.
                Image normal = arrow.BackgroundImage;
                Assert.Equal(new Size(24, 24), normal.Size);
                Assert.Equal(255, ((Bitmap)normal).GetPixel(3, 3).A);
                Raise(arrow, "OnMouseDown", Left(5, 5));
                Assert.NotSame(normal, arrow.BackgroundImage);
            });
        }

        [Fact]
        public void VistaButtonEnter_RegionCutsOutTheTopLeftNotch()
        {
            OnForm(form =>
            {
                var enter = new VistaButtonEnter { Size = new Size(90, 50) };
                form.Controls.Add(enter);
                // (5, 5) lies in the top-left notch cut from the 90 by 50 region, while (80, 40)
                // near the bottom-right corner stays inside.
                Assert.False(enter.Region.IsVisible(5, 5));
                Assert.True(enter.Region.IsVisible(80, 40));
            });
        }

        [Fact]
        public void VistaRadioButtons_OneCheckedPerParent_EachChangeRaisedOnce()
        {
            OnForm(form =>
            {
                var panel = new Panel { Size = new Size(400, 60) };
                // Three radios R1 to R3 sit 110 pixels apart in the same panel, which makes the
                // panel their shared parent.
                var radios = Enumerable.Range(1, 3).Select(i => new VistaRadioButton { Text = "R" + i, Location = new Point(i * 110, 10) }).ToArray();
                var log = new List<string>();
                foreach (var r in radios)
                {
                    // Each entry records the sender's text and new state, so the log shows both
                    // the order and the value of every change.
                    r.CheckedChanged += (s, e) => log.Add(((Control)s).Text + "=" + ((VistaRadioButton)s).Checked);
                    panel.Controls.Add(r);
                }
                // The date button goes on the form, not the panel, so it has a different parent
                // from the radios.
                var date = new VistaButtonDate { AssignedDate = new DateTime(2024, 5, 1), Location = new Point(0, 100) };
                form.Controls.Add(panel);
                form.Controls.Add(date);

                // R1 is checked, then clicking R2 unchecks R1 before checking itself, and clicking
                // R2 again changes nothing, giving three entries; the date button's click must not
                // touch the panel's radios.
                radios[0].PerformClick();
                radios[1].PerformClick();
                radios[1].PerformClick();
                date.PerformClick();
                Assert.Equal(new[] { "R1=True", "R1=False", "R2=True" }, log);
                Assert.Equal(new[] { false, true, false }, radios.Select(r => r.Checked));
                // The date button ends checked alongside R2 because each parent keeps its own
                // checked item.
                Assert.True(date.Checked);
            });
        }

        [Fact]
        public void VistaCheckBox_TogglesOnEachClick_CheckBoxExHasOnePixelMargin()
        {
            OnForm(form =>
            {
                var check = new VistaCheckBox { Text = "Bifa" };
                int changes = 0;
                check.CheckedChanged += (s, e) => changes++;
                form.Controls.Add(check);
                // Each PerformClick flips Checked and raises CheckedChanged once, two changes in
                // total.
                check.PerformClick();
                Assert.True(check.Checked);
                check.PerformClick();
                Assert.False(check.Checked);
                Assert.Equal(2, changes);
                // CheckBoxEx is built without a form only to read its default Margin.
                Assert.Equal(new Padding(1), new CheckBoxEx().Margin);
            });
        }

        [Fact]
        public void VistaButtonAndCheckBox_SpaceWithThePointerElsewhere_DrawUnpressedAfterwards()
        {
            OnForm(form =>
            {
                var button = new VistaButton { Text = "Ok" };
                button.LookAndFeel.ButtonColor = Color.LightSkyBlue;
                // check starts checked and plain unchecked; plain is the reference picture of an
                // unchecked box below.
                var check = new VistaCheckBox { Text = "Bifa", Checked = true, Top = 40 };
                var plain = new VistaCheckBox { Text = "Bifa", Top = 80 };
                form.Controls.AddRange(new Control[] { button, check, plain });
                // The cursor is moved to (400, 300) in the form, outside the button and both check
                // boxes, before any key arrives.
                Cursor.Position = form.PointToScreen(new Point(400, 300));
                foreach (Control c in new Control[] { button, check })
                {
                    // Each control is focused first, then gets two messages carrying Keys.Space,
                    // in that order.
                    c.Focus();
                    Ui.Send(c, 0x100, (int)Keys.Space);
                    Ui.Send(c, 0x101, (int)Keys.Space);
                }
                // The Space press toggled check from checked to unchecked.
                Assert.False(check.Checked);
                // At (10, 13) the button shows plain ButtonColor and the unchecked check box
                // matches plain, so neither was left drawn as pressed.
                Assert.True(Near(Color.LightSkyBlue, Snap(button).GetPixel(10, 13)));
                Assert.True(Near(Snap(plain).GetPixel(10, 13), Snap(check).GetPixel(10, 13)));
            });
        }

        /// <summary>
        /// Builds the host for the TabControlEx tests: a MenuStrip with one item set as the form's
        /// main menu, so merged items can be read from it, and a 580 by 330 tab control at y 30.
        /// </summary>
        private static TabControlEx HostTabs(Form form, out MenuStrip menu)
        {
            menu = new MenuStrip();
            menu.Items.Add("Fisier");
            form.MainMenuStrip = menu;
            var tabs = new TabControlEx { Location = new Point(0, 30), Size = new Size(580, 330) };
            form.Controls.Add(tabs);
            form.Controls.Add(menu);
            return tabs;
        }

        private static void ClickTab(TabControlEx tabs, int index, bool closeBox = false)
        {
            // Hits the middle of the tab rectangle, or for closeBox a point 11 pixels left of its
            // right edge at y 13, where the close box is clicked.
            Rectangle r = tabs.GetTabRect(index);
            Raise(tabs, "OnMouseDown", closeBox ? Left(r.Right - 11, 13) : Left(r.X + r.Width / 2, r.Y + r.Height / 2));
            Ui.Pump();
        }

        [Fact]
        public void TabControlEx_HostsForms_MergesMenus_AndClosingRemovesThePage()
        {
            OnForm(form =>
            {
                var tabs = HostTabs(form, out MenuStrip menu);
                var clienti = new Form { Text = "Clienti" };
                var clientiMenu = new MenuStrip();
                clientiMenu.Items.Add("Clienti-meniu");
                clienti.MainMenuStrip = clientiMenu;
                clienti.Controls.Add(clientiMenu);
                // AddTabForm puts the form on a new TabPageEx titled with the form's Text and
                // returns that page; this first form brings its own MenuStrip.
                TabPageEx first = tabs.AddTabForm(clienti);
                var furnizori = new Form { Text = "Furnizori" };
                TabPageEx second = tabs.AddTabForm(furnizori);
                Ui.Pump();

                Assert.Equal(new[] { "Clienti", "Furnizori" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
                // The hosted form's parent is the page itself.
                Assert.Same(second, furnizori.Parent);
                // The form of a page not yet selected sits inside that page, not in a window of its own.
                Assert.Equal(second.PointToScreen(Point.Empty), furnizori.PointToScreen(Point.Empty));
                // The first page's menu item is merged after the host's own item.
                Assert.Equal(new[] { "Fisier", "Clienti-meniu" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text));

                // Closing the hosted form from its own side removes its page.
                furnizori.Close();
                Ui.Pump();
                Assert.DoesNotContain(second, tabs.TabPages.Cast<TabPage>());

                // A form that refuses to close keeps its page and its merged menu.
                bool refuse = true;
                // The handler reads refuse on every call, so flipping the local later changes the
                // answer without subscribing again.
                clienti.FormClosing += (s, e) => e.Cancel = refuse;
                // Each close is a select click followed by a close-box click on the same tab.
                ClickTab(tabs, 0);
                ClickTab(tabs, 0, closeBox: true);
                // Refused: the form lives and the merged item stays.
                Assert.False(clienti.IsDisposed);
                Assert.Equal(new[] { "Fisier", "Clienti-meniu" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
                refuse = false;

                ClickTab(tabs, 0);
                ClickTab(tabs, 0, closeBox: true);
                // Allowed: the form is disposed, the page is gone and the merged item is removed,
                // leaving only the host's own.
                Assert.True(clienti.IsDisposed);
                Assert.Empty(tabs.TabPages);
                Assert.Equal(new[] { "Fisier" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text));

                // Selecting a disabled page that is the only one closes its form and removes it.
                var blocat = new Form { Text = "Blocat" };
                TabPageEx locked = tabs.AddTabForm(blocat);
                locked.Enabled = false;
                // OnSelecting is looked up on TabControl and invoked with a Selecting event for
                // the disabled page at index 0; the call dispatches to TabControlEx's override, as
                // Raise does for Control.
                typeof(TabControl).GetMethod("OnSelecting", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tabs, new object[] { new TabControlCancelEventArgs(locked, 0, false, TabControlAction.Selecting) });
                Assert.True(blocat.IsDisposed);
                Assert.Empty(tabs.TabPages);
            }, 600, 420);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TabControlEx_CloseBox_AsksTabPageClosing(bool cancel)
        {
            OnForm(form =>
            {
                var tabs = HostTabs(form, out _);
                // Closable lets the page show a close box; TabPageClosing fires on it with the
                // tab's index.
                var page = new TabPageEx("Veto") { Closable = true };
                // -1 is no valid index, so it remains only if the event never fires.
                int asked = -1;
                page.TabPageClosing += (s, e) => { asked = e.TabIndex; e.Cancel = cancel; };
                tabs.TabPages.Add(new TabPageEx("Unu"));
                tabs.TabPages.Add(page);
                Ui.Pump();
                // The page sits at index 1 after Unu, so the event must report 1.
                ClickTab(tabs, 1);
                ClickTab(tabs, 1, closeBox: true);
                Assert.Equal(1, asked);
                // The page survives exactly when the handler cancelled.
                Assert.Equal(cancel, tabs.TabPages.Contains(page));
            });
        }

        [Fact]
        public void TabControlEx_AnErrorInAMouseHandlerReachesTheCaller()
        {
            OnForm(form =>
            {
                var tabs = HostTabs(form, out _);
                tabs.TabPages.Add(new TabPageEx("Unu"));
                Ui.Pump();
                tabs.MouseUp += (s, e) => throw new InvalidOperationException("mouse");
                // The exception must come out of the send call with its own type and message, not
                // swallowed or wrapped.
                Assert.Equal("mouse", Assert.Throws<InvalidOperationException>(() => Ui.Send(tabs, 0x0202, 0)).Message); // WM_LBUTTONUP
            });
        }

        [Fact]
        public void TabControlEx_DisabledPageIsGreyAndNotSelectable_OtherTabsSelectOnFirstClick()
        {
            OnForm(form =>
            {
                var tabs = HostTabs(form, out _);
                tabs.TabPages.Add(new TabPageEx("Unu"));
                tabs.TabPages.Add(new TabPageEx("X") { Enabled = false });
                tabs.TabPages.Add(new TabPageEx("Trei"));
                Ui.Pump();

                // Index 1 is the disabled page; set in code and then clicked, the selection must
                // still end on page 0.
                tabs.SelectedIndex = 1;
                ClickTab(tabs, 1);
                Assert.Equal(0, tabs.SelectedIndex);
                // Index 2 is enabled and is selected by this single click.
                ClickTab(tabs, 2);
                Assert.Equal(2, tabs.SelectedIndex);

                Rectangle r = tabs.GetTabRect(1);
                // A point 5 pixels inside the disabled tab's right edge, halfway down, must be
                // exactly DimGray, not merely near it.
                Assert.Equal(Color.DimGray.ToArgb(), Snap(tabs).GetPixel(r.Right - 5, r.Y + r.Height / 2).ToArgb());
            });
        }

        [Fact]
        public void TabControlCustom_ShowsOnlyTheSelectedPage_ScrollsOverflowingTabs_InsertKeepsIndexes()
        {
            OnForm(form =>
            {
                var tabs = new TabControlCustom { Size = new Size(400, 300) };
                // Eight pages in a 400-pixel-wide control are more tabs than fit, so the scroll
                // arrows are needed.
                var pages = new[] { "Unu", "Doi", "Trei", "Patru", "Cinci", "Sase", "Sapte", "Opt" }.Select(t => new TabPagePanel(t)).ToArray();
                foreach (var p in pages) tabs.AddTabPage(p);
                string selected = null;
                // Records the TabText of each page reported as selected.
                tabs.Selected += (s, e) => selected = e.TabPage.TabText;
                // On a window being shown, as a program has it: Mono lays out a scroll range only then.
                form.Hide();
                form.Controls.Add(tabs);
                Ui.Show(form);

                tabs.SelectedIndex = 1;
                Ui.Pump();
                Assert.Equal("Doi", selected);
                // Only the selected page's panel is visible, and its tab button is checked.
                Assert.Equal(new[] { "Doi" }, pages.Where(p => p.Visible).Select(p => p.TabText));
                Assert.True(pages[1].TabButton.Checked);

                // Searched by name through all nested controls; Single fails unless there is
                // exactly one.
                var arrows = tabs.Controls.Find("panel_ScrollBarButtons", true).Single();
                Assert.True(arrows.Visible);
                // A mouse click on the arrow (PerformClick would also hand focus back to the first tab).
                Raise(arrows.Controls.Find("btn_Forward", false).Single(), "OnClick", Left(5, 5));
                // One forward click must move the tab strip's horizontal scroll past zero.
                Assert.True(tabs.TabPanelButtons.HorizontalScroll.Value > 0);

                var zero = new TabPagePanel("Zero");
                // Inserting at 0 puts the new page's button first in TabPanelButtons, ahead of the
                // existing eight, and selecting index 0 afterwards selects that page.
                tabs.InsertTabPage(0, zero);
                tabs.SelectedIndex = 0;
                Ui.Pump();
                Assert.Equal("Zero", tabs.TabPanelButtons.Controls[0].Text);
                Assert.Same(zero, tabs.SelectedTab);
                Assert.True(zero.Visible);

                // Left alignment docks the container of the tab buttons to the left side.
                tabs.TabAlignment = TabAlignment.Left;
                Assert.Equal(DockStyle.Left, tabs.TabPanelButtons.Parent.Dock);
            });
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void GroupBoxEx_CaptionCollapsesAndExpands_UnlessVetoed(bool veto)
        {
            OnForm(form =>
            {
                // The child text box shows whether the group's contents are hidden.
                var group = new GroupBoxEx { Text = "Detalii", DrawStyle = DrawStyle.Collapsible, Size = new Size(250, 120) };
                var child = new TextBox { Location = new Point(10, 30) };
                group.Controls.Add(child);
                // Setting Cancel in CollapseChanging vetoes the change.
                group.CollapseChanging += (s, e) => e.Cancel = veto;
                form.Controls.Add(group);
                Ui.Pump();
                // The group is drawn once, and the bitmap dropped, before the caption is clicked.
                Snap(group).Dispose();

                // (16, 8) lies in the caption strip at the top left, where a click toggles the
                // group.
                Raise(group, "OnMouseUp", Left(16, 8));
                Ui.Pump();
                // Without veto the height drops to CollapsedHeight and the child hides; with veto
                // both stay, 120 and visible.
                Assert.Equal(veto ? 120 : group.CollapsedHeight, group.Height);
                Assert.Equal(veto, child.Visible);
                // Setting Collapsed false restores the full 120 height and shows the child in
                // either case.
                group.Collapsed = false;
                Assert.Equal(120, group.Height);
                Assert.True(child.Visible);
            });
        }

        [Fact]
        public void GroupBoxEx_CheckableCaption_TogglesChecked()
        {
            OnForm(form =>
            {
                var group = new GroupBoxEx { Text = "Filtru", DrawStyle = DrawStyle.Checkable, Size = new Size(250, 100) };
                int changes = 0;
                group.CheckedChanged += (s, e) => changes++;
                form.Controls.Add(group);
                // Each caption click at (16, 8) flips Checked and raises CheckedChanged, two
                // changes in total.
                Raise(group, "OnMouseUp", Left(16, 8));
                Assert.True(group.Checked);
                Raise(group, "OnMouseUp", Left(16, 8));
                Assert.False(group.Checked);
                Assert.Equal(2, changes);
                // Drawing after the toggles must succeed as well.
                Snap(group).Dispose();
            });
        }

        [Fact]
        public void ContextMenuStripEx_OpensBelowTheButton_SecondCaptionAddsHeight_TitleIsDisabled()
        {
            OnForm(form =>
            {
                var button = new VistaButton { Text = "Meniu", Location = new Point(10, 50) };
                form.Controls.Add(button);
                using (var menu = new ContextMenuStripEx())
                {
                    var title = new ToolStripMenuItemCustomText { Text = "Documente", IsTitle = true };
                    var plain = new ToolStripMenuItemCustomText { Text = "Copiaza" };
                    var twoLines = new ToolStripMenuItemCustomText { Text = "Deschide" };
                    twoLines.TextCustom.Text = "Ctrl+O";
                    menu.Items.AddRange(new ToolStripItem[] { title, plain, twoLines });
                    // Showing with the button as the source control opens the menu at the button's
                    // bottom-left corner in screen coordinates, checked against menu.Bounds.
                    menu.Show(button);
                    Ui.Pump();
                    Assert.Equal(button.PointToScreen(new Point(0, button.Height)), menu.Bounds.Location);
                    // IsTitle makes the item disabled.
                    Assert.False(title.Enabled);
                    // An item with a second line in TextCustom is taller than a one-line item.
                    Assert.True(twoLines.Height > plain.Height);
                    // The menu is closed before the using block disposes it.
                    menu.Close();
                }
            });
        }

        [Fact]
        public void SvgToolStripItems_AndPictureBoxEx_RenderTheSvg_IgnoreBitmapsWhileItIsSet()
        {
            OnForm(form =>
            {
                var bitmap = new Bitmap(16, 16);
                var button = new ToolStripButtonEx();
                // The SVG path is set before a bitmap is assigned to Image.
                button.SVGImage.SVGPath = Svg + "settings.svg";
                button.Image = bitmap;
                var dropDown = new ToolStripDropDownButtonEx();
                dropDown.SVGImage.SVGPath = Svg + "plus_add.svg";
                var strip = new ToolStripEx();
                strip.Items.AddRange(new ToolStripItem[] { button, dropDown });
                form.Controls.Add(strip);
                Ui.Pump();

                Assert.NotNull(button.Image);
                // While SVGPath is set, the shown Image is the SVG rendering, not the assigned
                // bitmap.
                Assert.NotSame(bitmap, button.Image);
                Assert.NotNull(dropDown.Image);
                // ResetSVGImage clears the path to null, after which an assigned bitmap is kept as
                // it is.
                button.ResetSVGImage();
                Assert.Null(button.SVGImage.SVGPath);
                button.Image = bitmap;
                Assert.Same(bitmap, button.Image);

                var picture = new PictureBoxEx();
                picture.SVGImage.SVGPath = Svg + "warning.svg";
                picture.SVGImage.FillColor = Color.Red;
                // GetImage renders at the requested 64 by 64 size.
                picture.Image = picture.SVGImage.GetImage(64, 64);
                Assert.Equal(new Size(64, 64), picture.Image.Size);
            });
        }

        [Fact]
        public void ToolStripHosts_PassValuesToTheHostedControls()
        {
            OnForm(form =>
            {
                var check = new ToolStripCheckBox();
                var combo = new ToolStripComboBoxMultiColumn();
                // The hosted combo's ComboBoxHeight equals the item's height less its top and
                // bottom margins, checked before the item joins a strip.
                Assert.Equal(combo.Height - combo.Margin.Top - combo.Margin.Bottom, combo.ComboBox.ComboBoxHeight);
                var strip = new ToolStrip();
                strip.Items.AddRange(new ToolStripItem[] { check, combo });
                form.Controls.Add(strip);
                // Checked flows both ways between the item and the hosted CheckBox.
                check.Checked = true;
                Assert.True(check.CheckBox.Checked);
                check.CheckBox.Checked = false;
                Assert.False(check.Checked);
            });
        }

        [Theory]
        [InlineData(45f, 45f, "75%")]
        [InlineData(-5f, 0f, "0%")]
        [InlineData(70f, 60f, "100%")]
        public void ProgressBarEx_ClampsValue_ShowsPercentAndFilledBlocks(float value, float shown, string percent)
        {
            OnForm(form =>
            {
                // Maximum is set before Value, and initializer assignments run in order, so Value
                // is clamped against 60 rather than the default maximum: 45 stays 45 and shows 75%
                // (45 / 60), -5 becomes 0 (0%) and 70 becomes 60 (100%).
                var bar = new ProgressBarEx { Size = new Size(300, 30), Maximum = 60, Value = value };
                form.Controls.Add(bar);
                Assert.Equal(shown, bar.Value);
                Assert.Equal(percent, bar.PercentCompleted);
                using (Bitmap bmp = Snap(bar))
                {
                    // x 30 is near the left end of the 300-pixel bar, green once any value is
                    // shown; x 285 is near the right end, green only when the bar is full at 60.
                    Assert.Equal(shown > 0, bmp.GetPixel(30, 15).ToArgb() == Color.ForestGreen.ToArgb());
                    Assert.Equal(shown == 60, bmp.GetPixel(285, 15).ToArgb() == Color.ForestGreen.ToArgb());
                }
            });
        }

        [Fact]
        public void ProgressBarEx_Marquee_MovesTheBlockOnTimerTicks()
        {
            OnForm(form =>
            {
                var bar = new ProgressBarEx { Size = new Size(300, 30), Marquee = true };
                form.Controls.Add(bar);
                // Reads the private float field _left by reflection; it must change while Marquee
                // is on.
                var left = typeof(ProgressBarEx).GetField("_left", BindingFlags.NonPublic | BindingFlags.Instance);
                float start = (float)left.GetValue(bar);
                Ui.Pump();
                Assert.NotEqual(start, (float)left.GetValue(bar));
                // Marquee is turned off before the form closes.
                bar.Marquee = false;
            });
        }

        [Fact]
        public void PanelEx_ShowsItsFrame_HoverColour_PreventFocusBlocksMouseAndFocus()
        {
            OnForm(form =>
            {
                // hover has a red single border, yellow HoverColor and white background; locked
                // has PreventFocus set.
                var hover = new PanelEx { BorderStyle = BorderStyle.FixedSingle, BorderColor = Color.Red, HoverColor = Color.Yellow, BackColor = Color.White, Size = new Size(200, 100) };
                var locked = new PanelEx { BorderStyle = BorderStyle.FixedSingle, PreventFocus = true, Location = new Point(250, 0) };
                int lockedDowns = 0;
                locked.MouseDown += (s, e) => lockedDowns++;
                form.Controls.Add(hover);
                form.Controls.Add(locked);
                Ui.Pump();
                // RedrawBorder is called after the panel has been shown and pumped once.
                hover.RedrawBorder();
                Ui.Pump();

                Raise(hover, "OnMouseEnter", EventArgs.Empty);
                // Entering sets the background to HoverColor, and leaving restores White.
                Assert.Equal(Color.Yellow, ((Panel)hover).BackColor);
                Raise(hover, "OnMouseLeave", EventArgs.Empty);
                Assert.Equal(Color.White, ((Panel)hover).BackColor);

                // With PreventFocus, a mouse down raised on locked does not reach its MouseDown
                // subscribers, and the panel is neither a tab stop nor selectable.
                Raise(locked, "OnMouseDown", Left(5, 5));
                Assert.Equal(0, lockedDowns);
                Assert.False(locked.TabStop);
                Assert.False(locked.CanSelect);
            });
        }

        [Theory]
        [InlineData(0, true)]
        [InlineData(-1, false)]
        public void TransparentPanel_Opacity_AcceptsOnlyZeroToHundred(int opacity, bool accepted)
        {
            var panel = new TransparentPanel();
            // Record.Exception returns the thrown exception, or null when the setter accepted the
            // value.
            Exception error = Record.Exception(() => panel.Opacity = opacity);
            Assert.Equal(accepted, error == null);
            // A rejected value leaves Opacity at 50, the value it starts with.
            Assert.Equal(accepted ? opacity : 50, panel.Opacity);
        }

        [Fact]
        public void SVGImage_RendersEmbeddedAndFileSvg_AtASizeAndColour()
        {
            // question.svg is embedded in the library; ToString gives the bare name without prefix
            // or extension, and ImageSize is 24 by 24 here.
            var embedded = new SVGImage { SVGPath = Svg + "question.svg", FillColor = Color.Red };
            Assert.Equal(new Size(64, 64), embedded.GetImage(64, 64).Size);
            Assert.Equal("question", embedded.ToString());
            Assert.Equal(new Size(24, 24), embedded.ImageSize);
            // A resource name that does not exist makes GetImage return null instead of throwing.
            Assert.Null(new SVGImage { SVGPath = Svg + "nuexista.svg" }.GetImage());
            // A name under the test assembly's own prefix also renders, so lookup is not limited
            // to the library's resources.
            Assert.NotNull(new SVGImage { SVGPath = "ControlLibrary2015.Tests.Resources.SVG.question.svg" }.GetImage());

            // A GUID in N format, 32 hex digits without dashes, keeps the temporary file name
            // unique across runs.
            string file = Path.Combine(Path.GetTempPath(), "controls_" + Guid.NewGuid().ToString("N") + ".svg");
            // A plain square filling its whole 10 by 10 viewBox, so the centre pixel of any
            // rendering lies inside the shape.
            File.WriteAllText(file, "<svg xmlns='http://www.w3.org/2000/svg' viewBox='0 0 10 10'><rect width='10' height='10'/></svg>");
            try
            {
                var fromFile = new SVGImage(file) { FillColor = Color.Green };
                // Rendered at 40 by 40, the centre (20, 20) takes FillColor exactly.
                var bmp = (Bitmap)fromFile.GetImage(40, 40);
                Assert.Equal(Color.Green.ToArgb(), bmp.GetPixel(20, 20).ToArgb());
                // A colour passed to GetImage overrides FillColor for that call.
                Assert.Equal(Color.Blue.ToArgb(), ((Bitmap)fromFile.GetImage(40, 40, Color.Blue)).GetPixel(20, 20).ToArgb());
            }
            finally
            {
                // Runs even when an assertion fails, so no temporary file is left behind.
                File.Delete(file);
            }
        }
    }
}
