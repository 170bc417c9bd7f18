/*
 * Holds a received datagram together with an integer function code as a plain settable pair with
 * no checks; both start at their default values.
 */
using Zalrilia.Communication;

namespace Zalrilia.Apis.CommBiz
{
    public  class AppReturnDate
    {
        private Datagram m_recorddate;
        private int m_funcode;

         public Datagram Recorddate
        {
            get { return m_recorddate; }
            set { m_recorddate = value; }
        }
        public int Funcode
        {
            get { return m_funcode; }
            set { m_funcode = value; }
        }

        public AppReturnDate()
        {
 
        }
    }
}
