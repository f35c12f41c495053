// Stand-in for Plugin.SharedTransitions: the per-page map of views tagged for transitions.
using System.Collections.Generic;
using Xamarin.Forms;

namespace Plugin.SharedTransitions
{
    public interface ITransitionMapper
    {
        /// <summary>
        /// The tagged views of <paramref name="page"/> that take part when
        /// <paramref name="selectedGroup"/> is selected: those of that group and those of none.
        /// </summary>
        IReadOnlyList<TransitionDetail> GetMap(Page page, string selectedGroup);

        /// <summary>
        /// Forgets the views of <paramref name="page"/>, when it leaves the navigation stack.
        /// </summary>
        void RemoveFromPage(Page page);
    }
}
