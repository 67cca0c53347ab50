using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// WinForms under Mono keeps per-process state (the await target, the pointer grab), so no test runs beside a UI test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ControlLibrary2015.Tests
{
    /// <summary>UI tests run one at a time, each on its own STA thread, as a WinForms program does.</summary>
    [CollectionDefinition("UI", DisableParallelization = true)]
    public class UiCollection { }

    public static class Ui
    {
        public static void Run(Action action)
        {
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    // Mono posts every await through one control made on the first thread that made a
                    // control; each test has its own UI thread, so it is pointed at this one.
                    var control = new Control();
                    control.CreateControl();
                    typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, control);
                    action();
                }
                catch (Exception ex) { error = ex; }
                finally
                {
                    // A form left open (a hidden singleton such as the virtual keyboard) would belong to a
                    // thread that ends here; disposed, the library makes a new one on the next test's thread.
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                        form.Dispose();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(TimeSpan.FromSeconds(60)))
                throw new TimeoutException("UI test did not finish");
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>Runs body on a shown form of that size; an exception raised in the message loop fails the test.</summary>
        public static void OnForm(System.Drawing.Size size, Action<Form> body, string name = null)
        {
            Run(() =>
            {
                Exception loopError = null;
                ThreadExceptionEventHandler handler = (s, e) => loopError = loopError ?? e.Exception;
                Application.ThreadException += handler;
                try
                {
                    using (var form = new Form { Name = name ?? "", Size = size })
                    {
                        Show(form);
                        body(form);
                        Pump();
                    }
                }
                finally { Application.ThreadException -= handler; }
                if (loopError != null) ExceptionDispatchInfo.Capture(loopError).Throw();
            });
        }

        /// <summary>Shows the form and lets its pending messages run.</summary>
        public static void Show(Form form)
        {
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new System.Drawing.Point(0, 0);
            form.Show();
            Pump();
        }

        public static void Pump()
        {
            for (int i = 0; i < 5; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }
}
