/*
 * Pairs a BorderSides value, which selects the edges of a table cell that get a line, with the
 * color to draw those lines in. The property grid shows it as an expandable object.
 */
using System.ComponentModel;
using System.Drawing;

namespace Zalrilia.Apis.CommonControl
{
    /// <summary>
    /// 指定表格控件中边线的位置，易于组合
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Border
    {
        //使用枚举的那个是为了易于组合
        private BorderSides m_Sides;//边线
        private System.Drawing.Color m_Color;//颜色

        /// <summary>
        /// 获取或设置边线
        /// </summary>
        [Description("获取或设置边线")]
        [Category("Appearance")]
        [DefaultValue(BorderSides.None)]
        public BorderSides Sides
        {
            get { return m_Sides; }
            set { m_Sides = value; }
        }

        /// <summary>
        /// 获取或设置边框颜色
        /// </summary>
        [DefaultValue(typeof(Color), "")]
        [Description("获取或设置边框颜色")]
        [Category("Appearance")]
        public System.Drawing.Color Color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
        
        /// <summary>
        /// Border does not override Equals, so two borders with the same sides and color are still
        /// compared by reference.
        /// </summary>
        public override string ToString()
        {
            return "{Sides=" + this.m_Sides.ToString() + ",Color=" + this.m_Color + "}";
        }
    }
}
