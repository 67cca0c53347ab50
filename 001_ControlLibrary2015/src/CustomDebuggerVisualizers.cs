/*
 * Init constructs a VisualizerDevelopmentHost for DialogDebuggerVisualizer and then sets
 * IsInitialized. GetParametersDataTable turns a parameter collection into a DataTable with five
 * columns (name, type, size, direction and value) and one row per parameter. Firebird collections
 * report the provider-specific FbDbType, and any other collection reports the generic DbType.
 */
using FirebirdSql.Data.FirebirdClient;
using Microsoft.VisualStudio.DebuggerVisualizers;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace ControlLibrary2015
{
    public static class CustomDebuggerVisualizers
    {
        /// <summary>
        /// A contant to verify if DebuggerVisualizer design time host has been called or not yes.
        /// </summary>
        internal static bool IsInitialized { get; set; }

        /// <summary>
        /// Call this method to initialize the visualizer
        /// </summary>
        public static void Init()
        {
            // The host object is not kept. Because IsInitialized is set on the next line, a
            // constructor that throws leaves the flag false.
            new VisualizerDevelopmentHost(null, typeof(DialogDebuggerVisualizer));
            IsInitialized = true;
        }

        /// <summary>
        /// Create a DataTable with parameter information from Firebird.
        /// </summary>
        public static DataTable GetParametersDataTable(DbParameterCollection dbParameterCollection)
        {
            DataTable table = new DataTable("ParametersCollectionVisualizer");
            table.Columns.Add("Name");
            table.Columns.Add("DataType");
            table.Columns.Add("Size");
            table.Columns.Add("Direction");
            table.Columns.Add("Value");
            // This test only chooses which type enum fills the DataType column. A null collection
            // fails it and then throws in the foreach below.
            if (dbParameterCollection is FbParameterCollection)
            {
                foreach (FbParameter p in dbParameterCollection as FbParameterCollection)
                {
                    // Type, size and direction are stored as their ToString text, while Value is
                    // added as the parameter's own object.
                    table.Rows.Add(
                        p.ParameterName,
                        p.FbDbType.ToString(),
                        p.Size.ToString(),
                        p.Direction.ToString(),
                        p.Value);
                }
            }
            else
            {
                foreach (DbParameter p in dbParameterCollection)
                {
                    table.Rows.Add(
                        p.ParameterName,
                        p.DbType.ToString(),
                        p.Size.ToString(),
                        p.Direction.ToString(),
                        p.Value);
                }
            }
            return table;
        }
    }
}
