using System;

namespace ControlLibrary2015.RadioButtons
{
    /// <summary>
    /// A radio button carrying a date; AssignedDate stays DateTime.MinValue until set.
    /// </summary>
    public class VistaButtonDate : VistaRadioButton
    {
        #region Properties

        /// <summary>Assigned date</summary>
        public DateTime AssignedDate { set; get; }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor to create a VistaButtonDate
        /// </summary>
        public VistaButtonDate() : base()
        {
        }

        #endregion
    }
}
