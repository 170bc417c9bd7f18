/*
 * Carries a connection's new CommunicationState to state-change handlers; only the constructor
 * sets it.
 */
using System;

namespace Zalrilia.Communication
{
   /// <summary>
   /// 连接状态改变的事件参数
   /// </summary>
   public class CommunicationStateEventArgs : EventArgs
   {
      public CommunicationStateEventArgs( CommunicationState state )
      {
         State = state;
      }

      /// <summary>新的状态</summary>
      public CommunicationState State { get; private set; }
   }
}
