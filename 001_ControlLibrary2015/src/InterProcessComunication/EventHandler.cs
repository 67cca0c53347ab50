/*
 * Delegate type for events that pass DataReceivedEventArgs to their subscribers.
 */
namespace ControlLibrary2015.InterProcessComunication {
    public delegate void DataReceivedEventHandler(object sender, DataReceivedEventArgs e);
}
