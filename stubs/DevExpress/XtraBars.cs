// Stand-in for the DevExpress WinForms controls: the namespaces DevExpress.XtraBars and
// DevExpress.XtraBars.Docking. The project imports them (HKRelevanceGoods.cs:8, WebContent.cs:6,8)
// but uses no type from them, so each holds only an internal marker that makes it exist.
using System;

namespace DevExpress.XtraBars
{
   internal static class NamespaceMarker
   {
   }
}

namespace DevExpress.XtraBars.Docking
{
   internal static class NamespaceMarker
   {
   }
}
