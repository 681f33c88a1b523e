/*
 * Runs the disc preview against an AuthoringServerProxy that holds one contents list file, and
 * prints what each call returns. Main chooses the contents list before StartPreviewReady, because
 * the proxy's GetStructure answers ContentsListNotSet until one is chosen. It then prints the
 * tree, fetches one node's info directly, fetches it again through the callback and details file,
 * and cancels at the end. Check writes one ok or failed line per call, and the Print methods walk
 * the returned trees recursively.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;
using ASProxy;
using Bravenia.Logic.DiscPreview;
using Bravenia.Utility;

/// <summary>
/// Drives the disc preview through the stand-in authoring server, as the application's UI does,
/// and prints what each call returns.
/// Arguments: contents list XML, menu folder id, and optionally the XMLFILETYPE (0 or 1).
/// </summary>
class Program
{
    /// <summary>
    /// Receives the proxy's report on its worker thread and hands it to Main. Result and FilePath
    /// are written before Done.Set, so Main reads them only after WaitOne returns true.
    /// </summary>
    class PreviewCallback : IPreviewCallbackRef
    {
        /// <summary>
        /// Manual reset, so the event stays set once the report arrives, even if it comes before
        /// Main starts waiting.
        /// </summary>
        public readonly ManualResetEvent Done = new ManualResetEvent(false);
        public AuthoringServerResult Result;
        public string FilePath;

        public void GetDetailsFileCompleted(AuthoringServerResult result, string filePath)
        {
            Result = result;
            FilePath = filePath;
            Done.Set();
        }
    }

    /// <summary>
    /// Returns 2 only for too few arguments. Otherwise it returns 0 even when preview calls fail;
    /// the failures show only in the printed lines.
    /// </summary>
    static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.WriteLine("usage: <contents list XML> <menu folder id> [XMLFILETYPE: 0 disc preview, 1 BD-J update]");
            return 2;
        }
        // uint.Parse throws on text that is not a number, so a bad folder id ends the program
        // before any preview call.
        uint menuFolderId = uint.Parse(args[1]);
        // The number is cast without a range check. The same value then keys the file dictionary,
        // so SetContentsList finds the file under whatever type it is asked for.
        XMLFILETYPE xmlFileType = (XMLFILETYPE)(args.Length > 2 ? int.Parse(args[2]) : 0);
        var server = new AuthoringServerProxy(new Dictionary<uint, string> { { (uint)xmlFileType, Path.GetFullPath(args[0]) } });

        using (var preview = new DiscPreview(server))
        {
            uint errorId = 0;
            DiscPreviewErrorType errorType = DiscPreviewErrorType.Success;

            // Must come first: StartPreviewReady asks the proxy for the structure file, and the
            // proxy has none until a contents list is chosen.
            Check("SetContentsList", preview.SetContentsList(ref errorId, ref errorType, xmlFileType), errorType, errorId);
            Check("StartPreviewReady", preview.StartPreviewReady(ref errorId, ref errorType), errorType, errorId);

            DiscPreviewTreeData tree = preview.GetDiscPreviewTreeData();
            Console.WriteLine("== Tree");
            // GetDiscPreviewTreeData takes no error arguments, so a failure here prints the type
            // and id left by StartPreviewReady.
            if (Check("GetDiscPreviewTreeData", null != tree, errorType, errorId))
            {
                PrintFolder("Root", tree.RootMenu, 1);
                PrintFolder("TopMenu", tree.TopMenu, 1);
                PrintFolders("MenuFolderList", tree.MenuFolderList, 1);
                PrintFolders("MenuFolderCalender", tree.MenuFolderCalender, 1);
                PrintFolders("MenuFolderMapView", tree.MenuFolderMapView, 1);
                PrintFolders("MenuFolderOnlinePlayLists", tree.MenuFolderOnlinePlayLists, 1);
            }

            Console.WriteLine("== GetCurrentNodeInfo " + menuFolderId);
            string imagePath = null;
            Parts parts = new Parts();
            // DISCTYPE.BDJ is passed whatever XMLFILETYPE was given on the command line.
            ObservableCollection<DiscPreviewSubOption> subOptions =
                preview.GetCurrentNodeInfo(menuFolderId, ref imagePath, ref errorId, ref errorType, ref parts, DISCTYPE.BDJ);
            if (Check("GetCurrentNodeInfo", null != subOptions, errorType, errorId))
            {
                // True prints each command's play contents and slide show, which the tree printout
                // leaves out.
                PrintSubOptions(subOptions, 1, true);
                Console.WriteLine("  image: " + imagePath);
                PrintParts(parts, 1);
            }

            Console.WriteLine("== GetCurrentNodeInfoAsync " + menuFolderId);
            var callback = new PreviewCallback();
            // Reset so that the Success test below reflects only what this call writes, not a
            // failure left by an earlier call.
            errorType = DiscPreviewErrorType.Success;
            preview.GetCurrentNodeInfoAsync(menuFolderId, ref errorId, ref errorType, callback);
            if (Check("GetCurrentNodeInfoAsync", DiscPreviewErrorType.Success == errorType, errorType, errorId))
            {
                // The proxy queues the request on a chain of worker tasks, so the report comes
                // later on another thread. After 30 seconds without a report, Main moves on and
                // prints "no report".
                bool reported = callback.Done.WaitOne(TimeSpan.FromSeconds(30));
                Console.WriteLine("  callback: " + (reported ? callback.Result + " " + callback.FilePath : "no report"));
                if (reported && AuthoringServerResult.Success == callback.Result)
                {
                    string asyncImagePath = null;
                    Parts asyncParts = new Parts();
                    // This overload reads the details file the callback named. It takes no error
                    // arguments, so Check below reuses the earlier type and id.
                    subOptions = preview.GetCurrentNodeInfoAsync(callback.FilePath, ref asyncImagePath, ref asyncParts);
                    if (Check("GetCurrentNodeInfoAsync(file)", null != subOptions, errorType, errorId))
                    {
                        PrintSubOptions(subOptions, 1, false);
                        Console.WriteLine("  image: " + asyncImagePath);
                        PrintParts(asyncParts, 1);
                    }
                }
            }

            Console.WriteLine("== CancelGetDetailsFileAsyc");
            // The proxy answers NoPendingRequest when its pending count is zero, which is the case
            // once the single request above has reported. If the wait timed out instead, the
            // cancel raises the proxy's generation, so a late report is dropped.
            preview.CancelGetDetailsFileAsyc(ref errorId, ref errorType);
            Check("CancelGetDetailsFileAsyc", DiscPreviewErrorType.Success == errorType, errorType, errorId);
        }
        return 0;
    }

    /// <summary>
    /// Returns ok unchanged so callers can both log and branch in one expression.
    /// </summary>
    static bool Check(string call, bool ok, DiscPreviewErrorType errorType, uint errorId)
    {
        Console.WriteLine(ok ? call + ": ok" : call + ": failed, error type " + errorType + ", error id " + errorId);
        return ok;
    }

    /// <summary>
    /// Two spaces per level, so depth 3 gives six spaces.
    /// </summary>
    static string Indent(int depth)
    {
        return new string(' ', depth * 2);
    }

    /// <summary>
    /// A null list prints nothing, so every optional folder list on the tree can be passed without
    /// a check.
    /// </summary>
    static void PrintFolders(string name, IEnumerable<DiscPreviewMenuFolder> folders, int depth)
    {
        if (null == folders)
            return;
        foreach (DiscPreviewMenuFolder folder in folders)
            PrintFolder(name, folder, depth);
    }

    /// <summary>
    /// Prints the folder on one line, then its sub options and its four kinds of child lists one
    /// level deeper. Recursion ends at folders whose lists are null or empty.
    /// </summary>
    static void PrintFolder(string name, DiscPreviewMenuFolder folder, int depth)
    {
        if (null == folder)
            return;
        Console.WriteLine(Indent(depth) + name + ": " + folder.MenuFolderID + " " + folder.MenuFolderType + " '" + folder.MenuFolderCaption
            + "' image " + folder.MenuImagePath + " playlist " + folder.PlaylistID);
        if (null != folder.SubOptionList)
            PrintSubOptions(folder.SubOptionList, depth + 1, false);
        PrintFolders("MenuFolder", folder.MenuFolderList, depth + 1);
        PrintFolders("Calender", folder.CalenderList, depth + 1);
        PrintFolders("MapView", folder.MapViewList, depth + 1);
        PrintFolders("OnlinePlayLists", folder.OnlinePlayListsList, depth + 1);
    }

    static void PrintSubOptions(IEnumerable<DiscPreviewSubOption> subOptions, int depth, bool withContents)
    {
        // subOptions is not null-checked here; callers pass only collections they have already
        // tested.
        foreach (DiscPreviewSubOption subOption in subOptions)
        {
            Console.WriteLine(Indent(depth) + "SubOption '" + subOption.Captions + "'");
            if (null == subOption.CommandList)
                continue;
            foreach (DiscPreviewCommand command in subOption.CommandList)
            {
                Console.WriteLine(Indent(depth + 1) + "Command " + command.CommandType + " '" + command.CommandCaption + "'");
                if (!withContents)
                    continue;
                if (null != command.PlayContentsList)
                {
                    // Fully qualified because Bravenia.Utility, also imported, declares its own
                    // PlayContents.
                    foreach (Bravenia.Logic.DiscPreview.PlayContents playContents in command.PlayContentsList)
                    {
                        Console.WriteLine(Indent(depth + 2) + "PlayContents playlist " + playContents.PlayListID + " from " + playContents.From
                            + " count " + playContents.Count + " start " + playContents.StartPoint);
                        if (null != playContents.ContentDef)
                        {
                            foreach (DiscPreviewContenDef contentDef in playContents.ContentDef)
                                PrintContentDef(contentDef, depth + 3);
                        }
                    }
                }
                if (null != command.SliderShowInfo)
                {
                    Console.WriteLine(Indent(depth + 2) + "SlideShow play time " + command.SliderShowInfo.PlayTime + " shuffle " + command.SliderShowInfo.isUseShuffle);
                    if (null != command.SliderShowInfo.AudioList)
                    {
                        foreach (DiscPreviewAudio audio in command.SliderShowInfo.AudioList)
                            Console.WriteLine(Indent(depth + 3) + "Audio " + audio.ContentID + " " + audio.ContentPath + " frames " + audio.InPointFrame + "-" + audio.OutPointFrame);
                    }
                }
            }
        }
    }

    static void PrintContentDef(DiscPreviewContenDef contentDef, int depth)
    {
        // The common fields come first; each matching subtype below appends its own fields to the
        // same line.
        string line = Indent(depth) + contentDef.ContenType + " (" + contentDef.ResourceType + ") " + contentDef.ContentID
            + " " + contentDef.SourcePath + " frames " + contentDef.InPointFrame + "-" + contentDef.OutPointFrame;
        // Each test uses as, so the line gets the fields of whichever subtype the object actually
        // is.
        DiscPreviewMovie movie = contentDef as DiscPreviewMovie;
        if (null != movie)
        {
            foreach (DiscPreviewChapter chapter in movie.ChaptersList)
                line += " chapter " + chapter.StartFrame + "/" + chapter.MatchingId + "/" + chapter.ThumbnailFrame;
        }
        DiscPrevieStill still = contentDef as DiscPrevieStill;
        if (null != still)
            line += " rotate " + still.RotatePic;
        DiscPrevieOnlineStill onlineStill = contentDef as DiscPrevieOnlineStill;
        if (null != onlineStill && null != onlineStill.onlineSource)
            line += " online " + onlineStill.onlineSource.serviceId + "/" + onlineStill.onlineSource.playListId + "/" + onlineStill.onlineSource.index;
        Console.WriteLine(line);
    }

    static void PrintParts(Parts parts, int depth)
    {
        if (null == parts)
            return;
        // A part without command data still prints its "Parts" line, with an empty type, so the
        // nesting of child parts stays visible.
        Command playCommand = null == parts.commandData ? null : parts.commandData.playCommand;
        Console.WriteLine(Indent(depth) + "Parts " + (null == playCommand ? "" : playCommand.type));
        if (null != playCommand && null != playCommand.playContents)
        {
            foreach (Bravenia.Utility.PlayContents playContents in playCommand.playContents)
            {
                // partsContenDef is not read from the XML but starts as an empty collection, so a
                // part whose contents were never filled prints no lines here.
                foreach (PartsContenDef contentDef in playContents.partsContenDef)
                {
                    string line = Indent(depth + 1) + contentDef.ContenType + " " + contentDef.ContentID + " " + contentDef.SourcePath
                        + " playlist " + contentDef.ResidePlayListID + " command " + contentDef.CommandType;
                    if (contentDef is PartsContenDefMovie)
                    {
                        foreach (Chapter chapter in ((PartsContenDefMovie)contentDef).ChaptersList)
                            line += " chapter " + chapter.startFrame + "/" + chapter.matchingId + "/" + chapter.thumbnailFrame;
                    }
                    if (contentDef is PartsContenDefStill)
                        line += " rotate " + ((PartsContenDefStill)contentDef).RotatePic;
                    PartsContenDefOnlineStill onlineStill = contentDef as PartsContenDefOnlineStill;
                    if (null != onlineStill && null != onlineStill.onlineSource)
                        line += " online " + onlineStill.onlineSource.serviceId + "/" + onlineStill.onlineSource.playListId + "/" + onlineStill.onlineSource.index;
                    Console.WriteLine(line);
                }
            }
        }
        if (null != playCommand && null != playCommand.slideShow && null != playCommand.slideShow.audioList)
        {
            foreach (Audio audio in playCommand.slideShow.audioList)
                Console.WriteLine(Indent(depth + 1) + "Audio " + audio.contentID + " " + audio.ContentPath + " frames " + audio.inPointFrame + "-" + audio.outPointFrame);
        }
        if (null != parts.partsList)
        {
            // Child parts print one level deeper, through the same method.
            foreach (Parts child in parts.partsList)
                PrintParts(child, depth + 1);
        }
    }
}
