// Stand-in for the Android host (AndroidX.Fragment, AndroidX.AppCompat.App): fragments, their
// manager and the activities that host them. A fragment added to a container gets its lifecycle
// (OnAttach, OnCreate, OnCreateView, OnViewCreated, then OnStart/OnResume as its activity is) and
// its view goes in the container.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace AndroidX.Fragment.App
{
    public class Fragment : Java.Lang.Object
    {
        private FragmentManager _childFragmentManager;

        public Fragment()
        {
        }

        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The activity the fragment is added to, or null before it is added.
        /// </summary>
        public FragmentActivity Activity => FragmentManager?.Activity;

        public Context Context => FragmentManager?.Context;

        /// <summary>
        /// Before the fragment is added, this stub falls back to the application context, so
        /// Resources, GetString and LayoutInflater still work; the library takes them from the host
        /// context and throws IllegalStateException while the fragment is not attached.
        /// </summary>
        public Resources Resources => (Context ?? Application.Context).Resources;

        public FragmentManager FragmentManager { get; internal set; }

        /// <summary>
        /// The manager of the fragments inside this one; usable once the fragment is added.
        /// </summary>
        public FragmentManager ChildFragmentManager
        {
            get
            {
                if (FragmentManager == null)
                {
                    throw new Java.Lang.RuntimeException($"Fragment {this} has not been attached yet.");
                }

                return _childFragmentManager ??= new FragmentManager(FragmentManager.Activity, FragmentManager.Context, this);
            }
        }

        public View View { get; internal set; }

        public int Id { get; internal set; }

        public string Tag { get; internal set; }

        public bool IsAdded => FragmentManager != null;

        public bool IsResumed { get; internal set; }

        public bool IsVisible => IsAdded && View != null && View.Visibility == ViewStates.Visible;

        public LayoutInflater LayoutInflater => LayoutInflater.From(Context ?? Application.Context);

        public string GetString(int resId) => Resources.GetString(resId);

        public Context RequireContext() => Context ?? throw new Java.Lang.RuntimeException($"Fragment {this} not attached to a context.");

        /// <summary>
        /// The fragment joins its host; fragments inside it start over with the new host.
        /// </summary>
        public virtual void OnAttach(Context context)
        {
            // In this stub the child fragments follow this fragment only through these base
            // methods, so an override that skips its base call leaves them behind, and
            // OnDestroyView's base is what takes the view out of its container; the library drives
            // child fragments and view removal itself and throws SuperNotCalledException when an
            // override skips its base call.
            _childFragmentManager = null;
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
            _childFragmentManager?.MoveAllTo(FragmentState.Created);
        }

        /// <summary>
        /// The fragment's view; the base has none.
        /// </summary>
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnViewCreated(View view, Bundle savedInstanceState)
        {
            View = view;
        }

        public virtual void OnStart()
        {
            _childFragmentManager?.MoveAllTo(FragmentState.Started);
        }

        public virtual void OnResume()
        {
            _childFragmentManager?.MoveAllTo(FragmentState.Resumed);
        }

        public virtual void OnPause()
        {
            _childFragmentManager?.MoveAllTo(FragmentState.Started);
        }

        public virtual void OnStop()
        {
            _childFragmentManager?.MoveAllTo(FragmentState.Created);
        }

        public virtual void OnDestroyView()
        {
            (View?.Parent as ViewGroup)?.RemoveView(View);
        }

        public virtual void OnDestroy()
        {
            _childFragmentManager?.MoveAllTo(FragmentState.Initialized);
        }

        public virtual void OnDetach()
        {
            _childFragmentManager = null;
        }

        internal FragmentState State { get; set; }

        internal ViewGroup Container { get; set; }
    }

    internal enum FragmentState
    {
        Initialized = 0,
        Attached = 1,
        Created = 2,
        ViewCreated = 3,
        Started = 4,
        Resumed = 5,
    }

    /// <summary>
    /// Keeps the fragments of an activity (or of a parent fragment) and moves each to the state
    /// of its host.
    /// </summary>
    public class FragmentManager : Java.Lang.Object
    {
        private readonly List<Fragment> _fragments = new List<Fragment>();
        private readonly Fragment _parent;

        internal FragmentManager(FragmentActivity activity, Context context, Fragment parent)
        {
            Activity = activity;
            Context = context;
            _parent = parent;
        }

        internal FragmentActivity Activity { get; }

        internal Context Context { get; }

        public IList<Fragment> Fragments => _fragments.ToList();

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        /// <summary>
        /// The state fragments of this manager may reach: their host's.
        /// </summary>
        internal FragmentState HostState
        {
            get
            {
                if (_parent != null)
                {
                    return _parent.State;
                }

                switch (Activity?.HostState ?? ActivityState.Resumed)
                {
                    case ActivityState.Initialized:
                        return FragmentState.Attached;
                    case ActivityState.Created:
                    case ActivityState.Stopped:
                        return FragmentState.ViewCreated;
                    case ActivityState.Started:
                    case ActivityState.Paused:
                        return FragmentState.Started;
                    case ActivityState.Resumed:
                        return FragmentState.Resumed;
                    default:
                        return FragmentState.Initialized;
                }
            }
        }

        internal void Add(Fragment fragment, ViewGroup container, int containerId, string tag)
        {
            // Adding a fragment a second time to the same manager puts it in the list twice here;
            // the library throws IllegalStateException for a fragment that is already added.
            if (fragment.FragmentManager != null && fragment.FragmentManager != this)
            {
                throw new Java.Lang.RuntimeException($"Fragment {fragment} is already added to another manager");
            }

            fragment.FragmentManager = this;
            fragment.Container = container;
            fragment.Id = containerId;
            fragment.Tag = tag;
            _fragments.Add(fragment);
            MoveTo(fragment, HostState);
        }

        internal void Remove(Fragment fragment)
        {
            if (!_fragments.Remove(fragment))
            {
                return;
            }

            MoveTo(fragment, FragmentState.Initialized);
            fragment.FragmentManager = null;
            fragment.Container = null;
        }

        internal void MoveAllTo(FragmentState state)
        {
            foreach (var fragment in _fragments.ToArray())
            {
                MoveTo(fragment, (FragmentState)Math.Min((int)state, (int)HostState));
            }
        }

        /// <summary>
        /// Runs the fragment's lifecycle methods up or down to the state.
        /// </summary>
        internal void MoveTo(Fragment fragment, FragmentState target)
        {
            while (fragment.State < target)
            {
                switch (fragment.State)
                {
                    case FragmentState.Initialized:
                        fragment.State = FragmentState.Attached;
                        fragment.OnAttach(Context);
                        break;
                    case FragmentState.Attached:
                        fragment.State = FragmentState.Created;
                        fragment.OnCreate(null);
                        break;
                    case FragmentState.Created:
                        fragment.State = FragmentState.ViewCreated;
                        var view = fragment.OnCreateView(LayoutInflater.From(Context), fragment.Container, null);
                        if (view != null)
                        {
                            fragment.View = view;
                            if (fragment.Container != null && view.Parent == null)
                            {
                                fragment.Container.AddView(view);
                            }

                            fragment.OnViewCreated(view, null);
                        }

                        break;
                    case FragmentState.ViewCreated:
                        fragment.State = FragmentState.Started;
                        fragment.OnStart();
                        break;
                    case FragmentState.Started:
                        fragment.State = FragmentState.Resumed;
                        fragment.IsResumed = true;
                        fragment.OnResume();
                        break;
                }
            }

            while (fragment.State > target)
            {
                switch (fragment.State)
                {
                    case FragmentState.Resumed:
                        fragment.State = FragmentState.Started;
                        fragment.IsResumed = false;
                        fragment.OnPause();
                        break;
                    case FragmentState.Started:
                        fragment.State = FragmentState.ViewCreated;
                        fragment.OnStop();
                        break;
                    case FragmentState.ViewCreated:
                        fragment.State = FragmentState.Created;
                        if (fragment.View != null)
                        {
                            fragment.OnDestroyView();
                            fragment.View = null;
                        }

                        break;
                    case FragmentState.Created:
                        fragment.State = FragmentState.Attached;
                        fragment.OnDestroy();
                        break;
                    case FragmentState.Attached:
                        fragment.State = FragmentState.Initialized;
                        fragment.OnDetach();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Fragment adds and removes, run together on Commit.
    /// </summary>
    public class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager _manager;
        private readonly List<Action> _operations = new List<Action>();
        private bool _committed;

        internal FragmentTransaction(FragmentManager manager)
        {
            _manager = manager;
        }

        /// <summary>
        /// Adds a fragment with no view container (a dialog fragment).
        /// </summary>
        public FragmentTransaction Add(Fragment fragment, string tag)
        {
            _operations.Add(() => _manager.Add(fragment, null, 0, tag));
            return this;
        }

        internal FragmentTransaction Add(ViewGroup container, Fragment fragment)
        {
            _operations.Add(() => _manager.Add(fragment, container, container.Id, null));
            return this;
        }

        public FragmentTransaction Remove(Fragment fragment)
        {
            _operations.Add(() => _manager.Remove(fragment));
            return this;
        }

        public void CommitNow()
        {
            if (_committed)
            {
                throw new Java.Lang.RuntimeException("commit already called");
            }

            _committed = true;
            _operations.ForEach(operation => operation());
        }
    }

    /// <summary>
    /// An activity that hosts fragments; they follow its lifecycle.
    /// </summary>
    public class FragmentActivity : Activity
    {
        private FragmentManager _supportFragmentManager;

        public FragmentActivity()
        {
        }

        protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public FragmentManager SupportFragmentManager => _supportFragmentManager ??= new FragmentManager(this, this, null);

        internal ActivityState HostState => State;

        protected override void OnStart()
        {
            base.OnStart();
            _supportFragmentManager?.MoveAllTo(FragmentState.Started);
        }

        protected override void OnResume()
        {
            base.OnResume();
            _supportFragmentManager?.MoveAllTo(FragmentState.Resumed);
        }

        protected override void OnPause()
        {
            _supportFragmentManager?.MoveAllTo(FragmentState.Started);
            base.OnPause();
        }

        protected override void OnStop()
        {
            _supportFragmentManager?.MoveAllTo(FragmentState.ViewCreated);
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            _supportFragmentManager?.MoveAllTo(FragmentState.Initialized);
            base.OnDestroy();
        }
    }

    /// <summary>
    /// A fragment that shows a dialog.
    /// </summary>
    public class DialogFragment : Fragment
    {
        public DialogFragment()
        {
        }

        protected DialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Dialog Dialog { get; private set; }

        public bool Cancelable { get; set; } = true;

        /// <summary>
        /// The dialog to show; the base makes a plain one.
        /// </summary>
        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(RequireContext());

        /// <summary>
        /// Adds the fragment to the manager and shows its dialog.
        /// </summary>
        public void Show(FragmentManager manager, string tag)
        {
            // The stub commits at once and shows the dialog right away, before Show returns; the
            // library's Show uses an asynchronous commit and shows the dialog only once the
            // fragment reaches its start.
            manager.BeginTransaction().Add(this, tag).CommitNow();
            Dialog = OnCreateDialog(null);
            Dialog.SetCancelable(Cancelable);
            Dialog.DismissEvent += OnDialogDismissed;
            Dialog.Show();
        }

        public void Dismiss()
        {
            Dialog?.Dismiss();
        }

        private void OnDialogDismissed(object sender, EventArgs e)
        {
            FragmentManager?.BeginTransaction().Remove(this).CommitNow();
        }
    }

    /// <summary>
    /// Pages made of fragments, added to the pager as they are shown.
    /// </summary>
    public abstract class FragmentStatePagerAdapter : ViewPager.Widget.PagerAdapter
    {
        private readonly FragmentManager _fragmentManager;
        private readonly Dictionary<int, Fragment> _fragments = new Dictionary<int, Fragment>();

        protected FragmentStatePagerAdapter(FragmentManager fm) : this(fm, 0)
        {
        }

        protected FragmentStatePagerAdapter(FragmentManager fm, int behavior)
        {
            // The behavior argument is ignored here, so every page fragment moves to its host's
            // state and may be resumed; the library can keep pages other than the current one from
            // resuming.
            _fragmentManager = fm ?? throw new ArgumentNullException(nameof(fm));
        }

        public abstract Fragment GetItem(int position);

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            if (_fragments.TryGetValue(position, out var existing))
            {
                return existing;
            }

            var fragment = GetItem(position);
            _fragments[position] = fragment;
            _fragmentManager.BeginTransaction().Add(container, fragment).CommitNow();
            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            _fragments.Remove(position);
            // The removed page's state is not saved, so GetItem builds a fresh fragment when the
            // position comes back; the library saves the fragment's instance state and restores
            // it.
            _fragmentManager.BeginTransaction().Remove((Fragment)@object).CommitNow();
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object @object) => ((Fragment)@object).View == view;
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Fragment.App.FragmentActivity
    {
        public AppCompatActivity()
        {
        }

        protected AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public class AppCompatDialogFragment : Fragment.App.DialogFragment
    {
        public AppCompatDialogFragment()
        {
        }

        protected AppCompatDialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
