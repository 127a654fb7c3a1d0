/*
 * Pairs a view kind with its optional data. The main window stacks these for back navigation.
 */
using System;

namespace NetflixAlphaPlugin
{
    class ViewState
    {
        public Object Value { get; set; }
        public ItemDataType Type { get; set; }

        public ViewState(ItemDataType t, Object v)
        {
            Value = v;
            Type = t;
        }
    }
}
