/*
 * Returns the result of a hit test: flags naming the region a point fell in, and the column, row
 * and cell found there. The setters are internal, so only this assembly fills the result in. A
 * reference left unset stays null.
 */
using System.Windows.Forms;

namespace Zalrilia.Apis.CommonControl
{
    public class TextTableViewHitTestInfo
    {
        public bool InCaption
        {
            get;
            internal set;
        }

        public bool InColumn
        {
            get;
            internal set;
        }

        public bool InRow
        {
            get;
            internal set;
        }

        public bool InCell
        {
            get;
            internal set;
        }

        public TextTableViewColumn Column
        {
            get;
            internal set;
        }

        public TextTableViewRow Row
        {
            get;
            internal set;
        }

        public TextTableViewCell Cell
        {
            get;
            internal set;
        }
    }
}
