namespace Zalrilia.Diagnostics.Properties
{
   [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
   [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
   [global::System.CodeDom.Compiler.GeneratedCodeAttribute( "System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0" )]
   internal class Resources
   {

      private static global::System.Resources.ResourceManager resourceMan;

      private static global::System.Globalization.CultureInfo resourceCulture;

      [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute( "Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode" )]
      internal Resources() { }

      [global::System.ComponentModel.EditorBrowsableAttribute( global::System.ComponentModel.EditorBrowsableState.Advanced )]
      internal static global::System.Resources.ResourceManager ResourceManager
      {
         get
         {
            if ( object.ReferenceEquals( resourceMan, null ) )
            {
               global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager( "Zalrilia.Diagnostics.Properties.Resources", typeof( Resources ).Assembly );
               resourceMan = temp;
            }
            return resourceMan;
         }
      }

      [global::System.ComponentModel.EditorBrowsableAttribute( global::System.ComponentModel.EditorBrowsableState.Advanced )]
      internal static global::System.Globalization.CultureInfo Culture
      {
         get
         {
            return resourceCulture;
         }
         set
         {
            resourceCulture = value;
         }
      }

      internal static global::System.Drawing.Bitmap bug
      {
         get
         {
            object obj = ResourceManager.GetObject( "bug", resourceCulture );
            return ((global::System.Drawing.Bitmap)(obj));
         }
      }

      internal static string CaptionClose
      {
         get
         {
            return ResourceManager.GetString( "CaptionClose", resourceCulture );
         }
      }

      internal static string CaptionContentTitle
      {
         get
         {
            return ResourceManager.GetString( "CaptionContentTitle", resourceCulture );
         }
      }

      internal static string CaptionEnvironment
      {
         get
         {
            return ResourceManager.GetString( "CaptionEnvironment", resourceCulture );
         }
      }

      internal static string CaptionLog
      {
         get
         {
            return ResourceManager.GetString( "CaptionLog", resourceCulture );
         }
      }

      internal static string CaptionOperateDescription
      {
         get
         {
            return ResourceManager.GetString( "CaptionOperateDescription", resourceCulture );
         }
      }

      internal static string CaptionSendReport
      {
         get
         {
            return ResourceManager.GetString( "CaptionSendReport", resourceCulture );
         }
      }

      internal static string CaptionTryContinue
      {
         get
         {
            return ResourceManager.GetString( "CaptionTryContinue", resourceCulture );
         }
      }

      internal static string ClickHereTitle
      {
         get
         {
            return ResourceManager.GetString( "ClickHereTitle", resourceCulture );
         }
      }

      internal static global::System.Drawing.Bitmap error
      {
         get
         {
            object obj = ResourceManager.GetObject( "error", resourceCulture );
            return ((global::System.Drawing.Bitmap)(obj));
         }
      }

      internal static string LostDescrptionTitle
      {
         get
         {
            return ResourceManager.GetString( "LostDescrptionTitle", resourceCulture );
         }
      }

      internal static string NeedCloseTitle
      {
         get
         {
            return ResourceManager.GetString( "NeedCloseTitle", resourceCulture );
         }
      }

      internal static string ReportTitle
      {
         get
         {
            return ResourceManager.GetString( "ReportTitle", resourceCulture );
         }
      }

      internal static string SendToUsTitle
      {
         get
         {
            return ResourceManager.GetString( "SendToUsTitle", resourceCulture );
         }
      }

      internal static string ViewContentTitle
      {
         get
         {
            return ResourceManager.GetString( "ViewContentTitle", resourceCulture );
         }
      }
   }
}
