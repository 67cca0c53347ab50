/*
 * Two-state enum for group boxes: Collapsed is 0 and Expanded is 1.
 */
namespace ControlLibrary2015.GroupBoxes {
    public enum State {
        Collapsed	= 0,
        Expanded	= 1
    }
}
