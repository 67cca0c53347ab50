/*
 * Tab drawing styles numbered 0 to 2, plus a choice between default and custom display.
 */
namespace ControlLibrary2015.TabControls {

    public enum DrawingStyle {
        SharpEdge		= 0,
        RoundedCorner	= 1,
        Straight		= 2
    }

    public enum DisplayManager {
        Default,
        Custom,
    }
}
