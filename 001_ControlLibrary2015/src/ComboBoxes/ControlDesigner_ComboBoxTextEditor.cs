using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Security.Permissions;
using System.Windows.Forms.Design;

namespace ControlLibrary2015.ComboBoxes
{
    using ControlLibrary2015.DESIGN;

    /// <summary>
    /// A designer customization class (opposite of design-time).
    /// To enable smart-tag for designer. Instance is called when Designer.OnInitialize is called
    /// If using DesignerActionService.Register(new MyActionList(owner)), you do NOT NEED THIS CLASS!
    /// Used with Designer attribute applied to parent class.
    /// Instance is created by Visual Studio.NET when visual control
    /// is first instantiated on a form/control at design-time.     
    /// </summary>    
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class ControlDesigner_ComboBoxTextEditor : ControlDesigner_Base
    {
        #region Define member variables.
        /// <summary>
        /// Create a member variable to store a reference to 
        /// the DesignerActionListCollection instance.
        /// </summary>
        private DesignerActionListCollection actionLists;
        #endregion

        /// <summary>
        /// Provides access to the control designer verbs that appear in the Properties 
        /// window, or through the smart tag. Property to expose (override) the Verbs property
        /// of the base class.  This is ALSO how you
        /// get designer verbs (if the Component implements ComponentDesigner).
        /// Gets the list, and if the first time building, 
        /// adds instance of DesignerActionList_ComboBoxTextEditor class.
        /// </summary>
        /// <remarks>NOTE: Verbs providede in this section appear in Properties window.</remarks>
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Use a single set of action lists. Action lists are bound to a component 
                // and can be shared across multiple designers.
                if (this.actionLists == null)
                {
                    // Created on first access and cached, so later calls return the same list
                    // along with the services its constructor took from the Site.
                    this.actionLists = new DesignerActionListCollection();

                    // Add an action list that provides all the possible actions that can be
                    // enabled by the control.
                    this.actionLists.Add(new DesignerActionList_ComboBoxTextEditor(this.Component));
                }
                // Return the list of tasks that make up this smart tag.
                return this.actionLists;
            }
        }

        /// <summary>
        /// Clears the Text
        /// </summary>
        /// <param name="defaultValues">Default values</param>
        public override void InitializeNewComponent(System.Collections.IDictionary defaultValues)
        {
            // The base call runs first so that any default text it applies is then cleared: a
            // newly placed control starts with empty Text.
            base.InitializeNewComponent(defaultValues);
            Control.Text = "";
        }
    }
}
