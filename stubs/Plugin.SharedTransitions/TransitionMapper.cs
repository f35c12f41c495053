// Stand-in for Plugin.SharedTransitions: collects and keeps the tagged views of each page.
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Plugin.SharedTransitions
{
    /// <summary>
    /// The first time a page's map is asked for, the page's element tree is searched for views
    /// with a <see cref="Transition"/> name; the result is kept until the page is removed.
    /// </summary>
    public class TransitionMapper : ITransitionMapper
    {
        private readonly Dictionary<Page, List<TransitionDetail>> _map = new Dictionary<Page, List<TransitionDetail>>();
        private readonly object _lock = new object();

        public IReadOnlyList<TransitionDetail> GetMap(Page page, string selectedGroup)
        {
            List<TransitionDetail> details;
            lock (_lock)
            {
                if (!_map.TryGetValue(page, out details))
                {
                    details = new List<TransitionDetail>();
                    Collect(page, details);
                    _map[page] = details;
                }
            }

            return details
                .Where(detail => string.IsNullOrEmpty(detail.TransitionGroup) || detail.TransitionGroup == selectedGroup)
                .ToList();
        }

        public void RemoveFromPage(Page page)
        {
            lock (_lock)
            {
                _map.Remove(page);
            }
        }

        private static void Collect(Element element, List<TransitionDetail> details)
        {
            if (element is View view)
            {
                var name = Transition.GetName(view);
                if (!string.IsNullOrEmpty(name))
                {
                    details.Add(new TransitionDetail(name, Transition.GetGroup(view), view));
                }
            }

            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                Collect(child, details);
            }
        }
    }
}
