using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace Bravenia.Utility
{
    /// <summary>
    /// Preview definition handed out by the authoring server: the menu folders, the playlists and
    /// the content tray. XmlFileReader reads it with XmlSerializer, so the element names are the
    /// field names.
    /// </summary>
    public class PreviewDefinition
    {
        /// <summary>Top-level menu folders; each one holds its own child folders.</summary>
        public Collection<MenuFolder> menuFolderList;
        /// <summary>Playlists with the content ids they hold.</summary>
        public Collection<PlayList> playLists;
        public ContentTray contentTray;
    }

    public class MenuFolder
    {
        public int id;
        public string type;
        public string caption;
        public string imagePath;
        public int playlistId;
        public Collection<SubOption> subOptionList;
        public Collection<MenuFolder> menuFolderList;
        /// <summary>BD-J parts of the folder, or null.</summary>
        public Parts parts;
    }

    public class SubOption
    {
        public string caption;
        public Collection<Command> commandList;
    }

    public class Command
    {
        public string type;
        public string caption;
        public Collection<PlayContents> playContents;
        public SlideShowInformation slideShow;
    }

    public class PlayContents
    {
        public int playlistId;
        public int from;
        public int count;
        public int start;
        /// <summary>
        /// Filled from the content tray when parts are analysed, so it is not read from the XML.
        /// </summary>
        [XmlIgnore]
        public Collection<PartsContenDef> partsContenDef = new Collection<PartsContenDef>();
    }

    public class SlideShowInformation
    {
        public long playTime;
        public bool useShuffle;
        public Collection<Audio> audioList;
    }

    public class Audio
    {
        public int contentID;
        public long inPointFrame;
        public long outPointFrame;
        /// <summary>Source path, looked up in the content tray by contentID.</summary>
        public string ContentPath;
    }

    public class PlayList
    {
        public int playlistId;
        public Collection<int> contentIdList;
    }

    public class ContentTray
    {
        public Collection<ContentsDef> contensDef;
    }

    public class ContentsDef
    {
        public int contentID;
        /// <summary>"Movie", "Still" or "OnlineStill".</summary>
        public string type;
        public long inPointFrame;
        public long outPointFrame;
        public int rotate;
        public Source source;
        public OnlineSource onlineSource;
        public ChapterList chapterList;
    }

    public class Source
    {
        public string filePath;
    }

    public class OnlineSource
    {
        public int serviceId;
        public string playListId;
        public int index;
    }

    public class ChapterList
    {
        public Collection<Chapter> list;
    }

    public class Chapter
    {
        public long startFrame;
        public int matchingId;
        public long thumbnailFrame;
    }
}
