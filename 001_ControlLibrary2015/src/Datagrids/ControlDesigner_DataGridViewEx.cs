/*
 * Designer for DataGridViewEx that builds its smart-tag action list on first request and names the
 * grid's columns as its associated components.
 */
using System;
using System.ComponentModel.Design;
using System.Security.Permissions;


namespace ControlLibrary2015.Datagrids
{
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class ControlDesigner_DataGridViewEx : ControlLibrary2015.DESIGN.ControlDesigner_Base
    {
        private DesignerActionListCollection actionLists;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Created on the first read and then reused, so later reads return the same
                // single-list collection.
                if (actionLists == null)
                {
                    actionLists = new DesignerActionListCollection();
                    actionLists.Add(new DesignerActionList_DataGridViewEx(this.Component));
                }
                return actionLists;
            }
        }
        public override System.Collections.ICollection AssociatedComponents
        {
            get
            {
                try
                {
                    // If the component is not a DataGridViewEx, the cast throws and the base
                    // collection is returned instead.
                    return ((DataGridViewEx)this.Component).Columns;
                }
                catch (Exception)
                {
                    return base.AssociatedComponents;
                }

            }
        }
    }
}
