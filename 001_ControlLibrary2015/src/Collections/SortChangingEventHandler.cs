/*
 * Signature for handlers of an event raised before a sort changes.
 */
namespace ControlLibrary2015.Collections
{
    public delegate void SortChangingEventHandler(object sender, SortChangingEventArgs e);
}
