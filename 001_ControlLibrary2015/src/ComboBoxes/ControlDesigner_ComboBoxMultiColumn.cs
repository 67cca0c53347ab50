/*
 * Provides the design-time behaviour of the multi-column combo box. It builds the smart-tag action
 * list once and then reuses it. It exposes the inner grid's columns as associated components and
 * clears the text of newly dropped controls. When the text is empty, it paints the control's name
 * in gray. Because InitializeNewComponent empties Text and OnPaintAdornments draws only when Text
 * is empty, a freshly added control shows its name on the design surface until text is set.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.ComponentModel.Design;
using System.Collections;
using System.Security.Permissions;

namespace ControlLibrary2015.ComboBoxes
{
	[PermissionSet(SecurityAction.Demand, Name="FullTrust")]
	public class ControlDesigner_ComboBoxMultiColumn : ControlLibrary2015.DESIGN.ControlDesigner_Base
	{
		#region Private methods, properties, functions...
		
		private DesignerActionListCollection actionLists;
		#endregion
		
		public override DesignerActionListCollection ActionLists
		{
			get
			{
				// The collection is created on first access and then cached, so every later call
				// returns the same list holding one action list instance.
				if (this.actionLists == null)
				{
					this.actionLists = new DesignerActionListCollection();
					this.actionLists.Add(new DesignerActionList_ComboBoxMultiColumn(this));
				}
				
				return this.actionLists;
			}
		}
		
		public override System.Collections.ICollection AssociatedComponents
		{
			get
			{
				ComboBoxMultiColumn cbmc = this.Component as ComboBoxMultiColumn;

                // If the component is not a ComboBoxMultiColumn, cbmc is null and the property
                // access throws; the catch then falls back to the base designer's associated
                // components.
                try
                {
                    // Returning the grid's columns makes the designer treat them as belonging to
                    // this control, for example when the control is copied or deleted.
                    return cbmc.DataGridViewComboBox.Columns;
                } catch(Exception) {
                    return base.AssociatedComponents;
                }
            }
        }
		
		public override void Initialize(IComponent component)
		{
			base.Initialize(component);
        }

        /// <summary>
        /// Hides the popup when the selection changes and the drop-down control
        /// does not have the focus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _selectionService_SelectionChanging(object sender, EventArgs e)
        {
            try
            {
                ComboBoxMultiColumn ctrl = this.Component as ComboBoxMultiColumn;
                // The popup is closed only when focus is outside the drop-down grid, so selecting
                // inside the popup leaves it open.
                if (!ctrl.DropDownControl.Focused)
                {
                    ctrl.PopupControlVisible = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("_selectionService_SelectionChanging" + Environment.NewLine + ex.Message, "ComboBoxMultiColumnActionList");
            }
        }

        public override void InitializeNewComponent(IDictionary defaultValues)
		{
			base.InitializeNewComponent(defaultValues);
            // An empty Text is what makes OnPaintAdornments draw the control name.
            Control.Text = "";
        }

        protected override void OnPaintAdornments(PaintEventArgs pe)
        {
            base.OnPaintAdornments(pe);

            //Draw the control name in design time when there is no text
            if (this.Control.Text == "")
            {
                Rectangle r = this.Control.DisplayRectangle;
                // The drawing rectangle keeps its width but starts 2 pixels from the left, and the
                // text is vertically centered by the MiddleLeft format.
                r.X = Convert.ToInt32(2);
                pe.Graphics.DrawString(Control.Name, Control.Font, Brushes.Gray, r, ControlLibrary2015.Functions.GetStringFormatAlignment(ContentAlignment.MiddleLeft, false, ControlLibrary2015.Buttons.TextDirection.Horizontal, false));
            }
        }
	}
}
