/*
 * Provides a design-time drop-down editor for the four border-side flags of a button's
 * LookAndFeel. EditValue collects the buttons behind the property-grid selection and pre-ticks, in
 * a UserControl_BorderStyleUIEditor, the sides already set on them. It then shows that control
 * through the designer's editor service and builds a new flags value from the four ticks.
 * GetEditStyle tells the grid to offer the drop-down arrow that leads to EditValue.
 */
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using ControlLibrary2015.Buttons.Classes;

namespace ControlLibrary2015.Buttons.DESIGN
{
    public class UITypeEditor_BorderStyle : UITypeEditor
    {        
        #region UITypeEditor overrides

        /// <summary>
        /// Returns the new flags value. When no button can be found, it shows a message box and
        /// returns the incoming value unchanged.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            //let the windows forms designer service provide the edit functionality
            IWindowsFormsEditorService ws = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            UserControl_BorderStyleUIEditor userControl_BorderStyleUIEditor = new UserControl_BorderStyleUIEditor(ws);

            //get a ref to the current button, first try LookAndFeel per control
            List<VistaButtonBase> listaButoane = null;
            // A single selected object arrives as the LookAndFeel itself. With several controls
            // selected, the grid passes an object array, and each element is cast to LookAndFeel.
            if (context.Instance is LookAndFeel)
            {
                listaButoane = new List<VistaButtonBase>() { (context.Instance as LookAndFeel).Button };
            }
            else 
            {
                listaButoane = new List<VistaButtonBase>();
                foreach (LookAndFeel item in (context.Instance as object[]))
                {
                    listaButoane.Add(item.Button);
                }
            }            
            // Only the first entry is tested for null; a LookAndFeel with no Button attached
            // yields a null entry.
            if (listaButoane.Count() == 0 || listaButoane[0] == null)
            {
                MessageBox.Show("Nu am putut identifica Butonul-ul asociat." + Environment.NewLine + "Daca e control nou il puteti asocia in UITypeEditor_BorderStyle sau trebuie sa fiti atenti la context.Instance!");
                return value;
            }

            //set the correct values of the control
            var bsValues = Enum.GetValues(typeof(BorderStyles));
            foreach (VistaButtonBase button in listaButoane)
            {
                // Every enum member is tested against the button's flags. None is zero, so the
                // test always passes for it, and its case does nothing. With several buttons the
                // ticks are unioned: a side set on any one of them shows ticked.
                foreach (BorderStyles item in bsValues)
                {
                    if ((button.LookAndFeel.BorderStyle & item) == item)
                    {
                        switch (item)
                        {
                            case BorderStyles.None:
                                break;
                            case BorderStyles.Left:
                                userControl_BorderStyleUIEditor.DrawLeftBorder = true;
                                break;
                            case BorderStyles.Top:
                                userControl_BorderStyleUIEditor.DrawTopBorder = true;
                                break;
                            case BorderStyles.Right:
                                userControl_BorderStyleUIEditor.DrawRightBorder = true;
                                break;
                            case BorderStyles.Bottom:
                                userControl_BorderStyleUIEditor.DrawBottomBorder = true;
                                break;
                            default:
                                break;
                        }
                    }
                }

            }

            //show the control
            ws.DropDownControl(userControl_BorderStyleUIEditor);

            // DropDownControl returns only when the drop-down closes, so these ticks are the
            // user's final choice. The result starts at None and gains one flag per ticked side:
            // for example, Left and Bottom ticked gives Left | Bottom, and no ticks gives None.
            BorderStyles retur = BorderStyles.None;
            if (userControl_BorderStyleUIEditor.DrawLeftBorder)
            {
                retur = retur | BorderStyles.Left;
            }
            if (userControl_BorderStyleUIEditor.DrawTopBorder)
            {
                retur = retur | BorderStyles.Top;
            }
            if (userControl_BorderStyleUIEditor.DrawRightBorder)
            {
                retur = retur | BorderStyles.Right;
            }
            if (userControl_BorderStyleUIEditor.DrawBottomBorder)
            {
                retur = retur | BorderStyles.Bottom;
            }
            return retur;
        }

        /// <summary>
        /// DropDown makes the grid host the editor control beneath the property rather than open a
        /// modal dialog.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override bool IsDropDownResizable
        {
            get
            {
                return true;
            }
        }

        #endregion
    }
}
