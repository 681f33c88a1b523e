/*
 * Holds an audio preview item's identifier, source path and in and out frame positions as plain
 * settable values. It implements the disposable pattern: the public Dispose calls the virtual
 * overload with true and then suppresses finalization, while the overload here releases nothing.
 */
namespace Bravenia.Logic.DiscPreview
{
    using System;
    using System.Runtime.InteropServices;

    public class DiscPreviewAudio : DiscPreviewUIBinding, IDisposable
    {
        private int m_ContentID;
        private string m_ContentPath;
        /// <summary>
        /// These frames are unsigned 64-bit, unlike the 32-bit frame properties of the content
        /// definition type, so copying them there needs an explicit narrowing cast.
        /// </summary>
        private ulong m_InPointFrame;
        private ulong m_OutPointFrame;

        public int ContentID
        {
            get
            {
                return this.m_ContentID;
            }
            set
            {
                this.m_ContentID = value;
            }
        }

        public ulong InPointFrame
        {
            get
            {
                return this.m_InPointFrame;
            }
            set
            {
                this.m_InPointFrame = value;
            }
        }

        public ulong OutPointFrame
        {
            get
            {
                return this.m_OutPointFrame;
            }
            set
            {
                this.m_OutPointFrame = value;
            }
        }

        public string ContentPath
        {
            get
            {
                return this.m_ContentPath;
            }
            set
            {
                this.m_ContentPath = value;
            }
        }

        /// <summary>
        /// The flag is marshaled as a single byte, and subclasses can override this to release what
        /// they own; the only call shown passes true.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Runs after the true call so the runtime does not queue finalization for an object
            // that has already been disposed.
            GC.SuppressFinalize(this);
        }
    }
}
