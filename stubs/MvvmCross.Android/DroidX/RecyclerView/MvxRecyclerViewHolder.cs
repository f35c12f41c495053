// Stand-in for MvvmCross (Android): a view holder whose bindings read the item it shows.
using System;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using ViewHolder = AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder;

namespace MvvmCross.DroidX.RecyclerView
{
    /// <summary>
    /// Holds the item view and its binding context (<see cref="DataContext"/> is the item); a
    /// click on the item view goes through <see cref="OnItemViewClick"/>, which raises
    /// <see cref="Click"/>.
    /// </summary>
    public class MvxRecyclerViewHolder : ViewHolder, IMvxRecyclerViewHolder
    {
        public MvxRecyclerViewHolder(View itemView, IMvxAndroidBindingContext context)
            : base(itemView)
        {
            BindingContext = context ?? new MvxAndroidBindingContext(itemView.Context, null);
            itemView.Click += OnItemViewClick;
        }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public event EventHandler Click;

        protected virtual void OnItemViewClick(object sender, EventArgs e)
        {
            Click?.Invoke(this, e);
        }

        /// <summary>The holder no longer shows its item: the item is let go, and its bindings with it.</summary>
        public virtual void OnViewRecycled()
        {
            DataContext = null;
        }
    }
}
