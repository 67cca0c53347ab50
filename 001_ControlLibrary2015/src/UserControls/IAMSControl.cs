/*
 * Contract for controls that edit a DataGridViewEx: an edit-mode flag, the current grid operation,
 * and StartEdit and EndEdit, which return bool.
 */
using ControlLibrary2015.Datagrids;

namespace ControlLibrary2015.UserControls {
    public interface IAMSControl {
        bool InEditMode { get; }
        DRADEREXGridViewOperation CurrentOperation { get; }
        bool StartEdit();
        bool EndEdit();
        DataGridViewEx DataGridView { get; set; }
    }
}
