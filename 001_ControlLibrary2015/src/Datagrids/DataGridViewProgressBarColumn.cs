/*
 * Declares a grid column whose cells are DataGridViewProgressBarCell, and holds the defaults those
 * cells fall back to. Cells read Maximum and DisplayMode from the column whenever their own value
 * is unset. The bar colour, by contrast, is pushed onto the template cell when it is set.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ControlLibrary2015.Datagrids
{
    public class DataGridViewProgressBarColumn : DataGridViewColumn
    {
        public ProgressBar pb = new ProgressBar();
        private int _maximum = 100;
        private DisplayMode _displayMode = DisplayMode.Percentage;
        private Color _progressBarColor = Color.LimeGreen;

        public DataGridViewProgressBarColumn()
        {
            this.CellTemplate = new DataGridViewProgressBarCell();
            this.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.DefaultCellStyle.Font = new Font("Arial", 9, FontStyle.Bold);
            // Alignment and font are set on both the column style and the template's own style;
            // Paint takes its alignment and font from the cell style it receives.
            this.CellTemplate.Style.Alignment = this.DefaultCellStyle.Alignment;
            this.CellTemplate.Style.Font = this.DefaultCellStyle.Font;
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // Null passes; otherwise the template's type must be DataGridViewProgressBarCell
                // or a type it derives from, else InvalidCastException.
                if (value != null && !value.GetType().IsAssignableFrom(typeof(DataGridViewProgressBarCell)))
                    throw new InvalidCastException("Must be a DataGridViewProgressBarCell");
                base.CellTemplate = value;
            }
        }

        public override object Clone()
        {
            return this.CloneFields(base.Clone());
        }

        [DefaultValue(100)]
        public int Maximum
        {
            get { return _maximum; }
            set { _maximum = value; }
        }

        [DefaultValue(DisplayMode.Percentage)]
        public DisplayMode DisplayMode
        {
            get
            {
                return _displayMode;
            }
            set
            {
                // The column ends the fallback chain: a cell in Inherited mode asks the column, so
                // the column itself must hold a concrete mode.
                if (value == DisplayMode.Inherited)
                    throw new NotSupportedException("Nu puteti seta Inherited pentru o coloana! Numai celulele accepta acest mod");
                _displayMode = value;
            }
        }

        [DefaultValue(typeof(Color), "LimeGreen")]
        public Color ProgressBarColor
        {
            get { return _progressBarColor; }
            set
            {
                // Cells keep their own colour and never ask the column for it, so the value is
                // also written to the template; Maximum and DisplayMode need no such copy.
                _progressBarColor = value;
                (this.CellTemplate as DataGridViewProgressBarCell).ProgressBarColor = value;
            }
        }
    }
}
