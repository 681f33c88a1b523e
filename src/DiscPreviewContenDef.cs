/*
 * Describes one preview content item: its identifier, the playlist it belongs to, the in and out
 * frames that bound it, its source path and a free-text content type string. Callers can only read
 * the resource type. Derived classes set it through the protected field, as the still subclass
 * does in its constructor, so a plain instance keeps the enum's default value.
 */
namespace Bravenia.Logic.DiscPreview
{
    public class DiscPreviewContenDef : DiscPreviewUIBinding
    {
        protected SourceType m_type;
        private uint m_contentID;
        private int m_playListID;
        private uint m_inPointframe;
        private uint m_outPointframe;
        private string m_sourcePath;
        /// <summary>
        /// This string backs ContenType and is unrelated to m_type above, though the two names
        /// differ only by case.
        /// </summary>
        private string m_Type;

        public uint ContentID
        {
            get
            {
                return this.m_contentID;
            }
            set
            {
                this.m_contentID = value;
            }
        }

        public uint InPointFrame
        {
            get
            {
                return this.m_inPointframe;
            }
            set
            {
                this.m_inPointframe = value;
            }
        }

        public uint OutPointFrame
        {
            get
            {
                return this.m_outPointframe;
            }
            set
            {
                // Nothing ties the out frame to the in frame, so an out frame below the in frame
                // is stored as given.
                this.m_outPointframe = value;
            }
        }

        public string SourcePath
        {
            get
            {
                return this.m_sourcePath;
            }
            set
            {
                this.m_sourcePath = value;
            }
        }

        public SourceType ResourceType
        {
            get
            {
                return this.m_type;
            }
        }

        public int ResidePlayListID
        {
            get
            {
                return this.m_playListID;
            }
            set
            {
                this.m_playListID = value;
            }
        }

        public string ContenType
        {
            get
            {
                return this.m_Type;
            }
            set
            {
                this.m_Type = value;
            }
        }
    }
}
