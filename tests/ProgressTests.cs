/*
 * Tests the library's progress runner, its zip archiver and its file downloader through their
 * public async methods and the Form_Progress window they can open. Each test instance builds its
 * own temporary folder holding two text files, one of them in a subfolder, and deletes the folder
 * on dispose. The runner tests call the internal RunActionTasks by reflection and give it numbered
 * steps that record which of them ran and can be told to fail. Window tests start a WinForms timer
 * that polls the open progress window, reads its title, labels and log, and clicks its buttons
 * while the test blocks on the task's Result. Tests that set ShowProgress to false simply await
 * the task.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using ControlLibrary2015.Common;
using ControlLibrary2015.Forms;
using ControlLibrary2015.ZIP;
using Stubs;
using Xunit;

namespace ControlLibrary2015.Tests
{
    /// <summary>
    /// The progress runner (TaskProgress behind Form_Progress), ZipFileEx and FileDownload.
    /// </summary>
    [Collection("UI")]
    public class ProgressTests : IDisposable
    {
        /// <summary>
        /// A new GUID goes into each folder name, and xUnit creates a new class instance for every
        /// test, so no two tests share files.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "ProgressTests_" + Guid.NewGuid().ToString("N"));

        public ProgressTests()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "src", "sub"));
            // a.txt is 13 characters repeated 20000 times, which is 260,000 characters. b.txt
            // holds the numbers 0 to 49999 written one after another, which is 238,890 characters.
            File.WriteAllText(Path.Combine(_dir, "src", "a.txt"), string.Concat(Enumerable.Repeat("ana are mere ", 20000)));
            File.WriteAllText(Path.Combine(_dir, "src", "sub", "b.txt"), string.Concat(Enumerable.Range(0, 50000)));
        }

        public void Dispose()
        {
            // Errors during cleanup are ignored, so a file that cannot be deleted does not fail a
            // test that already passed.
            try { Directory.Delete(_dir, true); } catch { }
        }

        /// <summary>RunActionTasks is internal: the library's own tasks call it inside RunTaskAsync.</summary>
        private static Task<TaskResult> RunActions(TaskProgress tp, List<ActionTask> actions, string title, bool lastActionIsMandatory = true)
        {
            // The method is looked up by name on every call, and the object array must follow its
            // parameter order: actions, title, lastActionIsMandatory. If the method is renamed,
            // GetMethod returns null and this line throws.
            return (Task<TaskResult>)typeof(TaskProgress).GetMethod("RunActionTasks", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(tp, new object[] { actions, title, lastActionIsMandatory });
        }

        /// <summary>Steps "1".."n"; the ones in failing return their name as the error; ran lists those run.</summary>
        private static List<ActionTask> Steps(int count, List<string> ran, params string[] failing)
        {
            // Each step waits 50 ms and then adds its number to ran, so ran shows the order of the
            // steps and which ones the runner skipped. For example, Steps(4, ran, "2") makes step
            // 2 return "eroare 2" and every other step succeed.
            return Enumerable.Range(1, count).Select(i => new ActionTask("Pas" + i, async () =>
            {
                await Task.Delay(50);
                ran.Add(i.ToString());
                return failing.Contains(i.ToString()) ? new TaskResult("eroare " + i) : new TaskResult(true);
            })).ToList();
        }

        private static Form_Progress OpenProgressForm()
        {
            // Returns null while no progress window is open. The timer handlers do nothing in that
            // case, and the tests use it to check that the window has closed.
            return Application.OpenForms.OfType<Form_Progress>().FirstOrDefault();
        }

        [Fact]
        public void Runner_ThreeStepsSucceed_WindowClosesItself()
        {
            Ui.Run(() =>
            {
                var ran = new List<string>();
                var tp = new TaskProgress();
                string shownTitle = null;
                bool forcedClose = false;
                int start = Environment.TickCount;
                // A WinForms timer raises Tick on the thread that pumps window messages, so the
                // handler can read the form and close it.
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    var form = OpenProgressForm();
                    // The title is captured on the first tick that finds the window open.
                    if (form != null && shownTitle == null) shownTitle = form.Text;
                    // a window still open after 20 s is a failure: close it so the test ends
                    if (form != null && Environment.TickCount - start > 20000) { forcedClose = true; form.Close(); }
                };
                timer.Start();

                // Result blocks until the run ends, and on success the window must close itself.
                // If it stays open, the 20-second guard closes it and forcedClose fails the test.
                TaskResult result = tp.RunTaskAsync(() => RunActions(tp, Steps(3, ran), "Actualizare"), "Test progres").Result;
                timer.Dispose();

                Assert.True(result.Success, result.Message);
                Assert.Equal(new[] { "1", "2", "3" }, ran);
                // After all three steps succeed, ProgressValue equals the number of steps.
                Assert.Equal(3, tp.ProgressValue);
                Assert.Equal("Test progres", shownTitle);
                Assert.False(forcedClose);
            });
        }

        [Fact]
        public void Runner_SecondStepFails_JumpsToLastStep_WindowStaysWithButtons()
        {
            Ui.Run(() =>
            {
                var ran = new List<string>();
                var tp = new TaskProgress();
                bool stayedWithButtons = false;
                string info = null, log = null;
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    var form = OpenProgressForm();
                    // Find with searchAll true also searches nested controls. This test waits
                    // until the Inchide button becomes visible, which is the state reached after a
                    // failed run, and reads the window at that point.
                    var close = form?.Controls.Find("btn_Inchide", true).FirstOrDefault();
                    if (close == null || !close.Visible) return;
                    // The timer is stopped first so that no later tick reads the window again or
                    // clicks the button a second time.
                    timer.Stop();
                    Ui.Pump();
                    stayedWithButtons = form.Visible && close.Visible;
                    info = tp.UC_Progress.lbl_Info_1.Text;
                    log = tp.UC_Progress.txt_Progress.Text;
                    ((Button)close).PerformClick();
                };
                timer.Start();

                // Step 2 fails, and lastActionIsMandatory defaults to true, so the runner skips
                // step 3 but still runs step 4. That gives the expected order 1, 2, 4.
                TaskResult result = tp.RunTaskAsync(() => RunActions(tp, Steps(4, ran, "2"), "Actualizare"), "Test progres").Result;
                timer.Dispose();

                Assert.False(result.Success);
                Assert.Equal("eroare 2", result.Message);
                Assert.Equal(new[] { "1", "2", "4" }, ran);
                Assert.True(stayedWithButtons);
                // The info label is built from the title passed to RunActionTasks: "Eroare " +
                // "Actualizare" + "!".
                Assert.Equal("Eroare Actualizare!", info);
                Assert.Contains("Eroare la Pas2", log);
                Assert.Contains("Pasul 4/4 - PAS4", log);
                // Clicking Inchide closed the window, so no Form_Progress is still open.
                Assert.Null(OpenProgressForm());
            });
        }

        /// <summary>
        /// Row 1 stops at step 2 because the last step is not mandatory. In row 2, step 2 fails,
        /// the run jumps to step 4, which also fails, and both messages are kept. In row 3, steps 1
        /// to 3 succeed and step 4 fails.
        /// </summary>
        [Theory]
        [InlineData("2", false, "1,2", "eroare 2")]          // last step not mandatory: stop at the failure
        [InlineData("2,4", true, "1,2,4", "eroare 2\neroare 4")] // the messages of every failed step are joined
        [InlineData("4", true, "1,2,3,4", "eroare 4")]       // a failed last step ends the run
        public async Task Runner_FailureRules(string failing, bool lastActionIsMandatory, string expectedRan, string expectedMessage)
        {
            var ran = new List<string>();
            // With ShowProgress false no window opens, so the test awaits the task directly and
            // needs no timer.
            var tp = new TaskProgress { ShowProgress = false };

            // Splitting "2,4" gives "2" and "4", which match the i.ToString() checks inside Steps.
            TaskResult result = await tp.RunTaskAsync(() => RunActions(tp, Steps(4, ran, failing.Split(',')), "Actualizare", lastActionIsMandatory), "Test");

            Assert.False(result.Success);
            Assert.Equal(expectedRan, string.Join(",", ran));
            // The attribute writes the separator as \n, which is replaced with Environment.NewLine
            // to match the joined message the runner produces.
            Assert.Equal(expectedMessage.Replace("\n", Environment.NewLine), result.Message);
        }

        [Fact]
        public async Task Runner_ActionThrows_FailsWithTheExceptionMessage()
        {
            var tp = new TaskProgress { ShowProgress = false };

            // The lambda throws as soon as it is called instead of returning a faulted task.
            // RunTaskAsync still returns a failed result that contains the exception text.
            TaskResult result = await tp.RunTaskAsync(() => throw new InvalidOperationException("conexiune pierduta"), "Test");

            Assert.False(result.Success);
            Assert.Contains("conexiune pierduta", result.Message);
        }

        [Fact]
        public void Child_ReportsIntoParentWindow()
        {
            Ui.Run(() =>
            {
                var parent = new TaskProgress();
                var child = new ZipFileEx();
                var events = new List<float>();
                string log = null;
                parent.ProgressChanged += (s, e) => events.Add(e.ProgressValue);
                // The result of this call on a separate instance is never used, so the line only
                // checks that passing a null parent does not throw.
                new ZipFileEx().AssignSmallProgressChanged(null);

                TaskResult result = parent.RunTaskAsync(async () =>
                {
                    // Attaching the parent makes the child report into the parent's window. The
                    // assertions below check this: the child's ShowProgress is false, the parent's
                    // log lists the zipped files, and the parent's ProgressChanged receives
                    // values.
                    child.AssignSmallProgressChanged(parent);
                    TaskResult zip = await child.CreateZipAsync(Path.Combine(_dir, "src"), Path.Combine(_dir, "a.zip"));
                    // The log is captured inside the task, before RunTaskAsync closes the window,
                    // so the assertion below can still see it.
                    parent.AddUCProgress(() => log = parent.UC_Progress.txt_Progress.Text);
                    return zip;
                }, "Copie").Result;

                Assert.True(result.Success, result.Message);
                Assert.False(child.ShowProgress);
                // The forward slash is expected because zip entry names use '/' as the separator.
                Assert.Contains("sub/b.txt", log);
                // At least one event must carry a fraction above 0 and no greater than 1.
                Assert.Contains(events, v => v > 0 && v <= 1);
                Assert.Null(OpenProgressForm());
            });
        }

        /// <summary>
        /// With -1, a single a.zip is written. With 1, the 1,500,000 random bytes of c.bin cannot
        /// fit in a 1 MB part, so the archive splits into a.z01 and a.zip.
        /// </summary>
        [Theory]
        [InlineData(-1, new[] { "a.zip" })]
        [InlineData(1, new[] { "a.z01", "a.zip" })]
        public async Task Zip_FolderThenUnzip_GivesTheSameFiles(int maxSizeInMb, string[] parts)
        {
            string src = Path.Combine(_dir, "src"), zipPath = Path.Combine(_dir, "out", "a.zip"), dest = Path.Combine(_dir, "unz");
            var bytes = new byte[1500000];
            // The fixed seed gives the same bytes on every run, and random bytes barely compress,
            // so the split into parts always happens.
            new Random(1).NextBytes(bytes);
            File.WriteAllBytes(Path.Combine(src, "c.bin"), bytes);

            TaskResult zip = await new ZipFileEx { ShowProgress = false }.CreateZipAsync(src, zipPath, false, maxSizeInMb);
            TaskResult unzip = await new ZipFileEx { ShowProgress = false }.UnZipAsync(zipPath, dest);

            Assert.True(zip.Success, zip.Message);
            // On success, Message holds the path of the archive.
            Assert.Equal(zipPath, zip.Message);
            Assert.Equal(parts, Directory.GetFiles(Path.Combine(_dir, "out")).Select(Path.GetFileName).OrderBy(f => f));
            Assert.True(unzip.Success, unzip.Message);
            Assert.Equal(dest, unzip.Message);
            // Path.Combine("sub", "b.txt") checks that the subfolder survived the round trip with
            // its contents unchanged.
            foreach (string name in new[] { "a.txt", "c.bin", Path.Combine("sub", "b.txt") })
                Assert.Equal(File.ReadAllBytes(Path.Combine(src, name)), File.ReadAllBytes(Path.Combine(dest, name)));
        }

        [Fact]
        public async Task Zip_OneFile_UnzipReturnsTheFilePath()
        {
            string zipPath = Path.Combine(_dir, "a.zip"), dest = Path.Combine(_dir, "unz");

            // The source here is a single file rather than a folder.
            await new ZipFileEx { ShowProgress = false }.CreateZipAsync(Path.Combine(_dir, "src", "sub", "b.txt"), zipPath);
            TaskResult unzip = await new ZipFileEx { ShowProgress = false }.UnZipAsync(zipPath, dest);

            Assert.True(unzip.Success, unzip.Message);
            // When the archive holds one file, UnZipAsync returns the path of the extracted file.
            // For a folder, it returns the destination folder.
            Assert.Equal(Path.Combine(dest, "b.txt"), unzip.Message);
        }

        [Fact]
        public async Task Zip_Refusals()
        {
            string src = Path.Combine(_dir, "src"), zipPath = Path.Combine(_dir, "a.zip"), dest = Path.Combine(_dir, "unz");
            // The first zip and unzip must succeed so that the later calls find both the archive
            // and the extracted files already there.
            Assert.True((await new ZipFileEx { ShowProgress = false }.CreateZipAsync(src, zipPath)).Success);
            Assert.True((await new ZipFileEx { ShowProgress = false }.UnZipAsync(zipPath, dest)).Success);

            // Without the overwrite flag, an existing archive path is refused with the message
            // asserted below.
            TaskResult exists = await new ZipFileEx { ShowProgress = false }.CreateZipAsync(src, zipPath);
            TaskResult overwritten = await new ZipFileEx { ShowProgress = false }.CreateZipAsync(src, zipPath, true);
            TaskResult missing = await new ZipFileEx { ShowProgress = false }.CreateZipAsync(Path.Combine(_dir, "lipsa"), Path.Combine(_dir, "b.zip"));
            // The destination already holds the extracted files, so extracting again without
            // overwrite fails, while passing true succeeds.
            TaskResult unzipAgain = await new ZipFileEx { ShowProgress = false }.UnZipAsync(zipPath, dest);
            TaskResult unzipOverwrite = await new ZipFileEx { ShowProgress = false }.UnZipAsync(zipPath, dest, true);

            Assert.Equal((false, "Fisierul in care se doreste salvarea arhivei deja exista!"), (exists.Success, exists.Message));
            Assert.True(overwritten.Success, overwritten.Message);
            Assert.False(missing.Success);
            Assert.StartsWith("Eroare arhivare!", missing.Message);
            Assert.False(unzipAgain.Success);
            Assert.True(unzipOverwrite.Success, unzipOverwrite.Message);
        }

        [Fact]
        public async Task Zip_FolderThenUnzip_KeepsRomanianNames()
        {
            string src = Path.Combine(_dir, "ro"), zipPath = Path.Combine(_dir, "ro.zip"), dest = Path.Combine(_dir, "unz");
            string[] names = { "Chitan\u021b\u0103_nr_5.txt", "Factur\u0103_\u0163ar\u0103.txt" };
            Directory.CreateDirectory(src);
            foreach (string name in names)
                File.WriteAllText(Path.Combine(src, name), name);

            await new ZipFileEx { ShowProgress = false }.CreateZipAsync(src, zipPath);
            await new ZipFileEx { ShowProgress = false }.UnZipAsync(zipPath, dest);

            // Ordinal ordering makes the comparison independent of culture. The names array is
            // already in ordinal order, with "C" before "F".
            Assert.Equal(names, Directory.GetFiles(dest).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
        }

        private static int FreePort()
        {
            // Port 0 lets the operating system pick a free port. The listener is then stopped so
            // the file server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public async Task Download_SeveralFilesIntoAFolder()
        {
            string served = Path.Combine(_dir, "src"), dest = Path.Combine(_dir, "dl");
            Directory.CreateDirectory(dest);
            // b.txt is copied to the top of the served folder so both files can be fetched from
            // the base URL.
            File.Copy(Path.Combine(served, "sub", "b.txt"), Path.Combine(served, "b.txt"));
            using (var server = new FileServer(FreePort(), served))
            {
                // Two URLs are joined with ';' and the destination is a folder. The query "?v=2"
                // does not end up in the saved name, which stays b.txt.
                TaskResult result = await new FileDownload { ShowProgress = false }.DownloadFileAsync(server.BaseUrl + "a.txt;" + server.BaseUrl + "b.txt?v=2", dest);
                // When the destination is a file path, the download is saved under that name.
                TaskResult renamed = await new FileDownload { ShowProgress = false }.DownloadFileAsync(server.BaseUrl + "a.txt", Path.Combine(dest, "copie.dat"));

                Assert.True(result.Success, result.Message);
                Assert.Equal(File.ReadAllBytes(Path.Combine(served, "a.txt")), File.ReadAllBytes(Path.Combine(dest, "a.txt")));
                Assert.Equal(File.ReadAllBytes(Path.Combine(served, "b.txt")), File.ReadAllBytes(Path.Combine(dest, "b.txt")));
                Assert.True(renamed.Success, renamed.Message);
                Assert.Equal(File.ReadAllBytes(Path.Combine(served, "a.txt")), File.ReadAllBytes(Path.Combine(dest, "copie.dat")));
            }
        }

        [Fact]
        public async Task Download_MissingFile_Fails()
        {
            using (var server = new FileServer(FreePort(), Path.Combine(_dir, "src")))
            {
                TaskResult result = await new FileDownload { ShowProgress = false }.DownloadFileAsync(server.BaseUrl + "lipsa.bin", _dir);

                Assert.False(result.Success);
                // The HTTP status appears in the message, and no file is left behind for the
                // missing URL.
                Assert.Contains("404", result.Message);
                Assert.False(File.Exists(Path.Combine(_dir, "lipsa.bin")));
            }
        }

        [Fact]
        public void Download_Renunt_StopsIt_LeavesNoFile()
        {
            string served = Path.Combine(_dir, "src");
            // The 16 MB of zeros make the download last long enough to be cancelled partway
            // through.
            File.WriteAllBytes(Path.Combine(served, "mare.bin"), new byte[16 * 1024 * 1024]);
            using (var server = new FileServer(FreePort(), served))
                Ui.Run(() =>
                {
                    var download = new FileDownload();
                    var timer = new Timer { Interval = 50 };
                    timer.Tick += (s, e) =>
                    {
                        // Renunt as soon as the download has started; Inchide once the window offers it.
                        var form = OpenProgressForm();
                        // If no window is open, the null-conditional operator makes the whole
                        // chain null. Once a window exists, Single() requires exactly one button
                        // with that name.
                        var renunt = (Button)form?.Controls.Find("btn_Renunt", true).Single();
                        var close = (Button)form?.Controls.Find("btn_Inchide", true).Single();
                        // Renunt is clicked only after some bytes have arrived, so the cancel
                        // happens mid-transfer. Inchide is clicked once the window shows it after
                        // the cancel.
                        if (renunt != null && renunt.Visible && download.ProgressValue > 0) renunt.PerformClick();
                        else if (close != null && close.Visible) close.PerformClick();
                    };
                    timer.Start();

                    TaskResult result = download.DownloadFileAsync(server.BaseUrl + "mare.bin", _dir).Result;
                    timer.Dispose();

                    // A cancelled download fails with the message asserted here and leaves no
                    // partial file in the destination.
                    Assert.Equal((false, "Operatia a fost anulata!"), (result.Success, result.Message));
                    Assert.False(File.Exists(Path.Combine(_dir, "mare.bin")));
                });
        }
    }
}
