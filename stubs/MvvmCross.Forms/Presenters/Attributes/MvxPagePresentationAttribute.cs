// Stand-in for MvvmCross.Forms: the attributes that tell the page presenter how to show a page.
using MvvmCross.Presenters.Attributes;

namespace MvvmCross.Forms.Presenters.Attributes
{
    /// <summary>
    /// Common page options. <see cref="WrapInNavigationPage"/>: a page that becomes a root, or a
    /// modal, is wrapped in a navigation page. <see cref="NoHistory"/>: the page replaces the root
    /// (and closes any modal) instead of being pushed. <see cref="Title"/>: used when the page sets
    /// no title of its own.
    /// </summary>
    public abstract class MvxPagePresentationAttribute : MvxBasePresentationAttribute
    {
        public bool WrapInNavigationPage { get; set; } = true;

        public bool NoHistory { get; set; }

        public string Title { get; set; }
    }

    /// <summary>
    /// Pushed on the current navigation page, or shown as the root.
    /// </summary>
    public class MvxContentPagePresentationAttribute : MvxPagePresentationAttribute
    {
    }

    /// <summary>
    /// Pushed on the modal stack.
    /// </summary>
    public class MvxModalPresentationAttribute : MvxPagePresentationAttribute
    {
    }

    public enum TabbedPosition
    {
        /// <summary>The tabbed page itself, shown as (or pushed like) a content page.</summary>
        Root,

        /// <summary>A tab added to the tabbed page that is the root.</summary>
        Tab
    }

    public class MvxTabbedPagePresentationAttribute : MvxPagePresentationAttribute
    {
        public MvxTabbedPagePresentationAttribute(TabbedPosition position)
        {
            Position = position;
        }

        public TabbedPosition Position { get; }
    }
}
