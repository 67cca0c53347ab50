using System;

namespace ControlLibrary2015.InterProcessComunication
{
    /// <summary>
    /// Class that enables serialization of a object when it is passed via WM_COPYDATA.
    /// </summary>
    [Serializable()]
    internal class CopyDataObjectData
    {
        public object Data;
        public DateTime Sent;
        public string Channel;

        /// <summary>
        /// A null data argument makes GetType throw NullReferenceException, not ArgumentException.
        /// Sent is stamped in the sender's local time.
        /// </summary>
        public CopyDataObjectData(object data, string channel)
        {
            this.Data = data;
            if(!data.GetType().IsSerializable)
            {
                throw new ArgumentException("Data object must be serializable.", "data");
            }
            this.Channel = channel;
            this.Sent = DateTime.Now;
        }
    }
}
