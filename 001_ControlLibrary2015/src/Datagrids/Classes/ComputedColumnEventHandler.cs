/*
 * Handler signature for computed-column events; it receives only the event args, with no sender.
 */
namespace ControlLibrary2015.Datagrids.Classes
{
    public delegate void ComputedColumnEventHandler(ComputedColumnEventArgs e);
}
