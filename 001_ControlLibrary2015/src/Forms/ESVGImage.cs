namespace ControlLibrary2015.Forms
{
    /// <summary>
    /// Icon of a Form_MessageBox.
    /// </summary>
    public enum ESVGImage
    {
        None = 0,
        Information,
        Question,
        Warning,
        Exclamation,
        Error
    }
}
