/*
 * Progress bar border choices, numbered Flat 0, Single 1 and None 2.
 */
namespace ControlLibrary2015.ProgressBars {
    public enum BorderStyle {
        Flat = 0, 
        Single = 1, 
        None = 2
    }
}
