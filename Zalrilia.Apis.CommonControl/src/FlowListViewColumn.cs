/*
 * Describes one column of a flow list view: header text, width, alignment, color, font,
 * data-source field name and an attached tag. Width rejects non-positive values, and ToString
 * shows Name when one is set.
 */
using System.ComponentModel;
using System.Drawing;

namespace Zalrilia.Apis.CommonControl {
	[System.Diagnostics.DebuggerDisplay("[{Text}:Width={Width}]")]
	public class FlowListViewColumn {
		public FlowListViewColumn() {}

		#region 属性...

		[Description("获取或设置列头的文本")]
		public string Text {
			get;
			set;
		}

		[DefaultValue(null)]
		[Description("获取或设置对象所携带的数据")]
		public object Tag {
			get;
			set;
		}

		int m_Width = 60;

		[Description("获取或设置列的宽度")]
		[DefaultValue(60)]
		public int Width {
			get { return m_Width; }
			set {
				// Zero or negative values are ignored, so assigning -5 to a new column keeps its
				// width at 60.
				if (value > 0) {
					m_Width = value;
				}
			}
		}

		[Description("获取或设置文本的对齐方向")]
		[DefaultValue(StringAlignment.Near)]
		public StringAlignment TextAlign {
			get;
			set;
		}

		Color m_ForeColor;

		public Color ForeColor {
			get { return m_ForeColor; }
			set { m_ForeColor = value; }
		}

		Font m_Font = null;

		[Description("获取或设置此列的字体")]
		[DefaultValue(null)]
		[AmbientValue(null)]
		public Font Font {
			get { return m_Font; }
			set {
				m_Font = value;
			}
		}

		[Browsable(false)]
		public string Name {
			get;
			set;
		}

		[Description("获取或设置列关联的数据源字段")]
		[DefaultValue(null)]
		public string FieldName {
			get;
			set;
		}
		#endregion

		public override string ToString() {
			if (!string.IsNullOrEmpty(Name)) {
				return Name;
			}
			// When Name is null or empty, this falls back to object.ToString, which gives the
			// type's full name.
			return base.ToString();
		}
	}
}
