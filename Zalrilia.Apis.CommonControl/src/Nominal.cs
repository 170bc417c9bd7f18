/*
 * Reads an XML settings file into read-only display and startup options. The internal Load method
 * walks the configuration element section by section and stores each value in a private field or
 * private-setter property, which the getters expose. Nothing is read until Load runs, so callers
 * must call it before relying on the properties. Until then, most properties return null or
 * defaults, and CurrentCulture falls back to the application culture. Load also creates the icon
 * and the login background bitmap, which Dispose releases.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
namespace Zalrilia.Apis.CommonControl
{
    /// <summary>
    /// 标称类。
    /// </summary>
    public sealed class Nominal : IDisposable
    {
        private Icon m_ApplicationIcon;

        /// <summary>
        /// 应用程序图标。
        /// </summary>
        public Icon ApplicationIcon
        {
            get { return m_ApplicationIcon; }
        }
        private CultureInfo m_CurrentCulture;

        /// <summary>
        /// 当前区域。
        /// </summary>
        public CultureInfo CurrentCulture
        {
            get
            {
                // m_CurrentCulture stays null before Load and when the configured name was
                // rejected, so the getter reports the application's culture rather than null.
                if (m_CurrentCulture == null)
                {
                    return Application.CurrentCulture;
                }
                return m_CurrentCulture;
            }
        }
        private Collection<CultureInfo> m_Cultures;

        /// <summary>
        /// 区域集。
        /// </summary>
        public Collection<CultureInfo> Cultures
        {
            get { return m_Cultures; }
        }

        private Color m_LoginFormTextColor;

        /// <summary>
        /// 登录窗体文本颜色。
        /// </summary>
        public Color LoginFormTextColor
        {
            get { return m_LoginFormTextColor; }
        }

        /// <summary>
        /// 导航菜单 关联按钮 显示位置 0：左边 1：右边 2：左右都有
        /// </summary>
        private int m_RelevanceVisible;

        public int RelevanceVisible
        {
            get { return m_RelevanceVisible; }
        }

        /// <summary>
        /// 登陆窗口控件移动部分
        /// </summary>
        private Point m_LoginPanelLocation;

        public Point LoginPanelLocation
        {
            get { return m_LoginPanelLocation; }
        }

        /// <summary>
        /// 登陆进度条位置
        /// </summary>
        private Point m_ProgressLocation;

        public Point ProgressLocation
        {
            get { return m_ProgressLocation; }
        }
        /// <summary>
        /// 登陆窗体文本。
        /// </summary>
        private string m_LogOnFormText;

        public string LogOnFormText
        {
            get { return m_LogOnFormText; }
        }

        private Image m_LogOnImage;

        /// <summary>
        /// 登陆窗体背景图片。
        /// </summary>
        public Image LogOnImage
        {
            get { return m_LogOnImage; }
        }
        private bool m_ShowDisclaimer;

        /// <summary>
        /// 是否显示风险声明。
        /// </summary>
        public bool ShowDisclaimer
        {
            get { return m_ShowDisclaimer; }
        }
        private bool m_ShowLanguage;

        /// <summary>
        /// 是否显示语言栏
        /// </summary>
        public bool ShowLanguage
        {
            get { return m_ShowLanguage; }
        }
        /// <summary>
        /// 是否显示最优服务器
        /// </summary>
        private bool m_ShowAutoChooseServer;

        public bool ShowAutoChooseServer
        {
            get { return m_ShowAutoChooseServer; }
        }
        /// <summary>
        /// 风险声明内容。
        /// </summary>
        private string m_DeclareContent;

        public string DeclareContent
        {
            get { return m_DeclareContent; }
        }
        /// <summary>
        /// 主窗体文本。
        /// </summary>
        private string m_MainFormText;

        public string MainFormText
        {
            get { return m_MainFormText; }
        }

        /// <summary>
        /// 克隆交易系统。
        /// </summary>
        public string TradeName
        {
            get;
            private set;
        }
        /// <summary>
        /// 克隆交易系统路径。
        /// </summary>
        public string TradeSystemPath
        {
            get;
            private set;
        }
        /// <summary>
        /// 主窗体首页。
        /// </summary>
        private NominalFirstPage m_FirstPage;

        public NominalFirstPage FirstPage
        {
            get { return m_FirstPage; }
        }
        /// <summary>
        /// 关于我们。
        /// </summary>
        public NominalAboutBox AboutBox
        {
            get;
            set;
        }
        /// <summary>
        /// 我们的网址
        /// </summary>
        private Uri webSite;
        public Uri WebSite
        {
            get { return webSite; }
        }

        /// <summary>
        /// 帮助的网址
        /// </summary>
        private Uri helpSite;

        public Uri HelpSite
        {
            get
            {
                return helpSite;
            }
        }

        /// <summary>
        /// 资讯配置节点
        /// </summary>
        public NewsConfig NewConfig
        {
            get;
            private set;
        }
      
        /// <summary>
        /// Requires the configuration root with Application, LoginForm and MainForm elements and
        /// the attributes read below; a missing required element or attribute throws
        /// NullReferenceException. doc.Load throws for a missing or malformed file. Fields are
        /// assigned in order, so a failure part way through leaves earlier values set and later
        /// ones at their previous state.
        /// </summary>
        internal void Load(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);

            //1.程序图标
            string icoPath = doc["configuration"]["Application"].Attributes["Icon"].Value;
            // A relative icon path resolves against the current working directory; when the file
            // is absent the icon stays null.
            if (File.Exists(icoPath))
            {
                m_ApplicationIcon = new Icon(icoPath);
            }
            
            //2.区域信息
            XmlNode cultures = doc["configuration"]["Application"]["Cultures"];
            string currentName = cultures.Attributes["Current"].Value;
            // An empty Current attribute selects the application's culture explicitly.
            if (string.IsNullOrEmpty(currentName))
            {
                m_CurrentCulture = Application.CurrentCulture;
            }
            else
            {
                // An unknown name raises CultureNotFoundException, which derives from
                // ArgumentException; it is swallowed, leaving m_CurrentCulture null on a first
                // load so the getter falls back.
                try
                {
                    m_CurrentCulture = new CultureInfo(currentName);
                }
                catch (ArgumentException ex)
                {
                }
            }
            // A fresh collection is created on every Load; it is filled from the Cultures children
            // further down, after the trade system section.
            m_Cultures = new Collection<CultureInfo>();
            //3.资金帐户
            XmlNode tradeSystem = doc["configuration"]["Application"]["TradeSystem"];
            int type = 0;
            // Type selects where the executable path comes from: 1 reads the registry, 2 takes
            // Path literally, and anything else or a non-number leaves the path empty.
            if (!int.TryParse(tradeSystem.Attributes["Type"].Value, out type))
            {
                type = 0;
            }
            string exePath = string.Empty;
            switch (type)
            {
                case 1:
                    //注册表路径
                    string regPath = tradeSystem.Attributes["Path"].Value;
                    string regName = string.Empty;
                    // Path holds a full registry key name, optionally followed by a comma and a
                    // value name. Splitting into at most two parts keeps later commas in the name,
                    // so "HKEY_CURRENT_USER\Software\Key,Dir,x" gives key
                    // "HKEY_CURRENT_USER\Software\Key" and name "Dir,x". Without a comma the name
                    // is empty, which reads the key's default value.
                    if (regPath.Contains(","))
                    {
                        string[] pathAndName = regPath.Split(new char[] { ',' }, 2);
                        regPath = pathAndName[0];
                        regName = pathAndName[1];
                    }
                    // GetValue returns the given string.Empty when the value is missing and null
                    // when the key does not exist; File.Exists treats both as absent.
                    exePath = (string)Registry.GetValue(regPath, regName, string.Empty);
                    break;
                case 2:
                    //相对或绝对
                    exePath = tradeSystem.Attributes["Path"].Value;
                    break;
                default:
                    break;
            }
            // TradeSystemPath is set only for an existing file and otherwise keeps its earlier
            // value, null after construction.
            if (File.Exists(exePath))
            {
                TradeSystemPath = exePath;
            }
            TradeName = tradeSystem.Attributes["Name"].Value;
            // Each child of Cultures must carry a Name attribute. An empty name is skipped and an
            // unknown one is swallowed by the ArgumentException handler, so only valid cultures
            // are added, in document order.
            foreach (XmlNode item in cultures.ChildNodes)
            {
                CultureInfo culture = null;
                try
                {
                    string name = item.Attributes["Name"].Value;
                    if (!string.IsNullOrEmpty(name))
                    {
                        culture = new CultureInfo(name);
                    }
                }
                catch (ArgumentException ex)
                {
                }
                if (culture != null)
                {
                    m_Cultures.Add(culture);
                }
            }
            //4.关于我们
            AboutBox = new NominalAboutBox();
            // AboutBox is always replaced by a new object; without an AboutBox element it keeps
            // its defaults, with Enabled and DllShow false and all texts null.
            XmlNode aboutBoxNode = doc["configuration"]["AboutBox"];
            if (aboutBoxNode != null)
            {
                bool enable = false;
                // bool.TryParse accepts only "true" or "false" in any letter case, ignoring
                // surrounding whitespace; anything else disables the box.
                if (!bool.TryParse(aboutBoxNode.Attributes["Enabled"].Value, out enable))
                {
                    enable = false;
                }
                AboutBox.Enabled = enable;
                AboutBox.MenuItemText = aboutBoxNode.Attributes["MenuItemText"].Value;
                AboutBox.Text = aboutBoxNode.Attributes["Text"].Value;
                AboutBox.LeftImage = aboutBoxNode.Attributes["LeftImage"].Value;
                // Inside AboutBox, the TextLine to TextLine4 child elements and Description are
                // required, each with the attribute read here.
                AboutBox.TextLine = aboutBoxNode["TextLine"].Attributes["Text"].Value;
                AboutBox.TextLine2 = aboutBoxNode["TextLine2"].Attributes["Text"].Value;
                AboutBox.TextLine3 = aboutBoxNode["TextLine3"].Attributes["Text"].Value;
                AboutBox.TextLine4 = aboutBoxNode["TextLine4"].Attributes["Text"].Value;
                AboutBox.Description = aboutBoxNode["Description"].InnerText;
                //增加关于控件和自定义信息的显示。
                bool isShow = true;
                // Unlike Enabled, an unparsable DllShow defaults to true, so it is false only when
                // the attribute parses as false.
                if (!bool.TryParse(aboutBoxNode["Description"].Attributes["DllShow"].Value, out isShow))
                {
                    isShow = true;
                }
                AboutBox.DllShow = isShow;
            }
            //5.登陆窗体
            m_LogOnFormText = doc["configuration"]["LoginForm"].Attributes["Text"].Value;
            string backImage = doc["configuration"]["LoginForm"].Attributes["BackImage"].Value;
            // The background bitmap is loaded only when the file exists, and Dispose releases it.
            if (File.Exists(backImage))
            {
                m_LogOnImage = new Bitmap(backImage);
            }
            string showDisclaimerString = doc["configuration"]["LoginForm"].Attributes["ShowDisclaimer"].Value;
            bool show = false;
            // A value that does not parse leaves m_ShowDisclaimer at its prior value, false on a
            // first load; the language and server flags below follow the same rule.
            if (bool.TryParse(showDisclaimerString, out show))
            {
                m_ShowDisclaimer = show;
            }
            //语言栏
            string showLanguageString = doc["configuration"]["LoginForm"].Attributes["ShowLanguage"].Value;
            bool showLanguage = false;
            if (bool.TryParse(showLanguageString, out showLanguage))
            {
                m_ShowLanguage = showLanguage;
            }
            //最优服务器
            string showAutoChoseServerString = doc["configuration"]["LoginForm"].Attributes["ShowAutoChooseServer"].Value;
            bool showAutoChoseServer = false;
            if (bool.TryParse(showAutoChoseServerString, out showAutoChoseServer))
            {
                m_ShowAutoChooseServer = showAutoChoseServer;
            }
            // The declaration comes from the DeclareContent child element's InnerText rather than
            // an attribute, concatenating the text of any nested nodes.
            m_DeclareContent = doc["configuration"]["LoginForm"]["DeclareContent"].InnerText;

            //6.主窗体
            m_MainFormText = doc["configuration"]["MainForm"].Attributes["Text"].Value;
            int page = 0;
            // The number is cast to NominalFirstPage without a range check, so "1" gives
            // (NominalFirstPage)1; a non-number keeps the previous page.
            if (int.TryParse(doc["configuration"]["MainForm"].Attributes["FirstPage"].Value, out page))
            {
                m_FirstPage = (NominalFirstPage)page;
            }

            string webPath = doc["configuration"]["MainForm"].Attributes["WebSite"].Value;
            // HelpSite is optional and checked for null, while WebSite must exist; the local
            // variable shadows the field, hence this.helpSite below.
            XmlNode helpSite = doc["configuration"]["MainForm"].Attributes["HelpSite"];
            if (helpSite != null)
            {
                // Only absolute, well-formed URIs are kept; a value without a scheme counts as
                // relative and leaves the Uri null.
                if (Uri.IsWellFormedUriString(helpSite.Value, UriKind.Absolute))
                {
                    this.helpSite = new Uri(helpSite.Value);
                }
            }
            if (Uri.IsWellFormedUriString(webPath, UriKind.Absolute))
            {
                webSite = new Uri(webPath);
            }
            //7.concise 登陆窗口位置处理
            PointConverter pointConver = new PointConverter();
            //登陆窗口控件移动位置
            string locString = doc["configuration"]["LoginForm"].Attributes["LoginPanelLocation"].Value;
            // PointConverter parses two comma-separated integers, so "120, 80" yields X 120 and Y
            // 80.
            m_LoginPanelLocation = (Point)pointConver.ConvertFromString(locString);

            //登陆进度条位置
            string proString = doc["configuration"]["LoginForm"].Attributes["ProgressLocation"].Value;
            m_ProgressLocation = (Point)pointConver.ConvertFromString(proString);

            //登录窗口文本颜色
            string colorString = doc["configuration"]["LoginForm"].Attributes["ForeColor"].Value;
            ColorConverter colorConver = new ColorConverter();
            // ColorConverter accepts known color names such as "White", hex forms such as
            // "#FF0000" and component lists such as "255, 0, 0".
            m_LoginFormTextColor = (Color)colorConver.ConvertFromString(colorString);

            //资讯配置节点
            XmlNode newsNode = doc["configuration"]["News"];
            // NewConfig is non-null after every successful Load, with empty commentary when there
            // is no News element.
            if (newsNode != null)
            {
                NewsConfig newsConfig = new NewsConfig();
                // Each News child needs Name and Commentary attributes. Only an item named
                // QuoteView with non-empty commentary is used, and a later QuoteView overrides an
                // earlier one.
                foreach (XmlNode newsItem in newsNode.ChildNodes)
                {
                    string name = newsItem.Attributes["Name"].Value.ToString();
                    if (!String.IsNullOrEmpty(name) && !String.IsNullOrEmpty(newsItem.Attributes["Commentary"].Value.ToString()))
                    {
                        switch (name)
                        {
                            case "QuoteView":
                                newsConfig.MemberCommentary = newsItem.Attributes["Commentary"].Value.ToString();
                                break;
                        }
                    }
                }
                this.NewConfig = newsConfig;
            }
            else
            {
                this.NewConfig = new NewsConfig();
            }

            //导航菜单中
            int visible = 0;
            // The RelevanceVisible element is optional; when it is absent or VisiblePosition does
            // not parse, the position is 0.
            if (doc["configuration"]["RelevanceVisible"]!=null)
            {
                if (!int.TryParse(doc["configuration"]["RelevanceVisible"].Attributes["VisiblePosition"].Value, out visible))
                {
                    visible = 0;
                }
                m_RelevanceVisible = visible;
            }
            // This assignment runs outside the branch, so a missing element resets the position to
            // 0 on every Load.
            m_RelevanceVisible = visible;
        }

        #region IDisposable 成员

        /// <summary>
        /// Releases only the GDI objects that Load created; the remaining fields hold managed
        /// values.
        /// </summary>
        public void Dispose()
        {
            if (m_ApplicationIcon != null)
            {
                m_ApplicationIcon.Dispose();
            }
            if (m_LogOnImage != null)
            {
                m_LogOnImage.Dispose();
            }
        }

        #endregion
    }
}
