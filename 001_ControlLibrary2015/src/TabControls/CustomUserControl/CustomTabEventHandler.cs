/*
 * Delegate type for events that carry TabControlCustomSelectedEventArgs to their subscribers.
 */
namespace ControlLibrary2015.TabControls.CustomUserControl {

    public delegate void TabControlCustomSelectedEventHandler(object sender, TabControlCustomSelectedEventArgs e);
}
