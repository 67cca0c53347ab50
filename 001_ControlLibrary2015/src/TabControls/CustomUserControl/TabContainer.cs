/*
 * A fill-docked panel that holds the tab pages. After its base border is painted, it has its
 * parent TabControlCustom draw the tab selector, and it skips that step when it sits in any other
 * parent. The file also defines the event data that carries the newly selected page.
 */
using System;
using System.Windows.Forms;
using ControlLibrary2015.Panels;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.ComponentModel;

namespace ControlLibrary2015.TabControls.CustomUserControl
{
    [Designer(typeof(TabContainerDesigner))]
    public class TabContainer : PanelEx
    {
        public TabContainer() 
        {
            this.Dock = DockStyle.Fill;
        }

        public override void OnPaintBorder(object sender, PaintEventArgs e) {
            base.OnPaintBorder(sender, e);

            TabControlCustom parentTab = this.Parent as TabControlCustom;
            if (parentTab == null) {
                return;
            }
            TabControlCustom.DrawTabSelector(parentTab, e);
        }
    }

    public class TabControlCustomSelectedEventArgs : EventArgs {
        public TabPagePanel TabPage {
            get; set;
        }
    }
}
