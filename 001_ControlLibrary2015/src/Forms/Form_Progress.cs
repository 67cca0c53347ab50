using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ControlLibrary2015.WindowsApi;

namespace ControlLibrary2015.Forms
{

    public partial class Form_Progress : Form
    {
        /// <summary>
        /// The value (-1,-1) marks "no position found". OnShown treats any negative Y as not found.
        /// </summary>
        Point position = new Point(-1, -1);

        public Form_Progress()
        {
            InitializeComponent();

            // The designer row is removed so that AddControl gives each control exactly one
            // AutoSize row.
            tableLayoutPanel_ProgressPanelEx.RowCount = 0;
            tableLayoutPanel_ProgressPanelEx.RowStyles.Clear();
            CalculatePosition();


        }


        /// <summary>
        /// Centres horizontally over the host window and places the bottom edge at its vertical
        /// midpoint. Example: with a host of Left 100, Right 900, Top 50, Bottom 650 and a 394x65
        /// form, the result is X = 303 and Y = 285. It uses the current Width and Height, so call
        /// it again after adding rows.
        /// </summary>
        public void CalculatePosition()
        {

            try
            {
                position = new Point(-1, -1);

                WindowsApiFunctions.Rect windowProps;
                Process thisProcess = Process.GetCurrentProcess();

                // Hosts are tried in order: the first window matching the process name, then the
                // main window, then the active window. A negative Y from one host also moves on to
                // the next.
                var handlers = WindowsApiFunctions.GetWindowHandles(thisProcess.ProcessName, "");
                if (handlers.Count > 0)
                {
                    WindowsApiFunctions.GetWindowRect(handlers[0], out windowProps);
                    position = new Point(windowProps.Left + ((windowProps.Right - windowProps.Left) / 2) - Width / 2, windowProps.Top + ((windowProps.Bottom - windowProps.Top) / 2) - Height);
                }
                if (position.Y < 0)
                {
                    WindowsApiFunctions.GetWindowRect(thisProcess.MainWindowHandle, out windowProps);
                    position = new Point(windowProps.Left + ((windowProps.Right - windowProps.Left) / 2) - Width / 2, windowProps.Top + ((windowProps.Bottom - windowProps.Top) / 2) - Height);
                }
                if (position.Y < 0)
                {
                    WindowsApiFunctions.GetWindowRect(WindowsApiFunctions.GetActiveWindow(), out windowProps);
                    position = new Point(windowProps.Left + ((windowProps.Right - windowProps.Left) / 2) - Width / 2, windowProps.Top + ((windowProps.Bottom - windowProps.Top) / 2) - Height);
                }
            }
            catch (Exception ex)
            {
                StartPosition = FormStartPosition.CenterScreen;
                Functions.AddToLogAsync("Pozitionare:" + ex.Message);
            }

        }


        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            if (position.Y < 0)
            {
                // Fallback: centre on the primary screen's working area.
                Location = new Point(Screen.PrimaryScreen.WorkingArea.Width / 2 - Width / 2, Screen.PrimaryScreen.WorkingArea.Height / 2 - Height / 2);
            }
            else
            {
                Location = position;
            }

        }



        public void AddControl(Control ctrl)
        {
            ctrl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanel_ProgressPanelEx.Controls.Add(ctrl);
            var rowStyle = new RowStyle(SizeType.AutoSize);
            tableLayoutPanel_ProgressPanelEx.RowStyles.Add(rowStyle);
        }

        public void AddProgress(Action action)
        {
            // Runs the action on the form's UI thread and blocks until it finishes. This needs the
            // form's handle to exist.
            Invoke(action);
        }


    }

}
