// Stand-in for MvvmCross (Android): the contracts of the Mvx recycler adapter and view holder.
using System.Collections;
using MvvmCross.Binding.BindingContext;

namespace MvvmCross.DroidX.RecyclerView
{
    public interface IMvxRecyclerAdapter
    {
        IEnumerable ItemsSource { get; set; }
    }

    public interface IMvxRecyclerViewHolder : IMvxBindingContextOwner
    {
        /// <summary>The item the holder shows; its bindings read it.</summary>
        object DataContext { get; set; }

        /// <summary>The holder stops showing its item.</summary>
        void OnViewRecycled();
    }
}
