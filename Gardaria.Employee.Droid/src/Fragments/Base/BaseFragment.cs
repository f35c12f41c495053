/*
 * Wraps every derived fragment's content in a white RelativeLayout root and centres that content
 * horizontally at a fixed width taken from a dimension resource. OnCreateView is sealed, so
 * subclasses supply their content only through CreateView. While CreateView runs, a subclass may
 * call AddLoadingOverlay to add a full-size overlay whose visibility follows the view model's
 * IsBusy. FindViews, SetTexts, SetStyles and CreateBindings are empty hooks that this class never
 * calls itself; subclasses call them from CreateView when they need them.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using AndroidX.SwipeRefreshLayout.Widget;
using FFImageLoading.Extensions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Views.Fragments;
using Gardaria.Employee.Droid.Controls.Buttons;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Common;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;
using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Procedures.CabinAnnualRouteCheck;
using Gardaria.Employee.Droid.Views;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using Gardaria.Employee.Notify.Resources;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using Gardaria.Employee.Droid.Controls.Pressables.Container;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Procedures;
using Gardaria.Employee.Droid.CustomRecyclerViews.Common.Layout;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators;
using Gardaria.Employee.Notify.MVVM.ViewModels.CabinAnnualRouteCheck;
using Gardaria.Employee.Notify.MVVM.ViewModels.Procedures;
using View = Android.Views.View;

namespace Gardaria.Employee.Droid.Fragments.Base
{
    public abstract class BaseFragment : MvxFragment
    {
        /// <summary>
        /// Set as the Id of the root RelativeLayout built in OnCreateView, so that root can be
        /// looked up by this id.
        /// </summary>
        public const int MainRelativeLayoutId = int.MaxValue;

        private RelativeLayout _mainLayout;
        
        protected LoadingOverlay LoadingOverlay { get; private set; }
        
        /// <summary>
        /// Sealed so every subclass goes through the same wrapping: the root is created first, then
        /// the subclass content is added, then the overlay is raised.
        /// </summary>
        public sealed override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _mainLayout = new RelativeLayout(Xamarin.Essentials.Platform.CurrentActivity);
            _mainLayout.Id = MainRelativeLayoutId;
            
            // The root already exists at this point, so a CreateView override may call
            // AddLoadingOverlay; called any earlier, AddLoadingOverlay would find _mainLayout
            // unset.
            View v = CreateView(inflater, container, savedInstanceState);
            
            _mainLayout.SetBackgroundColor(Color.White);

            // GetDimension returns pixels as a float; the cast drops the fraction, so 360.75
            // becomes 360.
            int width = (int)Xamarin.Essentials.Platform.CurrentActivity.Resources.GetDimension(Resource.Dimension.content_width);
                
            RelativeLayout.LayoutParams layout = new RelativeLayout.LayoutParams(width, ViewGroup.LayoutParams.MatchParent);
                
            layout.AddRule(LayoutRules.CenterHorizontal);
                    
            v.LayoutParameters = layout;

            _mainLayout.AddView(v);
            
            // An overlay added during CreateView was added before the content view, which would
            // otherwise sit above it in child order; BringChildToFront moves the overlay back to
            // the end.
            if (LoadingOverlay != null)
                _mainLayout.BringChildToFront(LoadingOverlay);
            
            return _mainLayout;
        }

        /// <summary>
        /// Requires OnCreateView to have created _mainLayout already, which holds when it is called
        /// from a CreateView override as LoginFragment does.
        /// </summary>
        public void AddLoadingOverlay(bool withAlpha = true)
        {
            LoadingOverlay = new LoadingOverlay(Xamarin.Essentials.Platform.CurrentActivity);
            LoadingOverlay.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            // A clickable view consumes touches, so while the overlay is visible taps do not reach
            // the content underneath.
            LoadingOverlay.Clickable = true;

            // Without alpha the loading view is painted solid white and hides the content
            // completely instead of dimming it.
            if (!withAlpha)
                LoadingOverlay.LoadingView.SetBackgroundColor(Color.White);
            
            LoadingOverlay.Elevation = 10;
            
            _mainLayout.AddView(LoadingOverlay);
            
            // Visibility tracks IsBusy on the bound view model, so the overlay shows exactly while
            // the view model reports itself busy.
            MvxFluentBindingDescriptionSet<BaseFragment, BaseViewModel> set = this.CreateBindingSet<BaseFragment, BaseViewModel>();
            set.Bind(LoadingOverlay).For(v => v.BindVisible()).To(vm => vm.IsBusy);
            set.Apply();
        }
        
        /// <summary>
        /// The default returns an empty View, so a subclass that does not override this shows only
        /// the white root.
        /// </summary>
        public virtual View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return new View(Xamarin.Essentials.Platform.CurrentActivity);
        }

        protected virtual void FindViews(View view)
        {
            
        }

        protected virtual void SetTexts()
        {
            
        }

        protected virtual void SetStyles()
        {
            
        }

        protected virtual void CreateBindings()
        {
            
        }
    }
}
