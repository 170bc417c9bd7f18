/*
 * Loads an AutoUpdater XML file, reading the application version and the updater URL. It keeps the
 * document and the file name so that Save can write a changed Url back to the same file. Save
 * depends on the state that Load keeps, so Load must run first.
 */
using System;
using System.Xml;

namespace Zalrilia.Apis.CommonControl
{
    public class UpdateInfo
    {
        private XmlDocument document;
        private string m_FileName;

        private Version m_Version;
        private Uri m_Url;

        public Version Version
        {
            get { return m_Version; }
        }

        public Uri Url
        {
            get { return m_Url; }
            set { m_Url = value; }
        }

        internal void Load(string fileName)
        {
            document = new XmlDocument();
            document.XmlResolver = null;
            document.Load(fileName);
            string versionText = document["AutoUpdater"]["Application"]["Version"].InnerText;
            m_Version = new Version(versionText);

            if (!Uri.TryCreate(document["AutoUpdater"]["Updater"]["Url"].InnerText, UriKind.RelativeOrAbsolute, out m_Url))
            {
                m_Url = null;
            }

            m_FileName = fileName;
        }

        internal void Save()
        {
            // Concatenating onto string.Empty turns a null Url into empty element text.
            document["AutoUpdater"]["Updater"]["Url"].InnerText = string.Empty + m_Url;
            document.Save(m_FileName);
        }
    }
}
