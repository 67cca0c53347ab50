/*
 * Sites library controls in a stub DesignerHost and then drives their designers, smart-tag action
 * lists and UI type editors the way the forms designer would, checking the property values they
 * leave behind. Each test runs inside Ui.Run and disposes its host when done. Drop-down editors
 * are steered through h.OnDropDown, a callback set before h.Edit that works on the editor's
 * drop-down control. Modal dialogs block the call that opens them, so a WinForms timer finds the
 * open form and clicks its buttons. Private fields and methods are reached by reflection, through
 * Field and GetMethod.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using ControlLibrary2015.Buttons;
using ControlLibrary2015.Datagrids;
using ControlLibrary2015.Datagrids.Classes;
using ControlLibrary2015.Datagrids.DESIGN;
using ControlLibrary2015.TabControls;
using ControlLibrary2015.TextBoxes;
using ControlLibrary2015.UserControls;
using Stubs;
using Xunit;

namespace ControlLibrary2015.Tests
{
    /// <summary>Design-time jobs: the library's designers and editors on a control sited in stubs/DesignerHost.</summary>
    [Collection("UI")]
    public class DesignTests
    {
        /// <summary>
        /// Adds a DataGridViewEx to the host and gives it three text columns, colA, colB and colC,
        /// bound to fields A, B and C. With AutoGenerateColumns off, these stay its only columns.
        /// Each call adds another grid, and the host names the grids in order: GridPicker expects
        /// dataGridViewEx1 and dataGridViewEx2.
        /// </summary>
        static DataGridViewEx Grid(DesignerHost h)
        {
            var g = h.Add<DataGridViewEx>();
            g.AutoGenerateColumns = false;
            foreach (var n in new[] { "A", "B", "C" })
                g.Columns.Add(new DataGridViewTextBoxColumn { Name = "col" + n, DataPropertyName = n, HeaderText = n });
            return g;
        }

        /// <summary>
        /// Flattens every action list of the designer into the display names of its sorted items,
        /// so a test can check that a label appears in any of the lists.
        /// </summary>
        static string[] Items(ComponentDesigner d)
        {
            return d.ActionLists.Cast<DesignerActionList>().SelectMany(l => l.GetSortedActionItems().Cast<DesignerActionItem>()).Select(i => i.DisplayName).ToArray();
        }

        /// <summary>
        /// Reads a public or private instance field by name. A wrong name ends in a
        /// NullReferenceException, because GetField then returns null.
        /// </summary>
        static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
        }

        [Fact]
        public void GridSmartTag_ListsItemsAndSetsThroughTheChangeService()
        {
            Ui.Run(() =>
            {
                using (var h = new DesignerHost())
                {
                    var g = Grid(h);
                    var d = h.Designer(g);
                    Assert.IsType<ControlDesigner_DataGridViewEx>(d);
                    Assert.Contains("Edit Columns...", Items(d));
                    Assert.Contains("Edit FooterRows...", Items(d));
                    // Counts ComponentChanged events. Setting DrawColor through the action list
                    // must update LookAndFeel and also notify the host's change service, so the
                    // designer sees the edit.
                    int changes = 0;
                    ((IComponentChangeService)h.Host).ComponentChanged += (s, e) => changes++;
                    ((DesignerActionList_DataGridViewEx)d.ActionLists[0]).DrawColor = Color.Red;
                    Assert.Equal(Color.Red, g.LookAndFeel.DrawColor);
                    Assert.True(changes > 0);
                }
            });
        }

        [Fact]
        public void FooterRowsEditor_AddsARowAndMakesRoomUnderTheGrid()
        {
            Ui.Run(() =>
            {
                using (var h = new DesignerHost())
                {
                    var g = Grid(h);
                    var list = h.Designer(g).ActionLists[0];
                    // The collection dialog is modal: a timer clicks Add, then OK.
                    var timer = new Timer { Interval = 200 };
                    timer.Tick += (s, e) =>
                    {
                        // Ticks that come before the dialog is shown find no modal form whose type
                        // name ends in CollectionForm, and they return without acting.
                        var form = Application.OpenForms.OfType<Form>().FirstOrDefault(f => f.Modal && f.GetType().Name.EndsWith("CollectionForm"));
                        if (form == null) return;
                        // Stops the timer before clicking, so a later tick cannot click in a
                        // second dialog.
                        timer.Stop();
                        var buttons = Ui.All(form).OfType<Button>().ToList();
                        buttons.First(b => b.Text.Contains("Add")).PerformClick();
                        buttons.First(b => b.Text.Contains("OK")).PerformClick();
                    };
                    timer.Start();
                    // EditFooterRows is non-public and is invoked by reflection. It blocks until
                    // the timer's OK click closes the dialog.
                    list.GetType().GetMethod("EditFooterRows", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, null);
                    timer.Dispose();
                    Assert.Equal(1, g.FooterRows.Count);
                    // Adding one footer row is expected to leave a bottom margin of 21 under the
                    // grid.
                    Assert.Equal(21, g.Margin.Bottom);
                }
            });
        }
        /// <summary>
        /// start is the editor's initial field list and tick names the rows checked in the
        /// drop-down. Tracing the first case: "B" starts checked, "A" is ticked, and the result is
        /// "A,B". In the third case A, B and C all end up checked, which collapses to the empty
        /// list that stands for all fields.
        /// </summary>
        [Theory]
        [InlineData("B", "A", "A,B")]   // one more ticked
        [InlineData("", "", "")]        // empty opens all ticked and stays "all"
        [InlineData("A", "B,C", "")]    // every row ticked collapses to "all"
        public void SearchColumnsPicker_ReturnsTheTickedFields(string start, string tick, string expected)
        {
            Ui.Run(() =>
            {
                using (var h = new DesignerHost())
                {
                    var g = Grid(h);
                    h.OnDropDown = c =>
                    {
                        // The editor's grid has a DataPropertyName and a use column. Only rows
                        // named in tick are set to true; the other rows keep the state the start
                        // list gave them.
                        foreach (DataRowView row in ((UserControl_ColumnsUIEditor)c).extendedDataGridView_DataGridColumns.BS)
                            if (tick.Split(',').Contains(row["DataPropertyName"].ToString()))
                                row["use"] = true;
                    };
                    // RemoveEmptyEntries makes "" an empty list rather than a list holding one
                    // empty string.
                    var value = start.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                    var result = (List<string>)h.Edit(g.Settings.SearchSettings, "SearchColumns", value);
                    Assert.Equal(expected, string.Join(",", result));
                }
            });
        }

        /// <summary>
        /// Row 0 of the picker is "(none)", so position 2 selects the second grid. Position 0
        /// returns null, which clears the link.
        /// </summary>
        [Theory]
        [InlineData(2, "dataGridViewEx2")]
        [InlineData(0, null)]   // "(none)" clears the link
        public void GridPicker_OffersTheFormsGridsAndReturnsTheChosenOne(int position, string expected)
        {
            Ui.Run(() =>
            {
                using (var h = new DesignerHost())
                {
                    Grid(h);
                    Grid(h);
                    var search = h.Add<TextBoxDataGridViewSearch>();
                    string offered = null;
                    h.OnDropDown = c =>
                    {
                        // Records the names offered before moving the position, because the row
                        // the binding source stands on when the drop-down closes is the one
                        // returned.
                        var bs = (BindingSource)Field(c, "dataGridViewsBindingSource");
                        offered = string.Join(",", bs.Cast<DataRowView>().Select(r => r["Name"]));
                        bs.Position = position;
                    };
                    var result = (Control)h.Edit(search, "DataGridView", null);
                    // Only the two grids follow "(none)", in the order they were added; the search
                    // text box itself is not offered.
                    Assert.Equal("(none),dataGridViewEx1,dataGridViewEx2", offered);
                    Assert.Equal(expected, result?.Name);
                }
            });
        }

        [Fact]
        public void ControlPickers_ReturnTheChosenSiblingAndTheCheckedControls()
        {
            Ui.Run(() =>
            {
                using (var h = new DesignerHost())
                {
                    var g = Grid(h);
                    var button = h.Add<Button>();
                    var footer = new FooterRow();
                    g.FooterRows.Add(footer);
                    var column = new ComputedColumn();
                    footer.Columns.Add(column);
                    h.OnDropDown = c =>
                    {
                        // The sibling picker lists controls in its own DataGridViewEx, and the row
                        // found by its "name" column becomes the result.
                        var bs = ((DataGridViewEx)Field(c, "dataGridViewEx_ControlList")).BS;
                        bs.Position = bs.Find("name", "button1");
                    };
                    // Assert.Same checks that the editor returns the control instance itself, not
                    // its name.
                    Assert.Same(button, h.Edit(column, "CustomControl", null));

                    h.OnDropDown = c => ((CheckedListBox)Field(c, "checkedListBox1")).SetItemChecked(0, true);
                    // Builds the context by hand with the grid as instance and no property
                    // descriptor, and passes it both as context and as service provider.
                    var context = new DesignerHost.Context(h, g, null);
                    var checkedControls = (List<Control>)new UITypeEditor_ValidationControls().EditValue(context, context, null);
                    // Only the button is returned, so checked item 0 is the button and the grid
                    // does not come before it in the list.
                    Assert.Equal(new Control[] { button }, checkedControls);
                }
            });
        }

        [Fact]
        public void ReperPicker_LinksTheCheckedMarkersAndKeepsTheirOffset()
        {
            Ui.Run(() =>
            {
                using (var h = new DesignerHost())
                {
                    var parent = h.Add<ControlLibrary2015.CrystalReports.Reper>();
                    var child = h.Add<ControlLibrary2015.CrystalReports.Reper>();
                    // The parent spans x 10 to 60 and y 10 to 30, and the child stands at (80,
                    // 30).
                    parent.SetBounds(10, 10, 50, 20);
                    child.Location = new Point(80, 30);
                    h.OnDropDown = c => ((CheckedListBox)Field(c, "checkedListBox1")).SetItemChecked(0, true);
                    var linked = (List<ControlLibrary2015.CrystalReports.Reper>)h.Edit(parent, "Repere", parent.Repere);
                    Assert.Equal(new[] { child }, linked);
                    Assert.Same(parent, child.ParentReper);
                    // X is measured from the parent's right edge and Y from its top: (80 − 60, 30
                    // − 10) = (20, 20). Moving the child to Left 90 gives (30, 20).
                    Assert.Equal(new Point(20, 20), child.DeltaPoint);
                    child.Left = 90;
                    Assert.Equal(new Point(30, 20), child.DeltaPoint);
                    // Unchecked again, the marker is released and no longer follows the parent.
                    h.OnDropDown = c => ((CheckedListBox)Field(c, "checkedListBox1")).SetItemChecked(0, false);
                    // Unchecking the only item returns an empty list and clears ParentReper.
                    // Moving the child to 100 afterwards leaves DeltaPoint at (30, 20), because it
                    // is no longer tracked.
                    Assert.Empty((List<ControlLibrary2015.CrystalReports.Reper>)h.Edit(parent, "Repere", linked));
                    Assert.Null(child.ParentReper);
                    child.Left = 100;
                    Assert.Equal(new Point(30, 20), child.DeltaPoint);
                }
            });
        }

        /// <summary>
        /// Its assembly name gives the project folder the SVG chooser looks for under
        /// ProjectsFolder.
        /// </summary>
        public class DesignedForm : Form { }

        /// <summary>A designed project under projects whose Resources\SVG folder holds the named images; gives that folder.</summary>
        static string SvgProject(string projects, params string[] names)
        {
            string folder = System.IO.Path.Combine(projects, typeof(DesignedForm).Assembly.GetName().Name, "Resources\\SVG");
            System.IO.Directory.CreateDirectory(folder);
            foreach (string name in names)
                System.IO.File.WriteAllText(System.IO.Path.Combine(folder, name + ".svg"), "<svg xmlns='http://www.w3.org/2000/svg' viewBox='0 0 8 8'/>");
            return folder;
        }

        /// <summary>Edits the button's SVGImage; onChooser acts once on the shown chooser, a message box is read and closed.</summary>
        static string EditInChooser(DesignerHost h, VistaButton button, Action<ControlLibrary2015.SVG.DESIGN.Form_ChooseSVGImage> onChooser)
        {
            string message = null;
            bool acted = false;
            var timer = new Timer { Interval = 200 };
            // On every tick a visible message box takes precedence: its private msgbox_text is
            // kept and the box is closed. The acted flag makes onChooser run only once, even while
            // the chooser stays visible across later ticks.
            timer.Tick += (s, e) =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                var chooser = Application.OpenForms.OfType<ControlLibrary2015.SVG.DESIGN.Form_ChooseSVGImage>().FirstOrDefault(f => f.Visible);
                if (box != null) { message = (string)Field(box, "msgbox_text"); box.Close(); }
                else if (chooser != null && !acted) { acted = true; onChooser(chooser); }
            };
            timer.Start();
            // Blocks until the chooser and any message box have closed. The result is null when no
            // message box appeared.
            h.Edit(button, "SVGImage", button.SVGImage);
            timer.Dispose();
            return message;
        }

        // The SVG chooser lists the project's Resources\SVG files; OK sets the path, then adding the file to the
        // project goes through Visual Studio's DTE, which Mono lacks (ole32): its message is shown and closed.
        [Fact]
        public void SvgChooser_SetsThePathOfTheChosenProjectImage()
        {
            Ui.Run(() =>
            {
                string projects = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "svg-projects");
                SvgProject(projects, "arrow");
                using (var h = new DesignerHost(typeof(DesignedForm)) { ProjectsFolder = projects })
                {
                    var button = h.Add<VistaButton>();
                    string message = EditInChooser(h, button, chooser =>
                    {
                        var grid = (DataGridViewEx)Field(chooser, "dataGridViewEx_SvgResources");
                        // Moving the binding source to the row named "arrow" is what makes OK
                        // choose that file.
                        grid.BS.Position = grid.BS.Find("name", "arrow");
                        // Clicked after the tick returns: Mono ticks no timer again while its handler runs.
                        chooser.BeginInvoke((Action)((VistaButton)Field(chooser, "vistaButton_OK")).PerformClick);
                    });
                    // The path takes the resource-name form: the test assembly's namespace, then
                    // Resources.SVG, then the file name.
                    Assert.Equal("ControlLibrary2015.Tests.Resources.SVG.arrow.svg", button.SVGImage.SVGPath);
                    Assert.Contains("ole32", message);
                }
                System.IO.Directory.Delete(projects, true);
            });
        }

        // The chooser opens on the control's current image, wherever it stands in the folder's list.
        [Theory]
        [InlineData(0)]
        [InlineData(2)]
        public void SvgChooser_OpensOnTheCurrentImage(int index)
        {
            Ui.Run(() =>
            {
                string projects = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "svg-current");
                // index picks whichever file GetFiles lists at that position, and the current
                // image is set to that file.
                string current = System.IO.Path.GetFileName(System.IO.Directory.GetFiles(SvgProject(projects, "arrow", "check", "plus"))[index]);
                using (var h = new DesignerHost(typeof(DesignedForm)) { ProjectsFolder = projects })
                {
                    var button = h.Add<VistaButton>();
                    button.SVGImage.SVGPath = "ControlLibrary2015.Tests.Resources.SVG." + current;
                    string shown = null;
                    // Closing the chooser without OK shows no message box, so EditInChooser
                    // returns null.
                    Assert.Null(EditInChooser(h, button, chooser =>
                    {
                        shown = chooser.SelectedResourceName + " " + ((DataGridViewEx)Field(chooser, "dataGridViewEx_SvgResources")).CurrentRow?.Index;
                        chooser.BeginInvoke((Action)chooser.Close);
                    }));
                    // The grid row is one past the file's place in the folder listing; for
                    // example, index 0 is expected on row 1.
                    Assert.Equal(current + " " + (index + 1), shown);
                }
                System.IO.Directory.Delete(projects, true);
            });
        }

        /// <summary>
        /// Runs without Ui.Run, because it only paints into an off-screen bitmap.
        /// </summary>
        [Fact]
        public void SelectionColorSwatch_IsAVerticalGradient()
        {
            using (var bmp = new Bitmap(20, 20))
            {
                using (var gr = Graphics.FromImage(bmp))
                    new UITypeEditor_SelectionColor().PaintValue(new PaintValueEventArgs(null, new SelectionColor { Color1 = Color.Red, Color2 = Color.Blue }, gr, new Rectangle(0, 0, 20, 20)));
                // The top row is mostly red (Color1) and the bottom row mostly blue (Color2), so
                // the gradient runs top to bottom.
                Assert.True(bmp.GetPixel(10, 0).R > 200 && bmp.GetPixel(10, 0).B < 50);
                Assert.True(bmp.GetPixel(10, 19).B > 200 && bmp.GetPixel(10, 19).R < 50);
            }
        }

        [Fact]
        public void TabControlSmartTag_ColoursBothEndsAndAddsASelectedPage()
        {
            Ui.Run(() =>
            {
                using (var h = new DesignerHost())
                {
                    var tabs = h.Add<TabControlEx>();
                    var list = (DesignerActionList_TabControlEx)h.Designer(tabs).ActionLists[0];
                    // A single TabColor sets both ends of the tab gradient, which makes it a solid
                    // colour.
                    list.TabColor = Color.Green;
                    Assert.Equal(Color.Green, tabs.LookAndFeel.TabColor.Color1);
                    Assert.Equal(Color.Green, tabs.LookAndFeel.TabColor.Color2);
                    // AddTab ends with DesignerActionUIService.Refresh, a service Mono's host lacks.
                    Record.Exception(() => list.GetType().GetMethod("AddTab", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, null));
                    Assert.Equal(1, tabs.TabPages.Count);
                    Assert.Same(tabs.TabPages[0], tabs.SelectedTab);
                    // The new page takes the host's first generated name, and that name is also
                    // its text.
                    Assert.Equal("tabPageEx1", tabs.SelectedTab.Text);
                }
            });
        }

        [Fact]
        public void BorderStylePicker_ReturnsTheTickedSides()
        {
            Ui.Run(() =>
            {
                using (var h = new DesignerHost())
                {
                    var button = h.Add<VistaButton>();
                    h.OnDropDown = c =>
                    {
                        // Ticks Left and Bottom and unticks Top and Right, so the result is
                        // exactly those two flags.
                        foreach (var side in new[] { "Left", "Top", "Right", "Bottom" })
                            ((CheckBox)Field(c, "checkBox_" + side)).Checked = side == "Left" || side == "Bottom";
                    };
                    var result = h.Edit(button.LookAndFeel, "BorderStyle", button.LookAndFeel.BorderStyle);
                    Assert.Equal(BorderStyles.Left | BorderStyles.Bottom, result);
                }
            });
        }

        [Theory]
        [InlineData(typeof(ControlLibrary2015.ComboBoxes.ComboBoxMultiColumn), "Edit Columns...")]
        [InlineData(typeof(ControlLibrary2015.ComboBoxes.ComboBoxTextEditor), "Show editor")]
        [InlineData(typeof(TextBoxNumeric), "Format")]
        [InlineData(typeof(TextBoxDateTime), "DaysToClosestMonth")]
        [InlineData(typeof(TextBoxDataGridViewSearch), "DataGridView")]
        [InlineData(typeof(DRADEREXControl), "EnableAddButton")]
        [InlineData(typeof(ControlLibrary2015.ProgressBars.ProgressBarEx), "ShowPercent")]
        [InlineData(typeof(ControlLibrary2015.CrystalReports.CrystalReportViewerEx), "ZoomLevel")]
        public void SmartTags_OfferTheirItems(Type type, string item)
        {
            Ui.Run(() =>
            {
                using (var h = new DesignerHost())
                {
                    // CreateComponent sites the control and creates its designer before the
                    // control joins the root's controls. Every smart tag must offer "Name" as well
                    // as its own item.
                    var control = (Control)h.Host.CreateComponent(type);
                    h.Root.Controls.Add(control);
                    var items = Items(h.Designer(control));
                    Assert.Contains("Name", items);
                    Assert.Contains(item, items);
                }
            });
        }

        [Fact]
        public void CompositeControl_ChildrenAreDesignableAndGiveSixSnapLinesEach()
        {
            Ui.Run(() =>
            {
                using (var h = new DesignerHost())
                {
                    var composite = h.Add<DRADEREXControlEx>();
                    var designer = (ControlDesigner)h.Designer(composite);
                    // Each child of the composite must carry a site, which is what makes it
                    // selectable in the designer.
                    Assert.All(composite.Controls.Cast<Control>(), c => Assert.NotNull(c.Site));
                    var lines = designer.SnapLines.Cast<SnapLine>().ToList();
                    var last = composite.Controls[composite.Controls.Count - 1];
                    Assert.True(lines.Count >= 6 * composite.Controls.Count);
                    // Snap lines come six per child, at least, and the last child's group is the
                    // last six. Its first four offsets are Top, Left, Right and Bottom.
                    Assert.Equal(new[] { last.Top, last.Left, last.Right, last.Bottom }, lines.Skip(lines.Count - 6).Take(4).Select(l => l.Offset));
                }
            });
        }

        [Fact]
        public void LookAndFeelConverter_ExpandsIntoSubProperties()
        {
            Ui.Run(() =>
            {
                using (var h = new DesignerHost())
                {
                    var button = h.Add<VistaButton>();
                    var property = TypeDescriptor.GetProperties(button)["LookAndFeel"];
                    var context = new DesignerHost.Context(h, button, property);
                    // The LookAndFeel converter must report sub-properties for this context, which
                    // lets the property grid expand it into fields such as BorderStyle.
                    Assert.True(property.Converter.GetPropertiesSupported(context));
                    Assert.Contains("BorderStyle", property.Converter.GetProperties(context, button.LookAndFeel).Cast<PropertyDescriptor>().Select(p => p.Name));
                }
            });
        }
    }
}
