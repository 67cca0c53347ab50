/*
 * Subclasses FileStream so that each Read and Write raises an event right after the base call
 * completes. The event carries empty EventArgs and the stream itself as sender.
 */
using System.IO;

namespace ControlLibrary2015.Firebird
{
    public class FileStreamEx : FileStream
    {
        public FileStreamEx(string path, FileMode mode) : base(path, mode) { }

        public override int Read(byte[] array, int offset, int count)
        {
            // The event fires after the base read, including a final read that returns 0 at end of
            // file, and the byte count is returned unchanged.
            int r = base.Read(array, offset, count);
            OnStreamRead(this, new System.EventArgs());
            return r;
        }

        public override void Write(byte[] array, int offset, int count)
        {
            base.Write(array, offset, count);
            OnStreamWrite(this, new System.EventArgs());
        }


        public event System.EventHandler StreamRead;
        public event System.EventHandler StreamWrite;
        /// <summary>
        /// Internal virtual, so only types in this assembly can override how the events are raised.
        /// </summary>
        internal virtual void OnStreamRead(object sender, System.EventArgs e)
        {
            if (StreamRead != null) StreamRead(sender, e);
        }

        internal virtual void OnStreamWrite(object sender, System.EventArgs e)
        {
            if (StreamWrite != null) StreamWrite(sender, e);
        }
    }
}
