using System;
using System.Collections;
using System.Windows.Forms;

namespace ControlLibrary2015.InterProcessComunication
{
    /// <summary>
    /// The collection of CopyDataChannel objects for <see cref="CopyDataChannel">CopyDataChannels</see>.
    /// </summary>
    public class CopyDataChannels : DictionaryBase
    {
        /// <summary>
        /// Passed to every channel created by Add.
        /// </summary>
        private NativeWindow owner; //the form that owns this object

        /// <summary>
        /// Gets an IEnumerator used to iterate through the collection.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            // Yields the channel objects rather than DictionaryEntry pairs, so callers can iterate
            // with CopyDataChannel as the element type.
            return this.Dictionary.Values.GetEnumerator();
        }

        /// <summary>
        /// Gets the CopyDataChannel at a specific position (unefficiently).
        /// </summary>
        public CopyDataChannel this[int index]
        {
            get
            {
                // Walks the values in hash-table order, which is not insertion order. Returns null
                // rather than throwing when no position matches.
                CopyDataChannel channel = null;
                int i = -1;
                foreach (CopyDataChannel c in Dictionary.Values)
                {
                    ++i;
                    if (i == index)
                    {
                        channel = c;
                        break;
                    }
                }
                return channel;
            }
        }

        /// <summary>
        /// Gets the <see cref="CopyDataChannel">CopyDataChannel</see> with a specific channel name.
        /// </summary>
        public CopyDataChannel this[string channelName]
        {
            get
            {
                // Returns null for an unknown name.
                return (CopyDataChannel) Dictionary[channelName];
            }
        }

        /// <summary>
        /// Adds a <see cref="CopyDataChannel">CopyDataChannel</see> to the collection.
        /// </summary>
        /// <param name="channelName">The name of the channel.</param>
        public void Add(string channelName)
        {
            CopyDataChannel channel = new CopyDataChannel(this.owner, channelName);
            // A duplicate or null name throws, and the channel created on the line above is then
            // left undisposed.
            Dictionary.Add(channelName, channel);
        }

        /// <summary>
        /// Removes a <see cref="CopyDataChannel">CopyDataChannel</see> from the collection.
        /// </summary>
        /// <param name="channelName">the name of the <see cref="CopyDataChannel">CopyDataChannel</see> to remove.</param>
        public void Remove(string channelName)
        {
            // An unknown name is ignored; for a known one, OnRemoveComplete disposes the channel.
            Dictionary.Remove(channelName);
        }

        /// <summary>
        /// Gets the value indicating whether the specified <see cref="CopyDataChannel">CopyDataChannel</see> exists in the collection.
        /// </summary>
        public bool Contains(string channelName)
        {
            return Dictionary.Contains(channelName);
        }

        /// <summary>
        /// Clears all <see cref="CopyDataChannel">CopyDataChannels</see> in the collection.
        /// </summary>
        protected override void OnClear()
        {
            // Channels are disposed before the entries are dropped, while they are still
            // reachable.
            foreach(object o in this.Dictionary.Values)
            {
                ((CopyDataChannel) o).Dispose();
            }
            base.OnClear ();
        }

        /// <summary>
        /// Releases the resource of a <see cref="CopyDataChannel">CopyDataChannel</see> just removed from the collection.
        /// </summary>
        protected override void OnRemoveComplete(object key, object data)
        {
            ((CopyDataChannel) data).Dispose();
            base.OnRemove (key, data);
        }

        /// <summary>
        /// Called by the owner form whenever its WndProc is called to synchronize 
        /// the Handle property of each <see cref="CopyDataChannel">CopyDataChannel</see> in the collection.
        /// </summary>
        public void OnHandleChange()
        {
            foreach(object o in this.Dictionary.Values)
            {
                ((CopyDataChannel) o).OnHandleChange();
            }
        }

        /// <summary>
        /// Internal, so only this assembly creates the collection and binds it to an owner window.
        /// </summary>
        internal CopyDataChannels(NativeWindow owner)
        {
            this.owner = owner;
        }
    }
}
