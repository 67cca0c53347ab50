/*
 * Converts lengths between millimetres, pixels, twips and inches for Crystal Reports layout, gives
 * each report parameter a default value based on its kind, and sizes a report section to fit its
 * visible objects. The conversion helpers take object so boxed or COM values can be passed, and
 * they return 0 for null or non-value-type input. ConfigureReportSection uses PixelsToTwips to
 * turn the requested pixel height into twips before comparing it with the bottom edges of the
 * section's objects.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;

using ControlLibrary2015.Forms;

using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace ControlLibrary2015.CrystalReports
{
    public static class CRFunctions
    {
        #region Unit Conversions

        /// <summary>
        /// Converts milimeters to Twips (used by CrystalReports)
        /// </summary>
        /// <param name="milimeters">Value of milimeters as (object) or any other COM type</param>
        /// <returns>Value in twips as (int)</returns>
        public static int GetTwipFromMilimeters(object milimeters)
        {
            //Check whether parameter is VALUETYPE
            if (milimeters == null || !milimeters.GetType().IsValueType)
                return 0;

            // At 56.7 twips per mm, 10 mm gives 567 twips and 2.5 mm gives 142.
            return Convert.ToInt32(Convert.ToDouble(milimeters) * 56.7);
        }

        /// <summary>
        /// Converts Pixels to Twips (used by CrystalReports)
        /// </summary>
        /// <param name="pixels">Value of pixels</param>
        /// <returns>Value in twips</returns>
        public static int PixelsToTwips(object pixels)
        {
            //Check whether parameter is VALUETYPE
            if (pixels == null || !pixels.GetType().IsValueType)
                return 0;

            // At 14.4 twips per pixel, 100 pixels gives 1440 twips.
            return (Convert.ToInt32(int.Parse(pixels.ToString()) * 14.4));
        }

        public static int TwipsToPixels(object twips)
        {
            if (twips == null || !twips.GetType().IsValueType)
                return 0;

            // Dividing by the double 14.4 and rounding reverses PixelsToTwips, so 1440 twips gives
            // 100 pixels.
            return Convert.ToInt32(int.Parse(twips.ToString()) / 14.4);
        }

        public static decimal TwipsToInches(object twips)
        {
            if (twips == null || !twips.GetType().IsValueType)
                return 0;

            // The decimal divisor keeps the division in decimal, so 720 twips gives 0.5 inches.
            return Convert.ToDecimal(int.Parse(twips.ToString()) / 1440m);
        }

        public static int PixelsToMilimeters(object pixels)
        {
            //Check whether parameter is VALUETYPE
            if (pixels == null || !pixels.GetType().IsValueType)
                return 0;

            // At about 0.2646 mm per pixel, 96 pixels gives 25.4, which rounds to 25.
            return Convert.ToInt32(int.Parse(pixels.ToString()) * 0.26458332f);
        }

        #endregion

        #region Report Parameters

        /// <summary>
        /// Initializes report parameters based on reports parameter declarations
        /// </summary>
        /// <param name="report">Report whose parameters to configure</param>
        public static void InitializeReportParameters(CrystalDecisions.CrystalReports.Engine.ReportClass report)
        {
            // Parameter kinds that are not listed below keep their existing current values, but
            // they are still reapplied.
            foreach (ParameterFieldDefinition pd in report.DataDefinition.ParameterFields)
            {
                //initialize based on declarations
                switch (pd.ParameterValueKind)
                {
                    case ParameterValueKind.BooleanParameter:
                        pd.CurrentValues.AddValue(false);
                        break;

                    case ParameterValueKind.DateParameter:
                        pd.CurrentValues.AddValue(DateTime.Now.Date);
                        break;

                    case ParameterValueKind.DateTimeParameter:
                        pd.CurrentValues.AddValue(DateTime.Now);
                        break;

                    case ParameterValueKind.StringParameter:
                        pd.CurrentValues.AddValue("test");
                        break;

                    case ParameterValueKind.TimeParameter:
                        pd.CurrentValues.AddValue(DateTime.Now.TimeOfDay);
                        break;
                }

                // Writes the current values back to the definition, so the added default takes
                // effect in the report.
                pd.ApplyCurrentValues(pd.CurrentValues);
            }
        }
        #endregion

        #region ReportSection Configuration

        public static void ConfigureReportSection(ReportClass report, ReportField reportSection)
        {
            try
            {
                // Starting at zero means that a section with no visible objects falls back to the
                // requested height.
                int sectionHeight = 0;

                foreach (ReportObject reportObject in report.ReportDefinition.Sections[reportSection.FieldName].ReportObjects)
                {
                    // Suppressed objects are skipped, and the lowest bottom edge wins. For
                    // example, objects at Top 100 with Height 200 and at Top 250 with Height 100
                    // give 350.
                    if (reportObject.ObjectFormat.EnableSuppress == false
                        && reportObject.Top + reportObject.Height > sectionHeight)
                    {
                        sectionHeight = reportObject.Top + reportObject.Height;
                    }
                }

                // The section never ends up smaller than requested. For example, 20 pixels (288
                // twips) against content reaching 350 gives 350.
                report.ReportDefinition.Sections[reportSection.FieldName].Height = Math.Max(PixelsToTwips(reportSection.Height), sectionHeight);
            }
            catch (Exception ex)
            {
                // Any exception from the lookup or the resize is shown to the user with its stack
                // trace instead of being rethrown.
                MessageBoxEx.Show(ex.Message + Environment.NewLine + ex.StackTrace, "Configurare sectiune raport");
            }
        }


        #endregion
    }
}
