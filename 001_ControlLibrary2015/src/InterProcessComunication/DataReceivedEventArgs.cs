using System;

namespace ControlLibrary2015.InterProcessComunication
{
    /// <summary>
    /// Provides event data for the DataReceived event.
    /// </summary>
    public class DataReceivedEventArgs
    {
        private string channelName = "";
        private object data;
        private DateTime sent;
        private DateTime received;

        /// <summary>
        /// Sent comes from the sending process's clock, while Received is stamped here on arrival.
        /// Both are local DateTime.Now values, so their difference also includes any clock offset
        /// between the two sides.
        /// </summary>
        internal DataReceivedEventArgs(string channelName, object data, DateTime sent)
        {
            this.channelName = channelName;
            this.data = data;
            this.sent = sent;
            // Stamped when the event args are built, which is when the data is received.
            this.received = DateTime.Now;
        }

        /// <summary>
        /// Gets the name of the channel through which the data was sent.
        /// </summary>
        public string ChannelName
        {
            get { return this.channelName; }
        }

        /// <summary>
        /// Gets the object sent via the CopyDataChannel.
        /// </summary>
        public object Data
        {
            get { return this.data; }
        }

        /// <summary>
        /// Gets the time at which the object was sent.
        /// </summary>
        public DateTime Sent
        {
            get { return this.sent; }
        }

        /// <summary>
        /// Gets the time at which the object was received.
        /// </summary>
        public DateTime Received
        {
            get { return this.received; }
        }
    }
}
