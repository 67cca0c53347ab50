/*
 * Modal designer editor for SVGImage values. It finds the compiled assembly of the component being
 * designed and its file path, then picks the SVGImage to edit from an action list, the instance
 * itself, the value or a Form_BaseEx icon. After Form_ChooseSVGImage it resets the image and
 * points SVGPath at "<assembly>.Resources.SVG.<selected name>". It also paints a preview of the
 * image in the property grid.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Resources;

namespace ControlLibrary2015.SVG.DESIGN
{
    public class UITypeEditor_SVGImage : UITypeEditor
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
                // The root type is null until the project has been built, so no assembly or path
                // is known yet.
                if (rootType == null)
                {
                    System.Windows.Forms.MessageBox.Show("Please build project before attempting to set this property");
                    return base.EditValue(context, provider, value);
                }
                else
                {
                    rootAssembly = rootType.Assembly;
                }
                var ctx = provider.GetService(typeof(System.ComponentModel.Design.ITypeResolutionService)) as System.ComponentModel.Design.ITypeResolutionService;
                var assemblyPath = ctx.GetPathOfAssembly(rootAssembly.GetName());
                SVGImage tempSVGImage = null;
                // The order decides which image is edited: a component's SVGImage property through
                // an action list comes first, then the instance, then the value, then a form's
                // SVGIcon; any other context returns null.
                if (context.Instance is System.ComponentModel.Design.DesignerActionList)
                {
                    System.ComponentModel.IComponent comp = (context.Instance as System.ComponentModel.Design.DesignerActionList).Component;
                    PropertyInfo f = comp.GetType().GetProperty("SVGImage");
                    if (f != null)
                    {
                        tempSVGImage = (SVGImage)f.GetValue(comp);
                    }
                }
                else if (context.Instance is SVGImage)
                {
                    tempSVGImage =  context.Instance as SVGImage;
                }
                else if (value is SVGImage)
                {
                    tempSVGImage = value as SVGImage;
                }
                else if (context.Instance is ControlLibrary2015.Forms.Form_BaseEx)
                {
                    tempSVGImage = (context.Instance as ControlLibrary2015.Forms.Form_BaseEx).SVGIcon;
                }
                else
                    return null;
                Form_ChooseSVGImage frm = new Form_ChooseSVGImage(tempSVGImage, rootAssembly, assemblyPath);

                var res =  frm.ShowDialog(context.Instance as System.Windows.Forms.Control);
                if (res == System.Windows.Forms.DialogResult.OK)
                {
                    // Path and both sizes are cleared before the new path is set, so an OK with no
                    // selected name leaves an empty path.
                    tempSVGImage.SVGPath = "";
                    tempSVGImage._defaultImageSize = new Size(0,0);
                    tempSVGImage.ImageSize = new Size(0, 0);
                    if (!frm.SelectedResourceName.IsNullOrEmpty())
                        tempSVGImage.SVGPath = rootAssembly.GetName().Name + ".Resources.SVG." + frm.SelectedResourceName;
                }
                frm.Dispose();
                // Cancel returns the old value and skips OnComponentChanged; any other result goes
                // on and reports a change.
                if (res == System.Windows.Forms.DialogResult.Cancel)
                {                    
                    return value;
                }
                context.OnComponentChanged();

                // Editing the image itself or through an action list yields the path string; other
                // contexts get the SVGImage object.
                if (context.Instance is SVGImage || context.Instance is System.ComponentModel.Design.DesignerActionList)
                {
                    return tempSVGImage.SVGPath;
                }
                return tempSVGImage;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace);
                return value;
            }
        }
        public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }
        /// <summary>
        /// Draws the image rendered at the bounds' own width and height; nothing is drawn without a
        /// context, an SVGImage or a rendered image.
        /// </summary>
        public override void PaintValue(PaintValueEventArgs e)
        {
            if (e.Context == null)
                return;
            SVGImage img_value;
            if (e.Context.Instance is SVGImage)
            {
                img_value = (e.Context.Instance as SVGImage);
            }
            else if (e.Value is SVGImage)
            {
                img_value = (e.Value as SVGImage);
            }
            else
                return;
            Rectangle rect = e.Bounds;
            var img = img_value.GetImage(e.Bounds.Width, e.Bounds.Height);
            if (img != null)
                e.Graphics.DrawImage(img, rect);
        }
    }
}
