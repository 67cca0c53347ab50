/*
 * Property-changing event arguments with a Cancel flag that handlers can set, for the code raising
 * the event to read.
 */
using System.ComponentModel;

namespace ControlLibrary2015.DESIGN
{
    public class PropertyChangingCancelEventArgs : System.ComponentModel.PropertyChangingEventArgs
    {
        public bool Cancel { get; set; }
        public PropertyChangingCancelEventArgs(string propertyName) : base(propertyName)
        {
            
        }
    }
}
