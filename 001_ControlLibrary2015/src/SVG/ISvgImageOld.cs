/*
 * Internal contract for an SvgImageOld property; its attributes make the designer serialize the
 * property's contents and edit it through UITypeEditor_SvgImageOld.
 */
using System.ComponentModel;
using System.Drawing.Design;
using ControlLibrary2015.SVG.DESIGN;

namespace ControlLibrary2015.SVG {

    internal interface ISvgImageOld {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof( UITypeEditor_SvgImageOld ), typeof( UITypeEditor ))]
        SvgImageOld SvgImage { get; set; }
    }
}
