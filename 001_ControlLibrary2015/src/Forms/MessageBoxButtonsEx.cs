namespace ControlLibrary2015.Forms
{
    /// <summary>
    /// Buttons of a MessageBoxEx; the values are those of Form_MessageBox.MessageBoxButtons.
    /// </summary>
    public enum MessageBoxButtonsEx
    {
        Accept = 0,

        DaNu = 2,

        DaNuRenunt = 3
    }
}
