/*
 * Carries a grid button click to its handlers: the grid state, optionally an operation, and the
 * affected row view. Because it derives from CancelEventArgs, a handler can set Cancel. Data and
 * Eroare are writable, so a handler can replace the row or pass a message back to the code that
 * raised the event.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;

namespace ControlLibrary2015.UserControlsOld
{
    public class ButtonClickEventArgs : CancelEventArgs
    {
        /// <summary>
        /// This overload leaves the operation at its enum's default value.
        /// </summary>
        public ButtonClickEventArgs(DRADEREXGridViewState state, DataRowView drv)
        {
            _type = state;
            _data = drv;
        }

        public ButtonClickEventArgs(DRADEREXGridViewState state, ControlLibrary2015.UserControls.DRADEREXGridViewOperation operatie, DataRowView drv)
        {
            _type = state;
            _data = drv;
            _operatie = operatie;
        }

        private DRADEREXGridViewState _type;
        private ControlLibrary2015.UserControls.DRADEREXGridViewOperation _operatie;
        private DataRowView _data;
        /// <summary>
        /// Stays null until a handler assigns it.
        /// </summary>
        private string _eroare;

        public DRADEREXGridViewState Type
        {
            get { return _type; }
        }	// end of Type

        public ControlLibrary2015.UserControls.DRADEREXGridViewOperation Operatie
        {
            get { return _operatie; }
        }	// end of Operatie

        public DataRowView Data
        {
            get { return _data; }
            set { _data = value; }
        }	// end of Data
        public string Eroare
        {
            get { return _eroare; }
            set { _eroare = value; }
        }	// end of Eroare

    }	// end of ButtonClickEventArgs
}
