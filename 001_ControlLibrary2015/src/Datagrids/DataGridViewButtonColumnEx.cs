/*
 * Extends the button column so that its cells are DataGridViewButtonCellEx instances, and exposes
 * their display options at column level. The constructor installs such a template, and the
 * CellTemplate setter keeps it that type. The hide and text options are then read from and written
 * to that template cell. HideButtonWhenTextIsEmpty is stored on the column itself, and CellPaint
 * lets handlers receive a cell through OnCellPaint.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ControlLibrary2015.Datagrids
{
    public class DataGridViewButtonColumnEx : DataGridViewButtonColumn
    {
        /// <summary>
        /// Handlers receive the cell passed to OnCellPaint; with no handlers attached, raising it
        /// does nothing.
        /// </summary>
        public event CellPaintDelegate CellPaint;
        
        /// <summary>
        /// Kept on the column rather than on the template cell, so unlike the options below it is
        /// not forwarded; it starts as true.
        /// </summary>
        [DefaultValue(true), Description("Se ascunde butonul cand nu are text.")]
        public bool HideButtonWhenTextIsEmpty { get; set; } = true;

        public DataGridViewButtonColumnEx()
        {
            // Every forwarding property below reads the template and throws when it is null, so a
            // template is installed here before any of them is used.
            this.CellTemplate = new DataGridViewButtonCellEx();
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // Null is let through; any other value must be DataGridViewButtonCellEx or a type
                // derived from it, otherwise InvalidCastException, which is what lets the
                // properties below cast with as.
                if (value != null && !typeof(DataGridViewButtonCellEx).IsAssignableFrom(value.GetType()))
                    throw new InvalidCastException("Must be a DataGridViewButtonCellEx");
                base.CellTemplate = value;
            }
        }

        public override object Clone()
        {
            return this.CloneFields(base.Clone());
        }

        [DefaultValue(false)]
        public bool HideButton
        {
            get
            {
                // The setter allows a null template, so both accessors check for it and throw
                // InvalidOperationException instead of dereferencing null; the two properties
                // below repeat the same guard.
                if (this.CellTemplate == null)
                {
                    throw new InvalidOperationException("CellTemplate is null.");
                }

                return (this.CellTemplate as DataGridViewButtonCellEx).HideButton;
            }
            set
            {
                if (this.CellTemplate == null)
                {
                    throw new InvalidOperationException("CellTemplate is null.");
                }

                (this.CellTemplate as DataGridViewButtonCellEx).HideButton = value;
            }
        }

        [DefaultValue(false), Description("Se afiseaza valoarea celulei cand butonul este ascuns.")]
        public bool DrawTextWhenHideButton
        {
            get
            {
                if (this.CellTemplate == null)
                {
                    throw new InvalidOperationException("CellTemplate is null.");
                }

                return (this.CellTemplate as DataGridViewButtonCellEx).DrawTextWhenHideButton;
            }
            set
            {
                if (this.CellTemplate == null)
                {
                    throw new InvalidOperationException("CellTemplate is null.");
                }

                (this.CellTemplate as DataGridViewButtonCellEx).DrawTextWhenHideButton = value;
            }
        }

        [DefaultValue(true), Description("Textul este bolduit cand celula in care este afisat butonul are valoare.")]
        public bool DrawTextBoldWhenCellHasValue
        {
            get
            {
                if (this.CellTemplate == null)
                {
                    throw new InvalidOperationException("CellTemplate is null.");
                }

                return (this.CellTemplate as DataGridViewButtonCellEx).DrawTextBoldWhenCellHasValue;
            }
            set
            {
                if (this.CellTemplate == null)
                {
                    throw new InvalidOperationException("CellTemplate is null.");
                }

                (this.CellTemplate as DataGridViewButtonCellEx).DrawTextBoldWhenCellHasValue = value;
            }
        }

        /// <summary>
        /// Raises CellPaint with the given cell; being virtual, a subclass can override it to add
        /// work around the handlers.
        /// </summary>
        public virtual void OnCellPaint(DataGridViewButtonCellEx dgvCell) => CellPaint?.Invoke(dgvCell);
    }
}
