namespace ControlLibrary2015.UserControlsOld {

    /// <summary>
    /// Same numbering as DRADEREXGridViewOperation, so a cast between the two keeps meaning.
    /// </summary>
    public enum DRADEREXGridViewState {
        None		= 0,
        Adaugare	= 1,
        Modificare	= 2,
        Stergere	= 3,
        Salvare		= 4,
        Renuntare	= 5
    }
}
