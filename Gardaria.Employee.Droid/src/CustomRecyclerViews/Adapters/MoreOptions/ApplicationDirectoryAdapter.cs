/*
 * Lists external applications with one holder type bound through its DataContext, and tracks which
 * rows have had their tag list expanded. Binding sets the row's data and hooks the holder's
 * more-tags click. The click records the row's layout position in TagExpandedTable and then
 * expands the tags.
 */
using System.Collections.Generic;
using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.MoreOptions;
using Gardaria.Employee.Notify.Forms.Converters;
using Gardaria.Employee.Notify.Resources;
using WelsaLin.Domain.Permissions.ValueObject;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.MoreOptions
{
    public class ApplicationDirectoryAdapter : MvxRecyclerAdapter
    {
        /// <summary>
        /// Keys are layout positions; a key is added with the value true the first time that row's
        /// tags are expanded.
        /// </summary>
        public Dictionary<int, bool> TagExpandedTable = new Dictionary<int, bool>();

        public IMvxCommand<ExternalApplicationData> NavigateToAppCommand { get; set; }

        public sealed override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // With no BindingContext, the inflater holder passed on is null.
            var bindingContext = new MvvmCross.Platforms.Android.Binding.BindingContext.MvxAndroidBindingContext(parent.Context, BindingContext?.LayoutInflaterHolder);

            var itemView = InflateViewForHolder(parent, Resource.Layout.application_view_holder, bindingContext);

            return new ApplicationDirectoryViewHolder(itemView, bindingContext);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Rows whose holder or item is of another type are left unbound.
            if (!(holder is ApplicationDirectoryViewHolder viewHolder)) return;

            var element = GetItem(position);

            if (!(element is ExternalApplicationData applicationData)) return;

            ApplyStyles(viewHolder, applicationData, position);
        }

        private void ApplyStyles(ApplicationDirectoryViewHolder viewHolder, ExternalApplicationData model, int position)
        {
            viewHolder.DataContext = model;

            // Removing before adding keeps at most one subscription per holder, even when a
            // recycled holder is bound many times.
            viewHolder.MoreTagsClick -= OnMoreTagsClick;
            viewHolder.MoreTagsClick += OnMoreTagsClick;
        }

        private void OnMoreTagsClick(object sender, ApplicationDirectoryViewHolder viewHolder)
        {
            var layoutPosition = viewHolder.LayoutPosition;

            var keyExits = TagExpandedTable.ContainsKey(layoutPosition);

            // Only the first click for a position adds an entry, since Add throws on a duplicate
            // key; later clicks only expand.
            if (!keyExits)
                TagExpandedTable.Add(layoutPosition, true);

            viewHolder.ExpandTags();
        }
    }
}
