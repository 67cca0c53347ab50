/*
 * Binding source whose Sort property raises a cancellable SortChanging event, carrying the old and
 * new sort strings, before it applies the change, and a SortChanged event afterwards. Handlers can
 * veto a change by setting Cancel, and SuspendSortChangedEvent silences only the after-event.
 * Because Sort is hidden with new rather than overridden, code that sets it through a
 * BindingSource reference raises neither event.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ControlLibrary2015.Collections
{
    [Description("Extinde BindingSource cu evenimentele SortChanging si SortChanged.")]
    public class BindingSourceEx : BindingSource
    {
        public BindingSourceEx() : base() { }
        public BindingSourceEx(IContainer container) : base(container) { }
        public BindingSourceEx(object dataSource, string dataMember) : base(dataSource, dataMember) { }

        [Description("Se declanseaza cand se doreste schimbarea sortarii inainte de schimbarea efectiva.")]
        public event SortChangingEventHandler SortChanging;
        /// <summary>
        /// When true, the sort still changes but SortChanged is not raised; SortChanging is
        /// unaffected.
        /// </summary>
        public bool SuspendSortChangedEvent { get; set; }        
        [Description("Se declanseaza atunci cand se schimba sortarea.")]
        public event EventHandler SortChanged;

        [Description("schimba sortarea.")]
        public new string Sort
        {
            get { return base.Sort; }
            set
            {
                SortChangingEventArgs sortChangingEventArgs = new SortChangingEventArgs() { CurrentSort = base.Sort, NewSort = value };
                OnSortChanging(sortChangingEventArgs);                
                // A cancelled change leaves base.Sort untouched and raises no SortChanged.
                if (sortChangingEventArgs.Cancel) return;

                base.Sort = value;
                if (!SuspendSortChangedEvent) OnSortChanged(new EventArgs());
            }
        }
        
        protected virtual void OnSortChanging(SortChangingEventArgs e)
        {
            if (SortChanging != null) SortChanging(this, e);
        }

        protected virtual void OnSortChanged(EventArgs e)
        {
            if (SortChanged != null) SortChanged(this, e);
        }
    }
    public class SortChangingEventArgs : CancelEventArgs
    {
        public string CurrentSort { get; set; }
        public string NewSort { get; set; }
    }
}
