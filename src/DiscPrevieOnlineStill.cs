/*
 * Describes an online still-image content item: the constructor marks the inherited content type
 * as OnlineStill and starts with no online source, and the onlineSource property reads or replaces
 * that single reference without any checks or copying.
 */
using System.Windows;

namespace Bravenia.Logic.DiscPreview{
    public class DiscPrevieOnlineStill : DiscPreviewContenDef{
        DiscPreviewOnlineSource m_onlineSource;
        
        /**************************************************
         * Constructor
         **************************************************/
        public DiscPrevieOnlineStill():base(){
            m_type = SourceType.OnlineStill;
            m_onlineSource = null;   
        }
        

        /**************************************************
         * Public Properties
         **************************************************/
        public DiscPreviewOnlineSource onlineSource{
            get { return m_onlineSource; }
            set { m_onlineSource = value; }
        }
    } // end of Class DiscPrevieOnlineStill
} // end of Bravenia.Logic.DiscPreview
