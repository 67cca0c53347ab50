/*
 * Exit button that, after the base click handling, raises its own cancellable Click event and then
 * closes the containing form unless a handler cancels. The constructor sets Anchor and
 * DialogResult to the values in their DefaultValue attributes, so the designer does not serialize
 * them while they are unchanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ControlLibrary2015.Forms;

namespace ControlLibrary2015.Buttons
{
    /// <summary>
    /// Exit button that closes its form
    /// </summary>
    public class VistaButtonIesire
        : VistaButton
    {
        #region Events

        /// <summary>
        /// Declared with the same name as the inherited Click, this event hides it and carries
        /// CancelEventArgs, so subscribers can keep the form open by setting Cancel.
        /// </summary>
        public event CancelEventHandler Click;

        #endregion

        #region Constructors

        public VistaButtonIesire()
        {
            InitializeComponent();

            this.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.DialogResult = DialogResult.Cancel;

        }
        #endregion 

        #region InitializeComponent

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // VistaButtonIesire
            // 
            this.Image = global::ControlLibrary2015.Properties.Resources.exit;
            this.ImageSize = new System.Drawing.Size(18, 18);
            this.ImageTransparentColor = System.Drawing.Color.White;
            this.Name = "VistaButtonIesire";
            this.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.Text = "&Iesire";

            this.ResumeLayout(false);
        }
        #endregion 

        #region Control properties

        /// <summary>
        /// Overridden only to carry the DefaultValue that matches the constructor's anchor.
        /// </summary>
        [DefaultValue(AnchorStyles.Bottom | AnchorStyles.Right)]
        public override AnchorStyles Anchor
        {
            get
            {
                return base.Anchor;
            }
            set
            {
                base.Anchor = value;
            }
        }

        [DefaultValue(DialogResult.Cancel)]
        public new DialogResult DialogResult
        {
            get
            {
                return base.DialogResult;
            }
            set
            {
                base.DialogResult = value;
            }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Raise the virtual Click event when clicked
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // A fresh CancelEventArgs starts with Cancel false, so the form closes unless a
            // handler sets it.
            OnClick(new CancelEventArgs());
        }

        /// <summary>
        /// when clicked 
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnClick(CancelEventArgs e)
        {
            if (Click != null)
            {
                Click(this, e);
            }
            if (e.Cancel)
            {
                return;
            }
            // Any exception from finding or closing the form, including the one raised when the
            // button sits on no form, is shown in a message box instead of propagating.
            try
            {
                this.FindForm().Close();
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(ex.Message, System.Drawing.SystemIcons.Error);
            }
        }

        #endregion

    }
}
