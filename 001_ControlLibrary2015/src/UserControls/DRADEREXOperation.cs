namespace ControlLibrary2015.UserControls {
    /// <summary>
    /// Numbering starts at 0, one below the same names in DRADEREXGridViewOperation, so a plain cast
    /// between them shifts the meaning.
    /// </summary>
    public enum DRADEREXOperation {
        Adaugare	= 0,
        Modificare	= 1,
        Stergere	= 2,
    }
}
