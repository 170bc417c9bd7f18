/*
 * Holds the settings used to draw a table cell's text: background and foreground color, font,
 * trimming, hotkey prefix, horizontal and vertical alignment, and word wrap. One shared, lazily
 * created instance serves as the default style. Clone gives callers a separate copy. Equals and
 * GetHashCode use the same eight values, so equal styles hash alike and can serve as dictionary
 * keys. The property attributes tell the designer how to show each value and what counts as
 * unchanged, and the ExpandableObjectConverter lets the property grid expand a style into its
 * parts.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.ComponentModel;

namespace Zalrilia.Apis.CommonControl
{
    /// <summary>
    /// 表示表格控件中单元格的外观样式
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class AppearanceStyle : ICloneable,IEquatable<AppearanceStyle>
    {
        //默认实例
        private static AppearanceStyle defaultStyle = null;

        //单元颜色
        private System.Drawing.Color m_BackColor;

        //前景色
        private System.Drawing.Color m_ForeColor;

        //字体
        private System.Drawing.Font m_Font;

        //省略符
        private StringTrimming m_Trimming = StringTrimming.EllipsisCharacter;

        //热键前缀显示样式
        private HotkeyPrefix m_HotkeyPrefix;

        //横向对齐方式：左，中，右
        private StringAlignment m_HAlignment;

        //纵向对齐方式：上，中，下
        private StringAlignment m_VAlignment;


        //文字是否转行
        private bool m_WordWrap;

        /// <summary>
        /// 获取系统默认的单元样式
        /// </summary>
        public static AppearanceStyle DefaultAppearance
        {
            // Returns the same shared object on every call, so a property set through
            // DefaultAppearance is seen by every later caller. Callers that need their own style
            // should Clone it.
            get { return GetDefault();}
        }

        /// <summary>
        /// Creates the shared instance on the first request and returns that same instance from
        /// then on.
        /// </summary>
        private static AppearanceStyle GetDefault()
        {
            if (defaultStyle == null)
            {
                defaultStyle = new AppearanceStyle();
            }
            return defaultStyle;
        }

        /// <summary>
        /// A new style has Color.Empty for both colors, no font, EllipsisCharacter trimming,
        /// HotkeyPrefix.None, Near alignment both ways and no wrapping. These match the
        /// DefaultValue attributes, which the designer uses to decide what to reset and what to
        /// serialize.
        /// </summary>
        public AppearanceStyle()
        {
        }

        /// <summary>
        /// 获取或设置背景色
        /// </summary>
        [Category("Appearance")]
        [Description("获取或设置背景色")]
        [DefaultValue(typeof(Color), "")]
        public System.Drawing.Color BackColor
        {
            get { return m_BackColor; }
            set { m_BackColor = value; }
        }

        /// <summary>
        /// 获取或设置前景色
        /// </summary>
        [DefaultValue(typeof(Color), "")]
        [Category("Appearance")]
        [Description("获取或设置前景色")]
        public System.Drawing.Color ForeColor
        {
            get { return m_ForeColor; }
            set { m_ForeColor = value; }
        }

        /// <summary>
        /// 获取或设置字体
        /// </summary>
        [AmbientValue(""),DefaultValue(typeof(Font), "")]
        [Bindable(true)]
        [Localizable(true)]
        [Description("获取或设置字体")]
        [Category("Appearance")]
        public System.Drawing.Font Font
        {
            get { return m_Font; }
            // Null is allowed here. Equals and GetHashCode both handle a missing font.
            set {m_Font = value; }
        }

        /// <summary>
        /// 获取或设置文本省略方式
        /// </summary>
        [Category("Appearance")]
        [Description("获取或设置文本省略方式")]
        [DefaultValue(StringTrimming.EllipsisCharacter)]
        public System.Drawing.StringTrimming Trimming
        {
            get { return m_Trimming; }
            set { m_Trimming = value; }
        }

        /// <summary>
        /// 获取或设置热键前缀显示方式
        /// </summary>
        [Category("Appearance")]
        [Description("获取或设置热键前缀显示方式")]
        [DefaultValue(HotkeyPrefix.None)]
        public System.Drawing.Text.HotkeyPrefix HotkeyPrefix
        {
            get { return m_HotkeyPrefix; }
            set { m_HotkeyPrefix = value; }
        }

        /// <summary>
        /// 获取或设置横向对齐方式
        /// </summary>
        [Description("获取或设置横向对齐方式")]
        [DefaultValue(StringAlignment.Near)]
        [Category("Appearance")]
        public System.Drawing.StringAlignment HAlignment
        {
            get { return m_HAlignment; }
            set { m_HAlignment = value; }
        }
        /// <summary>
        /// 获取或设置纵向对齐方式
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(StringAlignment.Near)]
        [Description("获取或设置纵向对齐方式")]
        public System.Drawing.StringAlignment VAlignment
        {
            get { return m_VAlignment; }
            set { m_VAlignment = value; }
        }
        /// <summary>
        /// 获取或设置文字是否转行
        /// </summary>
        [Description("获取或设置文字是否转行")]
        [DefaultValue(false)]
        [Category("Appearance")]
        public bool WordWrap
        {
            get { return m_WordWrap; }
            set { m_WordWrap = value; }
        }
       

        /// <summary>
        /// 复制当前单元格原型
        /// </summary>
        /// <returns>返回当前单元格原型的副本</returns>
        public object Clone()
        {
            // Copies all eight values. Font is a reference type, so the copy and the original
            // point to the same Font object rather than to two fonts.
            AppearanceStyle newStyle = new AppearanceStyle();
            newStyle.BackColor = this.m_BackColor;
            newStyle.Font = this.m_Font;
            newStyle.ForeColor = this.m_ForeColor;
            newStyle.HAlignment = this.m_HAlignment;
            newStyle.HotkeyPrefix = this.m_HotkeyPrefix;
            newStyle.Trimming = this.m_Trimming;
            newStyle.VAlignment = this.m_VAlignment;
            newStyle.WordWrap = this.m_WordWrap;
            return newStyle;
        }

        /// <summary>
        /// The as cast also accepts instances of derived types. Null, or an object of any other
        /// type, gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj != null)
            {
                AppearanceStyle other = obj as AppearanceStyle;
                if (other != null)
                {
                    return this.Equals(other);
                }
            }
            return false;

        }
        #region IEquatable<Style> 成员

        public bool Equals(AppearanceStyle other)
        {
            if (other != null)
            {
                // Every field is checked even after a mismatch is found, and result stays true
                // only when all eight values match.
                bool result = true;
                if (!this.m_BackColor.Equals(other.BackColor))
                {
                    result = false;
                }
                // A null font matches only a null font.
                if (!object.Equals(this.m_Font, other.Font))
                {
                    result = false;
                }
                if (!this.m_ForeColor.Equals(other.ForeColor))
                {
                    result = false;
                }
                if (!this.m_HAlignment.Equals(other.HAlignment))
                {
                    result = false;
                }
                if (!this.m_HotkeyPrefix.Equals(other.HotkeyPrefix))
                {
                    result = false;
                }
                if (!this.m_Trimming.Equals(other.Trimming))
                {
                    result = false;
                }
                if (!this.m_VAlignment.Equals(other.VAlignment))
                {
                    result = false;
                }
                if (!this.m_WordWrap.Equals(other.WordWrap))
                {
                    result = false;
                }
                return result;
            }
            return false;
        }

        #endregion

        /// <summary>
        /// The sum may overflow and wrap, which is harmless in the default unchecked context. Font
        /// adds its hash, or 0 when null.
        /// </summary>
        public override int GetHashCode()
        {
            int font = 0;
            if (this.m_Font != null)
            {
                font = this.m_Font.GetHashCode();
            }
            // Adding the parts ignores their order. A style with BackColor Red and ForeColor Blue
            // hashes the same as one with the colors swapped, but Equals still tells the two
            // apart.
            return this.m_BackColor.ToArgb() + this.m_ForeColor.ToArgb() + this.m_WordWrap.GetHashCode() + this.m_HAlignment.GetHashCode()
                + this.m_Trimming.GetHashCode() + this.m_VAlignment.GetHashCode() + this.m_HotkeyPrefix.GetHashCode() + font;
        }

        /// <summary>
        /// Font, trimming and hotkey prefix are not printed, so two styles that differ only in
        /// those values give the same text.
        /// </summary>
        public override string ToString()
        {
            return "{B="+this.m_BackColor+",F="+this.m_ForeColor+",H="+this.m_HAlignment
                +",V="+this.m_VAlignment+",W="+this.m_WordWrap+"}";
        }
    }
}
