/*
 * Draws string section headers from whatever layout id and text id the caller passes in, so one
 * class serves any list whose header is a single label. The base decoration inflates the layout
 * once and calls BindHeader before each draw.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Decorators
{
    public class StringRecyclerSectionItemDecorator : RecyclerSectionItemDecoration<string>
    {
        private TextView _headerTextView;
        private readonly int _textId;
        private readonly int _layoutId;

        public StringRecyclerSectionItemDecorator(ISectionCallback<string> sectionCallback, int layoutId, int textId) : base(sectionCallback)
        {
            _layoutId = layoutId;
            _textId = textId;
        }

        public sealed override View InflateHeaderView(ViewGroup parent)
        {
            return LayoutInflater.From(parent.Context)?.Inflate(_layoutId, parent, false);
        }

        public override void BindHeader(string itemHeader, View view)
        {
            _headerTextView = view.FindViewById<TextView>(_textId);
            // If the layout has no view with textId, the lookup yields null and the header is
            // drawn without text rather than throwing.
            _headerTextView?.SetText(itemHeader, TextView.BufferType.Normal);
        }
    }
}
