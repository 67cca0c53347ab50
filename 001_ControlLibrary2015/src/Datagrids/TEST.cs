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

            base.ColumnHeadersDefaultCellStyle = ColumnHeadersDefaultCellStyleEx;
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
                    // The Ex style is built as a copy of the default and shared with the base
                    // header style, so edits to it reach the grid.
                    _columnHeadersDefaultCellStyleEx =
                        (DataGridViewCellStyle) Functions.CloneFields(DefaultColumnHeadersDefaultCellStyle,
                            new DataGridViewCellStyle());

                    base.ColumnHeadersDefaultCellStyle = _columnHeadersDefaultCellStyleEx;

                }

                return _columnHeadersDefaultCellStyleEx;
            }
            set
            {
                _columnHeadersDefaultCellStyleEx = value;
                // The same object goes to the base, so later edits to the passed object reach
                // the base header style.
                base.ColumnHeadersDefaultCellStyle = value;
            }
        }


        /// <summary>
        /// Called by the designer to decide whether ColumnHeadersDefaultCellStyleEx is written to
        /// code.
        /// </summary>
        public bool ShouldSerializeColumnHeadersDefaultCellStyleEx()
        {
            // Side effect: when the default font matches the parent's font and the Ex style is not
            // customized, the Ex style is reset to 7-point Arial and always serialized.
            if (Parent != null && DefaultColumnHeadersDefaultCellStyle.Font.FontEquals(Parent.Font)
                && Equals(ColumnHeadersDefaultCellStyleEx, DefaultColumnHeadersDefaultCellStyle))
            {
                _columnHeadersDefaultCellStyleEx = new DataGridViewCellStyle();
                _columnHeadersDefaultCellStyleEx.Font = new Font("Arial", 7.0f, FontStyle.Regular, GraphicsUnit.Point);
                base.ColumnHeadersDefaultCellStyle = _columnHeadersDefaultCellStyleEx;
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
