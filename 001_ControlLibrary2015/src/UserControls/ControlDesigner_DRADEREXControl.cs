/*
 * Adds design-time behaviour to the control's designer: a smart-tag action list that is built on
 * first request and then cached, and a docking reset when a new instance is dropped onto a form.
 * The action list wraps the designed component, and the property edits it makes go back to that
 * same component. The PermissionSet attribute demands full trust from callers of this designer.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace ControlLibrary2015.UserControls
{
    //--------------------------------------------------------------------------
    //  class: DRADEREXControlDesigner
    //  purpose: Designer-time behavior for DRADEREXControl
    //--------------------------------------------------------------------------
    [System.Security.Permissions.PermissionSet(
        System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public class ControlDesigner_DRADEREXControl : ControlLibrary2015.UserControls.DESIGN.DesignTimeSuport_ControlDesigner
    {
        //----------------------------------------------------------------------
        //  field: actionLists
        //  type: DesignerActionListCollecion
        //  purpose: Collection for DesignerActionList verbs
        //----------------------------------------------------------------------
        private System.ComponentModel.Design.DesignerActionListCollection actionLists;

        //----------------------------------------------------------------------
        //  constructor: ControlDesigner_DRADEREXControl::ControlDesigner_DRADEREXControl()
        //  purpose: class constructor
        //----------------------------------------------------------------------
        public ControlDesigner_DRADEREXControl() {}

        //----------------------------------------------------------------------
        //  method: ActionLists::get
        //----------------------------------------------------------------------
        public override System.ComponentModel.Design.DesignerActionListCollection ActionLists
        {
            get
            {
                // Built once per designer instance and cached, so every later read returns the
                // same collection and the same action-list object.
                if (actionLists == null)
                {
                    actionLists = new System.ComponentModel.Design.DesignerActionListCollection();
                    // The action list's constructor reads Component.Site without a null check, so
                    // the component must already be sited when this getter first runs.
                    actionLists.Add(new DesignerActionList_DRADEREXControl(this.Component));
                }
                return actionLists;
            }
        }

        //----------------------------------------------------------------------
        //  method: InitializeNewComponent
        //----------------------------------------------------------------------
        public override void InitializeNewComponent(System.Collections.IDictionary defaultValues)
        {
            // The base call runs first, so the Dock reset below replaces any Dock value the base
            // call assigns.
            base.InitializeNewComponent(defaultValues);

            // Removing the docking when instance is first created!
            this.Control.Dock = System.Windows.Forms.DockStyle.None;
        }
    }
}
