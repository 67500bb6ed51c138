/*
 * Event arguments that carry a list of added objects. The list is created empty the first time
 * AddedDatas is read.
 */
using System;
using System.Collections.Generic;

namespace Talretec.Controls.Views
{
    public class ViewEventArgs : EventArgs
    {
        private List<object> addedDatas;

        public ViewEventArgs()
            : base()
        {
        }

        /// <summary>
        /// Returns the same list on every read, so callers add to it directly.
        /// </summary>
        public System.Collections.Generic.IList<object> AddedDatas
        {
            get
            {
                if (addedDatas == null)
                {
                    addedDatas = new List<object>();
                }
                return addedDatas;
            }
        }
    }
}
