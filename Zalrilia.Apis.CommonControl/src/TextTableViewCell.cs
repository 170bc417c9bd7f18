/*
 * Holds one table cell: its text plus a border and an appearance style, which the constructor
 * creates. The properties are shown to the property grid, which can expand the cell. Border and
 * Appearance have no setters, so callers change those objects in place. The text constructor
 * chains to the parameterless one, so both objects exist before the text is stored.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;

namespace Zalrilia.Apis.CommonControl
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TextTableViewCell
    {
        private Border m_Border;
        private string m_Text;
        private AppearanceStyle m_Appearance;
        
        public TextTableViewCell()
        {
            m_Border = new Border();
            m_Appearance = new AppearanceStyle();
        }

        public TextTableViewCell(string text)
            : this()
        {
            m_Text = text;
        }

        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("获取边框")]
        public Border Border
        {
            get { return m_Border; }
        }

        [Localizable(true)]
        [Category("Appearance")]
        [Description("获取或设置文本")]
        [DefaultValue(null)]
        [Bindable(true)]
        public string Text
        {
            get
            {
                return m_Text;
            }
            set
            {
                m_Text = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("获取单元格外观样式")]
        [Category("Appearance")]
        public AppearanceStyle Appearance
        {
            get { return m_Appearance; }
        }

        public override string ToString()
        {
            // String concatenation treats a null text as empty, so a cell with no text prints
            // "{Text=}".
            return "{Text=" + m_Text + "}";
        }
    }
}
