// Stand-in for MvvmCross (Android): a recycler view whose items come from an Mvx adapter's ItemsSource.
using System;
using System.Collections;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace MvvmCross.DroidX.RecyclerView
{
    public class MvxRecyclerView : global::AndroidX.RecyclerView.Widget.RecyclerView
    {
        private IMvxRecyclerAdapter _adapter;

        public MvxRecyclerView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public MvxRecyclerView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
        }

        public MvxRecyclerView(Context context, IAttributeSet attrs, int defStyle, IMvxRecyclerAdapter adapter)
            : base(context, attrs, defStyle)
        {
            Adapter = adapter;
        }

        protected MvxRecyclerView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>The adapter that makes and binds the items' views.</summary>
        public IMvxRecyclerAdapter Adapter
        {
            get => _adapter;
            set
            {
                _adapter = value;
                SetAdapter(value as global::AndroidX.RecyclerView.Widget.RecyclerView.Adapter);
            }
        }

        /// <summary>The adapter's items; set the adapter first.</summary>
        public IEnumerable ItemsSource
        {
            get => _adapter?.ItemsSource;
            set => (_adapter ?? throw new InvalidOperationException("MvxRecyclerView needs an Adapter before its ItemsSource is set.")).ItemsSource = value;
        }
    }
}
