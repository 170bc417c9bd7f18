/*
 * Describes one server endpoint by name, IP, port and an enabled flag. All four are set together
 * by the constructor and can be changed freely afterwards.
 */
namespace Zalrilia.Apis.CommBiz
{
    public class LinkerStatus
    {
        private string m_name;
        private string m_ip;
        private string m_port;
        private bool m_IsEnabled;

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public string Ip
        {
            get { return m_ip; }
            set { m_ip = value; }
        }

        public string Port
        {
            get { return m_port; }
            set { m_port = value; }
        }

        public bool IsEnabled
        {
            get { return m_IsEnabled; }
            set { m_IsEnabled = value; }
        }

        /// <summary>
        /// Values are stored exactly as given, including null; Port is a string, so no numeric
        /// range is checked.
        /// </summary>
        public LinkerStatus(string name, string ip, string port, bool IsEnabled)
        {
            m_name = name;
            m_ip = ip;
            m_port = port;
            m_IsEnabled = IsEnabled;
        }        
    }
}
