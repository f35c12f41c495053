// Stand-in for MvvmCross (Android): a binding context that also knows how to inflate the views it binds.
using Android.Content;
using Android.Views;
using MvvmCross.Binding.BindingContext;

namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    /// <summary>Gives the layout inflater of a screen.</summary>
    public interface IMvxLayoutInflaterHolder
    {
        LayoutInflater LayoutInflater { get; }
    }

    public interface IMvxAndroidBindingContext : IMvxBindingContext
    {
        IMvxLayoutInflaterHolder LayoutInflaterHolder { get; }

        /// <summary>
        /// Inflates the layout with the holder's inflater (or, without one, the context's), its
        /// layout parameters made by <paramref name="viewGroup"/>.
        /// </summary>
        View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot);
    }

    public class MvxAndroidBindingContext : MvxBindingContext, IMvxAndroidBindingContext
    {
        private readonly Context _droidContext;

        public MvxAndroidBindingContext(Context droidContext, IMvxLayoutInflaterHolder layoutInflaterHolder, object dataContext = null)
            : base(dataContext)
        {
            _droidContext = droidContext;
            LayoutInflaterHolder = layoutInflaterHolder;
        }

        public IMvxLayoutInflaterHolder LayoutInflaterHolder { get; }

        public View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot)
        {
            var inflater = LayoutInflaterHolder?.LayoutInflater ?? LayoutInflater.From(_droidContext ?? viewGroup?.Context ?? global::Android.App.Application.Context);
            return inflater.Inflate(resourceId, viewGroup, attachToRoot);
        }
    }
}
