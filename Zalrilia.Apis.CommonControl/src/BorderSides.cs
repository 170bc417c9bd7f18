/*
 * Flags for the sides of a table cell that get a border; All joins all four.
 */
using System;

namespace Zalrilia.Apis.CommonControl
{
   /// <summary>
   /// 表格控件中边线的位置，可以组合
   /// </summary>
   [Flags]
   public enum BorderSides
   {
      None = 0,
      Top = 1,
      Bottom = 2,
      Left = 4,
      Right = 8,
      All = Top | Bottom | Left | Right
   }
}
