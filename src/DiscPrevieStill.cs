/*
 * A content entry whose resource type is fixed to still when it is constructed, and which stores a
 * rotation value that starts at zero and is never range-checked.
 */
namespace Bravenia.Logic.DiscPreview
{
    public class DiscPrevieStill : DiscPreviewContenDef
    {
        private int m_rotatePic = 0;

        public DiscPrevieStill()
        {
            this.m_type = SourceType.Still;
        }

        public int RotatePic
        {
            get
            {
                return this.m_rotatePic;
            }
            set
            {
                this.m_rotatePic = value;
            }
        }
    }
}
