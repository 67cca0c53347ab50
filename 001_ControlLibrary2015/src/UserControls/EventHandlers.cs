/*
 * Event delegates that take only their event arguments, with no sender; they share names with the
 * UserControlsOld delegates but are separate types.
 */
using ControlLibrary2015.Datagrids;
using ControlLibrary2015.DateTimePickers;
using ControlLibrary2015.UserControlsOld;

namespace ControlLibrary2015.UserControls {
    public delegate void CustomDeleteMessageEventHandler(ButtonClickEventArgs e);
    public delegate void ButtonClickEventHandler(ButtonClickEventArgs e);
    public delegate void ValueChangedEventHandler(ValueChangedEventArgs e);
    public delegate void ValidatingRowEventHandler(ButtonClickEventArgs e);
    public delegate void SaveDataEventHandler(SaveDataEventArgs e);
}
