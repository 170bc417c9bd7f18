// Stand-in for the DevExpress WinForms controls: the DevExpress.Utils, DevExpress.Utils.Drawing and
// DevExpress.Utils.Menu types the project uses (appearances, display formats, the painters and
// menu items of the grid), written from the project's callers on System.Drawing.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils
{
   public enum HorzAlignment
   {
      Default,
      Center,
      Far
   }

   public enum VertAlignment
   {
      Default,
      Center
   }

   public enum WordWrap
   {
      Default,
      Wrap
   }

   public enum DefaultBoolean
   {
      Default,
      True,
      False
   }

   public enum FormatType
   {
      None,
      Numeric,
      DateTime
   }

   /// <summary>
   /// A shortcut key of an editor button (set by the designers only).
   /// </summary>
   public class KeyShortcut
   {
      public KeyShortcut( Keys key )
      {
         Key = key;
      }

      public Keys Key { get; private set; }
   }

   /// <summary>
   /// The Use* flags the designers set beside each appearance value. The stand-in takes a value as
   /// set when it is not empty, so these are plain flags.
   /// </summary>
   public class AppearanceOptions
   {
      public bool UseBackColor { get; set; }
      public bool UseForeColor { get; set; }
      public bool UseBorderColor { get; set; }
      public bool UseFont { get; set; }
      public bool UseTextOptions { get; set; }
   }

   public class TextOptions
   {
      public HorzAlignment HAlignment { get; set; }
      public VertAlignment VAlignment { get; set; }
      public WordWrap WordWrap { get; set; }
   }

   /// <summary>
   /// Colours, font and text alignment of one painted element. An empty colour or a null font
   /// means "not set": the element then takes the value of the next appearance in line
   /// (see Combine).
   /// </summary>
   public class AppearanceObject
   {
      private AppearanceOptions m_Options = new AppearanceOptions();
      private TextOptions m_TextOptions = new TextOptions();

      public Color BackColor { get; set; }
      public Color BackColor2 { get; set; }
      public Color ForeColor { get; set; }
      public Color BorderColor { get; set; }
      public Font Font { get; set; }
      public LinearGradientMode GradientMode { get; set; }

      public AppearanceOptions Options
      {
         get { return m_Options; }
      }

      public TextOptions TextOptions
      {
         get { return m_TextOptions; }
      }

      /// <summary>
      /// Fills bounds with BackColor; an appearance without a back colour fills nothing.
      /// </summary>
      public void FillRectangle( GraphicsCache cache, Rectangle bounds )
      {
         if ( BackColor.IsEmpty )
         {
            return;
         }
         using ( SolidBrush brush = new SolidBrush( BackColor ) )
         {
            cache.Graphics.FillRectangle( brush, bounds );
         }
      }

      /// <summary>
      /// Draws text on one line inside bounds with Font and ForeColor, aligned by TextOptions
      /// (horizontally near by default, vertically centred by default).
      /// </summary>
      public void DrawString( GraphicsCache cache, string text, Rectangle bounds )
      {
         if ( string.IsNullOrEmpty( text ) )
         {
            return;
         }
         using ( SolidBrush brush = new SolidBrush( ForeColor ) )
         using ( StringFormat format = new StringFormat( StringFormatFlags.NoWrap ) )
         {
            format.Trimming = StringTrimming.Character;
            format.Alignment = ToStringAlignment( TextOptions.HAlignment );
            format.LineAlignment = StringAlignment.Center;
            cache.Graphics.DrawString( text, Font, brush, bounds, format );
         }
      }

      private static StringAlignment ToStringAlignment( HorzAlignment alignment )
      {
         switch ( alignment )
         {
            case HorzAlignment.Center:
               return StringAlignment.Center;
            case HorzAlignment.Far:
               return StringAlignment.Far;
            default:
               return StringAlignment.Near;
         }
      }

      /// <summary>
      /// A new appearance holding, for each value, the first one set in the given order.
      /// </summary>
      internal static AppearanceObject Combine( params AppearanceObject[] appearances )
      {
         AppearanceObject result = new AppearanceObject();
         foreach ( AppearanceObject item in appearances )
         {
            if ( item == null )
            {
               continue;
            }
            if ( result.BackColor.IsEmpty )
            {
               result.BackColor = item.BackColor;
            }
            if ( result.ForeColor.IsEmpty )
            {
               result.ForeColor = item.ForeColor;
            }
            if ( result.BorderColor.IsEmpty )
            {
               result.BorderColor = item.BorderColor;
            }
            if ( result.Font == null )
            {
               result.Font = item.Font;
            }
            if ( result.TextOptions.HAlignment == HorzAlignment.Default )
            {
               result.TextOptions.HAlignment = item.TextOptions.HAlignment;
            }
            if ( result.TextOptions.VAlignment == VertAlignment.Default )
            {
               result.TextOptions.VAlignment = item.TextOptions.VAlignment;
            }
         }
         return result;
      }
   }

   public class SerializableAppearanceObject : AppearanceObject
   {
   }

   /// <summary>
   /// How a grid column turns its cell values into text: FormatString applies to numbers when
   /// FormatType is Numeric and to dates when it is DateTime; other values show as plain text.
   /// </summary>
   public class FormatInfo
   {
      public FormatType FormatType { get; set; }
      public string FormatString { get; set; }

      internal string Format( object value )
      {
         if ( value == null || value is DBNull )
         {
            return string.Empty;
         }
         bool applies = ( FormatType == FormatType.Numeric && IsNumber( value ) )
            || ( FormatType == FormatType.DateTime && value is DateTime );
         if ( applies && !string.IsNullOrEmpty( FormatString ) )
         {
            return ( (IFormattable)value ).ToString( FormatString, CultureInfo.CurrentCulture );
         }
         return Convert.ToString( value, CultureInfo.CurrentCulture );
      }

      private static bool IsNumber( object value )
      {
         TypeCode code = Type.GetTypeCode( value.GetType() );
         return !value.GetType().IsEnum && code >= TypeCode.SByte && code <= TypeCode.Decimal;
      }
   }
}

namespace DevExpress.Utils.Drawing
{
   /// <summary>
   /// The Graphics an element is painted on.
   /// </summary>
   public class GraphicsCache
   {
      public GraphicsCache( Graphics graphics )
      {
         Graphics = graphics;
      }

      public Graphics Graphics { get; private set; }
   }

   /// <summary>
   /// What a painter needs to draw one element: where, and on which cache.
   /// </summary>
   public class ObjectInfoArgs
   {
      public Rectangle Bounds { get; set; }
      public GraphicsCache Cache { get; set; }
   }

   public class StyleObjectInfoArgs : ObjectInfoArgs
   {
      public AppearanceObject Appearance { get; set; }
   }

   public abstract class ObjectPainter
   {
      public abstract void DrawObject( ObjectInfoArgs e );
   }

   /// <summary>
   /// A part drawn inside another element (the sort glyph inside a column header).
   /// </summary>
   public class DrawElementInfo
   {
      public DrawElementInfo( ObjectPainter elementPainter, ObjectInfoArgs elementInfo )
      {
         ElementPainter = elementPainter;
         ElementInfo = elementInfo;
      }

      public ObjectPainter ElementPainter { get; private set; }
      public ObjectInfoArgs ElementInfo { get; private set; }
   }

   public class DrawElementInfoCollection : Collection<DrawElementInfo>
   {
      /// <summary>
      /// Draws every element with its painter on cache, moved by offset. Elements with empty
      /// bounds are skipped.
      /// </summary>
      public void DrawObjects( ObjectInfoArgs parent, GraphicsCache cache, Point offset )
      {
         Matrix saved = cache.Graphics.Transform;
         cache.Graphics.TranslateTransform( offset.X, offset.Y );
         try
         {
            foreach ( DrawElementInfo element in this )
            {
               if ( element.ElementInfo.Bounds.IsEmpty )
               {
                  continue;
               }
               element.ElementInfo.Cache = cache;
               element.ElementPainter.DrawObject( element.ElementInfo );
            }
         }
         finally
         {
            cache.Graphics.Transform = saved;
         }
      }
   }

   public class SortedShapeObjectInfoArgs : StyleObjectInfoArgs
   {
      public bool Ascending { get; set; }
   }

   /// <summary>
   /// Draws the sort glyph of a column header: a small triangle pointing up for ascending and
   /// down for descending, in the header's fore colour.
   /// </summary>
   public class SortedShapeObjectPainter : ObjectPainter
   {
      public override void DrawObject( ObjectInfoArgs e )
      {
         SortedShapeObjectInfoArgs info = (SortedShapeObjectInfoArgs)e;
         Rectangle r = info.Bounds;
         if ( r.IsEmpty )
         {
            return;
         }
         Point[] points;
         if ( info.Ascending )
         {
            points = new Point[] { new Point( r.Left, r.Bottom ), new Point( r.Right, r.Bottom ), new Point( r.Left + r.Width / 2, r.Top ) };
         }
         else
         {
            points = new Point[] { new Point( r.Left, r.Top ), new Point( r.Right, r.Top ), new Point( r.Left + r.Width / 2, r.Bottom ) };
         }
         using ( SolidBrush brush = new SolidBrush( info.Appearance.ForeColor ) )
         {
            info.Cache.Graphics.FillPolygon( brush, points );
         }
      }
   }
}

namespace DevExpress.Utils.Menu
{
   /// <summary>
   /// One item of a grid's context menu: a caption, a Tag that names the command, and the action
   /// run when the user chooses it. Items made invisible by a ShowGridMenu handler are not shown.
   /// </summary>
   public class DXMenuItem
   {
      private EventHandler m_Click;

      public DXMenuItem( string caption, EventHandler click )
      {
         Caption = caption;
         m_Click = click;
         Visible = true;
      }

      public string Caption { get; set; }
      public object Tag { get; set; }
      public bool Visible { get; set; }

      internal void PerformClick()
      {
         if ( m_Click != null )
         {
            m_Click( this, EventArgs.Empty );
         }
      }
   }

   public class DXSubMenuItem : DXMenuItem
   {
      private Collection<DXMenuItem> m_Items = new Collection<DXMenuItem>();

      public DXSubMenuItem( string caption )
         : base( caption, null )
      {
      }

      public Collection<DXMenuItem> Items
      {
         get { return m_Items; }
      }
   }
}
