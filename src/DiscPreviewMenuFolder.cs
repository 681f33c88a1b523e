/*
 * Models one menu folder of a disc preview as a tree node. It sorts child folders into one of four
 * lists by the child's type, builds a chapter list from movie content, and keeps a list of
 * sub-options that each hold commands. Callers must work in order: AddSubOption, AddCmdToSubOption
 * or AddOptionAndPlayContentsList first create a command, and then AddContenDef,
 * AddOptionAndSliderShow and AddAudioToSliderShow write into the last command of the last
 * sub-option. Some property setters raise OnPropertyChanged, inherited from DiscPreviewUIBinding,
 * so bound views refresh when those values change.
 */
namespace Bravenia.Logic.DiscPreview
{
    using System;
    using System.Collections;
    using System.Collections.ObjectModel;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// Disc Preview MenuFolderクラス
    /// <br/>
    /// MenuFolderを表現する
    /// <br/>
    /// GroupTypeがtrueのときは、XMLからの情報取得においてCalenderのタグ,Type,品名になる（その他は、GruopTypeはfalseになる）
    /// </summary>
    public class DiscPreviewMenuFolder : DiscPreviewUIBinding
    {
        /// <summary>
        /// Starting value of m_margin for each new folder. It is static and not readonly, so
        /// changing it affects only folders created after the change.
        /// </summary>
        private static int DEFAULT_MARGIN = 6;

        // メニューフォルダのマージン
        private int m_margin = DEFAULT_MARGIN;

        // ID
        private int m_id = 0;
        /// <summary>
        /// Exposed through PlaylistID, whose setter raises a change notification.
        /// </summary>
        private int m_playlistId = 0;
        // グループの種類か否か（XMLの品名<Movie：Still：Calender>や70/71）<グループタイプ：true、通常タイプ：false>
        private bool m_GroupType = false;
        // 表示制御
        private bool m_visible = false;
        // 選択テーブル
        private bool m_selectTable  = false;

        /// <summary>
        /// Open state of the folder, exposed through OpenFlag, whose setter notifies bound views.
        /// </summary>
        private bool m_OpenFlag = false;
        /// <summary>
        /// Selection state, exposed through SelectFlag, whose setter notifies bound views.
        /// </summary>
        private bool m_SelectFlag = false;
        // メニューフォルダの種別（CALENDER：段組表示, MENUFOLDER：パネル配置）
        private MenuType m_MenuFolderType = MenuType.MENUFOLDER;

        // イメージ有無
        private string m_IsImageEnable = "false";

        // タイプ
        // ・"Menu"、"Movie"、"Still"、"Calender"、"MapView"、"OnlinePlayLists"
        private string m_type = null;

        // メニューフォルダのキャプション
        private string m_Caption = null;

        // フラグピクチャー
        private string m_flagPicture = null;

        // メニューイメージのパス
        private string m_MenuImagePath = null;

        // キャプション（XMLから取得した値と、タイプを格納するBOX)
        private ArrayList m_CaptionAndType = null;

        // サムネイル
        private BitmapSource m_pBitSource;

        // チャプターリスト
        private ObservableCollection<DiscPreviewChapterList> m_ChapterList = null;

        //メニューフォルダ（複数保持が想定されるため、配列？にする
        private ObservableCollection<DiscPreviewMenuFolder> m_MenuFolder = null;

        // 段組のメニューフォルダ（上記とは別にしておく。パネル配置を定義したフォルダからでも、段組を使用できるようにしたいので）
        private ObservableCollection<DiscPreviewMenuFolder> m_CalenderList = null;

        // サブオプションリスト
        private ObservableCollection<DiscPreviewSubOption> m_SubOptionList = null ;
        // マップビューリスト
        private ObservableCollection<DiscPreviewMenuFolder> m_MapViewList = null;
        // オンラインプレイリストリスト
        private ObservableCollection<DiscPreviewMenuFolder> m_OnlinePlayListsList = null;

        // コンテンツタイプ
        private const string m_movieType = "Movie";
        /// <summary>
        /// Only these two type strings are accepted by AddContenDef; the comparison is
        /// case-sensitive and made after trimming.
        /// </summary>
        private const string m_stillType = "Still";

        // フラグデータ
        private const string m_flagType = "PartOfPlayLists";
        /// <summary>
        /// A child folder whose type equals either of these two values gets its FlagPicture set to
        /// m_PictureVal when it is added through AddMenuFolder.
        /// </summary>
        private const string m_calFlagType = "PartOfYearLists";

        // 段組みタグ
        private const string m_CalenderType = "Calender";
        /// <summary>
        /// The value copied into a flag-type child's FlagPicture.
        /// </summary>
        private const string m_PictureVal = "collapsed";

        // マップビュー表示
        private const string m_MapViewType = "MapView";
        // オンラインプレイリスト表示
        private const string m_OnlinePlayListsType = "OnlinePlayLists";

        //------------------------- public 関数 -----------------------------
        /// <summary>
        /// オプションリストにコマンドリストを追加
        /// </summary>
        /// <param name="CmdGroup">コマンドのグループ</param>
        /// <param name="PlayContentsList">コマンドに紐づける再生コンテンツリスト</param>
        /// <returns>追加成功なら「true」<br/>
        /// 失敗なら「false」</returns>
        public bool AddOptionAndPlayContentsList(ArrayList CmdGroup,ArrayList PlayContentsList)
        {
            // A command group without both entries adds nothing and reports failure. Otherwise
            // entry 0 becomes the command type and entry 1 its caption.
            if ( 1 < CmdGroup.Count )
            {
                // The command is built from entries 0 and 1 but not yet attached to anything, so a
                // failure in the next step leaves no half-filled command in the sub-option list.
                DiscPreviewCommand Cmd = this.AddCommand(CmdGroup) ;   
                if ( null == Cmd )
                {
                    return  false ;
                }
                // Play contents are attached before the command is stored, so a command whose
                // contents fail to load is never added.
                if ( false == Cmd.AddPlayContents(PlayContentsList) )
                {
                    return  false ;
                }
                // Appends to the last sub-option, creating an untitled one if the list is empty.
                return  this.AddCmdToSubOption(Cmd) ;
            }
            return  false ;
        }
        /// <summary>
        /// 自身のサブオプションのコマンドリストにスライドショー設定を追加する
        /// </summary>
        /// <param name="PlayTime">再生時間</param>
        /// <param name="isUseShuffle">シャッフル設定 true:シャッフル</param>
        /// <returns>追加成功なら「true」</returns>
        public bool AddOptionAndSliderShow(ulong PlayTime, bool isUseShuffle )
        {
            int imax;
            // サブオプションリストを検索
            if ( null != m_SubOptionList )
            {
                // Writes into the last command of the last sub-option, so a command must already
                // have been added there. An empty sub-option list, or a last sub-option with no
                // commands, gives an index of -1 or a null CommandList and the call throws.
                imax = m_SubOptionList.Count;
                int iimax = m_SubOptionList[imax-1].CommandList.Count;
                // 新規で列挙を追加するから、一番後ろの要素に属しているコマンドリストにスライドショー設定を追加する
                m_SubOptionList[imax-1].CommandList[iimax-1].AddSliderShow(PlayTime, isUseShuffle);
            }
            // Returns true even when no sub-option list exists and nothing was added.
            return true;
        }
        /// <summary>
        /// 自身のサブオプションのコマンドリストのスライドショーにオーディオを追加する
        /// </summary>
        public bool AddAudioToSliderShow(int ConID, ulong InFrame, ulong OutFrame, string FilePath)
        {
            int imax;
            // サブオプションリストを検索
            if ( null != m_SubOptionList )
            {
                // Same precondition as AddOptionAndSliderShow: the last sub-option must already
                // hold a command, which receives the audio entry.
                imax = m_SubOptionList.Count;
                int iimax = m_SubOptionList[imax-1].CommandList.Count;
                // 新規で列挙を追加するから、一番後ろの要素に属しているコマンドリストにオーディオを追加する
                m_SubOptionList[imax-1].CommandList[iimax-1].AddAudioToSliderShow(ConID,InFrame,OutFrame,FilePath);
            }
            // Returns true whether or not the audio was added.
            return true;
        }
        /// <summary>
        /// 自身のメニューフォルダリストにメニューフォルダを追加する。
        /// <br/>
        /// メニューフォルダリストが無いときはメニューフォルダリストを作成する。
        /// </summary>
        /// <param name="ElementMenu">メニューフォルダ要素</param>
        /// <returns>追加成功なら「true」</returns>
        public bool AddMenuFolder(DiscPreviewMenuFolder ElementMenu)
        {
            // 要素がnullでないとき
            if ( null != ElementMenu )
            {
                // メニューフォルダがnullならメニューフォルダを作成
                if ( null == m_MenuFolder )
                {
                    // The panel list is created on the first add, whatever the child's type, so
                    // MenuFolderList is non-null after any successful call.
                    m_MenuFolder = new ObservableCollection<DiscPreviewMenuFolder>();
                    if ( null == m_MenuFolder )
                    {
                        return  false ;
                    }
                }

                    // フラグのタグのときは、フラグピクチャーを設定する
                    if ( ElementMenu.m_type == m_flagType || ElementMenu.m_type == m_calFlagType )
                    {
                        // Only the child is changed here; this folder's own FlagPicture is left as
                        // it is.
                        ElementMenu.m_flagPicture = m_PictureVal;
                    }

                // 段組タグであれば、グループタグとメニューフォルダ、カレンダーをGROUP化
                // The child's type picks the list it joins and also overwrites this folder's own
                // MenuFolderType, so the last child added decides how the folder is shown. A
                // calendar child also marks the folder as a group, and that mark is never cleared.
                if(ElementMenu.m_type == m_CalenderType)
                {
                    m_GroupType = true;
                    m_MenuFolderType = MenuType.CALENDER;
                }
                else if (ElementMenu.m_type == m_MapViewType)
                {
                    m_MenuFolderType = MenuType.MAPVIEW;
                }
                else if (ElementMenu.m_type == m_OnlinePlayListsType)
                {
                    m_MenuFolderType = MenuType.ONLINEPLAYLISTS;
                }
                else
                {
                    // Any other type, including null, Movie or Still, makes this a panel folder.
                    m_MenuFolderType = MenuType.MENUFOLDER;
                }
                // メニューフォルダがnullでメニューフォルダタイプがメニューフォルダタイプであればメニューフォルダを作成
                if ( null == m_MenuFolder && MenuType.MENUFOLDER == m_MenuFolderType )
                {
                    m_MenuFolder = new ObservableCollection<DiscPreviewMenuFolder>();
                    if ( null == m_MenuFolder )
                    {
                        return  false ;
                    }
                }
                // カレンダーリストがnullでメニューフォルダタイプがカレンダータイプであればカレンダーリストを作成
                if ( null == m_CalenderList && MenuType.CALENDER == m_MenuFolderType )
                {
                    // The calendar list exists only after the first Calender child has been added;
                    // CalenderList returns null until then.
                    m_CalenderList = new ObservableCollection<DiscPreviewMenuFolder>();
                    if ( null == m_CalenderList )
                    {
                        return  false ;
                    }
                }
                if ( null == m_MapViewList && MenuType.MAPVIEW == m_MenuFolderType )
                {
                    // The map view list is likewise created only when the first MapView child
                    // arrives.
                    m_MapViewList = new ObservableCollection<DiscPreviewMenuFolder>();
                    if ( null == m_MapViewList )
                    {
                        return  false ;
                    }
                }
                if ( null == m_OnlinePlayListsList && MenuType.ONLINEPLAYLISTS == m_MenuFolderType )
                {
                    // Created only when the first OnlinePlayLists child arrives.
                    m_OnlinePlayListsList = new ObservableCollection<DiscPreviewMenuFolder>();
                    if ( null == m_OnlinePlayListsList )
                    {
                        return  false ;
                    }
                }
                // メニューフォルダタイプで、そのタイプののポインタに、追加する
                switch ( m_MenuFolderType )
                {
                    // Each child lands in exactly one list. For example, adding a Movie child and
                    // then a Calender child puts the first in MenuFolderList and the second in
                    // CalenderList, and leaves the folder as a CALENDER group.
                    case MenuType.MENUFOLDER:
                        m_MenuFolder.Add(ElementMenu);
                    break;
                    case MenuType.CALENDER:
                        m_CalenderList.Add(ElementMenu);
                    break;
                    case MenuType.ONLINEPLAYLISTS:
                        m_OnlinePlayListsList.Add(ElementMenu);
                    break;
                    case MenuType.MAPVIEW:
                        m_MapViewList.Add(ElementMenu);
                    break;

                }

                // XMLから値として取得したキャプションとメニュータイプ
                if ( null == m_CaptionAndType )
                {
                    // This folder's own type and caption are copied once, on the first successful
                    // add, at index 0 and index 1. Later changes to MenuFolderType or
                    // MenuFolderCaption do not update this list.
                    m_CaptionAndType = new ArrayList();
                    if ( null == m_CaptionAndType )
                    {
                        return  false ;
                    }
                    m_CaptionAndType.Add(m_type);
                    m_CaptionAndType.Add(m_Caption);
                }
            }
            else
            {
                // A null child is rejected, and no list or type is changed.
                return  false ;
            }
            return  true ;
        }

        /// <summary>
        /// コンテンツ定義(ムービー、スチルタグ内部)
        /// </summary>
        /// <param name="Type">タイプ</param>
        /// <param name="Attributes">ムービー・スチルの情報(XML)(コンテンツID、InFrame、パス、プレイリストID)</param>
        /// <param name="StartFrame">チャプターの情報</param>
        /// <returns>追加成功なら「true」</returns>
        public bool AddContenDef(string Type, ArrayList Attributes, ArrayList StartFrame, ArrayList matchingId, ArrayList thumbnailFrame)
        {
            // Type is trimmed for the comparison, but the untrimmed value is stored in ContenType
            // below. A null Type throws here.
            if (  0 != string.Compare(m_movieType,Type.Trim()) && 
                  0 != string.Compare(m_stillType,Type.Trim())     )
            {
                return  false ;
            }
            // Attributes is read by position: 0 is the content ID, 1 the in-point frame, 2 the
            // source path and 3 the playlist ID. With fewer than four entries nothing is built.
            if ( 4 > Attributes.Count )
            {
                return  false ;
            }

            DiscPreviewContenDef ContentDef;
            // ムービーなら
            if ( 0 == string.Compare(m_movieType, Type.Trim()) )
            {
                ContentDef = new DiscPreviewMovie();
                if ( null == ContentDef )
                {
                    return  false ;
                }

                // チャプターリストの情報を追加する
                DiscPreviewChapterList ChapterList = new DiscPreviewChapterList();
                if ( null == ChapterList )
                {
                    return  false ;
                }
                // Values pass through Convert.ToInt32 before the uint cast, so text above the
                // Int32 range throws, and a negative value wraps: "-1" becomes 4294967295.
                ChapterList.ContentID    = (uint)Convert.ToInt32(Attributes[0]) ;
                ChapterList.PlayListID   = Convert.ToInt32(Attributes[3]) ;
                ChapterList.SourcePath   = Convert.ToString(Attributes[2]) ;
                int i,imax ;

                // matchingId and thumbnailFrame are indexed in step with StartFrame, so each must
                // have at least as many entries, or the loop throws partway through.
                imax = StartFrame.Count;
                for ( i = 0; i < imax; i++ )
                {
                    DiscPreviewChapter Ch = new DiscPreviewChapter() ;
                    if ( null == Ch )
                    {
                        return  false ;
                    }
                    Ch.StartFrame      = (uint)Convert.ToInt32(StartFrame[i])  ;
                    Ch.MatchingId      = Convert.ToInt32(matchingId[i]);
                    // Here the thumbnail frame is parsed as Int32, while the movie's copy just
                    // below is parsed as Int64. Because this line runs first, a value beyond the
                    // Int32 range throws before either copy is stored.
                    Ch.ThumbnailFrame  = (ulong)Convert.ToInt32(thumbnailFrame[i]);

                    ((DiscPreviewMovie)ContentDef).AddChapter(StartFrame[i].ToString(), 
                            Convert.ToInt32(matchingId[i]), (ulong)Convert.ToInt64(thumbnailFrame[i]));
                    // Each chapter is kept twice, once inside the movie definition and once in
                    // this folder's ChapterList, which the folder exposes for display.
                    ChapterList.AddChapter(Ch);
                }
                if ( null == m_ChapterList )
                {
                    // Created on the first movie; ChaptersList stays null for a folder that only
                    // ever receives stills.
                    m_ChapterList = new ObservableCollection<DiscPreviewChapterList>();
                    if ( null == m_ChapterList )
                    {
                        return  false ;
                    }
                }
                // Each movie adds one chapter list, even when StartFrame is empty.
                m_ChapterList.Add(ChapterList);
            }
            // スチルなら
            else
            {
                // A still carries no chapters and adds nothing to ChaptersList.
                ContentDef = new DiscPrevieStill();
                if ( null == ContentDef )
                {
                    return  false ;
                }
            }
            ContentDef.ContenType          = Type ;
            ContentDef.ContentID           = (uint)Convert.ToInt32(Attributes[0]);
            ContentDef.InPointFrame        = (uint)Convert.ToInt32(Attributes[1]);
            ContentDef.SourcePath          = Convert.ToString(Attributes[2]);
            // Index 3 is stored as an int here and also passed as a string when the definition is
            // handed to the command below.
            ContentDef.ResidePlayListID    = Convert.ToInt32(Attributes[3]);

            // サブオプションリストが作成されている（存在している）なら
            if ( null != m_SubOptionList )
            {
                // コマンドリストを取得
                int  imax = m_SubOptionList.Count ;
                // サブオプションの中から、列挙されているもののコマンドリストを取得し、要素を値を追加する。
                int iimax = m_SubOptionList[imax-1].CommandList.Count;
                // Goes to the last command of the last sub-option, which must hold a command. With
                // no sub-option list at all, the definition is built and dropped and the method
                // still returns true.
                m_SubOptionList[imax-1].CommandList[iimax-1].AddContenDef(ContentDef,Convert.ToString(Attributes[3]));
            }
            return  true ;
        }
        /// <summary>
        /// サブオプションを追加する
        /// </summary>
        /// <param name="title">追加するサブオプションのタイトル</param>
        /// <returns>追加成功なら「true」<br/>失敗なら「false」</returns>
        public bool  AddSubOption(string title)
        {
            // Each call appends a new sub-option. The command and content methods always write to
            // the last one, so this sub-option receives everything added until the next call.
            if ( null == m_SubOptionList )
            {
                m_SubOptionList = new ObservableCollection<DiscPreviewSubOption>();
                if ( null == m_SubOptionList )
                {
                    return  false ;
                }
            }
            DiscPreviewSubOption SubOption = new DiscPreviewSubOption();
            if ( null == SubOption )
            {
                return  false ;
            }
            SubOption.Captions = title;
            m_SubOptionList.Add(SubOption);
            return  true ;
        }
        /// <summary>
        /// 自身メニューフォルダのサブオプションリストの最後尾にコマンドを追加する。
        /// </summary>
        /// <param name="Cmd">追加するコマンド</param>
        /// <returns>追加成功なら「true」<br/>失敗なら「false」</returns>
        public bool  AddCmdToSubOption(DiscPreviewCommand Cmd)
        {
            if ( null == m_SubOptionList )
            {
                m_SubOptionList = new ObservableCollection<DiscPreviewSubOption>();
                if ( null == m_SubOptionList )
                {
                    return  false ;
                }
            }
            int imax ;
            imax = m_SubOptionList.Count ;
            // A command added before any AddSubOption call gets an untitled sub-option to hold it.
            if ( 0 == imax )
            {
                m_SubOptionList.Add(new DiscPreviewSubOption());
                m_SubOptionList[0].AddCommand(Cmd) ;
            }
            else if ( 0 < imax )
            {
                m_SubOptionList[imax-1].AddCommand(Cmd);
            }
            return  true ;
        }
        /// <summary>
        /// コマンドを追加
        /// </summary>
        /// <param name="CmdGroup">コマンドのグループ</param>
        /// <returns>追加成功なら「追加したコマンド」<br/>
        /// 失敗なら「null」</returns>
        public DiscPreviewCommand  AddCommand(ArrayList CmdGroup)
        {
            // CmdGroup needs at least two entries; a shorter list throws when indexed.
            DiscPreviewCommand Cmd = new DiscPreviewCommand();
            if ( null == Cmd )
            {
                return  null ;
            }
            Cmd.CommandType        = Convert.ToString(CmdGroup[0]) ;
            Cmd.CommandCaption  = Convert.ToString(CmdGroup[1]) ;
            // NameAndType receives the caption first and then the type, the reverse of CmdGroup:
            // {"Play","Start"} gives {"Start","Play"}.
            ArrayList cmdList = Cmd.NameAndType;
            cmdList.Add(CmdGroup[1]) ;
            cmdList.Add(CmdGroup[0]) ;
            return  Cmd ;
        }
        /// <summary>
        /// XMLから取得したキャプションとメニュータイプ
        /// </summary>
        /// <returns>メニューフォルダのキャプションとタイプ情報</returns>
        public ArrayList GetCaptionAndType()
        {
            // Builds the same type-then-caption snapshot as AddMenuFolder if neither has run yet.
            // An existing snapshot is returned unchanged, even after the caption has changed.
            if ( null == m_CaptionAndType )
            {
                m_CaptionAndType = new ArrayList();
                if ( null == m_CaptionAndType )
                {
                    return  null ;
                }
                m_CaptionAndType.Add(m_type);
                m_CaptionAndType.Add(m_Caption);
            }
            return  m_CaptionAndType ;
        }

        /// <summary> 自己の参照 </summary>
        public DiscPreviewMenuFolder MenuFolderSelf
        { 
            get { return this; }
        }

        /// <summary>XMLから取得したキャプションとタイプ情報</summary>
		public ArrayList CaptionAndType
        {
            // Unlike GetCaptionAndType, this returns null until AddMenuFolder or GetCaptionAndType
            // has created the list.
            get { return m_CaptionAndType; }
        }
        
        /// <summary>
        /// 自身のメニューフォルダIDを取得/設定する
        /// </summary>
        public int MenuFolderID
        {
            get { return m_id; }
            set { m_id = value;}
        }

        /// <summary>
        /// メニューフォルダ表示制御
        /// </summary>
        public bool MenuFolderVisible
        {
            get { return this.m_visible; }
            set { this.m_visible = value; }
        }

        /// <summary>
        /// 選択テーブル
        /// </summary>
        public bool SelectTable
        {
            get { return this.m_selectTable; }
            set { this.m_selectTable = value; }
        }

        /// <summary>
        /// 自身のメニューフォルダのタイプを取得/設定する
        /// </summary>
        public string MenuFolderType
        {
            // Exposes the XML type string m_type, not the MenuType value in m_MenuFolderType,
            // which no member here exposes.
            get { return m_type; }
            set { m_type = value; }
        }

        /// <summary>
        /// メニューフォルダのキャプション
        /// </summary>
        public string MenuFolderCaption
        {
            get { return m_Caption; }
            set
            {
                // Only some setters notify; changes to MenuFolderType, FlagPicture and
                // MenuImagePath do not refresh bound views.
                m_Caption = value;
                OnPropertyChanged("MenuFolderCaption");
            }
        }
        /// <summary>
        /// フラグピクチャー
        /// </summary>
        public string FlagPicture 
        {
            get { return m_flagPicture; }
            set { m_flagPicture = value; }
        }
        /// <summary>
        /// メニュー画像パス
        /// </summary>
        public string MenuImagePath 
        {
            get { return m_MenuImagePath; }
            set { m_MenuImagePath = value; }
        }
        /// <summary>
        /// メニューフォルダリスト
        /// </summary>
		public ObservableCollection<DiscPreviewMenuFolder> MenuFolderList
		{
            // Replacing the list here makes AddMenuFolder append panel children to the new list;
            // setting it to null makes the next add create a fresh one.
            get { return m_MenuFolder; }
            set { m_MenuFolder = value; }
        }
        /// <summary>
        /// チャプターリスト
        /// </summary>
        public ObservableCollection<DiscPreviewChapterList> ChaptersList
        {
            get { return m_ChapterList; }
        }
        /// <summary>
        /// カレンダーリスト
        /// </summary>
		public ObservableCollection<DiscPreviewMenuFolder> CalenderList
		{
            // Null until the first Calender child is added.
            get { return m_CalenderList; }
		}

        public ObservableCollection<DiscPreviewMenuFolder> MapViewList
        {
            // Null until the first MapView child is added.
            get { return m_MapViewList; }
        }

        public ObservableCollection<DiscPreviewMenuFolder> OnlinePlayListsList
        {
            // Null until the first OnlinePlayLists child is added.
            get { return m_OnlinePlayListsList; }
        }

        /// <summary>
        /// サブオプションリスト
        /// </summary>
        public ObservableCollection<DiscPreviewSubOption> SubOptionList
        {
            // Null until AddSubOption, AddCmdToSubOption or AddOptionAndPlayContentsList creates
            // it.
            get { return m_SubOptionList; }
        }
        /// <summary>
        /// ビットマップソース
        /// </summary>
		public BitmapSource BitSource
		{
            get { return m_pBitSource; }
            set 
            { 
                m_pBitSource = value;
                OnPropertyChanged("BitSource");
            }
		}
        /// <summary>
        /// 画像表示/非表示フラグ
        /// </summary>
        public string IsImageEnable
        {
            // Held as a string, not a bool, and it starts as "false".
            get { return m_IsImageEnable; }
            set
            {
                m_IsImageEnable = value;
                OnPropertyChanged("IsImageEnable");
            }
        }
        /// <summary>
        /// MENUFOLDERオープンフラグ
        /// </summary>
        public bool OpenFlag
        {
            get { return m_OpenFlag; }
            set
            {
                m_OpenFlag = value;
                OnPropertyChanged("OpenFlag");
            }
        }
        /// <summary>
        /// 選択状態取得（選択されているM/Fに値を通知する）
        /// </summary>
        public bool SelectFlag
        {
            get { return m_SelectFlag; }
            set
            {
                m_SelectFlag = value;
                OnPropertyChanged("SelectFlag");
            }
        }

        /// <summary>
		/// メニューフォルダM/FのプレイリストID
		/// </summary>
        public int PlaylistID
        {
            get { return m_playlistId; }
            set
            {
                m_playlistId = value;
                OnPropertyChanged("PlaylistID");
            }
        }

	
		/// <summary> M/Fおよび、M/Fの子要素を表示するグリッドのマージン</summary>
        public int Margin
		{
            // Starts at DEFAULT_MARGIN, which is 6 unless it was changed before this folder was
            // created.
            get { return m_margin; }
            set
            {
                m_margin = value;
                OnPropertyChanged("Margin");
            }
		}
    }
}
