using System.Drawing;

namespace Zalrilia.Apis.CommonControl
{
    /// <summary>
    /// 报价颜色类。
    /// </summary>
    public class PriceColor
    {
        /// <summary>
        /// All five colours are fixed at construction and have no setters, so a changed colour
        /// scheme needs a new PriceColor instance.
        /// </summary>
        private Color m_Normal, m_Up, m_Down, m_Sustained, m_HotTrack;

        /// <summary>
        /// 普通颜色。
        /// </summary>
        public Color Normal
        {
            get { return m_Normal; }
        }
        /// <summary>
        /// 红色。
        /// </summary>
        public Color Up
        {
            get { return m_Up; }
        }
        /// <summary>
        /// 绿色
        /// </summary>
        public Color Down
        {
            get { return m_Down; }
        }
        /// <summary>
        /// 不变颜色。
        /// </summary>
        public Color Sustained
        {
            get { return m_Sustained; }
        }
        /// <summary>
        /// 热点颜色。
        /// </summary>
        public Color HotTrack
        {
            get { return m_HotTrack; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="normal">普通颜色</param>
        /// <param name="up">红色</param>
        /// <param name="down">绿色。</param>
        /// <param name="sustained">不变颜色。</param>
        /// <param name="hot">热点。</param>
        public PriceColor(Color normal, Color up, Color down, Color sustained, Color hot)
        {
            // The constructor does not check its arguments, so default or repeated colours are
            // stored as given.
            m_Normal = normal;
            m_Up = up;
            m_Down = down;
            m_Sustained = sustained;
            m_HotTrack = hot;
        }
    }
}
