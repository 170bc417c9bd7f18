/*
 * Describes one column: a header cell, a style for the whole column and a width. The header holds
 * the column name and is centered both ways. The column style is centered only vertically. The
 * constructors chain from (name, width) to (name) to the parameterless one, so the header and the
 * style always exist before the name or width is applied.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Zalrilia.Apis.CommonControl
{
    public class TextTableViewColumn
    {
        private TextTableViewCell m_Header;
        private AppearanceStyle m_Appearance;
        /// <summary>
        /// Starts at -1 to match the DefaultValue(-1) attribute, so the designer treats -1 as
        /// unchanged and does not serialize it.
        /// </summary>
        private int m_Width = -1;

        public TextTableViewColumn()
        {
            m_Header = new TextTableViewCell();
            m_Header.Appearance.VAlignment = StringAlignment.Center;
            m_Header.Appearance.HAlignment = StringAlignment.Center;
            m_Appearance = new AppearanceStyle();
            // Horizontal alignment is left at whatever AppearanceStyle sets by default.
            m_Appearance.VAlignment = StringAlignment.Center;
        }

        public TextTableViewColumn(string columnName)
            : this()
        {
            m_Header.Text = columnName;
        }

        public TextTableViewColumn(string columnName, int width)
            : this(columnName)
        {
            m_Width = width;
        }

        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("获取列的头部")]
        public TextTableViewCell Header
        {
            get { return m_Header; }
        }

        [Category("Appearance")]
        [Localizable(true)]
        [Description("获取或设置列的宽度")]
        [DefaultValue(-1)]
        [Bindable(true)]
        public int Width
        {
            get
            {
                return m_Width;
            }
            set
            {
                m_Width = value;
            }
        }

        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("获取列的外观样式")]
        public AppearanceStyle Appearance
        {
            get { return m_Appearance; }
        }

        public override string ToString()
        {
            // The column's name is its header text, so renaming means setting Header.Text.
            return "{Name=" + m_Header.Text + "}";
        }
    }
}
