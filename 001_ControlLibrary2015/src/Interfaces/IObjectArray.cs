/*
 * Read-only access to items by integer position or by property name.
 */
namespace ControlLibrary2015.Interfaces {
    public interface IObjectArray {
        object this[int i] { get; }
        object this[string property] { get; }
    }
}
