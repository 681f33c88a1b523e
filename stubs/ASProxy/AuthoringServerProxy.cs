// Stand-in for the authoring server, a separate host program that is not part of this project.
// It serves the contents list files it is given, one per contents list type, and writes a
// menu folder's details file from the chosen list.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace ASProxy
{
    public class AuthoringServerProxy : IAuthoringServerProxy, IDiscImageProxy, IPreviewProxy
    {
        private readonly IDictionary<uint, string> m_contentsListFiles;
        private string m_contentsListFile;
        private readonly object m_lock = new object();
        /// <summary>Requests run one after another on this chain of worker tasks.</summary>
        private Task m_worker = Task.FromResult(0);
        /// <summary>Raised by a cancel; a request made before it does not report.</summary>
        private int m_generation;
        private int m_pendingCount;

        /// <param name="contentsListFiles">Contents list file per type (0 disc preview XML, 1 BD-J update XML)</param>
        public AuthoringServerProxy(IDictionary<uint, string> contentsListFiles)
        {
            m_contentsListFiles = contentsListFiles;
        }

        public IDiscImageProxy GetDiscImageProxyInterface()
        {
            return this;
        }

        public IPreviewProxy GetPreviewInterface()
        {
            return this;
        }

        public AuthoringServerResult SetContentsList(uint xmlFileType)
        {
            string filePath;
            if (!m_contentsListFiles.TryGetValue(xmlFileType, out filePath) || !File.Exists(filePath))
                return AuthoringServerResult.ContentsListNotFound;

            m_contentsListFile = filePath;
            return AuthoringServerResult.Success;
        }

        public AuthoringServerResult GetStructure(ref string filePath)
        {
            if (null == m_contentsListFile)
                return AuthoringServerResult.ContentsListNotSet;

            filePath = m_contentsListFile;
            return AuthoringServerResult.Success;
        }

        /// <summary>
        /// The details file holds just the asked menu folder, without its child folders, under the
        /// root element of the contents list.
        /// </summary>
        public AuthoringServerResult GetDetailsFile(uint menuFolderId, ref string filePath)
        {
            string contentsListFile = m_contentsListFile;
            if (null == contentsListFile)
                return AuthoringServerResult.ContentsListNotSet;

            try
            {
                XDocument structure = XDocument.Load(contentsListFile);
                XElement menuFolder = structure.Descendants("MenuFolder")
                    .FirstOrDefault(element => menuFolderId.ToString() == ((string)element.Element("id") ?? "").Trim());
                if (null == menuFolder)
                    return AuthoringServerResult.MenuFolderNotFound;

                XElement details = new XElement(menuFolder);
                details.Elements("menuFolderList").Remove();
                string detailsFile = Path.GetTempFileName();
                new XElement(structure.Root.Name, new XElement("menuFolderList", details)).Save(detailsFile);
                filePath = detailsFile;
                return AuthoringServerResult.Success;
            }
            catch (Exception)
            {
                return AuthoringServerResult.FileError;
            }
        }

        public AuthoringServerResult GetDetailsFileAsync(uint menuFolderId, IPreviewCallbackRef previewCallbackRef)
        {
            if (null == m_contentsListFile)
                return AuthoringServerResult.ContentsListNotSet;

            lock (m_lock)
            {
                int generation = m_generation;
                ++m_pendingCount;
                m_worker = m_worker.ContinueWith(previous => Report(generation, menuFolderId, previewCallbackRef));
            }
            return AuthoringServerResult.Success;
        }

        public AuthoringServerResult CancelGetDetailsFileAsyc()
        {
            lock (m_lock)
            {
                if (0 == m_pendingCount)
                    return AuthoringServerResult.NoPendingRequest;

                ++m_generation;
                m_pendingCount = 0;
            }
            return AuthoringServerResult.Success;
        }

        private void Report(int generation, uint menuFolderId, IPreviewCallbackRef previewCallbackRef)
        {
            string filePath = null;
            AuthoringServerResult result = GetDetailsFile(menuFolderId, ref filePath);
            lock (m_lock)
            {
                if (generation != m_generation)
                    return;
                --m_pendingCount;
            }
            previewCallbackRef.GetDetailsFileCompleted(result, filePath);
        }
    }
}
