/*
 * xUnit tests drive DiscPreview through an AuthoringServerProxy built from a map of contents-list
 * type to file path. The helpers build a preview (Preview), load and start the DiscPreview.xml
 * list (Started), and send one async details-file request and wait for its callback (Request).
 * Most tests follow the order the code needs: SetContentsList, then StartPreviewReady, then tree
 * or node queries. Tests that skip or break a step check the error type and error id returned
 * through the ref arguments. Callback records what the server reports and can hold the server
 * inside the callback until the test lets it go.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using ASProxy;
using Bravenia.Logic.DiscPreview;
using Bravenia.Utility;
using Xunit;

public class DiscPreviewTests
{
    /// <summary>
    /// The list is resolved from AppContext.BaseDirectory, so the tests find it in the output
    /// directory whatever the working directory is.
    /// </summary>
    static readonly string ContentsList = Path.Combine(AppContext.BaseDirectory, "DiscPreview.xml");

    /// <summary>
    /// Done is set before the optional wait on Gate. This lets a test see that the callback has
    /// arrived while the server thread is still held inside it.
    /// </summary>
    class Callback : IPreviewCallbackRef
    {
        public readonly ManualResetEventSlim Done = new ManualResetEventSlim();
        /// <summary>
        /// When Gate is null the callback returns at once.
        /// CancelGetDetailsFileAsyc_StopsThePendingRequest sets it to keep the server busy.
        /// </summary>
        public ManualResetEventSlim Gate;
        public AuthoringServerResult Result;
        public string FilePath;

        public void GetDetailsFileCompleted(AuthoringServerResult result, string filePath)
        {
            Result = result;
            FilePath = filePath;
            Done.Set();
            if (null != Gate)
                Gate.Wait();
        }
    }

    /// <summary>
    /// Returns no preview interface, so SetContentsList and StartPreviewReady both stop with
    /// ASGetPreviewInterface before any file is read.
    /// </summary>
    class NoImageServer : IAuthoringServerProxy
    {
        public IDiscImageProxy GetDiscImageProxyInterface() { return null; }
    }

    /// <summary>
    /// The proxy knows exactly one contents list: the given file under the given type key, which
    /// defaults to 0.
    /// </summary>
    static DiscPreview Preview(string file, uint type = 0)
    {
        return new DiscPreview(new AuthoringServerProxy(new Dictionary<uint, string> { { type, file } }));
    }

    /// <summary>
    /// Both setup steps are asserted here. A broken contents list therefore fails at setup rather
    /// than inside a later tree assertion.
    /// </summary>
    static DiscPreview Started()
    {
        DiscPreview preview = Preview(ContentsList);
        uint errorId = 0;
        DiscPreviewErrorType errorType = DiscPreviewErrorType.Success;
        Assert.True(preview.SetContentsList(ref errorId, ref errorType, XMLFILETYPE.DISCPREVIEW_XML));
        Assert.True(preview.StartPreviewReady(ref errorId, ref errorType));
        return preview;
    }

    /// <summary>
    /// The synchronous part of the call must report Success. The result then arrives through the
    /// callback, and the 30-second limit keeps a stuck server from hanging the test run. The
    /// Callback is returned so tests can read its Result and FilePath.
    /// </summary>
    static Callback Request(DiscPreview preview, uint menuFolderId)
    {
        uint errorId = 0;
        DiscPreviewErrorType errorType = DiscPreviewErrorType.Success;
        var callback = new Callback();
        preview.GetCurrentNodeInfoAsync(menuFolderId, ref errorId, ref errorType, callback);
        Assert.Equal(DiscPreviewErrorType.Success, errorType);
        Assert.True(callback.Done.Wait(TimeSpan.FromSeconds(30)));
        return callback;
    }

    /// <summary>
    /// Gives each failure case its own file, so SetContentsList can succeed while reading or
    /// building the tree fails.
    /// </summary>
    static string TempFile(string text)
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, text);
        return path;
    }

    [Fact]
    public void SetContentsList_ChoosesTheListAndRefusesAMissingOne()
    {
        // The list is registered only under BDJUPDATE_XML. Asking for DISCPREVIEW_XML then finds
        // no list, while the same file loads under its own type.
        using (DiscPreview preview = Preview(ContentsList, (uint)XMLFILETYPE.BDJUPDATE_XML))
        {
            uint errorId = 0;
            DiscPreviewErrorType errorType = DiscPreviewErrorType.Success;
            Assert.False(preview.SetContentsList(ref errorId, ref errorType, XMLFILETYPE.DISCPREVIEW_XML));
            Assert.Equal(DiscPreviewErrorType.ASSetContentsList, errorType);
            Assert.Equal((uint)AuthoringServerResult.ContentsListNotFound, errorId);

            // The BD-J update list holds an online still, which a tree folder cannot hold.
            Assert.True(preview.SetContentsList(ref errorId, ref errorType, XMLFILETYPE.BDJUPDATE_XML));
            // After the successful call, errorType is reset to Success, not left at the earlier
            // ASSetContentsList.
            Assert.Equal(DiscPreviewErrorType.Success, errorType);
            Assert.True(preview.StartPreviewReady(ref errorId, ref errorType));
            Assert.NotNull(preview.GetDiscPreviewTreeData());
        }
    }

    /// <summary>
    /// Each block fails at a different stage, in the order the stages run. errorId and errorType
    /// are shared across the blocks, so each assertion follows a call that sets them again.
    /// </summary>
    [Fact]
    public void StartPreviewReady_ReportsEachFailure()
    {
        uint errorId = 0;
        DiscPreviewErrorType errorType = DiscPreviewErrorType.Success;
        using (DiscPreview preview = Preview(ContentsList))
        {
            // StartPreviewReady without SetContentsList fails at the structure step with
            // ContentsListNotSet.
            Assert.False(preview.StartPreviewReady(ref errorId, ref errorType));
            Assert.Equal(DiscPreviewErrorType.ASGetStructure, errorType);
            Assert.Equal((uint)AuthoringServerResult.ContentsListNotSet, errorId);
        }
        using (DiscPreview preview = Preview(TempFile("not xml")))
        {
            // SetContentsList only selects the file. Text that is not XML is caught later, when
            // StartPreviewReady reads it.
            Assert.True(preview.SetContentsList(ref errorId, ref errorType, XMLFILETYPE.DISCPREVIEW_XML));
            Assert.False(preview.StartPreviewReady(ref errorId, ref errorType));
            Assert.Equal(DiscPreviewErrorType.ReadXmlFile, errorType);
        }
        // This is well-formed XML with a single bare MenuFolder. Reading succeeds, but building
        // the tree fails, and no partial tree is kept.
        using (DiscPreview preview = Preview(TempFile("<PreviewDefinition><menuFolderList><MenuFolder><id>1</id></MenuFolder></menuFolderList></PreviewDefinition>")))
        {
            Assert.True(preview.SetContentsList(ref errorId, ref errorType, XMLFILETYPE.DISCPREVIEW_XML));
            Assert.False(preview.StartPreviewReady(ref errorId, ref errorType));
            Assert.Equal(DiscPreviewErrorType.DiscPreviewTreeData, errorType);
            Assert.Null(preview.GetDiscPreviewTreeData());
        }
        using (DiscPreview preview = new DiscPreview(new NoImageServer()))
        {
            Assert.False(preview.SetContentsList(ref errorId, ref errorType, XMLFILETYPE.DISCPREVIEW_XML));
            Assert.Equal(DiscPreviewErrorType.ASGetPreviewInterface, errorType);
            Assert.False(preview.StartPreviewReady(ref errorId, ref errorType));
            Assert.Equal(DiscPreviewErrorType.ASGetPreviewInterface, errorType);
        }
    }

    [Fact]
    public void GetDiscPreviewTreeData_BuildsTheMenuTree()
    {
        // The expected values come from DiscPreview.xml: root folder 1, map-view folder 6, online
        // playlists folder 7, and the Holiday folder 4 under PlayLists with playlist 10.
        using (DiscPreview preview = Started())
        {
            DiscPreviewTreeData tree = preview.GetDiscPreviewTreeData();
            Assert.Equal(1, tree.RootMenu.MenuFolderID);
            Assert.Equal("Play All", tree.TopMenu.SubOptionList.Single().Captions);

            DiscPreviewMenuFolder playLists = tree.MenuFolderList.Single();
            Assert.Equal("PlayLists", playLists.MenuFolderType);
            Assert.Equal("2026", playLists.CalenderList.Single().MenuFolderCaption);
            Assert.Equal(6, tree.MenuFolderMapView.Single().MenuFolderID);
            Assert.Equal(7, tree.MenuFolderOnlinePlayLists.Single().MenuFolderID);

            DiscPreviewMenuFolder holiday = playLists.MenuFolderList.Single();
            Assert.Equal(4, holiday.MenuFolderID);
            Assert.Equal("images/holiday.png", holiday.MenuImagePath);
            Assert.Equal(10, holiday.PlaylistID);

            // Holiday has one sub-option with three commands: a movie with a photo, a slideshow
            // and an online photo. Later tests index them 0, 1 and 2.
            ObservableCollection<DiscPreviewCommand> commands = holiday.SubOptionList.Single().CommandList;
            Assert.Equal(new[] { "Movie and photo", "Slideshow", "Online photo" }, commands.Select(command => command.CommandCaption));
            Assert.Equal("Movie and photo", commands[0].NameAndType[0]);

            Bravenia.Logic.DiscPreview.PlayContents playContents = commands[0].PlayContentsList.Single();
            Assert.Equal(10, playContents.PlayListID);
            var movie = Assert.IsType<DiscPreviewMovie>(playContents.ContentDef[0]);
            // Chapter start frames are 0 and 900. The same chapters appear as thumbnail frames 15
            // and 930 in the parts test.
            Assert.Equal(new uint[] { 0, 900 }, movie.ChaptersList.Select(chapter => chapter.StartFrame));
            Assert.Equal(SourceType.Still, playContents.ContentDef[1].ResourceType);
            Assert.Equal("music/theme.m4a", commands[1].SliderShowInfo.AudioList.Single().ContentPath);

            // The online still is left out of the folder, and the tree goes on.
            Assert.Null(commands[2].PlayContentsList.Single().ContentDef);
        }
    }

    [Fact]
    public void DiscPreviewMenuFolder_AddsACommandWithoutSubOptionAndRefusesContentWithoutPlaylist()
    {
        var folder = new DiscPreviewMenuFolder();
        // The option and play-contents lists are untyped ArrayLists read by position. Here the
        // option list holds a command type and the caption "Play", with no sub-option entry, and
        // one command is still created.
        Assert.True(folder.AddOptionAndPlayContentsList(new ArrayList { "PlaybackPlayList", "Play" }, new ArrayList { 10, 0, 1, 0 }));
        Assert.Equal("Play", folder.SubOptionList.Single().CommandList.Single().CommandCaption);

        // The content definition here is a still with id 200 and a path, passed with three empty
        // lists, and the method returns false.
        Assert.False(folder.AddContenDef("Still", new ArrayList { 200, 0, "photos/beach.jpg" }, new ArrayList(), new ArrayList(), new ArrayList()));
    }

    [Fact]
    public void GetCurrentNodeInfo_GivesTheFolderDetailsAndParts()
    {
        // This synchronous overload returns the sub-options, sets imagePath and fills parts
        // through its ref arguments for one menu folder id.
        using (DiscPreview preview = Started())
        {
            string imagePath = null;
            uint errorId = 0;
            DiscPreviewErrorType errorType = DiscPreviewErrorType.Success;
            Parts parts = new Parts();
            ObservableCollection<DiscPreviewSubOption> subOptions =
                preview.GetCurrentNodeInfo(4, ref imagePath, ref errorId, ref errorType, ref parts, DISCTYPE.BDJ);

            Assert.Equal("images/holiday.png", imagePath);
            ObservableCollection<DiscPreviewCommand> commands = subOptions.Single().CommandList;
            var still = Assert.IsType<DiscPrevieStill>(commands[0].PlayContentsList[0].ContentDef[1]);
            // The still in the movie command carries a 90-degree rotation, and the slideshow
            // carries shuffle and an audio out point of 900 frames.
            Assert.Equal(90, still.RotatePic);
            Assert.Equal(2, ((DiscPreviewMovie)commands[0].PlayContentsList[0].ContentDef[0]).ChaptersList.Count);
            Assert.True(commands[1].SliderShowInfo.isUseShuffle);
            DiscPreviewAudio audio = commands[1].SliderShowInfo.AudioList.Single();
            Assert.Equal("music/theme.m4a", audio.ContentPath);
            Assert.Equal(900UL, audio.OutPointFrame);
            var onlineStill = Assert.IsType<DiscPrevieOnlineStill>(commands[2].PlayContentsList[0].ContentDef.Single());
            Assert.Equal(SourceType.OnlineStill, onlineStill.ResourceType);
            Assert.Equal("album-1", onlineStill.onlineSource.playListId);

            // The parts come from the details file and are filled from the content tray.
            Assert.Equal(new uint[] { 100, 200 }, parts.commandData.playCommand.playContents[0].partsContenDef.Select(def => def.ContentID));
            Assert.Equal("music/theme.m4a", parts.partsList[0].commandData.playCommand.slideShow.audioList[0].ContentPath);
            var partsOnlineStill = Assert.IsType<PartsContenDefOnlineStill>(parts.partsList[1].commandData.playCommand.playContents[0].partsContenDef.Single());
            Assert.Equal("album-1", partsOnlineStill.onlineSource.playListId);

            // An unknown folder id returns null and reports the details-file step with
            // MenuFolderNotFound.
            Assert.Null(preview.GetCurrentNodeInfo(99, ref imagePath, ref errorId, ref errorType, ref parts, DISCTYPE.BDJ));
            Assert.Equal(DiscPreviewErrorType.ASGetDetailsFile, errorType);
            Assert.Equal((uint)AuthoringServerResult.MenuFolderNotFound, errorId);
        }
    }

    [Fact]
    public void GetCurrentNodeInfoAsync_FromDetailsFile_FillsThePartsOnce()
    {
        // The path overload parses a details file that an earlier callback delivered, instead of
        // asking the server again.
        using (DiscPreview preview = Started())
        {
            string imagePath = null;
            Parts parts = new Parts();
            ObservableCollection<DiscPreviewSubOption> subOptions =
                preview.GetCurrentNodeInfoAsync(Request(preview, 4).FilePath, ref imagePath, ref parts);

            Assert.Equal(3, subOptions.Single().CommandList.Count);
            Assert.Equal("images/holiday.png", imagePath);

            Collection<PartsContenDef> defs = parts.commandData.playCommand.playContents[0].partsContenDef;
            // Exactly two definitions show that the parts for the first command were filled once,
            // not added twice.
            Assert.Equal(2, defs.Count);
            var movie = Assert.IsType<PartsContenDefMovie>(defs[0]);
            Assert.Equal(new long[] { 15, 930 }, movie.ChaptersList.Select(chapter => chapter.thumbnailFrame));
            Assert.Equal("PlaybackPlayList", movie.CommandType);
            Assert.Equal(90, Assert.IsType<PartsContenDefStill>(defs[1]).RotatePic);

            Command slideShow = parts.partsList[0].commandData.playCommand;
            // The slideshow's single still is content 201, and its audio out point is 900.
            Assert.Equal(201u, slideShow.playContents[0].partsContenDef.Single().ContentID);
            Assert.Equal("music/theme.m4a", slideShow.slideShow.audioList[0].ContentPath);
            Assert.Equal(900, slideShow.slideShow.audioList[0].outPointFrame);

            var onlineStill = Assert.IsType<PartsContenDefOnlineStill>(parts.partsList[1].commandData.playCommand.playContents[0].partsContenDef.Single());
            Assert.Equal(7, onlineStill.onlineSource.serviceId);

            // A details file that does not exist gives null rather than an exception.
            Assert.Null(preview.GetCurrentNodeInfoAsync(Path.Combine(Path.GetTempPath(), "missing.xml"), ref imagePath, ref parts));
        }
    }

    [Fact]
    public void GetCurrentNodeInfoAsync_ReportsTheDetailsFileToTheCallback()
    {
        using (DiscPreview preview = Started())
        {
            // For a known folder, the callback receives Success and a readable file holding that
            // folder's caption.
            Callback found = Request(preview, 4);
            Assert.Equal(AuthoringServerResult.Success, found.Result);
            Assert.Contains("<caption>Holiday</caption>", File.ReadAllText(found.FilePath));
            // An unknown folder still starts without error, because Request asserts Success. The
            // failure comes only through the callback's result.
            Assert.Equal(AuthoringServerResult.MenuFolderNotFound, Request(preview, 99).Result);
        }
        using (DiscPreview preview = Preview(ContentsList))
        {
            uint errorId = 0;
            DiscPreviewErrorType errorType = DiscPreviewErrorType.Success;
            // With no contents list set, the request fails at once through the ref arguments, and
            // the callback is not waited on.
            preview.GetCurrentNodeInfoAsync(4, ref errorId, ref errorType, new Callback());
            Assert.Equal(DiscPreviewErrorType.ASGetDetailsFile, errorType);
            Assert.Equal((uint)AuthoringServerResult.ContentsListNotSet, errorId);
        }
    }

    [Fact]
    public void CancelGetDetailsFileAsyc_StopsThePendingRequest()
    {
        using (DiscPreview preview = Started())
        {
            uint errorId = 0;
            DiscPreviewErrorType errorType = DiscPreviewErrorType.Success;
            // Cancelling with nothing queued reports NoPendingRequest under the details-file step.
            preview.CancelGetDetailsFileAsyc(ref errorId, ref errorType);
            Assert.Equal(DiscPreviewErrorType.ASGetDetailsFile, errorType);
            Assert.Equal((uint)AuthoringServerResult.NoPendingRequest, errorId);

            // The first request holds the server in its callback, so the second one stays pending.
            var first = new Callback { Gate = new ManualResetEventSlim() };
            var cancelled = new Callback();
            preview.GetCurrentNodeInfoAsync(4, ref errorId, ref errorType, first);
            // Waiting here makes sure the server is inside the first callback before the second
            // request is queued behind it.
            Assert.True(first.Done.Wait(TimeSpan.FromSeconds(30)));
            preview.GetCurrentNodeInfoAsync(4, ref errorId, ref errorType, cancelled);
            preview.CancelGetDetailsFileAsyc(ref errorId, ref errorType);
            Assert.Equal(DiscPreviewErrorType.Success, errorType);
            // The gate is opened only after the cancel, so the second request could not have run
            // before it was cancelled.
            first.Gate.Set();

            // This request completes only after the server has worked through its queue. After it,
            // an unset Done shows that the cancelled callback was never called.
            Request(preview, 4);
            Assert.False(cancelled.Done.IsSet);
        }
    }
}
