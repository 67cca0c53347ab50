using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design.Behavior;

namespace ControlLibrary2015.TabControls.CustomUserControl
{
    /// <summary>
    /// A glyph that takes the design-time mouse down inside its hit area and runs Callback, so
    /// parts of a control (arrows, scrollbars) can be clicked in the designer.
    /// </summary>
    abstract class GlyphEx : Glyph
    {
        protected BehaviorService behaviorSvc;
        protected Control control;

        public GlyphEx(BehaviorService behaviorSvc, Control control) : base(new GlyphExBehavior())
        {
            this.behaviorSvc = behaviorSvc;
            this.control = control;
        }

        public Action Callback { get; set; }

        private class GlyphExBehavior : Behavior
        {
            /// <summary>
            /// Returning true tells the designer the click is handled.
            /// </summary>
            public override bool OnMouseDown(Glyph g, MouseButtons button, Point mouseLoc)
            {
                (g as GlyphEx)?.Callback?.Invoke();
                return true;
            }
        }
    }
}
