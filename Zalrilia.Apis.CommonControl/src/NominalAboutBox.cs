namespace Zalrilia.Apis.CommonControl
{
    /// <summary>
    /// 关于我们标称对象。
    /// </summary>
    public class NominalAboutBox
    {
        /// <summary>
        /// Set from the Enabled attribute, and false when the attribute cannot be parsed or the
        /// AboutBox element is absent.
        /// </summary>
        public bool Enabled
        {
            get;
            set;
        }
        /// <summary>
        /// 菜单条目。
        /// </summary>
        public string MenuItemText
        {
            get;
            set;
        }
        /// <summary>
        /// 窗体文本。
        /// </summary>
        public string Text
        {
            get;
            set;
        }
        /// <summary>
        /// 左侧logo。
        /// </summary>
        public string LeftImage
        {
            get;
            set;
        }
        /// <summary>
        /// 文本1。
        /// </summary>
        public string TextLine
        {
            get;
            set;
        }
        /// <summary>
        /// 文本2。
        /// </summary>
        public string TextLine2
        {
            get;
            set;
        }
        /// <summary>
        /// 文本3。
        /// </summary>
        public string TextLine3
        {
            get;
            set;
        }

        /// <summary>
        /// 文本4
        /// </summary>
        public string TextLine4
        {
            get;
            set;
        }
        /// <summary>
        /// 是否显示控件信息
        /// </summary>
        public bool DllShow {
            get;
            set;
        }

        /// <summary>
        /// 附加信息
        /// </summary>
        public string Description
        {
            get;
            set;
        }
    }
}
