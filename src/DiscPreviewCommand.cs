/*
 * Holds one preview command: caption and type strings, an image, a name/type list, an optional
 * slide-show description and a list of play-list entries. AddPlayContents builds the entries from
 * a flat list of numbers, and AddContenDef then routes content definitions into the entries whose
 * play-list ID matches. A slide show must exist, created by AddSliderShow or assigned through
 * SliderShowInfo, before AddAudioToSliderShow is called. Dispose releases the entries and the
 * slide show and drops both references.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Collections;
using System.Collections.ObjectModel;

namespace Bravenia.Logic.DiscPreview{
    public class DiscPreviewCommand : DiscPreviewUIBinding, IDisposable{
        string m_type;
        string m_caption;
        /// <summary>
        /// Created with the object and exposed without a setter; Dispose does not touch it.
        /// </summary>
        ArrayList m_NameAndType = new ArrayList();
        BitmapSource m_pBitSource;
        DiscPreviewSlideShowInfo m_SliderShow;
        ObservableCollection<PlayContents> m_PlayContentsList;
        
        /**************************************************
         * Private Methods
         **************************************************/
        private void _CleanupManagedResources(){
            if (null != m_PlayContentsList){
                int i;
                int nCount = m_PlayContentsList.Count;
                for (i=0; i<nCount; i++){
                    if (null != m_PlayContentsList[i])
                        m_PlayContentsList[i].Dispose();
                }
                
                IDisposable disposable = m_PlayContentsList as IDisposable;
                if( disposable != null )
                    disposable.Dispose();
                
                // From here PlayContentsList returns null, and a later AddPlayContents would start
                // a fresh collection.
                m_PlayContentsList = null;
            }
            
            // Slider Show
            if (null != m_SliderShow){
                m_SliderShow.Dispose();
                m_SliderShow = null;
            }
            
        }
        
        /**************************************************
         * Public Methods
         **************************************************/
        public bool AddContenDef(DiscPreviewContenDef ContentDef, string PlayListID){
            if (null != m_PlayContentsList){
                int i;
                int nCount = m_PlayContentsList.Count;
                for (i=0; i<nCount; i++){
                    if (0 == string.Compare(Convert.ToString(m_PlayContentsList[i].PlayListID).Trim(),PlayListID.Trim()))
                        m_PlayContentsList[i].AddContenDef(ContentDef);
                }
            }
            return true;
        }
        
        /// <summary>
        /// Creates the slide show only on the first call; later calls overwrite PlayTime and the
        /// shuffle flag on the same instance, keeping any audio already added.
        /// </summary>
        public bool AddSliderShow(ulong PlayTime, bool isUseShuffle){
            if (null == m_SliderShow){
                m_SliderShow = new DiscPreviewSlideShowInfo();
                if (null == m_SliderShow) return false;
            }
            
            m_SliderShow.PlayTime = PlayTime;
            m_SliderShow.isUseShuffle = isUseShuffle; 
            return true;
        }

        /// <summary>
        /// Reads the flat list as groups of four values in the order ID, From, Count, StartPoint,
        /// and appends the new entries after any existing ones.
        /// </summary>
        public bool AddPlayContents(ArrayList PlayContentsList){
            int i;
            
            int nCount = PlayContentsList.Count;
            // An empty input returns true without creating the collection, so PlayContentsList can
            // still be null afterwards.
            if (0 == nCount) return true;
            
            if (null == m_PlayContentsList){
                m_PlayContentsList = new ObservableCollection<PlayContents>();
                if (null == m_PlayContentsList) return false;  
            }
            
            // Integer division drops an incomplete trailing group: 10 items give 2 entries and the
            // last 2 items are ignored.
            int Contents_count = nCount / 4;
            for (i=0; i < Contents_count; ++i){
                
                PlayContents play_contents = new PlayContents();
                if (null == play_contents) return false;  
                
                // Convert.ToInt32 throws on values it cannot convert; entries added before that
                // point stay in the list.
                play_contents.PlayListID   = Convert.ToInt32(PlayContentsList[i*4]);
                play_contents.From         = Convert.ToInt32(PlayContentsList[i*4 + 1]);
                play_contents.Count        = Convert.ToInt32(PlayContentsList[i*4 + 2]);
                play_contents.StartPoint   = Convert.ToInt32(PlayContentsList[i*4 + 3]);
                m_PlayContentsList.Add(play_contents);
            }
            return true;
        }
        
        /// <summary>
        /// With no slide show yet, m_SliderShow is null and this call throws instead of returning.
        /// </summary>
        public bool AddAudioToSliderShow(int ConID, ulong InFrame, ulong OutFrame, string FilePath){
            m_SliderShow.AddAudio(ConID, InFrame, OutFrame, FilePath);
            return true;
        }


        /**************************************************
         * Public Properties
         **************************************************/
        public DiscPreviewCommand CommandSelf{
            
            get { return this;} 
        }
        
        /// Command Caption String.
        public string CommandCaption{
            get { return m_caption; } 
            set { m_caption = value; }
        }
        
        /// Command Type String.
        public string CommandType{
            get { return m_type; } 
            set { m_type = value; }
        }
        
        
        /// Command Slider Show  
        public DiscPreviewSlideShowInfo SliderShowInfo{
            get { return m_SliderShow; } 
            // Replacing the slide show here does not dispose the previous one; Dispose releases
            // only the instance held at that time.
            set { m_SliderShow = value; }
        }
        
        /// Command Contents List 
        public ObservableCollection<PlayContents> PlayContentsList{
            // Null until AddPlayContents receives at least four items, and null again after
            // Dispose.
            get { return m_PlayContentsList; } 
        }
        
        public ArrayList NameAndType{
            get { return m_NameAndType; } 
        }

        public BitmapSource BitSource{
            get { return m_pBitSource; } 
            set { m_pBitSource = value; }
        }
        /**************************************************
         * IDisposable
         **************************************************/

        protected virtual void Dispose(bool disposing){
            if (disposing) {
                _CleanupManagedResources();
            }

        } // end of Dispose()
        
        public void Dispose(){
            Dispose (true);
            GC.SuppressFinalize(this);
        }// end of Dispose()

    }// end of class DiscPreviewCommand
}// end of namespace Bravenia.Logic.DiscPreview
