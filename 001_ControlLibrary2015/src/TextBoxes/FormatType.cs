/*
 * Kinds of format a text box can apply: none, numeric or date-time.
 */
namespace ControlLibrary2015.TextBoxes {

    public enum FormatType {
        None,
        Numeric,
        DateTime
    }
}
