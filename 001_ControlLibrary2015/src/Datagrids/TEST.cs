using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ControlLibrary2015.Extensions.Font;

namespace ControlLibrary2015.Datagrids
{
    /// <summary>
    /// Grid that keeps its header style in ColumnHeadersDefaultCellStyleEx and mirrors a copy into
    /// the base header style.
    /// </summary>
    public class TEST : DataGridView
    {

        private bool skip = false;

        
        private DataGridViewCellStyle _columnHeadersDefaultCellStyleEx;
        private DataGridViewCellStyle _defaultColumnHeadersDefaultCellStyle;

        public TEST()
        {
            ColumnHeadersDefaultCellStyleEx =
                (DataGridViewCellStyle) Functions.CloneFields(DefaultColumnHeadersDefaultCellStyle,
                    new DataGridViewCellStyle());

            base.ColumnHeadersDefaultCellStyle =
                (DataGridViewCellStyle) Functions.CloneFields(DefaultColumnHeadersDefaultCellStyle,
                    new DataGridViewCellStyle());
        }

       
        protected override void OnColumnHeadersDefaultCellStyleChanged(EventArgs e)
        {
            base.OnColumnHeadersDefaultCellStyleChanged(e);

            // The flag stops the reset below, which changes the header style again, from
            // re-entering this handler.
            if (Parent != null && !skip)
            {
                skip = true;

                // When the header font equals the parent's font, the header style is replaced by
                // the default 7-point Arial style.
                if (ColumnHeadersDefaultCellStyle.Font.FontEquals(Parent.Font))
                {
                    base.ColumnHeadersDefaultCellStyle = new DataGridViewCellStyle();
                    base.ColumnHeadersDefaultCellStyle.Font = new Font("Arial", 7.0f, FontStyle.Regular, GraphicsUnit.Point);
                }
                
                skip = false;

            }

        }


        // hide base property, need for shouldserialize method to be used
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DataGridViewCellStyle ColumnHeadersDefaultCellStyle
        {
            // The setter is private so outside code and the designer go through
            // ColumnHeadersDefaultCellStyleEx.
            get => base.ColumnHeadersDefaultCellStyle;
            private set=> base.ColumnHeadersDefaultCellStyle = value;
        }

        // shows new property
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [AmbientValue(null)]
        public DataGridViewCellStyle ColumnHeadersDefaultCellStyleEx
        {
            get
            {
                if (_columnHeadersDefaultCellStyleEx == null)
                {
                    // Both the Ex style and the base header style are built as separate copies of
                    // the default, so editing one leaves the other unchanged.
                    _columnHeadersDefaultCellStyleEx =
                        (DataGridViewCellStyle) Functions.CloneFields(DefaultColumnHeadersDefaultCellStyle,
                            new DataGridViewCellStyle());

                    base.ColumnHeadersDefaultCellStyle =
                        (DataGridViewCellStyle) Functions.CloneFields(DefaultColumnHeadersDefaultCellStyle,
                            new DataGridViewCellStyle());

                }

                return _columnHeadersDefaultCellStyleEx;
            }
            set
            {
                _columnHeadersDefaultCellStyleEx = value;
                // Only a copy goes to the base, so later edits to the passed object do not reach
                // the base header style.
                base.ColumnHeadersDefaultCellStyle = (DataGridViewCellStyle)Functions.CloneFields(value, new DataGridViewCellStyle());
            }
        }


        /// <summary>
        /// Called by the designer to decide whether ColumnHeadersDefaultCellStyleEx is written to
        /// code.
        /// </summary>
        public bool ShouldSerializeColumnHeadersDefaultCellStyleEx()
        {
            // Side effect: when the default font matches the parent's font, the Ex style is reset
            // to 7-point Arial and always serialized.
            if (Parent != null && DefaultColumnHeadersDefaultCellStyle.Font.FontEquals(Parent.Font))
            {
                _columnHeadersDefaultCellStyleEx = new DataGridViewCellStyle();
                _columnHeadersDefaultCellStyleEx.Font = new Font("Arial", 7.0f, FontStyle.Regular, GraphicsUnit.Point);
                return true;
            }

            return !Equals(ColumnHeadersDefaultCellStyleEx, DefaultColumnHeadersDefaultCellStyle);
        }
             


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataGridViewCellStyle DefaultColumnHeadersDefaultCellStyle
        {
            get
            {
                if (_defaultColumnHeadersDefaultCellStyle == null)
                {
                    _defaultColumnHeadersDefaultCellStyle = new DataGridViewCellStyle();
                    _defaultColumnHeadersDefaultCellStyle.Font = new Font("Arial", 7.0f, FontStyle.Regular, GraphicsUnit.Point);
                }
                return _defaultColumnHeadersDefaultCellStyle;
            }
            set
            {
                _defaultColumnHeadersDefaultCellStyle = value;
            }
        }




    }
}
