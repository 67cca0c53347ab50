namespace ControlLibrary2015.Buttons
{
    /// <summary>
    /// Values are explicit, so stored numbers keep their meaning if members move.
    /// </summary>
    public enum TextDirection
    {
        Horizontal = 0,
        Vertical = 1
    }
}
