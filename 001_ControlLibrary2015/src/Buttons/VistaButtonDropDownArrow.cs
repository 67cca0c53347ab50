using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace ControlLibrary2015.Buttons
{
    /// <summary>
    /// Vista button with a ComboBox's drop down arrow on it for use with a Drop-down menu.
    /// </summary>
    public class VistaButtonDropDownArrow : VistaButton
    {
        #region Construction / Destruction

        /// <summary>
        /// Create a new Vista button for use with drop down menus.
        /// </summary>
        public VistaButtonDropDownArrow()
        {

            // Designer defaults for the arrow look run first, so the style flags and the first
            // image apply on top of them.
            InitializeComponent();

            SetStyle( ControlStyles.UserPaint, true );
            SetStyle( ControlStyles.OptimizedDoubleBuffer, true );
            SetStyle( ControlStyles.AllPaintingInWmPaint, true );
            // The arrow lives in BackgroundImage, so one is drawn at construction and not only
            // after a mouse event or resize.
            DrawImage( ComboBoxState.Normal );

        }

        #endregion

        #region DrawImage

        /// <summary>
        /// Draw the combo box's standard drop-down button image.
        /// </summary>
        private void DrawImage( ComboBoxState State )
        {

            // The bitmap matches the current Width and Height, which is why every resize has to
            // call this again.
            Bitmap bitmapBackgroundImage = new Bitmap( Width, Height );
            // ClientRectangle has the same size as the bitmap here, so the whole button area is
            // filled by the arrow.
            if ( ComboBoxRenderer.IsSupported )
                using ( Graphics graphicsBackgroundImage = Graphics.FromImage( bitmapBackgroundImage ) )
                ComboBoxRenderer.DrawDropDownButton( graphicsBackgroundImage, ClientRectangle, State );
            else
                // Without visual styles (Mono) the renderer throws, so the classic combo button is
                // drawn, on an opaque face as the renderer's is.
                using ( Graphics g = Graphics.FromImage( bitmapBackgroundImage ) )
                {
                    g.Clear( SystemColors.Control );
                    ControlPaint.DrawComboButton( g, ClientRectangle, State == ComboBoxState.Pressed ? ButtonState.Pushed : ButtonState.Normal );
                }

            BackgroundImage = bitmapBackgroundImage;

        }

        #endregion

        #region Mouse Events

        /// <summary>
        /// Change state when mouse is over the control.
        /// </summary>
        protected override void OnMouseEnter( EventArgs e )
        {

            base.OnMouseEnter( e );
            // Hot is the hover look; it is restored after a release and dropped on leave.
            DrawImage( ComboBoxState.Hot );

        }

        /// <summary>
        /// Change state when mouse leaves the control.
        /// </summary>
        protected override void OnMouseLeave( EventArgs e )
        {

            base.OnMouseLeave( e );
            DrawImage( ComboBoxState.Normal );

        }

        /// <summary>
        /// Change state when mouse is pressed down.
        /// </summary>
        protected override void OnMouseDown( MouseEventArgs e )
        {

            base.OnMouseDown( e );
            DrawImage( ComboBoxState.Pressed );

        }

        /// <summary>
        /// Change state when mouse is released.
        /// </summary>
        protected override void OnMouseUp( MouseEventArgs e )
        {

            base.OnMouseUp( e );
            // After a release the pointer is still over the control, so the look goes back to Hot
            // and not Normal.
            DrawImage( ComboBoxState.Hot );

        }

        // ----------------------------------------------------------------

        /// <summary>
        /// Handle resizing of the control and make sure the drop down arrow looks correct.
        /// </summary>
        protected override void OnResize( EventArgs e )
        {
            base.OnResize( e );
            // A resize always redraws as Normal, whatever the pointer is doing at that moment.
            DrawImage( ComboBoxState.Normal );
        }

        #endregion

        #region Designer Stuff

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // VistaButtonDropDownArrow
            // 
            this.LookAndFeel.ButtonColor = System.Drawing.Color.Transparent;
            this.LookAndFeel.DrawButtonColor = false;
            this.LookAndFeel.DrawHoverEffect = false;
            this.LookAndFeel.PreventFocus = true;
            this.Name = "VistaButtonDropDownArrow";
            this.Size = new System.Drawing.Size(24, 24);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
