// Stand-in for the DevExpress WinForms controls: DevExpress.LookAndFeel, the paint-style settings
// the designers set on grids, tabs and editors. The stand-in paints one flat style, so these are
// plain properties.
using System;

namespace DevExpress.LookAndFeel
{
   public enum LookAndFeelStyle
   {
      Flat,
      UltraFlat
   }

   public class UserLookAndFeel
   {
      public LookAndFeelStyle Style { get; set; }
      public bool UseDefaultLookAndFeel { get; set; }
      public bool UseWindowsXPTheme { get; set; }
   }
}
