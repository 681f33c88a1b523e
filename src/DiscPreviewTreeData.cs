/*
 * Sorts incoming menu folders into a single root, a single top menu and four lazily created
 * collections (playlist, calendar, map view, online playlists) that the properties expose for
 * binding. AddMenuFolder is the only writer. It reads each folder's trimmed type, records Root or
 * TopMenu, and creates the collection for the type on first sight. It then places the folder by a
 * fixed order of checks, so which collection a folder lands in depends on which collections
 * already exist and on the calendar flag, not only on its own type.
 */
using System;
using System.Collections.ObjectModel;

namespace Bravenia.Logic.DiscPreview
{
    //树结构
    public class DiscPreviewTreeData : DiscPreviewUIBinding
    {
        public DiscPreviewTreeData TreeDataSelf { get { return this; } }

        /// <summary>
        /// Chooses whether PlayLists or Calender folders create their collection. It starts false,
        /// and nothing in this class sets it, so calendar folders create nothing here and the
        /// calendar branch of placement is not taken.
        /// </summary>
        private bool m_IsCalender = false;//记录当前是否需要填入Calender
        /// <summary>
        /// Types are compared with case-sensitive string equality against the trimmed
        /// MenuFolderType, so " Root " matches but "root" does not.
        /// </summary>
        private const string m_Root = "Root";
        private const string m_TopMenu = "TopMenu";
        private const string m_PlayList = "PlayLists";
        private const string m_Calender = "Calender";
        private const string m_MapView = "MapView";
        private const string m_OnlinePlayLists = "OnlinePlayLists";

        #region 属性

        public DiscPreviewMenuFolder TopMenu { get { return m_MenuFolderTop; } }
        /// <summary>
        /// The root is kept only here and is never put into any collection.
        /// </summary>
        public DiscPreviewMenuFolder RootMenu { get { return m_MenuFolderRoot; } }//第一层

        //除TopMenu外的所有TopContainer
        public ObservableCollection<DiscPreviewMenuFolder> MenuFolderList { get { return m_MenuFolderPlayList; } }
        /// <summary>
        /// Each of these collections stays null until the first folder of its type arrives, so
        /// bindings read null before then.
        /// </summary>
        public ObservableCollection<DiscPreviewMenuFolder> MenuFolderCalender{ get { return m_MenuFolderCalender; } }
        public ObservableCollection<DiscPreviewMenuFolder> MenuFolderMapView { get { return m_MenuFolderMapView; } }
        public ObservableCollection<DiscPreviewMenuFolder> MenuFolderOnlinePlayLists { get { return m_MenuFolderOnlinePlayLists; } }

        #endregion 属性

        //实体部分
        DiscPreviewMenuFolder m_MenuFolderTop = null;
        DiscPreviewMenuFolder m_MenuFolderRoot = null;
        ObservableCollection<DiscPreviewMenuFolder> m_MenuFolderPlayList = null;
        ObservableCollection<DiscPreviewMenuFolder> m_MenuFolderCalender = null; 
        ObservableCollection<DiscPreviewMenuFolder> m_MenuFolderMapView = null;
        ObservableCollection<DiscPreviewMenuFolder> m_MenuFolderOnlinePlayLists= null;

        //对各种类型菜单的管理
        public bool AddMenuFolder(DiscPreviewMenuFolder Element)
        {
            if (null != Element)
            {
                if (m_Root == Element.MenuFolderType.Trim())
                {
                    // Each Root folder replaces any earlier one and returns before placement.
                    m_MenuFolderRoot = Element;
                    return true;
                }
                else
                {
                    // Only the first TopMenu folder is stored. That one and every later one still
                    // fall through to placement, so they join the playlist collection when it
                    // exists.
                    if (m_TopMenu == Element.MenuFolderType.Trim() && null == m_MenuFolderTop)
                    {
                        m_MenuFolderTop = Element;
                    }
                    else if (m_PlayList == Element.MenuFolderType.Trim() && false == m_IsCalender)
                    {
                        if (null == m_MenuFolderPlayList)
                        {
                            m_MenuFolderPlayList = new ObservableCollection<DiscPreviewMenuFolder>();
                            if (null == m_MenuFolderPlayList) return false;
                        }

                    }
                    else if (m_Calender == Element.MenuFolderType.Trim() && true == m_IsCalender)
                    {
                        if (null == m_MenuFolderCalender)
                        {
                            m_MenuFolderCalender = new ObservableCollection<DiscPreviewMenuFolder>();
                            if (null == m_MenuFolderCalender) return false;
                        }
                    }
                    else if (m_MapView == Element.MenuFolderType.Trim())
                    {
                        if (null == m_MenuFolderMapView)
                        {
                            m_MenuFolderMapView = new ObservableCollection<DiscPreviewMenuFolder>();
                            if (null == m_MenuFolderMapView) return false;
                        }
                    }
                    else if (m_OnlinePlayLists == Element.MenuFolderType.Trim() && null == m_MenuFolderOnlinePlayLists)
                    {
                        m_MenuFolderOnlinePlayLists = new ObservableCollection<DiscPreviewMenuFolder>();
                        if (null == m_MenuFolderOnlinePlayLists) return false;
                    }
                }

                // Placement goes to the first collection that exists, in this order: calendar when
                // the flag is set, otherwise playlist, then map view, then online. Map-view and
                // online folders skip the collections before their own.
                if (m_IsCalender && null != m_MenuFolderCalender)
                {
                    m_MenuFolderCalender.Add(Element);
                }
                else if (!m_IsCalender && null != m_MenuFolderPlayList && m_MapView != Element.MenuFolderType.Trim() && m_OnlinePlayLists != Element.MenuFolderType.Trim())
                {
                    m_MenuFolderPlayList.Add(Element);
                }
                else if (null != m_MenuFolderMapView && m_OnlinePlayLists != Element.MenuFolderType.Trim())
                {
                    // Trace: PlayLists arrives first and creates and joins the playlist
                    // collection. MapView then creates its own collection, is excluded from
                    // playlist by type, and lands here. A later TopMenu lands in playlist.
                    m_MenuFolderMapView.Add(Element);
                }
                else if(m_MenuFolderOnlinePlayLists != null)
                {
                    m_MenuFolderOnlinePlayLists.Add(Element);
                }
                // Returns true even when no collection exists yet and the folder is not stored.
                // For example, a first folder of unrecognised type is simply dropped.
                return true;
            }
            else
            {
                // Null input is the only case that returns false.
                return false;
            }
        }


    }




}
