/*
 * Represents one table row: a cell collection plus a height. The constructor creates the
 * collection empty, and since Cells has no setter, callers add and remove cells in place. Height
 * starts at -1 to match its DefaultValue(-1) attribute.
 */
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace Zalrilia.Apis.CommonControl
{
    public class TextTableViewRow
    {
        private Collection<TextTableViewCell> m_Cells;
        private int m_Height = -1;

        public TextTableViewRow()
        {
            m_Cells = new Collection<TextTableViewCell>();
        }

        [Category("Data")]
        [Description("获取单元格集合")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Collection<TextTableViewCell> Cells
        {
            get { return m_Cells; }
        }

        [Category("Appearance")]
        [Description("获取或设置行高")]
        [DefaultValue(-1)]
        [Bindable(true)]
        [Localizable(true)]
        public int Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        public override string ToString()
        {
            // Reports height and cell count, not the cell contents.
            return "{Height=" + m_Height + ",CellsCount=" + m_Cells.Count + "}";
        }
    }
}
