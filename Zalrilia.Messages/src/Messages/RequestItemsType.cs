using System;
using System.Collections.Generic;

namespace Zalrilia.Messages
{
   /// <summary>
   /// 请求报文的字段结构（字段名与值类型，按发送顺序）
   /// </summary>
   public static class RequestItemsType
   {
      /// <summary>登录/退出：功能码、用户、密码、版本、连接的地址、端口、重登录标志（"1" 为重登录）</summary>
      public static readonly Dictionary<string, FieldValueType> RequestLogOnItems = new Dictionary<string, FieldValueType>()
      {
         { "FuncCode", FieldValueType.Int },
         { "UID", FieldValueType.String },
         { "PWD", FieldValueType.String },
         { "Version", FieldValueType.String },
         { "RemoteIp", FieldValueType.String },
         { "RemotePort", FieldValueType.String },
         { "ReLogin", FieldValueType.String }
      };

      /// <summary>修改密码：功能码、用户、原密码、新密码</summary>
      public static readonly Dictionary<string, FieldValueType> RequestModifyPassword = new Dictionary<string, FieldValueType>()
      {
         { "FuncCode", FieldValueType.Int },
         { "UID", FieldValueType.String },
         { "OLDPWD", FieldValueType.String },
         { "NEWPWD", FieldValueType.String }
      };

      /// <summary>按品种请求：功能码、交易所、品种代码</summary>
      public static readonly Dictionary<string, FieldValueType> RequestByExchangeSecCode = new Dictionary<string, FieldValueType>()
      {
         { "FuncCode", FieldValueType.Int },
         { "Exchange", FieldValueType.String },
         { "SecCode", FieldValueType.String }
      };
   }
}
