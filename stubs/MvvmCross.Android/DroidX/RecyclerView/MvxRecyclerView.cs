// Stand-in for MvvmCross (Android): a recycler view whose items come from an Mvx adapter's ItemsSource,
// listed in a column unless it is given another layout manager.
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
            : this(context, attrs, 0)
        {
        }

        public MvxRecyclerView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            SetLayoutManager(new global::AndroidX.RecyclerView.Widget.LinearLayoutManager(context));
        }

        public MvxRecyclerView(Context context, IAttributeSet attrs, int defStyle, IMvxRecyclerAdapter adapter)
            : this(context, attrs, defStyle)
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
