/*
 * Defines the delegates and argument types for print events: CRPrintEventArgs carries whether
 * printing happened and an optional exception, and PrintHandledEventArgs adds a Handled flag that
 * a handler can set.
 */
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace ControlLibrary2015.CrystalReports
{
    public delegate void PrintHandledEventHandlerEx(object sender, PrintHandledEventArgs e);

    public delegate void PrintEventHandlerEx(object sender, CRPrintEventArgs e);

    public class CRPrintEventArgs : EventArgs
    {
        public CRPrintEventArgs()
        {
            this.Printed = false;
        }
        public CRPrintEventArgs(bool printed)
        {
            this.Printed = printed;
        }

        public bool Printed { get; set; }
        public Exception Exception { get; set; }
    }



    public class PrintHandledEventArgs : CRPrintEventArgs
    {
        /// <summary>
        /// The implicit base() call also leaves Printed false, so both flags start false.
        /// </summary>
        public PrintHandledEventArgs()
        {
            this.Handled = false;
        }
        /// <summary>
        /// Only Handled is set here; Printed stays false from the base parameterless constructor.
        /// </summary>
        public PrintHandledEventArgs(bool handled)
        {
            this.Handled = handled;
        }

        [DefaultValue(false)]
        public bool Handled { get; set; }
    }


}
