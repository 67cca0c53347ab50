/*
 * Drop-down property editor that lets a Reper choose child Reper controls from the same parent
 * container. It lists siblings that are unattached or already attached to the edited Reper, and
 * pre-checks those already in the current list. After the drop-down closes, each checked item gets
 * this Reper as parent, a DeltaPoint offset, and a LocationChanged handler that keeps that offset
 * current. Items dropped from the list are detached, and the new list is returned as the property
 * value.
 */
using ControlLibrary2015.Datagrids.DESIGN;
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms.Design;

namespace ControlLibrary2015.CrystalReports.DESIGN
{
    public class UITypeEditor_Reper : UITypeEditor
    {
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            Reper reperCurent = context.Instance as Reper;

            IWindowsFormsEditorService service = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

            UserControl_CheckedListBoxUIEditor checkedListBoxUIEditor = new UserControl_CheckedListBoxUIEditor();

            // The incoming value must be a List<Reper>, since Contains and Except are called on it
            // below.
            List<Reper> listCurentReper = value as List<Reper>;
            /// 1 am panoul pe care este
            /// 2 adaug la el toate elementele Reper din panoul parinte
            foreach (Reper item in reperCurent.Parent.Controls.OfType<Reper>().Where((ctrl) => (ctrl.ParentReper == null || ctrl.ParentReper == reperCurent)).OrderBy((ctrl) => ctrl.Name))
            {
                // Skips the edited marker so it cannot be offered as its own child.
                if (reperCurent != item)
                {
                    checkedListBoxUIEditor.checkedListBox1.Items.Add(item);
                    if (listCurentReper.Contains(item))
                    {
                        // Count-1 is the index of the item just added, so its check mark matches
                        // the existing list.
                        checkedListBoxUIEditor.checkedListBox1.SetItemChecked(checkedListBoxUIEditor.checkedListBox1.Items.Count-1, true);
                    }
                }
            }

            // Blocks until the drop-down closes, so the loops below read the final check state.
            service.DropDownControl(checkedListBoxUIEditor);

            List<Reper> listCurentReper2 = new List<Reper>();

            foreach (Reper item in checkedListBoxUIEditor.checkedListBox1.CheckedItems.OfType<Reper>())
            {
                item.ParentReper = reperCurent;
                // The offset is taken from the parent's right edge and top: parent at (100,50)
                // with width 20 and child at (150,70) gives (30,20).
                item.DeltaPoint = new System.Drawing.Point(item.Location.X - reperCurent.Location.X - reperCurent.Width, item.Location.Y - reperCurent.Location.Y);
                // Removing before adding keeps a single subscription from this editor when an item
                // was already checked.
                item.LocationChanged -= new EventHandler(reper_LocationChanged);
                item.LocationChanged += new EventHandler(reper_LocationChanged);
                listCurentReper2.Add(item);

            }
            // Markers unchecked in this edit are released from this parent and stop following it.
            foreach (Reper item in listCurentReper.Except(listCurentReper2))
            {
                item.ParentReper = null;
                item.LocationChanged -= new EventHandler(reper_LocationChanged);
            }
            return listCurentReper2;
        }

        /// <summary>
        /// Runs only when a child marker moves and recomputes DeltaPoint with the same formula as
        /// EditValue, ignoring markers that have been detached.
        /// </summary>
        private void reper_LocationChanged(object sender, EventArgs e)
        {
           Reper reper = sender as Reper;
            if (reper.ParentReper == null)
            {
                return;
            }
            reper.DeltaPoint = new System.Drawing.Point(reper.Location.X - reper.ParentReper.Location.X - reper.ParentReper.Width, reper.Location.Y - reper.ParentReper.Location.Y);
        }

        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            // The DropDown style makes the property grid show an arrow that opens EditValue's
            // control.
            return UITypeEditorEditStyle.DropDown;
        }
        public override bool IsDropDownResizable
        {
            get
            {
                return true;
            }
        }
    }
}
