/*
 * Adds no members: it only closes GenericTypeConverter over the LookAndFeel type.
 */
using ControlLibrary2015.DESIGN;

namespace ControlLibrary2015.Buttons.Classes
{
    public class LookAndFeelConverter : GenericTypeConverter<LookAndFeel>
    {
    }
}
