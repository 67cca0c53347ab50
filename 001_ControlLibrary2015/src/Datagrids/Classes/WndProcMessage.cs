/*
 * Carries a copy of a window message, since Message is a struct, plus a Handled flag.
 */
using System.Windows.Forms;

namespace ControlLibrary2015.Datagrids.Classes
{
    internal class WndProcMessage
    {
        public Message Message;
        internal WndProcMessage(ref Message m)
        {
            this.Message = m;
        }
        public bool Handled { get; set; }
    }
}
