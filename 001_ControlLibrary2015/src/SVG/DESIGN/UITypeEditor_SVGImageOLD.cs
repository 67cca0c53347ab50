/*
 * Modal designer editor for components implementing ISvgImageOld. It finds the compiled assembly
 * of the designed root component and its path, opens Form_ChooseSvgImageOld preset to the
 * component's current SvgImage, and returns the dialog's StrongTypeName on OK. On any other
 * result, or on an exception, it returns the original value.
 */
using System;
using System.Drawing.Design;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace ControlLibrary2015.SVG.DESIGN
{
    public class UITypeEditor_SvgImageOld : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            try
            {
                System.ComponentModel.Design.IDesignerHost designerHost = provider.GetService(typeof(System.ComponentModel.Design.IDesignerHost)) as System.ComponentModel.Design.IDesignerHost;
                string fullName = (designerHost.RootComponentClassName);
                Type rootType = designerHost.GetType(fullName);
                Assembly rootAssembly = null;
                // The root type is null until the project has been built, so no assembly path can
                // be resolved.
                if (rootType == null)
                {
                    MessageBox.Show("Please build project before attempting to set this property");
                    return base.EditValue(context, provider, value);
                }
                else
                {
                    rootAssembly = rootType.Assembly;
                }
                var ctx = provider.GetService(typeof(System.ComponentModel.Design.ITypeResolutionService)) as System.ComponentModel.Design.ITypeResolutionService;
                var aa = ctx.GetPathOfAssembly(rootAssembly.GetName());
                SvgImageOld image = null;
                // Only ISvgImageOld instances are edited; every other context returns null.
                if (context.Instance is ISvgImageOld)
                {
                    image = (context.Instance as ISvgImageOld).SvgImage;
                }
                else
                    return null;
               
                Form_ChooseSvgImageOld frm = new Form_ChooseSvgImageOld(image, rootAssembly, aa);
                var res =  frm.ShowDialog(context.Instance as Control);
                // Keeps the original value unless the dialog returns OK.
                object retVal = value;
                if (res == DialogResult.OK)
                {
                    if (frm.SvgImage == null)
                    {
                        image = null;
                    }
                    image = new SvgImageOld(frm.SvgImage);
                    // The result comes from the compiled resources by the selected name, so the
                    // "(none)" row or a name that has no compiled object yields null.
                    retVal = frm.StrongTypeName;
                }
                frm.Dispose();
                return retVal;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace);
                return value;
            }
        }
    }
}
