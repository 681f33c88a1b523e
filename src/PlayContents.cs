/*
 * Represents one play-list entry built by DiscPreviewCommand.AddPlayContents from four numbers
 * (ID, From, Count, StartPoint), plus a list of content definitions routed to it by ID. The
 * definition list is created by the first AddContenDef, so ContentDef stays null until then.
 * Dispose follows the standard pattern but releases nothing, leaving the definition list and its
 * items untouched.
 */
using System;
using System.Windows;
using System.Collections.ObjectModel;

namespace Bravenia.Logic.DiscPreview{
    public class PlayContents : DiscPreviewUIBinding, IDisposable{
        int m_PlayListID;
        int m_From;
        int m_Count;
        int m_Start;
        ObservableCollection<DiscPreviewContenDef> m_ContenList;
        
        /**************************************************
         * Private Methods
         **************************************************/
        private void _CleanupManagedResources(){
            // 각각의 내부 객체는 Window의 Main GC에서 해제 되므로 Release 하지 않음.
        }
        
        /**************************************************
         * Public Methods
         **************************************************/
        public bool AddContenDef(DiscPreviewContenDef ContentDef){
            if (null == m_ContenList){
                m_ContenList = new ObservableCollection<DiscPreviewContenDef>();
                if (null == m_ContenList) return false;
            }
            m_ContenList.Add(ContentDef);

            return true;
        }

        /**************************************************
         * Public Properties
         **************************************************/
        public PlayContents PlayContentsSelf{
            
            // Exposes the entry itself as a property, so code that reads properties by name can
            // reach the whole object.
            get { return this;} 
        }
  
        /// Play List ID
        public int PlayListID{
            // DiscPreviewCommand.AddContenDef compares this value, converted to text, against the
            // trimmed ID it is given.
            get { return m_PlayListID; } 
            set { m_PlayListID = value; }
        }
        
        /// Start Point
        public int StartPoint{
            get { return m_Start; } 
            set { m_Start = value; }
        }
        
        /// Play Content Count
        public int Count{
            get { return m_Count; } 
            set { m_Count = value; }
        }
        
        /// Index From
        public int From{
            get { return m_From; } 
            set { m_From = value; }
        }
        
        /// Command Content Def
        public ObservableCollection<DiscPreviewContenDef> ContentDef{
            // Has no setter; the collection can only grow through AddContenDef.
            get { return m_ContenList; } 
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

    }// end of class PlayContents
}// end of namespace Bravenia.Logic.DiscPreview
