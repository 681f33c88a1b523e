/*
 * Represents a movie content item holding an ordered list of chapters. The constructor marks the
 * type as Movie and creates the chapter list, so AddChapter can append straight away. Dispose
 * disposes each chapter and drops the list, after which ChaptersList returns null and AddChapter
 * would throw.
 */
using System;
using System.Windows;
using System.Collections.ObjectModel;

namespace Bravenia.Logic.DiscPreview{
    public class DiscPreviewMovie : DiscPreviewContenDef, IDisposable{
        ObservableCollection<DiscPreviewChapter> m_chapterList;
        
        /*--------------------------------------------------
         * Constructor
         --------------------------------------------------*/
        
        public DiscPreviewMovie():base(){
            m_type = SourceType.Movie;
            m_chapterList = new ObservableCollection<DiscPreviewChapter>();
        }
        
        /**************************************************
         * Private methods
         **************************************************/
        private void _CleanupManagedResources(){
            
            if (null != m_chapterList){
                int i;
                int nCount = m_chapterList.Count;
                for (i=0; i<nCount; i++){
                    if (null != m_chapterList[i])
                        m_chapterList[i].Dispose();
                }
                
                // Count가 0일때도 삭제
                IDisposable disposable = m_chapterList as IDisposable;
                if( disposable != null )
                    disposable.Dispose();
                
                m_chapterList = null;
            }            
        }
        
        /**************************************************
         * Public Interface
         **************************************************/
        /// add DiscPreviewChapter list
        public bool AddChapter(string StartFrame, int matchingId, ulong thumbnailFrame){
            DiscPreviewChapter chapter = new DiscPreviewChapter();
            
            if (null == chapter) 
                return false;
            
            chapter.StartFrame = Convert.ToUInt32(StartFrame);
            chapter.MatchingId = matchingId;
            chapter.ThumbnailFrame = thumbnailFrame;
            
            
            m_chapterList.Add(chapter);
            
            return true;
        }

        /// Get Chapter list
        public ObservableCollection<DiscPreviewChapter> ChaptersList {
            // Returns the live collection, so later additions show up to anyone already holding
            // it.
            get { return m_chapterList; }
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
            Dispose(true);
            GC.SuppressFinalize(this);
        }// end of Dispose()
        
    } // end of class DiscPreviewMovie
}// end of namespace Bravenia.Logic.DiscPreview
