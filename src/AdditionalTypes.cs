using System;

namespace Bravenia.Logic.DiscPreview
{
    /// <summary>
    /// MenuType determines the type of menu options
    /// </summary>
    public enum MenuType
    {
        /// <summary>Menu Folder</summary>
        MENUFOLDER = 0, 

        /// <summary>Calender</summary>
        CALENDER = 1,

        /// <summary>Online Playlist Type</summary>
        ONLINEPLAYLISTS = 2,

        /// <summary>Map View</summary>
        MAPVIEW = 3
    }
    
    /// <summary>
    /// SourceType determines the type of thumbnail image
    /// </summary>
    public enum SourceType
    {
        /// <summary>thumbnail is a Movie</summary>
        Movie = 0, 

        /// <summary>thumbnail is a Still image</summary>
        Still = 1, 

        /// <summary>thumbnail is a Still image #Online Manifest</summary>
        OnlineStill = 2, 

        /// <summary>thumbnail is a audio file</summary>
        Audio = 3
    }

    /// <summary>
    /// Selects which XML file SetContentsList loads; 0 is the disc preview XML and 1 the BD-J
    /// update XML. The values are fixed so they agree with the xmlFileType numbers documented on
    /// SetContentsList, so renumbering would make that documentation wrong.
    /// </summary>
    public enum XMLFILETYPE
    {
        /// <summary>
        /// For Dynamic Menu
        /// </summary>
        DISCPREVIEW_XML = 0,

        /// <summary>
        /// For Dynamic BDJ
        /// </summary>
        BDJUPDATE_XML = 1
    }
}
