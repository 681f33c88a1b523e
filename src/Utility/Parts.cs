using System;
using System.Collections.ObjectModel;

namespace Bravenia.Utility
{
    /// <summary>
    /// A BD-J part: its play command and its child parts.
    /// </summary>
    public class Parts
    {
        public CommandData commandData;
        public Collection<Parts> partsList;
    }

    public class CommandData
    {
        public Command playCommand;
    }

    /// <summary>
    /// Content definition that a part's play contents receive from the preview.
    /// </summary>
    public class PartsContenDef
    {
        public uint ContentID;
        public string ContenType;
        public uint InPointFrame;
        public uint OutPointFrame;
        public int ResidePlayListID;
        public string SourcePath;
        public string CommandType;
    }

    public class PartsContenDefMovie : PartsContenDef
    {
        public readonly Collection<Chapter> ChaptersList = new Collection<Chapter>();

        /// <summary>
        /// Chapters keep the order in which they are added. A start frame that is not a number
        /// throws.
        /// </summary>
        public void AddChapter(string startFrame, int matchingId, long thumbnailFrame)
        {
            Chapter chapter = new Chapter();
            chapter.startFrame = Convert.ToInt64(startFrame);
            chapter.matchingId = matchingId;
            chapter.thumbnailFrame = thumbnailFrame;
            ChaptersList.Add(chapter);
        }
    }

    public class PartsContenDefStill : PartsContenDef
    {
        public int RotatePic;
    }

    public class PartsContenDefOnlineStill : PartsContenDef
    {
        public OnlineSource onlineSource;
    }
}
