namespace ControlLibrary2015.Datagrids
{
    /// <summary>
    /// What a progress bar cell writes over its bar; Inherited takes the column's mode.
    /// </summary>
    public enum DisplayMode
    {
        Inherited,
        Percentage,
        Values
    }
}
