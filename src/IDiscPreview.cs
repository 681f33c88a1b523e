using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using ASProxy;
using Bravenia.Utility;

namespace Bravenia.Logic.DiscPreview
{
    /// <summary>
    /// IDiscPreview is interface for Disc Preview functionalities
    /// </summary>
    public interface IDiscPreview
    {
        /// <summary>
        /// Start Disc Preview.
        /// </summary>
        /// <param name="errorId">Receives the result code of the operation</param>
        /// <param name="errorType">Receives the error type</param>
        /// <returns>
        ///     true - if Initialization is success
        ///     false - otherwise
        /// </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool StartPreviewReady(ref uint errorId, ref DiscPreviewErrorType errorType);

        /// <summary>
        /// Retrieves the menu tree of the disc for the preview.
        /// </summary>
        /// <returns>The root of the menu tree</returns>
        DiscPreviewTreeData GetDiscPreviewTreeData();

        /// <summary>
        /// Retrieves the preview information of the selected node in the Tree View.
        /// </summary>
        /// <param name="MenuFolderID">Menu folder id of the selected node</param>
        /// <param name="ImagePath">Thumbnail Image Path</param>
        /// <param name="errorId">Receives the result code of the operation</param>
        /// <param name="errorType">Receives the error type</param>
        /// <param name="parts">contains error details</param>
        /// <param name="discType">Type of the disc</param>
        /// <returns>Preview options of the selected node</returns>
        ObservableCollection<DiscPreviewSubOption> GetCurrentNodeInfo(UInt32 MenuFolderID, ref String ImagePath,
            ref uint errorId, ref DiscPreviewErrorType errorType, ref Parts parts, DISCTYPE discType);

        /// <summary>
        /// This functionality triggers Parser to get Preview Details for a file
        /// </summary>
        /// <param name="strDetailsFile">Input path</param>
        /// <param name="ImagePath">Thumbnail Image Path</param>
        /// <param name="parts">contains error details</param>
        /// <returns>Preview options of the file</returns>
        ObservableCollection<DiscPreviewSubOption> 
            GetCurrentNodeInfoAsync(string strDetailsFile, ref string ImagePath, ref Parts parts);

        /// <summary>
        /// Retreive the images of the given menuID and it's subnodes in async manner
        /// </summary>
        /// <param name="MenuFolderID">menu folder id as input</param>
        /// <param name="errorId">contains the result of the operation</param>
        /// <param name="errorType">contains the error details</param>
        /// <param name="previewCallbackRef">callback receiving the results</param>
        void GetCurrentNodeInfoAsync(uint MenuFolderID, ref uint errorId, ref DiscPreviewErrorType errorType, IPreviewCallbackRef previewCallbackRef);

        /// <summary>
        /// Function for canceling the GetCurrentNodeInfoAsync api.
        /// </summary>
        /// <param name="errorId">Return error id</param>
        /// <param name="errorType">Return error type</param>
        void CancelGetDetailsFileAsyc(ref uint errorId, ref DiscPreviewErrorType errorType);

        /// <summary>
        /// Sets the contents list to be shown in the Preview
        /// </summary>
        /// <param name="errorId">Receives the result code of the operation</param>
        /// <param name="errorType">Receives the error type</param>
        /// <param name="xmlFileType">
        ///     0 - DiscPreviewXml
        ///     1 - BDJUpdateXml
        /// </param>
        /// <returns>
        ///     true - if the operation is success
        ///     false - otherwise
        /// </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool SetContentsList(ref UInt32 errorId, ref DiscPreviewErrorType errorType, XMLFILETYPE xmlFileType);
    }
}
