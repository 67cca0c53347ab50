/*
 * Exposes a chosen subset of the progress bar's properties in its smart-tag panel.
 * GetSortedActionItems lists the panel rows by the names of this class's properties, and the
 * designer reads and writes those rows through the same-named properties below, each of which
 * forwards to the control. Writes go through the control's type descriptor rather than direct
 * assignment, so the designer's change notification sees them. Changing ShowPercent asks the
 * action UI service to rebuild the panel, which adds or removes the rows that depend on it.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Windows.Forms;

namespace ControlLibrary2015.ProgressBars
{
    public class ProgressBarEx_DesignerActionList : DesignerActionList
    {
        public ProgressBarEx_DesignerActionList(IComponent component)
            : base(component)
        {
            // Cast with as, so the getters below depend on the component being a ProgressBarEx;
            // any other component leaves this field null.
            _progressBarEx = component as ProgressBarEx;

            // Looked up once here; the ShowPercent setter needs it to rebuild the panel.
            _designerActionUISvc = this.GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;

            // Opens the panel automatically when the panel is created.
            this.AutoShow = true;
        }

        #region DesignerActionUIService

        internal ProgressBarEx ProgressBarEx
        {
            get { return _progressBarEx; }
        }

        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection items = new DesignerActionItemCollection();

            items.Add(new DesignerActionHeaderItem("Appearance"));
            items.Add(new DesignerActionHeaderItem("Information"));

            // DesignerActionPropertyItem( string propertyName, string displayName, string category )
            items.Add(new DesignerActionPropertyItem("Name", "Name", "Appearance"));
            // The first argument names a property of this class, not of the control, so it must
            // use the spelling of the wrapper declared below, which forwards to the control's
            // BorderStyle.
            items.Add(new DesignerActionPropertyItem("BoderStyle", "BoderStyle", "Appearance"));
            items.Add(new DesignerActionPropertyItem("BackColor", "BackColor", "Appearance"));
            items.Add(new DesignerActionPropertyItem("FillColor", "FillColor", "Appearance"));
            items.Add(new DesignerActionPropertyItem("BlockWidth", "BlockWidth", "Appearance"));
            items.Add(new DesignerActionPropertyItem("BlockSpaceWidth", "BlockSpaceWidth", "Appearance"));

            items.Add(new DesignerActionPropertyItem("ShowPercent", "ShowPercent", "Appearance"));
            // The percentage rows are listed only while ShowPercent is true. Turning it on gives 9
            // property rows instead of 7, by adding PercentageAlign and ForeColor.
            if (this.ProgressBarEx.ShowPercent)
            {
                items.Add(new DesignerActionPropertyItem("PercentageAlign", "PercentageAlign", "Appearance"));
                items.Add(new DesignerActionPropertyItem("ForeColor", "ForeColor", "Appearance"));
            }

            // Read-only text line shown under the Information header.
            items.Add(new DesignerActionTextItem("Copyright © 2016 Brightfield Labs", "Information"));

            return items;
        }

        #endregion

        #region Properties

        public string Name
        {
            get { return this.ProgressBarEx.Name; }
            set { SetProperty("Name", value); }
        }

        public BorderStyle BoderStyle
        {
            get { return this.ProgressBarEx.BorderStyle; }
            // The string passed here is the control's property name, which differs from this
            // wrapper's name.
            set { SetProperty("BorderStyle", value); }
        }

        public Color BackColor
        {
            get { return this.ProgressBarEx.BackColor; }
            set { SetProperty("BackColor", value); }
        }

        public Color FillColor
        {
            get { return this.ProgressBarEx.FillColor; }
            set { SetProperty("FillColor", value); }
        }

        public int BlockWidth
        {
            get { return this.ProgressBarEx.BlockWidth; }
            set { SetProperty("BlockWidth", value); }
        }

        public int BlockSpaceWidth
        {
            get { return this.ProgressBarEx.BlockSpaceWidth; }
            set { SetProperty("BlockSpaceWidth", value); }
        }

        public bool ShowPercent
        {
            get { return this.ProgressBarEx.ShowPercent; }
            set
            {
                SetProperty("ShowPercent", value);

                // Makes GetSortedActionItems run again, so the percentage rows appear or disappear
                // to match the new value.
                _designerActionUISvc.Refresh(this.Component);
            }
        }

        public ContentAlignment PercentageAlign
        {
            get { return this.ProgressBarEx.TextAlign; }
            // The panel's PercentageAlign row maps to the control's TextAlign property.
            set { SetProperty("TextAlign", value); }
        }

        public Color ForeColor
        {
            get { return this.ProgressBarEx.ForeColor; }
            set { SetProperty("ForeColor", value); }
        }

        #endregion

        #region Private

        // members

        private ProgressBarEx _progressBarEx = null;
        private DesignerActionUIService _designerActionUISvc = null;

        // metode private

        private void SetProperty(string propertyName, object value)
        {
            // Finds the named property on the control through its type descriptor and sets it
            // there. If no property has that name, the indexer returns null and the SetValue call
            // throws.
            TypeDescriptor.GetProperties(this.ProgressBarEx)[propertyName].SetValue(this.ProgressBarEx, value);
        }

        #endregion
    }
}
