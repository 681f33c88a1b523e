/*
 * Defines the data objects behind a disc preview: slide show settings with an audio track list,
 * chapters grouped into a chapter list, and an online source record. Every class derives from a
 * base that can raise PropertyChanged for UI binding. The audio and chapter collections are
 * created on the first add, so their owners hold null until then. Disposing an owner disposes each
 * element it holds and then drops the collection, and a later add starts a new, empty one.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Bravenia.Logic.DiscPreview
{
    /// <summary>
    /// Base for the preview classes, giving each of them the PropertyChanged event that UI bindings
    /// subscribe to.
    /// </summary>
    public class DiscPreviewUIBinding : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members
        public virtual event PropertyChangedEventHandler PropertyChanged;
        #endregion
        public DiscPreviewUIBinding()
        {
        }
        /// <summary>
        /// Raises PropertyChanged with info as the property name, and does nothing when no handler
        /// is attached.
        /// </summary>
        protected void OnPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChangedEventArgs args = new PropertyChangedEventArgs(info);
                PropertyChanged(this, args);
            }
        }
    }

    /// <summary>
    /// Holds the slide show settings: a play time, a shuffle flag and the ordered list of audio
    /// tracks.
    /// </summary>
    public class DiscPreviewSlideShowInfo : DiscPreviewUIBinding, IDisposable
    {
        private ulong m_PlayTime;
		private bool m_isUseShuffle = false;

        /// <summary>
        /// Stays null until the first AddAudio call, so AudioList returns null for a slide show
        /// that has no tracks yet.
        /// </summary>
        private ObservableCollection<DiscPreviewAudio> m_AudioList = null;

        /// <summary>
        /// Disposes every non-null track, then disposes the collection only if it implements
        /// IDisposable, and clears the field. Clearing the field makes a second call do nothing.
        /// </summary>
        private void ReleaseAudioList()
        {
            if (null != m_AudioList)
            {
                int cnt;
                int i;
                cnt = m_AudioList.Count;
                for (i = 0; i < cnt; i++)
                {
                    if (null != m_AudioList[i])
                    {
                        m_AudioList[i].Dispose();
                    }
                }
                IDisposable disposableList = m_AudioList as IDisposable;
                if (null != disposableList)
                {
                    disposableList.Dispose();
                }
                m_AudioList = null;
            }
        }

        /// <summary>
        /// Creates the list if it does not exist yet, then copies the four arguments into a new
        /// DiscPreviewAudio and appends it. Frames and path are not checked, and repeated calls
        /// with equal values add separate entries. For example, two calls on a fresh object leave a
        /// list of two tracks.
        /// </summary>
        public bool AddAudio(Int32 ConID, UInt64 InFrame, UInt64 OutFrame, string FilePath)
        {
            // リストの生成
            if (null == m_AudioList)
            {
                m_AudioList = new ObservableCollection<DiscPreviewAudio>();
                if (null == m_AudioList)
                { 
                    return false;
                }
            }

            // 要素を追加
            DiscPreviewAudio AudioElement = new DiscPreviewAudio();
            if (null == AudioElement)
            {
                return false;
            }

            AudioElement.ContentID = ConID;
            AudioElement.InPointFrame = InFrame;
            AudioElement.OutPointFrame = OutFrame;
            AudioElement.ContentPath = FilePath;

            m_AudioList.Add(AudioElement);

            return true;

        }

        public UInt64 PlayTime
        {
            get
            { 
                return m_PlayTime;
            }
            set
            { 
                m_PlayTime = value;
            }
        }

        public bool isUseShuffle
        {
            get
            {
                return m_isUseShuffle;
            }
            set
            {
                m_isUseShuffle = value;
            }
        }

        /// <summary>
        /// Returns the live collection rather than a copy, so callers see later additions and a
        /// null after disposal.
        /// </summary>
        public ObservableCollection<DiscPreviewAudio> AudioList
        {
            get
            { 
                return m_AudioList;
            }
        }

        /// <summary>
        /// Releases the tracks only when forUser is true. A false argument releases nothing.
        /// </summary>
        protected virtual void Dispose(bool forUser)
        {
            if (forUser)
            { 
                ReleaseAudioList();
            }
        }

        /// <summary>
        /// Releases the tracks and suppresses finalization. Repeated calls are harmless because the
        /// list field is cleared on the first call.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Describes one chapter by its start frame, a matching id and the frame used for its
    /// thumbnail.
    /// </summary>
    public class DiscPreviewChapter : DiscPreviewUIBinding, IDisposable
    {
        private uint m_startFrame = 0;
        private int m_matchingId = 0;
        private UInt64 m_thumbnailFrame = 0;


        #region publicmethod
        public uint StartFrame
        {
            get
            {
                return m_startFrame;
            }
            set
            {
                m_startFrame = value;
            }
        }

        public int MatchingId
        {
            get
            {
                return m_matchingId;
            }
            set
            {
                m_matchingId = value;
            }
        }

        public UInt64 ThumbnailFrame
        {
            get
            {
                return m_thumbnailFrame;
            }
            set
            {
                m_thumbnailFrame = value;
            }
        }

        /// <summary>
        /// Has nothing to release, because a chapter holds only value fields.
        /// </summary>
        protected virtual void Dispose(bool forUser)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }

    /// <summary>
    /// Groups the chapters of one play list together with its content id and source path.
    /// </summary>
    public class DiscPreviewChapterList : DiscPreviewUIBinding, IDisposable
    {
        private Int32 m_PlayListID;
		private UInt32 m_ContentID;
        private string m_Sourcepath;

        private ObservableCollection<DiscPreviewChapter> m_Chapter;

        #region privateMethod
        /// <summary>
        /// Disposes each non-null chapter the list holds, so chapters passed to AddChapter must not
        /// be used after the list is disposed.
        /// </summary>
        private void ReleaseChapter()
        {
            if (null != m_Chapter)
            {
                int cnt;
                int i;
                cnt = m_Chapter.Count;
                for (i = 0; i < cnt; i++)
                {
                    if (null != m_Chapter[i])
                    {
                        m_Chapter[i].Dispose();
                    }
                }
                IDisposable disposableList = m_Chapter as IDisposable;
                if (null != disposableList)
                {
                    disposableList.Dispose();
                }
                m_Chapter = null;
            }
        }
        #endregion

        #region publicMethod
        /// <summary>
        /// Rejects a null chapter by returning false, creates the collection on the first valid
        /// add, and stores the caller's object itself rather than a copy.
        /// </summary>
        public Boolean AddChapter(DiscPreviewChapter ElementChapter)
        {
            if (null != ElementChapter)
            {
                if (null == m_Chapter)
                {
                    m_Chapter = new ObservableCollection<DiscPreviewChapter>();
                    if (null == m_Chapter)
                    {
                        return false;
                    }
                }

                m_Chapter.Add(ElementChapter);
                return true;
            }

            return false;
        }

        public Int32 PlayListID
        {
            get
            {
                return m_PlayListID;
            }
            set
            {
                m_PlayListID = value;
            }
        }

        public string SourcePath
        {
            get
            { 
                return m_Sourcepath;
            }
           set
            { 
                m_Sourcepath = value;
            }
        }

        public UInt32 ContentID
        {
            get
            { 
                return m_ContentID;
            }
            set
            { 
                m_ContentID = value;
            }
        }

        /// <summary>
        /// As with the slide show, chapters are released only when forUser is true.
        /// </summary>
        protected virtual void Dispose(bool forUser)
        {
            if (forUser)
            {
                ReleaseChapter();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }

    /// <summary>
    /// Plain record of an online source made of a service id, a play list id and an index. It holds
    /// no resources, so it has no Dispose.
    /// </summary>
    public class DiscPreviewOnlineSource : DiscPreviewUIBinding
    {
        private Int32 m_serviceId;
        private string m_playListId;
        private Int32 m_index;

        public Int32 serviceId
        {
            get
            {
                return m_serviceId;
            }
            set
            {
                m_serviceId = value;
            }
        }
        public string playListId
        {
            get
            {
                return m_playListId;
            }
            set
            {
                m_playListId = value;
            }
        }
        public Int32 index
        {
            get
            {
                return m_index;
            }

            set
            {
                m_index = value;
            }
        }
    }
}
