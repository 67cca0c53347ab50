/*
 * Collection editor whose new items are always created as TabPageEx, for the collection type given
 * to the constructor.
 */
using ControlLibrary2015.DESIGN;
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;

namespace ControlLibrary2015.TabControls
{
    internal class TabPageCollectionEditorEx : CollectionEditor
    {
        public TabPageCollectionEditorEx(Type type) : base(type)
        {
        }

        protected override Type[] CreateNewItemTypes()
        {
            return new System.Type[] { typeof(TabPageEx) };
        }
    }
}
