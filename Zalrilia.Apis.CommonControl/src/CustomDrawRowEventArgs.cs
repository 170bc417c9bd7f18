/*
 * Holds what a handler needs to draw one cell of a row: the source index, column, clip rectangle,
 * font, brush, string format and Graphics. Only this assembly can build it, through the internal
 * constructor. A handler may change ForeColor and then call DrawText, which paints the text with
 * the current brush color inside the bounds.
 */
using System;
using System.Drawing;
using System.Diagnostics;

namespace Zalrilia.Apis.CommonControl {
    /// <summary>
    /// 行自绘事件参数
    /// </summary>
    [DebuggerDisplay("[SourceIndex={SourceIndex}]")]
    public class CustomDrawRowEventArgs : EventArgs {
        Rectangle m_Bounds;
        public Rectangle ClipBounds {
            get { return m_Bounds; }
        }

        int m_SourceIndex;
        public int SourceIndex {
            get { return m_SourceIndex; }
        }

        FlowListViewColumn m_Column;
        public FlowListViewColumn Column {
            get { return m_Column; }
        }

        Font m_Font;
        public Font Font {
            get { return m_Font; }
        }

        SolidBrush m_Brush;
        StringFormat m_StringFormat;
        public Color ForeColor {
            get { return m_Brush.Color; }
            // This writes into the brush object the constructor received, so the caller's brush
            // keeps the new color after the handler returns.
            set { m_Brush.Color = value; }
        }
        public StringAlignment TextAlign {
            get { return m_StringFormat.Alignment; }
        }

        Graphics m_DrawHandle;
        public Graphics Graphics {
            get { return m_DrawHandle; }
        }

        internal CustomDrawRowEventArgs(int sourceIndex, FlowListViewColumn column, Font font, SolidBrush brush, StringFormat stringFormat, Rectangle bounds, Graphics graphics) {
            m_SourceIndex = sourceIndex;
            m_Bounds = bounds;
            m_Column = column;
            m_Font = font;
            m_Brush = brush;
            m_StringFormat = stringFormat;
            m_DrawHandle = graphics;
        }

        public void DrawText(string text) {
            // The text is laid out and clipped within ClipBounds using the given string format, so
            // set ForeColor before this call for it to take effect.
            m_DrawHandle.DrawString(text, m_Font, m_Brush, m_Bounds, m_StringFormat);
        }
    }
}
