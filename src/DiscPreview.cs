/*
 * Loads the preview details XML for one menu folder and turns it into the UI's sub-option and
 * command list, and optionally into content data on a Parts tree. The XML path comes either from
 * the authoring server's preview proxy or straight from the caller. Each entry point first
 * replaces m_pSubOptionList, then reads the XML, then calls BuildupUIData with m_ClickFlag set.
 * While the flag is set, the helper methods append commands, slide shows and content definitions
 * to the last sub option's last command instead of a DiscPreviewMenuFolder. Parts filling then
 * uses either the content tray in m_previewData (AnalysisParts) or the sub-option list just built
 * (AddParts).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;

using ASProxy;

using Bravenia.Logic.ProjectManagement;
using Bravenia.Utility;


namespace Bravenia.Logic.DiscPreview
{
	/// <summary>
	/// Disc format of the current preview. GetCurrentNodeInfo stores the caller's value in
	/// m_discType, while both GetCurrentNodeInfoAsync overloads always set BDJ.
	/// </summary>
	public enum DISCTYPE
	{
		DVD,

		BDMV,

		BDJ
	}

	/// <summary>
	/// DiscPreview Logic
	/// </summary>
	public partial class DiscPreview : IDiscPreview, IDisposable
	{
		const string m_cmdType = "PlaybackSlideShow";
		private readonly XmlFileReader m_xmlReader;
		private readonly XmlFileWriter m_xmlWriter;
		/// <summary>
		/// Create Tree data
		/// </summary>
		private DiscPreviewTreeData m_treeData;
		/// <summary>
		/// Preview player data
		/// </summary>
		private PreviewDefinition m_previewData;

		/// <summary>
		/// Holds the PreviewDefinition most recently read by GetCurrentNodeInfo or the string
		/// overload of GetCurrentNodeInfoAsync. It is assigned before the null check, so a failed
		/// read leaves it null.
		/// </summary>
		private PreviewDefinition m_pClickProjectData;
		private IAuthoringServerProxy m_pAuthoringServerProxy;
		private ProjectConverter m_pProjectData;		

		/// <summary>
		/// Result list handed back to callers. It is recreated on every synchronous node query, and
		/// its last entry is the target that the click-mode helpers write into.
		/// </summary>
		private ObservableCollection<DiscPreviewSubOption> m_pSubOptionList;
		/// <summary>
		/// True only between the start and end of BuildupUIData in the node queries. It switches
		/// AnalysisAndProcessPlayList and the content-definition step from the menu-folder object
		/// to m_pSubOptionList.
		/// </summary>
		private bool m_ClickFlag;
		/// <summary>
		/// Copied into the caller's ImagePath after BuildupUIData succeeds.
		/// </summary>
		private string m_MenuFolderImagePath;
		/// <summary>
		/// Content type names, compared case-sensitively against the trimmed type string of each
		/// content definition.
		/// </summary>
		const string m_movieType = "Movie";
		const string m_stillType = "Still";
		const string m_onlineStillType = "OnlineStill";
		/// <summary>
		/// Command type for which only the first non-null play content of a command is collected.
		/// </summary>
		const string m_SynchronizedPlay = "PlaybackSynchronizedPlay";

		IDiscImageProxy m_pImage;
		/// <summary>
		/// Set by each node query before any other work, so it reflects the last call even when
		/// that call failed.
		/// </summary>
		DISCTYPE m_discType;

		/// <summary>
		/// Get Preview Player information
		/// </summary>
		/// <returns>treeData instance</returns>
		public virtual DiscPreviewTreeData GetDiscPreviewTreeData()
		{
			return m_treeData;
		}

		/// <summary>
		/// Get current operating node information
		/// </summary>
		/// <param name="MenuFolderID">Menu Folder ID</param>
		/// <param name="ImagePath">Image Path</param>
		/// <param name="errorId">Out,Wrong number</param>
		/// <param name="errorType">Out,Wrong type</param>
		/// <param name="parts">Data is taken out as reference data at BD-J is simulated..</param>
		/// <returns>CommandList</returns>
		public virtual ObservableCollection<DiscPreviewSubOption> GetCurrentNodeInfo(uint MenuFolderID, ref string ImagePath, ref uint errorId, ref DiscPreviewErrorType errorType, ref Parts parts, DISCTYPE discType)
		{
			// Success is written first, so any early return other than the details-file failure
			// reports Success with a null result.
			errorType = DiscPreviewErrorType.Success;

			try
			{
				m_discType = discType;

				// The old list is disposed only if its runtime type implements IDisposable. A
				// fresh collection is created on both branches, so callers holding the previous
				// list keep a separate object.
				ObservableCollection<DiscPreviewSubOption> pSubOptionList = m_pSubOptionList;
				if (null != pSubOptionList)
				{
					IDisposable instance = pSubOptionList as IDisposable;
					if (instance != null)
						instance.Dispose();

					m_pSubOptionList = null;

					m_pSubOptionList = new ObservableCollection<DiscPreviewSubOption>();
				}
				else
				{
					m_pSubOptionList = new ObservableCollection<DiscPreviewSubOption>();
				}

				// The authoring server proxy is not null-checked here. A null proxy or interface
				// throws, and the catch turns that into a null return.
				IDiscImageProxy pImage = m_pAuthoringServerProxy.GetDiscImageProxyInterface();

				string filePath = string.Empty;

				// Acquisition Details file
				IPreviewProxy pPreview = pImage.GetPreviewInterface();

				// The server writes the details file path for this menu folder into filePath,
				// which then feeds the XML reader.
				AuthoringServerResult asResult = pPreview.GetDetailsFile(MenuFolderID, ref filePath);
				if (AuthoringServerResult.Success != asResult)
				{
					errorType = DiscPreviewErrorType.ASGetDetailsFile;
					// The raw AuthoringServerResult value is passed out as the error number, so
					// callers can tell server failures apart.
					errorId = (uint)asResult;
					return null;
				}

				PreviewDefinition previewData = m_xmlReader.ReadXmlFile(filePath);
				m_pClickProjectData = previewData;
				if (null == previewData)
					return null;

				// parts is replaced only when the caller passes a non-null reference, and its
				// play contents are then filled from the content tray. The first menu folder is
				// assumed to exist; if it does not, the catch returns null.
				if (null != parts)
				{
					parts = previewData.menuFolderList[0].parts;
					// AnalysisParts matches content IDs against the content tray in m_previewData,
					// not the previewData just read, and its result is ignored.
					AnalysisParts(parts);
				}

				// The flag must be set before BuildupUIData and cleared on both the failure and
				// success paths, so later calls outside a node query go back to menu-folder mode.
				m_ClickFlag = true;
				if (false == BuildupUIData())
				{
					m_ClickFlag = false;

					return null;
				}
				// ImagePath is only written on success. On any failure the caller's value is left
				// as it was.
				ImagePath = m_MenuFolderImagePath;
				m_ClickFlag = false;
			}
			catch (System.Exception)
			{
				// Any exception, including a missing first menu folder, yields null. errorType may
				// still read Success in that case.
				return null;
			}

			return m_pSubOptionList;
		}

		/// <summary>
		/// Get current operating node infomation
		/// </summary>
		/// <param name="strDetailsFile">Menu Details File</param>
		/// <param name="ImagePath">Image Path</param>
		/// <param name="parts">Data is taken out as reference data at BD-J is simulated</param>
		/// <returns>CommandList</returns>
		public virtual ObservableCollection<DiscPreviewSubOption> GetCurrentNodeInfoAsync(string strDetailsFile, ref string ImagePath, ref Parts parts)
		{
			try
			{
				// The same as GetCurrentNodeInfo, except that the details file path is supplied
				// directly and no server call is made.
				m_discType = DISCTYPE.BDJ;
				ObservableCollection<DiscPreviewSubOption> pSubOptionList = m_pSubOptionList;
				if (null != pSubOptionList)
				{
					IDisposable instance = pSubOptionList as IDisposable;
					if (instance != null)
						instance.Dispose();

					m_pSubOptionList = null;

					m_pSubOptionList = new ObservableCollection<DiscPreviewSubOption>();

				}
				else
				{
					m_pSubOptionList = new ObservableCollection<DiscPreviewSubOption>();
				}

				// No error type or number is reported here. A null read and a failed UI build both
				// show up only as a null return.
				PreviewDefinition previewData = m_xmlReader.ReadXmlFile(strDetailsFile);
				m_pClickProjectData = previewData;
				if (null == previewData)
					return null;

				if (null != parts)
					parts = previewData.menuFolderList[0].parts;

				m_ClickFlag = true;
				if (false == BuildupUIData())
				{
					m_ClickFlag = false;

					return null;
				}

				ImagePath = m_MenuFolderImagePath;

				m_ClickFlag = false;

				// The parts tree is filled from the freshly built sub-option list rather than from
				// the content tray. AddParts' result is not checked, so the list is returned even
				// if that step fails.
				AddParts(ref parts);
				return m_pSubOptionList;

			}
			catch (System.Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Get current operating node information (Async)
		/// </summary>
		/// <param name="MenuFolderID">Menu Folder ID</param>
		/// <param name="errorId">Out,Wrong number</param>
		/// <param name="errorType">Out,Wrong type</param>
		public virtual void GetCurrentNodeInfoAsync(uint MenuFolderID, ref uint errorId, ref DiscPreviewErrorType errorType, IPreviewCallbackRef previewCallbackRef)
		{
			try
			{
				// Only starts the details-file request. The callback reference is handed to the
				// preview proxy, and the result is not returned from this method.
				m_discType = DISCTYPE.BDJ;
				errorType = DiscPreviewErrorType.Success;

				// If the server proxy, the image proxy or the preview proxy is null, nothing is
				// requested and errorType stays Success.
				if (null != m_pAuthoringServerProxy)
				{
					IDiscImageProxy pImage = m_pAuthoringServerProxy.GetDiscImageProxyInterface();

					if (null != pImage)
					{
						IPreviewProxy pPreview = pImage.GetPreviewInterface();

						if (null != pPreview)
						{
							// A non-success result is reported through errorType and errorId.
							// Exceptions are swallowed, leaving errorType as Success.
							AuthoringServerResult asResult = pPreview.GetDetailsFileAsync(MenuFolderID, previewCallbackRef);
							if (AuthoringServerResult.Success != asResult)
							{
								errorType = DiscPreviewErrorType.ASGetDetailsFile;
								errorId = (uint)asResult;
							}
						}
					}
				}
			}
			catch (System.Exception)
			{

			}
			return;
		}

		/// <summary>
		/// Cancels the asynchronous get details file.
		/// </summary>
		/// <param name="errorId">Out,Wrong number</param>
		/// <param name="errorType">Out,Wrong type</param>
		public virtual void CancelGetDetailsFileAsyc(ref uint errorId, ref DiscPreviewErrorType errorType)
		{
			try
			{
				// Uses the same null-guard chain as the request. Cancel failures are reported with
				// the same ASGetDetailsFile error type as fetch failures.
				errorType = DiscPreviewErrorType.Success;

				if (null != m_pAuthoringServerProxy)
				{
					IDiscImageProxy pImage = m_pAuthoringServerProxy.GetDiscImageProxyInterface();

					if (null != pImage)
					{
						IPreviewProxy pPreview = pImage.GetPreviewInterface();

						if (null != pPreview)
						{
							AuthoringServerResult asResult = pPreview.CancelGetDetailsFileAsyc();
							if (AuthoringServerResult.Success != asResult)
							{
								errorType = DiscPreviewErrorType.ASGetDetailsFile;
								errorId = (uint)asResult;
							}
						}
					}
				}
			}
			catch (System.Exception)
			{

			}
			return;
		}

		#region MEMBER_FUNCTION

		/// <summary>
		/// Analysis and processing PlayList
		/// </summary>
		/// <param name="ElementCmd">Command</param>
		/// <param name="ElementDiscMenu">Preview menu folder</param>
		/// <param name="ElementMenu">Menu folder</param>
		/// <returns>True or false</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		bool AnalysisAndProcessPlayList(Command ElementCmd, DiscPreviewMenuFolder ElementDiscMenu, MenuFolder ElementMenu)
		{
			try
			{
				// Arguments are only null-checked in menu-folder mode. In click mode a null
				// ElementCmd throws and the catch returns false.
				if (false == m_ClickFlag)
				{
					if (null == ElementCmd || null == ElementDiscMenu || null == ElementMenu)
						return false;
				}

				// Two entries, command type then caption. The click-mode branch reads them back by
				// index 0 and 1.
				ArrayList playContent = new ArrayList();

				playContent.Add(ElementCmd.type);
				playContent.Add(ElementCmd.caption);

				// A flat list holding four values per play content: playlistId, from, count and
				// start. For example, two play contents on playlists 3 and 7 give eight entries,
				// with playlist IDs at index 0 and 4.
				ArrayList playListData = new ArrayList();

				if (null != ElementCmd.playContents)
				{
					int playContentsCount = ElementCmd.playContents.Count;
					for (int index = 0; index < playContentsCount; ++index)
					{
						Bravenia.Utility.PlayContents element_PlayContents = ElementCmd.playContents[index];

						if (null != element_PlayContents)
						{
							playListData.Add(element_PlayContents.playlistId);
							playListData.Add(element_PlayContents.from);
							playListData.Add(element_PlayContents.count);
							playListData.Add(element_PlayContents.start);

							// For a synchronized-play command, collection stops after the first
							// non-null play content, so at most four entries are added.
							if (ElementCmd.type == m_SynchronizedPlay)
							{
								break;
							}
						}
					}

					// The command is only recorded when playContents is non-null. A command with a
					// slide show but no play contents therefore has no command of its own in click
					// mode.
					if (false == m_ClickFlag)
					{
						if (false == ElementDiscMenu.AddOptionAndPlayContentsList(playContent, playListData))
							return false;
					}
					else
					{
						// The new command is appended to the last sub option, which must already
						// exist in m_pSubOptionList. With an empty list the index is -1, and the
						// catch returns false.
						var discPreviewCommand = new DiscPreviewCommand();

						if (null == discPreviewCommand)
							return false;

						discPreviewCommand.CommandType = Convert.ToString(playContent[0]);
						discPreviewCommand.CommandCaption = Convert.ToString(playContent[1]);

						if (false == discPreviewCommand.AddPlayContents(playListData))
							return false;

						int subOptionCount = m_pSubOptionList.Count;

						m_pSubOptionList[subOptionCount - 1].AddCommand(discPreviewCommand);
					}
				}
				// In click mode the slide show and its audio attach to the last command of the
				// last sub option, which is normally the command added just above.
				if (null != ElementCmd.slideShow)
				{
					// Acquisition SlideShow
					UInt64 playTime = (UInt64)ElementCmd.slideShow.playTime;
					bool useShuffle = ElementCmd.slideShow.useShuffle;

					if (false == m_ClickFlag)
					{
						if (false == ElementDiscMenu.AddOptionAndSliderShow(playTime, useShuffle))
							return false;
					}
					else
					{

						int lastSubOptionIndex = m_pSubOptionList.Count - 1;

						int nSubOptionCommCount = m_pSubOptionList[lastSubOptionIndex].CommandList.Count;

						m_pSubOptionList[lastSubOptionIndex].CommandList[nSubOptionCommCount - 1].AddSliderShow(playTime, useShuffle);
					}

					if (null != ElementCmd.slideShow.audioList)
					{
						int audioListCount = ElementCmd.slideShow.audioList.Count;
						for (int index = 0; index < audioListCount; ++index)
						{
							Audio element_Audio = ElementCmd.slideShow.audioList[index];
							// A null entry in the audio list aborts the whole play-list analysis
							// with false. Audio entries added before it stay in place.
							if (null == element_Audio)
								return false;

							// Add Audio
							string filepath = FindContentPath(element_Audio.contentID);

							bool bResAddAudio = false;

							if (false == m_ClickFlag)
							{
								bResAddAudio = ElementDiscMenu.AddAudioToSliderShow(element_Audio.contentID, (UInt64)element_Audio.inPointFrame, (UInt64)element_Audio.outPointFrame, filepath);
							}
							else
							{

								int lastSubOptionIndex = m_pSubOptionList.Count - 1;

								int nSubOptionCommCount = m_pSubOptionList[lastSubOptionIndex].CommandList.Count;

								bResAddAudio = m_pSubOptionList[lastSubOptionIndex].CommandList[nSubOptionCommCount - 1].AddAudioToSliderShow(element_Audio.contentID, (UInt64)element_Audio.inPointFrame, (UInt64)element_Audio.outPointFrame, filepath);
							}

							if (false == bResAddAudio)
								return false;
						}
					}
				}

				#region Element "Playcommand"(<playContents Type="[Thumbnail|Preview|Play]" playlistId="int" from="int" count="int" />
				/* Element "Element_Playcommand data analysis in a playList "*/
				{
					// Starts as true, so a play list with no matching content still succeeds.
					bool bResAddContenDef = true;
					int playListDataCount = playListData.Count;
					int contensDefCount = m_previewData.contentTray.contensDef.Count;
					// Must match the four values added per play content above, so that
					// playListIndex always lands on a playlistId.
					const int nDataCountPerPlayContent = 1 + 3;

					// For example, with eight entries the loop visits index 0 and 4 and passes
					// each playlistId to MatchPlayListAndContent.
					for (int playListIndex = 0; playListIndex < playListDataCount; playListIndex += nDataCountPerPlayContent)
					{
						ArrayList contenMatch = new ArrayList();
						// A new list per playlist, so content IDs from one playlist never carry
						// over to the next.
						MatchPlayListAndContent(Convert.ToInt32(playListData[playListIndex]), contenMatch);

						int contenMatchCount = contenMatch.Count;
						Collection<ContentsDef> ElementContensDef = m_previewData.contentTray.contensDef;

						for (int contentIndex = 0; contentIndex < contenMatchCount; ++contentIndex)
						{
							// For each content ID, only the first content-tray entry with an equal
							// contentID is used, because of the break below. Duplicate IDs in the
							// tray are never reached.
							for (int contenDefIndex = 0; contenDefIndex < contensDefCount; ++contenDefIndex)
							{
								// Content-Data
								if (Convert.ToInt32(contenMatch[contentIndex]) == ElementContensDef[contenDefIndex].contentID)
								{
									// Positional attributes read by AddContenDef: 0 content ID, 1
									// in frame, 2 file path or empty, 3 playlist ID, 4 out frame,
									// 5 rotate, then 6 to 8 service ID, playlist ID and index when
									// an online source exists. For example, content 12 on playlist
									// 3 with frames 0 to 300 and rotate 90 gives six entries.
									ArrayList contenAtt = new ArrayList();

									contenAtt.Add(contenMatch[contentIndex]);
									contenAtt.Add(ElementContensDef[contenDefIndex].inPointFrame);
									if (null != ElementContensDef[contenDefIndex].source)
									{
										contenAtt.Add(ElementContensDef[contenDefIndex].source.filePath);
									}
									else
									{
										contenAtt.Add(string.Empty);
									}
									contenAtt.Add(playListData[playListIndex]);
									contenAtt.Add(ElementContensDef[contenDefIndex].outPointFrame);
									contenAtt.Add(ElementContensDef[contenDefIndex].rotate);
									if (null != ElementContensDef[contenDefIndex].onlineSource)
									{
										contenAtt.Add(ElementContensDef[contenDefIndex].onlineSource.serviceId);
										contenAtt.Add(ElementContensDef[contenDefIndex].onlineSource.playListId);
										contenAtt.Add(ElementContensDef[contenDefIndex].onlineSource.index);
									}
									
									// Chapters
									ArrayList ChapterStartFrame = new ArrayList();
									// The three lists built below are parallel, one entry per
									// chapter in chapter order, and AddContenDef reads them with
									// the same index.
									if (null != ElementContensDef[contenDefIndex].chapterList &&
										null != ElementContensDef[contenDefIndex].chapterList.list)
									{
										int chapterCount = ElementContensDef[contenDefIndex].chapterList.list.Count;
										for (int chapterNo = 0; chapterNo < chapterCount; ++chapterNo)
										{
											ChapterStartFrame.Add(ElementContensDef[contenDefIndex].chapterList.list[chapterNo].startFrame);
										}
									}

									// MatchingId
									ArrayList ArrMatchingId = new ArrayList();
									if (null != ElementContensDef[contenDefIndex].chapterList &&
									    null != ElementContensDef[contenDefIndex].chapterList.list)
									{
										int matchingIdCount = ElementContensDef[contenDefIndex].chapterList.list.Count;

										for (int eleIndex = 0; eleIndex < matchingIdCount; eleIndex++)
										{
											ArrMatchingId.Add(ElementContensDef[contenDefIndex].chapterList.list[eleIndex].matchingId);
										}
									}

									// thumbnailFrame
									ArrayList ArrThumbnailFrame = new ArrayList();
									if (null != ElementContensDef[contenDefIndex].chapterList &&
										null != ElementContensDef[contenDefIndex].chapterList.list)
									{
										int thumbnailFrameCount = ElementContensDef[contenDefIndex].chapterList.list.Count;

										for (int eleIndex = 0; eleIndex < thumbnailFrameCount; eleIndex++)
										{
											ArrThumbnailFrame.Add(ElementContensDef[contenDefIndex].chapterList.list[eleIndex].thumbnailFrame);
										}
									}

									// The same attribute and chapter lists feed either the menu
									// folder or this class's own AddContenDef, depending on the
									// click flag.
									if (false == m_ClickFlag)
									{
										bResAddContenDef = ElementDiscMenu.AddContenDef(ElementContensDef[contenDefIndex].type, contenAtt, ChapterStartFrame, ArrMatchingId, ArrThumbnailFrame);
									}
									else
									{
										bResAddContenDef = AddContenDef(ElementContensDef[contenDefIndex].type, contenAtt, ChapterStartFrame, ArrMatchingId, ArrThumbnailFrame);
									}

									if (false == bResAddContenDef)
										return false;

									// Leaves the content-tray scan once the matching content has
									// been added.
									break;
								}
							} // contenMatchCount [END]
						} // MatchCount [END]
					} // playListDataCount [END]

				}
				#endregion
			}
			catch (System.Exception)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Add ContenDef
		/// </summary>
		/// <param name="Type">Content Type</param>
		/// <param name="Attributes">Attributes</param>
		/// <returns></returns>
		[return: MarshalAs(UnmanagedType.U1)]
		bool AddContenDef(string Type, ArrayList Attributes, ArrayList StartFrame, ArrayList matchingId, ArrayList thumbnailFrame)
		{
			try
			{
				// Because && binds tighter than ||, this rejects an unknown type or fewer than
				// three attributes. Either case returns false before anything is added.
				if (0 != string.Compare(m_movieType, Type.Trim()) && 0 != string.Compare(m_stillType, Type.Trim()) && 0 != string.Compare(m_onlineStillType, Type.Trim()) || 3 > Attributes.Count)
					return false;

				DiscPreviewContenDef DiscContenDef = null;

				int chapterCount = StartFrame.Count;

				// A movie gets one chapter per StartFrame entry. Its start frame is passed as a
				// string and its thumbnail frame as UInt64.
				if (0 == string.Compare(m_movieType, Type.Trim()))
				{
					DiscContenDef = new DiscPreviewMovie();
					if (null == DiscContenDef)
						return false;

					DiscPreviewChapterList ChapterList = new DiscPreviewChapterList();

					if (null == ChapterList)
						return false;

					ChapterList.ContentID = (uint)Convert.ToInt32(Attributes[0]);
					ChapterList.PlayListID = Convert.ToInt32(Attributes[3]);
					ChapterList.SourcePath = Convert.ToString(Attributes[2]);

					for (int attrIndex = 0; attrIndex < chapterCount; ++attrIndex)
					{
						DiscPreviewChapter chapter = new DiscPreviewChapter();

						if (null == chapter)
							return false;

						chapter.StartFrame = (uint)Convert.ToInt32(StartFrame[attrIndex]);
						chapter.MatchingId = Convert.ToInt32(matchingId[attrIndex]);
						chapter.ThumbnailFrame = Convert.ToUInt64(thumbnailFrame[attrIndex]);

						((DiscPreviewMovie)DiscContenDef).AddChapter(StartFrame[attrIndex].ToString(),
																	 Convert.ToInt32(matchingId[attrIndex]),
																	 (UInt64)Convert.ToInt64(thumbnailFrame[attrIndex]));
						ChapterList.AddChapter(chapter);
					}
				}
				// This is a separate if from the movie check, so a movie falls through both
				// branches below unchanged.
				if (0 == string.Compare(m_onlineStillType, Type.Trim()))
				{
					DiscContenDef = new DiscPrevieOnlineStill();

					// The online source is only set when the three extra attributes were appended,
					// which makes the list nine entries long.
					if (Attributes.Count > 6)
					{
						DiscPreviewOnlineSource DiscOnlSrc = new DiscPreviewOnlineSource();

						if (null != DiscOnlSrc)
						{
							DiscOnlSrc.serviceId = Convert.ToInt32(Attributes[6]);
							DiscOnlSrc.playListId = Convert.ToString(Attributes[7]);
							DiscOnlSrc.index = Convert.ToInt32(Attributes[8]);
							((DiscPrevieOnlineStill)DiscContenDef).onlineSource = DiscOnlSrc;
						}
					}
				}
				else if (0 == string.Compare(m_stillType, Type.Trim()))
				{
					DiscContenDef = new DiscPrevieStill();

					if (null == DiscContenDef)
						return false;

					((DiscPrevieStill)DiscContenDef).RotatePic = Convert.ToInt32(Attributes[5]);

				}

				// The shared fields come from attributes 0 to 4, so a still or a movie needs at
				// least five attributes. An index error is caught and returns false.
				DiscContenDef.ContenType = Type;
				DiscContenDef.ContentID = (uint)Convert.ToInt32(Attributes[0]);
				DiscContenDef.InPointFrame = (uint)Convert.ToInt32(Attributes[1]);
				DiscContenDef.SourcePath = Convert.ToString(Attributes[2]);
				DiscContenDef.ResidePlayListID = Convert.ToInt32(Attributes[3]);
				DiscContenDef.OutPointFrame = (uint)Convert.ToInt32(Attributes[4]);

				// The definition is added to the last command of the last sub option, keyed by its
				// playlist ID as a string.
				int lastSubOptionIndex = m_pSubOptionList.Count - 1;
				int nSubOptionCommCount = m_pSubOptionList[lastSubOptionIndex].CommandList.Count;
				m_pSubOptionList[lastSubOptionIndex].CommandList[nSubOptionCommCount - 1]
					.AddContenDef(DiscContenDef, Convert.ToString(Attributes[3]));
			}
			catch (System.Exception)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Parts unit playContent addition
		/// </summary>
		/// <param name="previewPlayContents">Preview play contents data</param>
		/// <param name="parts">Parts</param>
		/// <param name="CommandType">Command type</param>
		/// <returns>True/False</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		bool AddPartsPlayContents(PlayContents previewPlayContents, Parts parts, string CommandType)
		{
			try
			{
				// Only the first play content of the part's play command is matched, and content
				// is copied from the command's existing definitions rather than from the content
				// tray.
				if (null != parts.commandData && null != parts.commandData.playCommand && null != parts.commandData.playCommand.playContents)
				{
					Bravenia.Utility.PlayContents playContents = parts.commandData.playCommand.playContents[0];
					Collection<DiscPreviewContenDef> ArrContensDef = null;
					ArrayList contenMatch = new ArrayList();
					// Fills contenMatch with the content IDs that belong to this part's playlist.
					MatchPlayListAndContent(playContents.playlistId, contenMatch);

					int contenMatchCount = contenMatch.Count;
					
					for (int matchIndex = 0; matchIndex < contenMatchCount; ++matchIndex)
					{
						// Content-Data
						ArrContensDef = previewPlayContents.ContentDef;
						int contenDefCount = previewPlayContents.ContentDef.Count;
						
						for (int index = 0; index < contenDefCount; ++index)
						{
							// Matching compares the content ID as an int. The first matching
							// definition is converted and the scan for that ID stops.
							if (Convert.ToInt32(contenMatch[matchIndex]) == (int)ArrContensDef[index].ContentID)
							{
								Bravenia.Utility.PartsContenDef partsContenDef = null;
								{
									// Movie
									if (0 == string.Compare(m_movieType, ArrContensDef[index].ContenType.Trim()))
									{
										partsContenDef = new PartsContenDefMovie();
										if (null != ((DiscPreviewMovie)ArrContensDef[index]).ChaptersList)
										{
											int chapterCount = ((DiscPreviewMovie) ArrContensDef[index]).ChaptersList.Count;
											for (int chapterIndex = 0; chapterIndex < chapterCount; ++chapterIndex)
											{
												// Create Chapter
												((PartsContenDefMovie) partsContenDef).AddChapter(Convert.ToString(((DiscPreviewMovie) ArrContensDef[index]).ChaptersList[chapterIndex].StartFrame), 
													((DiscPreviewMovie) ArrContensDef[index]).ChaptersList[chapterIndex].MatchingId, 
													(Int64)((DiscPreviewMovie) ArrContensDef[index]).ChaptersList[chapterIndex].ThumbnailFrame);
											}
										}
									}
									// Not chained with else to the movie check, so a movie keeps
									// its PartsContenDefMovie. A type that matches none of the
									// three leaves partsContenDef null, the next assignment
									// throws, and the method returns false.
									if (0 == string.Compare(m_onlineStillType, ArrContensDef[index].ContenType.Trim()))
									{
										partsContenDef = new PartsContenDefOnlineStill();
										if (null != ((DiscPrevieOnlineStill)ArrContensDef[index]).onlineSource)
										{
											OnlineSource discPreviewOnlineSource = new OnlineSource();

											if (null != discPreviewOnlineSource)
											{
												discPreviewOnlineSource.serviceId = ((DiscPrevieOnlineStill)ArrContensDef[index]).onlineSource.serviceId;
												discPreviewOnlineSource.playListId = ((DiscPrevieOnlineStill)ArrContensDef[index]).onlineSource.playListId;
												discPreviewOnlineSource.index = ((DiscPrevieOnlineStill)ArrContensDef[index]).onlineSource.index;

												((PartsContenDefOnlineStill)partsContenDef).onlineSource = discPreviewOnlineSource;
											}
										}
									}
									// Still
									else if (0 == string.Compare(m_stillType, ArrContensDef[index].ContenType.Trim()))
									{
										partsContenDef = new PartsContenDefStill();
										((PartsContenDefStill)partsContenDef).RotatePic = ((DiscPrevieStill)ArrContensDef[index]).RotatePic;
									}
								}
								// The shared fields are copied unchanged, and the owning command's
								// type is stamped on every definition.
								partsContenDef.ContentID = ArrContensDef[index].ContentID;
								partsContenDef.ContenType = ArrContensDef[index].ContenType;
								partsContenDef.InPointFrame = ArrContensDef[index].InPointFrame;
								partsContenDef.OutPointFrame = ArrContensDef[index].OutPointFrame;
								partsContenDef.ResidePlayListID = ArrContensDef[index].ResidePlayListID;
								partsContenDef.SourcePath = ArrContensDef[index].SourcePath;
								partsContenDef.CommandType = CommandType;

								// If the part's play content has no partsContenDef list, nothing
								// is added for this ID.
								if (null == playContents.partsContenDef)
									break;

								playContents.partsContenDef.Add(partsContenDef);

								break;
							}
						}
					}
				}

				// Child parts are handled recursively against the same preview play contents, and
				// their results are ignored.
				if (null != parts.partsList)
				{
					foreach (Parts partsElement in parts.partsList)
					{
						AddPartsPlayContents(previewPlayContents, partsElement, CommandType);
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
		/// Parts unit Audio addition
		/// </summary>
		/// <param name="previewSlideShow">Preview SlideShow data</param>
		/// <param name="parts">Parts</param>
		/// <returns>True/False</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		bool AddPartsAudio(DiscPreviewSlideShowInfo previewSlideShow, Parts parts)
		{
			if (null == previewSlideShow)
				return false;
			try
			{
				// Audio values are copied by position: preview audio i overwrites path and frames
				// of the part's audio i. If the part has fewer entries, the index error is caught
				// and returns false.
				if (null != parts.commandData && null != parts.commandData.playCommand && null != parts.commandData.playCommand.slideShow)
				{
					SlideShowInformation partsSlideShow = parts.commandData.playCommand.slideShow;

					DiscPreviewAudio previewAudio = null;
					int audioCount = previewSlideShow.AudioList.Count;
					for (int index = 0; index < audioCount; ++index)
					{
						previewAudio = previewSlideShow.AudioList[index];
						partsSlideShow.audioList[index].ContentPath = previewAudio.ContentPath;
						partsSlideShow.audioList[index].inPointFrame = (Int64)previewAudio.InPointFrame;
						partsSlideShow.audioList[index].outPointFrame = (Int64)previewAudio.OutPointFrame;
					}
				}

				// Recursion reaches every nested part, so each part with a slide show receives the
				// same audio values.
				if (null != parts.partsList)
				{
					foreach (Parts partsElement in parts.partsList)
					{
						AddPartsAudio(previewSlideShow, partsElement);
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
		/// Add Parts
		/// </summary>
		/// <param name="parts">Parts data</param>
		/// <returns>True/False</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		bool AddParts(ref Parts parts)
		{
			// A missing list fails, while an empty list or a last sub option with no commands
			// returns true without touching parts.
			if (null == m_pSubOptionList)
				return false;

			try
			{
				int subOptionCount = m_pSubOptionList.Count;
				// Only the last sub option is used, matching where the click-mode helpers put
				// their commands.
				if (subOptionCount > 0)
				{
					int lastSubOptionIndex = subOptionCount - 1;
					if (null != m_pSubOptionList[lastSubOptionIndex].CommandList)
					{
						int nSubOptionCommCount = m_pSubOptionList[lastSubOptionIndex].CommandList.Count;
						if (nSubOptionCommCount > 0)
						{
							for (int commandIndex = 0; commandIndex < nSubOptionCommCount; ++commandIndex)
							{
								DiscPreviewCommand discSubCommand = m_pSubOptionList[lastSubOptionIndex].CommandList[commandIndex];

								PlayContents playContents = null;
								DiscPreviewSlideShowInfo sliderShow = null;
								if (null != discSubCommand)
								{
									// Each command's first play contents entry is used, and a
									// command with an empty list throws, which returns false.
									playContents = discSubCommand.PlayContentsList[0];

									string CommandType = discSubCommand.CommandType;
									// Results of both per-command calls are ignored, so a failure
									// on one command does not stop the others.
									AddPartsPlayContents(playContents, parts, CommandType);
									if (null != discSubCommand.SliderShowInfo)
									{
										sliderShow = discSubCommand.SliderShowInfo;

										AddPartsAudio(sliderShow, parts);
									}
								}
							}
						}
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
		/// Analysis the parts.
		/// </summary>
		/// <param name="parts">The parts.</param>
		/// <returns>
		/// True or false
		/// </returns>
		[return: MarshalAs(UnmanagedType.U1)]
		bool AnalysisParts(Parts parts)
		{
			if (null == parts)
			{
				return false;
			}

			try
			{
				// Created once per call and never cleared between play contents. Each iteration
				// matches against whatever MatchPlayListAndContent has left in it.
				var currentContentIds = new ArrayList();

				if (null != parts.commandData && null != parts.commandData.playCommand)
				{
					// Acquisition of the Audio data
					if (null != parts.commandData.playCommand.slideShow)
					{
						SlideShowInformation pSliderShow = parts.commandData.playCommand.slideShow;

						// Each audio entry's ContentPath is replaced by the path looked up from
						// its content ID, in place on the caller's parts object.
						int audiolistCount = parts.commandData.playCommand.slideShow.audioList.Count;

						for (int index = 0; index < audiolistCount; ++index)
						{
							pSliderShow.audioList[index].ContentPath =
								FindContentPath(parts.commandData.playCommand.slideShow.audioList[index].contentID);
						}
					}

					// Acquisition of the content data
					if (null != parts.commandData.playCommand.playContents)
					{
						int playContentsCount = parts.commandData.playCommand.playContents.Count;

						for (int elementIndex = 0; elementIndex < playContentsCount; ++elementIndex)
						{
							Bravenia.Utility.PlayContents element_PlayContents = parts.commandData.playCommand.playContents[elementIndex];

							MatchPlayListAndContent(element_PlayContents.playlistId, currentContentIds);

							// Initialize the ContensDef instance.
							PartsContenDef ElementPartsCntDef = null;

							// The count is taken after matching, so it covers every ID currently
							// in currentContentIds.
							int contenMatchCount = currentContentIds.Count;

							if (null != m_previewData.contentTray.contensDef)
							{
								int previewContentsCount = m_previewData.contentTray.contensDef.Count;
								Collection<ContentsDef> previewContents = m_previewData.contentTray.contensDef;

								for (int contentIndex = 0; contentIndex < contenMatchCount; ++contentIndex)
								{
									for (int previewContentIndex = 0; previewContentIndex < previewContentsCount;
										 ++previewContentIndex)
									{
										// Acquisition of the content data
										if (Convert.ToInt32(currentContentIds[contentIndex]) ==
											previewContents[previewContentIndex].contentID)
										{
											#region MOVIE
											{
												// Type == "Movie"
												if (0 ==
													string.Compare(m_movieType, previewContents[previewContentIndex].type.Trim()))
												{
													// The content create a new PartsContenDefMovie instance
													// Analyze MOVIE's information
													ElementPartsCntDef = new PartsContenDefMovie();

													if (null != previewContents[previewContentIndex].chapterList)
													{
														int chapterListCount =
															previewContents[previewContentIndex].chapterList.list.Count;

														for (int chapterIndex = 0;
															 chapterIndex < chapterListCount;
															 ++chapterIndex)
														{
															((PartsContenDefMovie)ElementPartsCntDef)
																.AddChapter(Convert.ToString(previewContents[previewContentIndex].chapterList.list[chapterIndex].startFrame),
																			previewContents[previewContentIndex].chapterList.list[chapterIndex].matchingId,
																			previewContents[previewContentIndex].chapterList.list[chapterIndex].thumbnailFrame);
														}
													}
												}
												// Type == "Still"
												if (0 == string.Compare(m_stillType, previewContents[previewContentIndex].type.Trim()))
												{
													// Types other than Movie, Still and OnlineStill leave
													// ElementPartsCntDef null. The property assignments
													// below then throw, and the method returns false for
													// this part.
													ElementPartsCntDef = new PartsContenDefStill();
													((PartsContenDefStill)ElementPartsCntDef).RotatePic = previewContents[previewContentIndex].rotate;
												}
												// Type == "OnlineStill"
												if (0 == string.Compare(m_onlineStillType, previewContents[previewContentIndex].type.Trim()))
												{
													ElementPartsCntDef = new PartsContenDefOnlineStill();
													((PartsContenDefOnlineStill)ElementPartsCntDef).onlineSource = previewContents[previewContentIndex].onlineSource;
												}
											}
											#endregion
											{
												// Conversion of the required parameters.
												ElementPartsCntDef.ContentID = (uint)Convert.ToInt32(currentContentIds[contentIndex]);
												// Frames are cast to uint, and the type is stored
												// trimmed, unlike AddPartsPlayContents, which copies
												// the type as it stands.
												ElementPartsCntDef.InPointFrame = (uint)previewContents[previewContentIndex].inPointFrame;
												ElementPartsCntDef.OutPointFrame = (uint)previewContents[previewContentIndex].outPointFrame;
												ElementPartsCntDef.ContenType = previewContents[previewContentIndex].type.Trim();
												ElementPartsCntDef.CommandType = parts.commandData.playCommand.type;
												// Getting the source path.
												if (null != previewContents[previewContentIndex].source)
												{
													ElementPartsCntDef.SourcePath = previewContents[previewContentIndex].source.filePath;
												}
												else
												{
													ElementPartsCntDef.SourcePath = string.Empty;
												}

												// Stop if the partsContenDef list of PlayContents is not assigned
												if (null == element_PlayContents.partsContenDef)
													break;

												// Added to partsContenDef.
												element_PlayContents.partsContenDef.Add(ElementPartsCntDef);

												break;
											}
										}
									} // previewContentsCount [END]
								} // contenMatchCount [END]
							} // null != m_previewData.contentTray.contensDef [END]

						}
					}// if (null != parts.commandData.playCommand.playContents) [End
				}

				if (null != parts.partsList)
				{
					// Child results are not checked.
					foreach (Parts element_Parts in parts.partsList)
					{
						AnalysisParts(element_Parts);
					}
				}
			}
			catch (System.Exception)
			{
				return false;
			}

			return true;
		}

		#endregion

		public void ea()
		{
		}


		/// <summary>
		/// Disposes the XML writer first. The finally block makes sure the reader is disposed even
		/// if the writer's Dispose throws. Nothing is released when disposing is false.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.m_xmlWriter.Dispose();
				}
				finally
				{
					this.m_xmlReader.Dispose();
				}
			}
		}

		/// <summary>
		/// Disposes managed resources and stops any finalizer from running for this instance.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
