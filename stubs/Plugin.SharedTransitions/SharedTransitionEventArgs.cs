// Stand-in for Plugin.SharedTransitions: the pages a shared transition runs between.
using System;
using Xamarin.Forms;

namespace Plugin.SharedTransitions
{
    public class SharedTransitionEventArgs : EventArgs
    {
        public SharedTransitionEventArgs(Page pageFrom, Page pageTo)
        {
            PageFrom = pageFrom;
            PageTo = pageTo;
        }

        public Page PageFrom { get; }

        public Page PageTo { get; }
    }
}
