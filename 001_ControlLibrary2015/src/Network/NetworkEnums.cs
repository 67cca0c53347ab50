/*
 * Network resource enums: scope values run from 1 to 5, and type values are 0, 1, 2 and 8.
 */
namespace ControlLibrary2015.Network {
    public enum ResourceScope {
        Connected = 1,
        GlobalNetwork,
        Remembered,
        Recent,
        Context,
    }

    public enum ResourceType {
        Any = 0,
        Disk = 1,
        Print = 2,
        Reserved = 8,
    }

}
