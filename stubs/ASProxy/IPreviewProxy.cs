// Interfaces of the authoring server's proxy, as the disc preview calls them. The authoring
// server is a separate host program; AuthoringServerProxy beside this file is its stand-in.
namespace ASProxy
{
    /// <summary>
    /// Result code of an authoring server call.
    /// </summary>
    public enum AuthoringServerResult : uint
    {
        Success = 0,
        /// <summary>No contents list file is held for the asked type.</summary>
        ContentsListNotFound = 1,
        /// <summary>No contents list has been chosen yet.</summary>
        ContentsListNotSet = 2,
        /// <summary>The chosen contents list has no menu folder with the asked id.</summary>
        MenuFolderNotFound = 3,
        /// <summary>No asynchronous request is pending.</summary>
        NoPendingRequest = 4,
        /// <summary>A file could not be read or written.</summary>
        FileError = 5
    }

    /// <summary>
    /// Entry point of the authoring server.
    /// </summary>
    public interface IAuthoringServerProxy
    {
        IDiscImageProxy GetDiscImageProxyInterface();
    }

    /// <summary>
    /// Disc image of the authoring server.
    /// </summary>
    public interface IDiscImageProxy
    {
        IPreviewProxy GetPreviewInterface();
    }

    /// <summary>
    /// Preview functions of the disc image.
    /// </summary>
    public interface IPreviewProxy
    {
        /// <summary>Chooses the contents list (0 disc preview XML, 1 BD-J update XML).</summary>
        AuthoringServerResult SetContentsList(uint xmlFileType);

        /// <summary>Gives the disc structure file of the chosen contents list.</summary>
        AuthoringServerResult GetStructure(ref string filePath);

        /// <summary>Writes the details file of a menu folder and gives its path.</summary>
        AuthoringServerResult GetDetailsFile(uint menuFolderId, ref string filePath);

        /// <summary>Writes the details file on a worker and reports it to the callback.</summary>
        AuthoringServerResult GetDetailsFileAsync(uint menuFolderId, IPreviewCallbackRef previewCallbackRef);

        /// <summary>Keeps the pending asynchronous requests from reporting.</summary>
        AuthoringServerResult CancelGetDetailsFileAsyc();
    }

    /// <summary>
    /// Receives the result of GetDetailsFileAsync; the caller of the disc preview implements it.
    /// </summary>
    public interface IPreviewCallbackRef
    {
        void GetDetailsFileCompleted(AuthoringServerResult result, string filePath);
    }
}
