namespace ControlLibrary2015.Datagrids.Classes
{
    /// <summary>
    /// Whether a row of computed columns stands above (Header) or below (Footer) the grid.
    /// </summary>
    public enum RowType
    {
        Header,
        Footer
    }

    public enum ScrollBarButtonAlignment
    {
        Top,
        Bottom
    }

    /// <summary>
    /// How the searched text must match; SearchSettings turns it into LIKE wildcards.
    /// </summary>
    public enum SearchMethod
    {
        StartsWith,
        Contains,
        EndsWith,
        Equals
    }

    /// <summary>
    /// Custom leaves the searching to the grid's owner; DataGridViewEx.Search then does nothing.
    /// </summary>
    public enum SearchType
    {
        Default,
        Custom
    }
}
