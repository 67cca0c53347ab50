/*
 * A ReportField that adds a section index and height, a name-keyed dictionary of per-field
 * settings, and two events raised around printing a row section. Callers raise these events
 * through OnBeforeRowSectionPrint and OnAfterRowSectionPrint.
 */
using System.Collections.Generic;
using System.Data;

namespace ControlLibrary2015.CrystalReports
{
    public class ReportSection : ReportField
    {
        public event PrintFieldEventHandler BeforeRowSectionPrint;

        public event PrintFieldEventHandler AfterRowSectionPrint;

        /// <summary>
        /// Created once and exposed only through the read-only FieldSettings property, so callers
        /// can add or replace entries but cannot swap the dictionary itself.
        /// </summary>
        private Dictionary<string, ReportField> _fieldSettings = new Dictionary<string, ReportField>();
        public ReportSection(ReportSetting setare)
            : base(setare)
        {
        }

        public void OnBeforeRowSectionPrint(PrintFieldEventArgs e)
        {
            if (BeforeRowSectionPrint != null)
                BeforeRowSectionPrint(e);
        }
        public void OnAfterRowSectionPrint(PrintFieldEventArgs e)
        {
            if (AfterRowSectionPrint != null)
                AfterRowSectionPrint(e);
        }

        public int SectionIndex { get; set; }
        public int SectionHeight { get; set; }
        public Dictionary<string, ReportField> FieldSettings { get { return this._fieldSettings; } }
    }
}
