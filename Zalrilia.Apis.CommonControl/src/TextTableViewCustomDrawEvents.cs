/*
 * Provides the event data for custom drawing: one type for a cell and one for a row. Each carries
 * where the target sits, the target object, the Graphics to draw with and the clip rectangle. Both
 * derive from HandledEventArgs, so a handler can set Handled to report that it did the drawing
 * itself. Every value is fixed by the constructor and read-only afterwards.
 */
using System.ComponentModel;
using System.Drawing;

namespace Zalrilia.Apis.CommonControl
{
    /// <summary>
    /// A cell is located by both a column index and a row index, and the cell object comes with
    /// them, so a handler need not look it up.
    /// </summary>
    public class TextTableViewCustomDrawCellEventArgs : HandledEventArgs
    {
        private int m_ColumnIndex;
        private int m_RowIndex;
        private TextTableViewCell m_Cell;
        private Graphics m_Graphics;
        /// <summary>
        /// Float coordinates, matching the RectangleF overloads of the Graphics drawing methods.
        /// </summary>
        private RectangleF m_ClipBound;

        public int ColumnIndex
        {
            get { return m_ColumnIndex; }
        }

        public int RowIndex
        {
            get { return m_RowIndex; }
        }

        public TextTableViewCell Cell
        {
            get { return m_Cell; }
        }

        public Graphics Graphics
        {
            get { return m_Graphics; }
        }

        public RectangleF ClipBound
        {
            get { return m_ClipBound; }
        }

        /// <summary>
        /// Stores the Graphics as given; these args neither create nor dispose it.
        /// </summary>
        public TextTableViewCustomDrawCellEventArgs(int columnIndex, int rowIndex, TextTableViewCell cell,
            Graphics graphics, RectangleF clipBound)
        {
            m_ColumnIndex = columnIndex;
            m_RowIndex = rowIndex;
            m_Cell = cell;
            m_ClipBound = clipBound;
            m_Graphics = graphics;
        }
    }

    /// <summary>
    /// Row drawing carries no column index, because it covers the whole row.
    /// </summary>
    public class TextTableViewCustomDrawRowEventArgs : HandledEventArgs
    {
        private int m_RowIndex;
        private TextTableViewRow m_Row;
        private Graphics m_Graphics;
        private RectangleF m_ClipBound;

        public int RowIndex
        {
            get { return m_RowIndex; }
        }

        public TextTableViewRow Row
        {
            get { return m_Row; }
        }

        public Graphics Graphics
        {
            get { return m_Graphics; }
        }

        public RectangleF ClipBound
        {
            get { return m_ClipBound; }
        }

        public TextTableViewCustomDrawRowEventArgs(int rowIndex, TextTableViewRow row, Graphics graphics,
            RectangleF clipBound)
        {
            m_Row = row;
            m_RowIndex = rowIndex;
            m_ClipBound = clipBound;
            m_Graphics = graphics;
        }
    }
}
