using System;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Common;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Common
{
    /// <summary>
    /// Adapter for behaviour cells. T must have a public constructor taking (View,
    /// IMvxAndroidBindingContext); otherwise Activator throws at runtime.
    /// </summary>
    public class BehavioursAdapter<T> : MvxRecyclerAdapter where T: IBehaviourViewHolder
    {
        public IMvxCommand OnSelectedValueCommand { get; set; }

        public override sealed RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Each holder gets its own binding context over the parent's context and the adapter's
            // inflater holder.
            var bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext?.LayoutInflaterHolder, null);
            // Every view type uses the same behaviour_item_cell layout.
            var itemView = InflateViewForHolder(parent, Resource.Layout.behaviour_item_cell, bindingContext);
            var holder = (T)Activator.CreateInstance(typeof(T), new object[] { itemView, bindingContext });
            // An answer picked in a cell runs the command once the cell's binding has stored it in
            // its sub-question (the collection runs its command after its change event).
            holder.Answers.OnSelectedChangedCommand = new MvxCommand(() => OnSelectedValueCommand?.Execute());
            return holder as RecyclerView.ViewHolder;
        }
    }
}
