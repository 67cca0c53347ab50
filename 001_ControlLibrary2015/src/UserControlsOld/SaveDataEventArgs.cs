/*
 * Describes a pending save to its handlers: the grid state, the operation and the row view, all
 * fixed at construction and read-only afterwards. Deriving from CancelEventArgs gives handlers a
 * Cancel flag they can set.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;

namespace ControlLibrary2015.UserControlsOld
{
    public class SaveDataEventArgs : CancelEventArgs
    {
        public SaveDataEventArgs(DRADEREXGridViewState state, ControlLibrary2015.UserControls.DRADEREXGridViewOperation operatie, DataRowView drv)
        {
            _type = state;
            _data = drv;
            _operatie = operatie;
        }

        private DRADEREXGridViewState _type;
        private ControlLibrary2015.UserControls.DRADEREXGridViewOperation _operatie;
        private DataRowView _data;

        /// <summary>
        /// Data has no setter here, unlike in the click arguments, so handlers cannot replace the
        /// row.
        /// </summary>
        public DataRowView Data
        {
            get { return _data; }
        }	// end of Data

        public DRADEREXGridViewState Type
        {
            get { return _type; }
        }	// end of Type

        public ControlLibrary2015.UserControls.DRADEREXGridViewOperation Operatie
        {
            get { return _operatie; }
        }	// end of Operatie
    }	// end of SaveDataEventArgs
}
