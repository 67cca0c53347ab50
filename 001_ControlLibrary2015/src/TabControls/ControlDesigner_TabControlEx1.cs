/*
 * Design-time behaviour for TabControlEx1, built the same way as for TabControlEx. A new empty
 * control is seeded with two TabPageEx pages. Clicks over tabs reach the control once it is the
 * primary selection. HTTRANSPARENT hit tests are turned into HTCLIENT, and a Fill-docked control
 * shows no grips. The smart-tag panel is a single DesignerActionList_TabControlEx1, created lazily
 * and then reused.
 */
using ControlLibrary2015.DESIGN;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ControlLibrary2015.TabControls
{
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    internal class ControlDesigner_TabControlEx1 : ParentControlDesigner_Base
    {
        /// <summary>
        /// Null until ActionLists is first read; after that the same collection is handed out every
        /// time.
        /// </summary>
        DesignerActionListCollection _actionLists;

        // internal struct and method for detecting which tab has been hit.
        private enum TabControlHitTest : int
        {
            TCHT_NOWHERE = 0x0001,
            TCHT_ONITEMICON = 0x0002,
            TCHT_ONITEMLABEL = 0x0004,
            TCHT_ONITEM = (TCHT_ONITEMICON | TCHT_ONITEMLABEL)
        }

        /// <summary>
        /// Native hit-test block: point first, flags second, in the layout that StructureToPtr
        /// writes into the unmanaged buffer.
        /// </summary>
        private struct TCHITTESTINFO
        {
            public Point pt;
            public TabControlHitTest flags;
        }

        const int WM_NCHITTEST = 0x0084;
        /// <summary>
        /// The hit-test answer that lets the mouse fall through to the window underneath.
        /// </summary>
        const int HTTRANSPARENT = (-1);
        const int HTCLIENT = 1;

        const int TCM_HITTEST = 4877; // (TCM_FIRST + 13); 

        /// <summary>
        /// Only a control with no pages is filled, and it receives two TabPageEx pages even though
        /// the control is TabControlEx1. Each page's Text is set from its Name, and page 0 becomes
        /// selected.
        /// </summary>
        public override void InitializeNewComponent(System.Collections.IDictionary defaultValues)
        {
            base.InitializeNewComponent(defaultValues);

            var TabControl = this.Control as TabControlEx1;
            if (TabControl.TabPages.Count == 0)
            {
                TabControl.TabPages.Add(new TabPageEx());
                TabControl.TabPages.Add(new TabPageEx());

                TabControl.TabPages[0].Text = TabControl.TabPages[0].Name;
                TabControl.TabPages[1].Text = TabControl.TabPages[1].Name;

                TabControl.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Base handling runs first, so m.Result already holds the control's own answer. If that
        /// answer is HTTRANSPARENT it is replaced by HTCLIENT, keeping mouse messages on this
        /// control.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_NCHITTEST)
            {
                if (m.Result.ToInt32() == HTTRANSPARENT)
                {
                    m.Result = (IntPtr)HTCLIENT;
                }
            }
        }

        /// <summary>
        /// Decides whether a click goes to the control rather than to the designer. It only applies
        /// while the control is the primary selection. The point is made client-relative, copied to
        /// unmanaged memory and sent as TCM_HITTEST to the base window procedure, then the memory
        /// is released. A result other than -1 hands the decision to the flags field; anything else
        /// yields false.
        /// </summary>
        protected override bool GetHitTest(Point point)
        {
            if (this.SelectionService.PrimarySelection == this.Control)
            {
                TCHITTESTINFO tchittestinfo = new TCHITTESTINFO();
                tchittestinfo.pt = this.Control.PointToClient(point);
                tchittestinfo.flags = 0;

                Message lparam = new System.Windows.Forms.Message();
                lparam.HWnd = this.Control.Handle;
                lparam.Msg = TCM_HITTEST;
                IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(tchittestinfo));
                Marshal.StructureToPtr(tchittestinfo, ptr, false);
                lparam.LParam = ptr;

                base.WndProc(ref lparam);
                Marshal.FreeHGlobal(ptr);
                if (lparam.Result.ToInt32() != HTTRANSPARENT)
                {
                    return (tchittestinfo.flags != TabControlHitTest.TCHT_NOWHERE);
                }
            }
            return false;
        }

        /// <summary>
        /// Leaves out the base call, so no adornments are painted.
        /// </summary>
        protected override void OnPaintAdornments(PaintEventArgs pe)
        {
        }

        /// <summary>
        /// Fill docking reduces the rules to Visible only, hiding the move and resize handles;
        /// other docking falls back to the base rules.
        /// </summary>
        public override System.Windows.Forms.Design.SelectionRules SelectionRules
        {
            get
            {
                var Control = this.Control as TabControlEx1;

                if (Control.Dock == System.Windows.Forms.DockStyle.Fill)
                {
                    return SelectionRules.Visible;
                }

                return base.SelectionRules;
            }
        }

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (_actionLists == null)
                {
                    _actionLists = new DesignerActionListCollection();
                    _actionLists.Add(new DesignerActionList_TabControlEx1(this.Component));
                }

                return _actionLists;
            }
        }
    }
}
