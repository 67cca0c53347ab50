/*
 * A modal property editor for SvgImage values. It finds the assembly of the designed root
 * component and that assembly's path through designer services, opens Form_ChooseSvgImage with the
 * instance's current image, and returns a new SvgImage built from the chosen bytes when the user
 * confirms.
 */
using ControlLibrary2015.DESIGN;
using System;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using System.ComponentModel;

namespace ControlLibrary2015.SVG.DESIGN
{
    public class UITypeEditor_SvgImage : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            try
            {
                IDesignerHost designerHost = provider.GetService(typeof(IDesignerHost)) as IDesignerHost;
                string rootName = designerHost.RootComponentClassName;
                Type rootType = designerHost.GetType(rootName);
                Assembly imagesAssembly = null;
                // The root type cannot be resolved until the project is built, so the editor shows
                // a message and defers to the base editor.
                if (rootType == null)
                {
                    MessageBox.Show("Please build project before attempting to set this property");
                    return base.EditValue(context, provider, value);
                }
                imagesAssembly = rootType.Assembly;
                ITypeResolutionService typeResService = provider.GetService(typeof(ITypeResolutionService)) as ITypeResolutionService;

                string asmPath = typeResService.GetPathOfAssembly(imagesAssembly.GetName());

                SvgImage svgImage = null;

                // Only instances that implement ISvgImage are edited; any other instance gets
                // null.
                if (context.Instance is ISvgImage)
                {
                    svgImage = (context.Instance as ISvgImage).SvgImage;
                }
                else
                {
                    return null;
                }

                Form_ChooseSvgImage serructrueDesignSelectionForm = new Form_ChooseSvgImage(svgImage, imagesAssembly, asmPath);

                // The edited instance is the dialog's owner when it is a Control; otherwise the
                // owner is null.
                if (serructrueDesignSelectionForm.ShowDialog(context.Instance as Control) == DialogResult.OK)
                {
                    // For the "(none)" row, the dialog's SvgImage property is null, and that null
                    // is passed to the constructor.
                    svgImage = new SvgImage(serructrueDesignSelectionForm.SvgImage);
                }

                serructrueDesignSelectionForm.Dispose();

                // On cancel, this is the instance's current image, read above, not the incoming
                // value.
                return svgImage;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace);
                // The error and stack trace are shown, and the incoming value is returned
                // unchanged.
                return value;
            }
        }
    }
}
