/*
 * Event argument wrapping a single TikQuote. The constructor stores it as given, null included,
 * and the setter can replace it.
 */
using System;
using Zalrilia.Apis.Data;

namespace Zalrilia.Apis.CommBiz
{
    /// <summary>
    /// Tik行情返回
    /// </summary>
    public class ResponseTikQuoteEventArgs : EventArgs
    {
        private TikQuote m_tikQuote;

        public TikQuote TikQuote
        {
            get { return m_tikQuote; }
            set { m_tikQuote = value; }
        }

        public ResponseTikQuoteEventArgs(TikQuote tikQuote)
        {
            m_tikQuote = tikQuote;
        }
    }
}
