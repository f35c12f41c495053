// Stand-in for Plugin.SharedTransitions: one view tagged for a transition.
using Xamarin.Forms;

namespace Plugin.SharedTransitions
{
    public class TransitionDetail
    {
        public TransitionDetail(string transitionName, string transitionGroup, View view)
        {
            TransitionName = transitionName;
            TransitionGroup = transitionGroup;
            View = view;
        }

        public string TransitionName { get; }

        public string TransitionGroup { get; }

        public View View { get; }
    }
}
