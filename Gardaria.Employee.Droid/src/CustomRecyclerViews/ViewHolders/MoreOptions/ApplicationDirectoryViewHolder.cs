using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.MoreOptions;
using WelsaLin.Domain.Permissions.ValueObject;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.MoreOptions
{
    /// <summary>
    /// Row of the application directory: the application's title and its tags. Only the first
    /// tags are shown at first, with a "+n" line that asks (MoreTagsClick) to show the rest;
    /// tapping the row opens the application through the adapter's NavigateToAppCommand.
    /// </summary>
    public class ApplicationDirectoryViewHolder : MvxRecyclerViewHolder
    {
        /// <summary>
        /// Tags shown before the row is expanded.
        /// </summary>
        private const int CollapsedTagCount = 3;

        private IEnumerable<string> _tags;

        public TextView Title { get; }

        public LinearLayout TagsContainer { get; }

        public TextView MoreTags { get; }

        /// <summary>
        /// Raised with this holder when its "+n" line is tapped.
        /// </summary>
        public event EventHandler<ApplicationDirectoryViewHolder> MoreTagsClick;

        /// <summary>
        /// Bound to the application's tags; every new list is shown collapsed.
        /// </summary>
        public IEnumerable<string> Tags
        {
            get => _tags;
            set
            {
                _tags = value;
                ShowTags(CollapsedTagCount);
            }
        }

        public ApplicationDirectoryViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
            Title = itemView.FindViewById<TextView>(Resource.Id.application_title);
            TagsContainer = itemView.FindViewById<LinearLayout>(Resource.Id.application_tags_container);
            MoreTags = itemView.FindViewById<TextView>(Resource.Id.application_more_tags);

            MoreTags.Click += (sender, e) => MoreTagsClick?.Invoke(this, this);

            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<ApplicationDirectoryViewHolder, ExternalApplicationData>();
                set.Bind(Title).For(v => v.Text).To(vm => vm.Title);
                set.Bind(this).For(v => v.Tags).To(vm => vm.Tags);
                set.Apply();
            });
        }

        /// <summary>
        /// Shows every tag and hides the "+n" line.
        /// </summary>
        public void ExpandTags()
        {
            ShowTags(int.MaxValue);
        }

        /// <summary>
        /// A tap on the row opens the application it shows.
        /// </summary>
        protected override void OnItemViewClick(object sender, EventArgs e)
        {
            base.OnItemViewClick(sender, e);

            if (!(DataContext is ExternalApplicationData application)) return;

            if (!(BindingAdapter is ApplicationDirectoryAdapter adapter)) return;

            adapter.NavigateToAppCommand?.Execute(application);
        }

        private void ShowTags(int count)
        {
            var tags = _tags?.Where(tag => !string.IsNullOrWhiteSpace(tag)).ToList() ?? new List<string>();

            TagsContainer.RemoveAllViews();
            foreach (var tag in tags.Take(count))
            {
                TagsContainer.AddView(new TextView(ItemView.Context) { Text = tag });
            }

            var hidden = tags.Count - Math.Min(count, tags.Count);
            MoreTags.Text = hidden > 0 ? $"+{hidden}" : string.Empty;
            MoreTags.Visibility = hidden > 0 ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
