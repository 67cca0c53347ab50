/*
 * Cancel button whose constructor sets Anchor and DialogResult to the values in their DefaultValue
 * attributes and whose click handler closes the containing form.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace ControlLibrary2015.Buttons
{
    /// <summary>
    /// Cancel button
    /// </summary>
    public class VistaButtonRenunt
        : VistaButton
    {
        #region Construction

        public VistaButtonRenunt()
        {
            InitializeComponent();

            Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            DialogResult = DialogResult.Cancel;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // VistaButtonRenunt
            // 
            this.Name = "VistaButtonRenunt";
            this.Text = "&Renunt";
            this.Click += new System.EventHandler(this.VistaButtonRenunt_Click);
            this.ResumeLayout(false);

        }
        #endregion 

        #region Control properties

        /// <summary>
        /// Overridden only to carry the DefaultValue attribute, so the designer treats the
        /// constructor's anchor as the default and does not write it into the form's code.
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

        #region Events handlers


        /// <summary>
        /// Subscribed in InitializeComponent, this handler closes the form unconditionally, with no
        /// cancel hook or exception handling. The button must sit on a form, since FindForm returns
        /// null otherwise.
        /// </summary>
        private void VistaButtonRenunt_Click(object sender, System.EventArgs e)
        {
            this.FindForm().Close();
        }

        #endregion
    }
}
