using System;

namespace Bravenia.Utility
{
    /// <summary>
    /// Writer paired with XmlFileReader. The preview writes no file, so it only disposes it.
    /// </summary>
    public class XmlFileWriter : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
