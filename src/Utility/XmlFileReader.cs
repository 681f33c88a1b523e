using System;
using System.IO;
using System.Xml.Serialization;

namespace Bravenia.Utility
{
    /// <summary>
    /// Reads a preview definition XML file.
    /// </summary>
    public class XmlFileReader : IDisposable
    {
        private readonly XmlSerializer m_serializer = new XmlSerializer(typeof(PreviewDefinition));

        /// <summary>
        /// Reads the preview definition from the XML file.
        /// </summary>
        /// <param name="filePath">Path of the XML file</param>
        /// <returns>The preview definition, or null when the file cannot be read</returns>
        public PreviewDefinition ReadXmlFile(string filePath)
        {
            try
            {
                using (FileStream stream = File.OpenRead(filePath))
                {
                    return (PreviewDefinition)m_serializer.Deserialize(stream);
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The reader keeps no file open between calls, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
