/*
 * Supplies the design-time smart-tag panel for the progress bar by giving the designer host one
 * action list built around the component being designed. The collection is created on the first
 * request and cached.
 */
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms.Design;

namespace ControlLibrary2015.ProgressBars
{
    public class ProgressBarEx_ControlDesigner : ControlLibrary2015.DESIGN.ControlDesigner_Base
    {
        #region Smart Tag

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (m_ActionLists == null)
                {
                    m_ActionLists = new DesignerActionListCollection();

                    // Later reads of ActionLists return this same cached collection, so the list
                    // is constructed only once per designer instance.
                    m_ActionLists.Add(new ProgressBarEx_DesignerActionList(this.Component));
                }

                return m_ActionLists;
            }
        }

        // members

        private DesignerActionListCollection m_ActionLists = null;

        #endregion

    }
}
