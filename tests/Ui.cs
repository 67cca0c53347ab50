using System;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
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
            thread.IsBackground = true;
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

        /// <summary>A message as the loop delivers it: pre-processing first, then the window procedure.</summary>
        public static bool Send(Control c, int msg, int wParam)
        {
            var m = Message.Create(c.Handle, msg, (IntPtr)wParam, IntPtr.Zero);
            bool dispatched = c.PreProcessControlMessage(ref m) != PreProcessControlState.MessageProcessed;
            if (dispatched)
                c.WindowTarget.OnMessage(ref m);
            Application.DoEvents();
            return dispatched;
        }

        /// <summary>Calls a protected handler as the message loop would.</summary>
        public static void Raise(object target, string method, object arg) =>
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { arg.GetType() }, null)
                .Invoke(target, new[] { arg });

        /// <summary>Every control under root, depth first.</summary>
        public static System.Collections.Generic.IEnumerable<Control> All(Control root) =>
            root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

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

    /// <summary>
    /// Mono's settings provider reads the entry assembly's .config, and xunit's domain has none: the section of a
    /// settings class is copied from the test .config into its Settings.Default, read as XML (Mono's
    /// ConfigurationManager may no longer give the section once settings are loaded).
    /// </summary>
    public static class TestSettings
    {
        public static void Load(Assembly assembly, string settingsClass)
        {
            var settings = (ApplicationSettingsBase)assembly.GetType(settingsClass).GetProperty("Default").GetValue(null);
            var config = new XmlDocument();
            config.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            foreach (XmlElement setting in config.SelectNodes("//" + settingsClass + "/setting"))
                settings[setting.GetAttribute("name")] = setting.InnerText.Trim();
        }
    }
}
