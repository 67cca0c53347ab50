using System;

namespace ControlLibrary2015.Firebird
{
    /// <summary>
    /// The parts of the schema FirebirdUpdate brings up to the clone.
    /// </summary>
    [Flags]
    public enum UpdateObjects
    {
        Structure = 1,
        Views = 2,
        Generators = 4,
        Triggers = 8,
        FunctionsAndStoredProcedures = 16,
        Indexes = 32,
        All = Structure | Views | Generators | Triggers | FunctionsAndStoredProcedures | Indexes
    }
}
