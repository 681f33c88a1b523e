using System;
using System.Collections;
using System.Runtime.InteropServices;

using ASProxy;

using Bravenia.Utility;


namespace Bravenia.Logic.DiscPreview
{
	/// <summary>
	/// DiscPreview Logic: contents list, start of the preview and the menu tree
	/// </summary>
	public partial class DiscPreview
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pAuthoringServerProxy">Proxy of the authoring server</param>
		public DiscPreview(IAuthoringServerProxy pAuthoringServerProxy)
		{
			m_pAuthoringServerProxy = pAuthoringServerProxy;
			m_xmlReader = new XmlFileReader();
			m_xmlWriter = new XmlFileWriter();
		}

		/// <summary>
		/// Start Disc Preview: read the disc structure of the chosen contents list and build the tree
		/// </summary>
		/// <param name="errorId">Out,Wrong number</param>
		/// <param name="errorType">Out,Wrong type</param>
		/// <returns>True or false</returns>
		public virtual bool StartPreviewReady(ref uint errorId, ref DiscPreviewErrorType errorType)
		{
			errorType = DiscPreviewErrorType.Success;

			try
			{
				IPreviewProxy pPreview = GetPreviewProxy();
				if (null == pPreview)
				{
					errorType = DiscPreviewErrorType.ASGetPreviewInterface;
					return false;
				}

				string filePath = string.Empty;
				AuthoringServerResult asResult = pPreview.GetStructure(ref filePath);
				if (AuthoringServerResult.Success != asResult)
				{
					errorType = DiscPreviewErrorType.ASGetStructure;
					errorId = (uint)asResult;
					return false;
				}

				m_previewData = m_xmlReader.ReadXmlFile(filePath);
				if (null == m_previewData)
				{
					errorType = DiscPreviewErrorType.ReadXmlFile;
					return false;
				}

				m_ClickFlag = false;
				if (false == BuildupUIData())
				{
					errorType = DiscPreviewErrorType.DiscPreviewTreeData;
					return false;
				}
			}
			catch (System.Exception)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Set the contents list shown in the preview
		/// </summary>
		/// <param name="errorId">Out,Wrong number</param>
		/// <param name="errorType">Out,Wrong type</param>
		/// <param name="xmlFileType">Contents list to use</param>
		/// <returns>True or false</returns>
		public virtual bool SetContentsList(ref uint errorId, ref DiscPreviewErrorType errorType, XMLFILETYPE xmlFileType)
		{
			errorType = DiscPreviewErrorType.Success;

			try
			{
				IPreviewProxy pPreview = GetPreviewProxy();
				if (null == pPreview)
				{
					errorType = DiscPreviewErrorType.ASGetPreviewInterface;
					return false;
				}

				AuthoringServerResult asResult = pPreview.SetContentsList((uint)xmlFileType);
				if (AuthoringServerResult.Success != asResult)
				{
					errorType = DiscPreviewErrorType.ASSetContentsList;
					errorId = (uint)asResult;
					return false;
				}
			}
			catch (System.Exception)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Preview interface of the authoring server
		/// </summary>
		/// <returns>The preview interface, or null</returns>
		IPreviewProxy GetPreviewProxy()
		{
			if (null == m_pAuthoringServerProxy)
				return null;

			m_pImage = m_pAuthoringServerProxy.GetDiscImageProxyInterface();
			if (null == m_pImage)
				return null;

			return m_pImage.GetPreviewInterface();
		}

		/// <summary>
		/// Build the UI data. Outside click mode the menu tree is built anew from m_previewData; in
		/// click mode the sub options of m_pClickProjectData are added to m_pSubOptionList.
		/// </summary>
		/// <returns>True or false</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		bool BuildupUIData()
		{
			try
			{
				if (false == m_ClickFlag)
				{
					m_treeData = null;
					DiscPreviewTreeData treeData = new DiscPreviewTreeData();
					foreach (MenuFolder ElementMenu in m_previewData.menuFolderList)
					{
						if (false == treeData.AddMenuFolder(BuildupMenuFolder(ElementMenu)))
							return false;
					}
					m_treeData = treeData;
				}
				else
				{
					foreach (MenuFolder ElementMenu in m_pClickProjectData.menuFolderList)
					{
						m_MenuFolderImagePath = ElementMenu.imagePath;
						if (false == BuildupSubOptions(ElementMenu, null))
							return false;
					}
				}
			}
			catch (System.Exception)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Build the preview menu folder of a menu folder with its sub options and child folders
		/// </summary>
		/// <param name="ElementMenu">Menu folder</param>
		/// <returns>Preview menu folder</returns>
		DiscPreviewMenuFolder BuildupMenuFolder(MenuFolder ElementMenu)
		{
			DiscPreviewMenuFolder ElementDiscMenu = new DiscPreviewMenuFolder();
			ElementDiscMenu.MenuFolderID = ElementMenu.id;
			ElementDiscMenu.MenuFolderType = ElementMenu.type;
			ElementDiscMenu.MenuFolderCaption = ElementMenu.caption;
			ElementDiscMenu.MenuImagePath = ElementMenu.imagePath;
			ElementDiscMenu.PlaylistID = ElementMenu.playlistId;

			BuildupSubOptions(ElementMenu, ElementDiscMenu);

			if (null != ElementMenu.menuFolderList)
			{
				foreach (MenuFolder ElementChild in ElementMenu.menuFolderList)
				{
					ElementDiscMenu.AddMenuFolder(BuildupMenuFolder(ElementChild));
				}
			}
			return ElementDiscMenu;
		}

		/// <summary>
		/// Add the sub options of a menu folder and process their commands
		/// </summary>
		/// <param name="ElementMenu">Menu folder</param>
		/// <param name="ElementDiscMenu">Preview menu folder, null in click mode</param>
		/// <returns>True or false</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		bool BuildupSubOptions(MenuFolder ElementMenu, DiscPreviewMenuFolder ElementDiscMenu)
		{
			if (null == ElementMenu.subOptionList)
				return true;

			foreach (SubOption ElementSubOption in ElementMenu.subOptionList)
			{
				if (false == m_ClickFlag)
				{
					ElementDiscMenu.AddSubOption(ElementSubOption.caption);
				}
				else
				{
					DiscPreviewSubOption discPreviewSubOption = new DiscPreviewSubOption();
					discPreviewSubOption.Captions = ElementSubOption.caption;
					m_pSubOptionList.Add(discPreviewSubOption);
				}

				if (null == ElementSubOption.commandList)
					continue;

				foreach (Command ElementCmd in ElementSubOption.commandList)
				{
					// Outside click mode a command the menu folder cannot hold, such as an online
					// still, is left out and the tree goes on.
					if (false == AnalysisAndProcessPlayList(ElementCmd, ElementDiscMenu, ElementMenu) && m_ClickFlag)
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Match PlayList and Content
		/// </summary>
		/// <param name="playlistId">PlayList ID</param>
		/// <param name="contenMatch">Receives the content ids of the playlist</param>
		void MatchPlayListAndContent(int playlistId, ArrayList contenMatch)
		{
			contenMatch.Clear();
			if (null == m_previewData.playLists)
				return;

			foreach (PlayList ElementPlayList in m_previewData.playLists)
			{
				if (playlistId == ElementPlayList.playlistId && null != ElementPlayList.contentIdList)
					contenMatch.AddRange(ElementPlayList.contentIdList);
			}
		}

		/// <summary>
		/// Find the source path of a content in the content tray
		/// </summary>
		/// <param name="contentID">Content ID</param>
		/// <returns>Source path, or an empty string</returns>
		string FindContentPath(int contentID)
		{
			foreach (ContentsDef ElementContensDef in m_previewData.contentTray.contensDef)
			{
				if (contentID == ElementContensDef.contentID && null != ElementContensDef.source)
					return ElementContensDef.source.filePath;
			}
			return string.Empty;
		}
	}
}
