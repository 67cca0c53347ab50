namespace ControlLibrary2015.DateTimePickers
{
    /// <summary>
    /// What <see cref="DateTimePickerCustom"/> picks and its calendar shows. Days is the default.
    /// </summary>
    public enum CalendarViewMode
    {
        Days = 0,
        Months,
        Years
    }
}
