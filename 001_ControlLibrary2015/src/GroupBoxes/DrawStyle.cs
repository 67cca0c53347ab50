namespace ControlLibrary2015.GroupBoxes
{
    /// <summary>
    /// What the caption of a GroupBoxEx carries: nothing, a +/- collapse toggle or a check box.
    /// </summary>
    public enum DrawStyle
    {
        Normal = 0,
        Collapsible = 1,
        Checkable = 2
    }
}
