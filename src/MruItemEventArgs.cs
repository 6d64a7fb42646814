/*
 * Event data carrying one MruItemViewModel, which is set in the constructor and read-only
 * afterwards.
 */
using System;

namespace Cyteno.Emaroo
{
    public class MruItemEventArgs : EventArgs
    {
        public MruItemViewModel MruItem { get; private set; }

        public MruItemEventArgs(MruItemViewModel mruItem) 
        { 
            MruItem = mruItem;
        }
    }
}
