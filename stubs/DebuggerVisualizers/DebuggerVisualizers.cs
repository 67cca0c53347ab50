// Stand-in for Microsoft.VisualStudio.DebuggerVisualizers (ships with Visual Studio, not on NuGet).
// Only the two types that ControlLibrary2015's CustomDebuggerVisualizers.cs names; no debugger is reached.
using System;

namespace Microsoft.VisualStudio.DebuggerVisualizers
{
    /// <summary>
    /// Base of a visualizer that shows its object in a dialog.
    /// </summary>
    public abstract class DialogDebuggerVisualizer
    {
    }

    /// <summary>
    /// Hosts a visualizer outside the debugger; here creating it does nothing.
    /// </summary>
    public class VisualizerDevelopmentHost
    {
        public VisualizerDevelopmentHost(object objectToVisualize, Type visualizer)
        {
        }
    }
}
