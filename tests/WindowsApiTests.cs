using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ControlLibrary2015.Extensions.IO;
using ControlLibrary2015.WindowsApi;
using Xunit;

namespace ControlLibrary2015.Tests
{
    public class WindowsApiTests
    {
        [Fact]
        public void Rect_keeps_the_Win32_layout_inside_NCCALCSIZE_PARAMS()
        {
            var rect = new WindowsApiFunctions.Rect { Left = 1, Top = 2, Right = 11, Bottom = 22 };
            // Rect holds edges; the width is Right - Left = 10 and the height is Bottom - Top =
            // 20.
            Assert.Equal(new Rectangle(1, 2, 10, 20), rect.ToRectangle());

            // RichTextBoxEx reads m.LParam as a plain RECT or as NCCALCSIZE_PARAMS, whose first rect it shrinks.
            Assert.Equal(16, Marshal.SizeOf(typeof(WindowsApiFunctions.Rect)));
            // Three 16-byte RECTs plus a pointer to WINDOWPOS: 52 bytes in a 32-bit process, 56 in
            // a 64-bit one.
            Assert.Equal(48 + IntPtr.Size, Marshal.SizeOf(typeof(WindowsApiNotifications.NCCALCSIZE_PARAMS)));
            IntPtr buffer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WindowsApiNotifications.NCCALCSIZE_PARAMS)));
            try
            {
                Marshal.StructureToPtr(new WindowsApiNotifications.NCCALCSIZE_PARAMS { rect0 = rect }, buffer, false);
                // rect0 must sit at offset 0, so the same pointer read as a single Rect gives it
                // back.
                Assert.Equal(rect, (WindowsApiFunctions.Rect)Marshal.PtrToStructure(buffer, typeof(WindowsApiFunctions.Rect)));
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        [Fact]
        public void CreateFolderLink_links_a_folder()
        {
            // A fresh folder per run keeps the first CreateFolderLink call from finding an old
            // link.
            string folder = Path.Combine(Path.GetTempPath(), "cl2015_" + Guid.NewGuid().ToString("N"));
            string target = Path.Combine(folder, "target");
            string link = Path.Combine(folder, "link");
            Directory.CreateDirectory(target);
            File.WriteAllText(Path.Combine(target, "a.txt"), "x");

            Assert.True(IOExtensions.CreateFolderLink(link, target).Success);
            // Reaching the file through the link shows it points at the target.
            Assert.True(File.Exists(Path.Combine(link, "a.txt")));
            // The link exists now: the second call fails and says why.
            TaskResult again = IOExtensions.CreateFolderLink(link, target);
            Assert.False(again.Success);
            Assert.False(string.IsNullOrEmpty(again.Message));
        }

        [Fact]
        public void Window_geometry_comes_from_the_forms_of_the_application()
        {
            using (var form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(50, 60), Size = new Size(400, 300) })
            {
                var panel = new Panel { Location = new Point(10, 20), Size = new Size(200, 100) };
                var textBox = new TextBox { Location = new Point(5, 5) };
                panel.Controls.Add(textBox);
                form.Controls.Add(panel);
                form.Show();
                // Lets the form process its show messages before its geometry is queried.
                Application.DoEvents();

                // Form_Progress centres itself on the first window of the process.
                Assert.Contains(form.Handle, WindowsApiFunctions.GetWindowHandles(Process.GetCurrentProcess().ProcessName, ""));
                Assert.True(WindowsApiFunctions.GetWindowRect(panel.Handle, out var windowRect));
                // GetWindowRect returns screen coordinates, so the panel's bounds are converted
                // from the form's client area.
                Assert.Equal(form.RectangleToScreen(panel.Bounds), windowRect.ToRectangle());
                Assert.True(WindowsApiFunctions.GetClientRect(panel.Handle, out var clientRect));
                // A client rect always starts at 0,0.
                Assert.Equal(new Rectangle(Point.Empty, panel.ClientSize), clientRect.ToRectangle());

                // The old DRADEREX grid asks which control lies under the mouse.
                Assert.Equal(textBox.Handle, WindowsApiFunctions.WindowFromPoint(textBox.PointToScreen(new Point(2, 2))));
                // The direct parent is the panel, not the form.
                Assert.Equal(panel.Handle, WindowsApiFunctions.GetParent(textBox.Handle));
            }
        }
    }
}
