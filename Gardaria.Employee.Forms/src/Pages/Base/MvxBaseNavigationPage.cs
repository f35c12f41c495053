/*
 * Extends the MvvmCross navigation page in two ways: with attached properties that pages set to
 * style the navigation bar, and with the container contract the shared-transition plugin works
 * with. Each instance owns its own transition map. When a transition is reported through one of
 * the Send methods, the page raises its event, calls an overridable hook and then broadcasts
 * through the messaging service. Children implementing ITransitionAware are subscribed when added
 * and unsubscribed when removed, and each forwards only transitions in which it is the source or
 * target page. IgnoreLayoutChange can suspend size allocation.
 */
using System;
using System.ComponentModel;
using MvvmCross;
using MvvmCross.Forms.Views;
using Plugin.SharedTransitions;
using Plugin.SharedTransitions.Shared.Utils;
using Gardaria.Employee.Forms.Contracts;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Services.IServices;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Pages.Base
{
    public class MvxBaseNavigationPage : MvxNavigationPage, ISharedTransitionContainer
    {
        //Transitions
        public bool IgnoreLayoutChange { get; set; }

        /// <summary>
        /// Starts as null and is never assigned in this class, so any value it holds is set by
        /// outside code through the ObservableProperty.
        /// </summary>
        public ObservableProperty<SharedTransitionEventArgs> CurrentTransition { get; } = new ObservableProperty<SharedTransitionEventArgs>(null);

        #region TabMenuControlStructure
        /// <summary>
        /// These are attached properties, so they are set on the pages shown inside the navigation
        /// page rather than on the navigation page itself. A page that never sets one gets the
        /// default given here.
        /// </summary>
        public static readonly BindableProperty TitlePositionProperty = BindableProperty.CreateAttached("TitlePosition", typeof(TitleBarAlignment), typeof(MvxBaseNavigationPage), TitleBarAlignment.Center);
        /// <summary>
        /// The default status bar color depends on the platform and is fixed once, from
        /// Device.RuntimePlatform, when the static field is initialized.
        /// </summary>
        public static readonly BindableProperty StatusBarColorProperty = BindableProperty.CreateAttached("StatusBarColor", typeof(Color), typeof(MvxBaseNavigationPage), Color.FromHex(Device.RuntimePlatform == Device.Android ? "#E5B700" : "#FFCC00"));
        public static readonly BindableProperty NavigationBarColorProperty = BindableProperty.CreateAttached("NavigationBarColor", typeof(Color), typeof(MvxBaseNavigationPage), Color.FromHex("#FFCC00"));
        public static readonly BindableProperty TitleColorProperty = BindableProperty.CreateAttached("TitleColor", typeof(Color), typeof(MvxBaseNavigationPage), Color.FromHex("#4D4D4D"));
        /// <summary>
        /// Shadow and border line are on by default; MvxBasePage's
        /// InitializeNavigationPageProperties turns both off for its page.
        /// </summary>
        public static readonly BindableProperty HasShadowProperty = BindableProperty.CreateAttached("HasShadow", typeof(bool), typeof(MvxBaseNavigationPage), true);
        public static readonly BindableProperty HasBorderLineProperty = BindableProperty.CreateAttached("HasBorderLine", typeof(bool), typeof(MvxBaseNavigationPage), true);

        /// <summary>
        /// Static Get/Set pairs follow the attached-property naming convention, which lets XAML set
        /// these as MvxBaseNavigationPage.TitlePosition and so on on any bindable object.
        /// </summary>
        public static TitleBarAlignment GetTitlePosition(BindableObject view) => (TitleBarAlignment)view.GetValue(TitlePositionProperty);
        public static void SetTitlePosition(BindableObject view, TitleBarAlignment value) => view.SetValue(TitlePositionProperty, value);
        
        public static Color GetStatusBarColor(BindableObject view) => (Color)view.GetValue(StatusBarColorProperty);
        public static void SetStatusBarColor(BindableObject view, Color value) => view.SetValue(StatusBarColorProperty, value);

        public static Color GetNavigationBarColor(BindableObject view) => (Color)view.GetValue(NavigationBarColorProperty);
        public static void SetNavigationBarColor(BindableObject view, Color value) => view.SetValue(NavigationBarColorProperty, value);

        public static Color GetTitleColor(BindableObject view) => (Color)view.GetValue(TitleColorProperty);
        public static void SetTitleColor(BindableObject view, Color value) => view.SetValue(TitleColorProperty, value);

        public static bool GetHasShadow(BindableObject view) => (bool)view.GetValue(HasShadowProperty);
        public static void SetHasShadow(BindableObject view, bool value) => view.SetValue(HasShadowProperty, value);

        public static bool GetHasBorderLine(BindableObject view) => (bool)view.GetValue(HasBorderLineProperty);
        public static void SetHasBorderLine(BindableObject view, bool value) => view.SetValue(HasBorderLineProperty, value);
        #endregion

        /// <summary>
        /// Resolved in both constructors and used both to broadcast transitions and to manage the
        /// subscriptions of child pages.
        /// </summary>
        private readonly IMessagingCenterService _messaging;

        /// <summary>
        /// Both constructors give the page a fresh TransitionMapper and resolve the messaging
        /// service. OnChildRemoved depends on the map being non-null, and construction fails if
        /// IMessagingCenterService cannot be resolved from the MvvmCross container.
        /// </summary>
        public MvxBaseNavigationPage()
        {
            TransitionMap = new TransitionMapper();
            _messaging = Mvx.IoCProvider.Resolve<IMessagingCenterService>();
        }

        /// <summary>
        /// Wraps the given page as the root and then does the same setup as the parameterless
        /// constructor.
        /// </summary>
        public MvxBaseNavigationPage(Page page) : base(page)
        {
            TransitionMap = new TransitionMapper();
            _messaging = Mvx.IoCProvider.Resolve<IMessagingCenterService>();
        }

        /// <summary>
        /// While IgnoreLayoutChange is true, the base size allocation is skipped, so children are
        /// not laid out again for sizes that arrive then. Setting the flag back to false does not
        /// replay a skipped call.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            if (!IgnoreLayoutChange)
            {
                base.OnSizeAllocated(width, height);
            }
        }

        #region SharedTransition

        /// <summary>
        /// Each event is raised by its matching Send method before the virtual hook runs and before
        /// the message is broadcast.
        /// </summary>
        public event EventHandler<SharedTransitionEventArgs> TransitionStarted;
        public event EventHandler<SharedTransitionEventArgs> TransitionEnded;
        public event EventHandler<SharedTransitionEventArgs> TransitionCancelled;

        #region TransitionMap

        /// <summary>
        /// Bindable property for <see cref="TransitionMap"/>
        /// </summary>
        internal static readonly BindablePropertyKey TransitionMapPropertyKey =
            BindableProperty.CreateReadOnly(
                nameof(TransitionMap),
                typeof(ITransitionMapper),
                typeof(MvxBaseNavigationPage),
                defaultValue: null,
                defaultValueCreator: null);

        /// <summary>
        /// The TransitionMap
        /// </summary>
        public static readonly BindableProperty TransitionMapProperty =
            TransitionMapPropertyKey.BindableProperty;

        /// <summary>
        /// Stored under a read-only bindable property, so SetValue needs the internal key. The
        /// explicit interface implementation below is the route through which
        /// ISharedTransitionContainer callers read or replace the map.
        /// </summary>
        internal ITransitionMapper TransitionMap
        {
            get { return (ITransitionMapper)GetValue(TransitionMapProperty); }
            set { SetValue(TransitionMapPropertyKey, value); }
        }

        /// <summary>
        /// Explicit interface implementation of <see cref="ISharedTransitionContainer"/>.
        /// </summary>
        ITransitionMapper ISharedTransitionContainer.TransitionMap
        {
            get => TransitionMap;
            set => TransitionMap = value;
        }

        #endregion


        #region BindableProperties

        /// <summary>
        /// Bindable property for <see cref="TransitionSelectedGroup"/>
        /// </summary>
        public static readonly BindableProperty TransitionSelectedGroupProperty =
            BindableProperty.CreateAttached(
                "TransitionSelectedGroup",
                typeof(string),
                typeof(MvxBaseNavigationPage),
                defaultValue: null);

        /// <summary>
        /// Bindable property for <see cref="BackgroundAnimation"/>
        /// </summary>
        public static readonly BindableProperty BackgroundAnimationProperty =
            BindableProperty.CreateAttached(
                "BackgroundAnimation",
                typeof(BackgroundAnimation),
                typeof(MvxBaseNavigationPage),
                defaultValue: BackgroundAnimation.None);

        /// <summary>
        /// Bindable property for <see cref="TransitionDuration"/>
        /// </summary>
        public static readonly BindableProperty TransitionDurationProperty =
            BindableProperty.CreateAttached(
                "TransitionDuration",
                typeof(long),
                typeof(MvxBaseNavigationPage),
                defaultValue: 300L);

        #endregion
        #region Getter/Setter

        /// <summary>
        /// Gets the <see cref="TransitionSelectedGroup"/> of the given <see cref="BindableObject"/>.
        /// </summary>
        /// <returns>The <see cref="TransitionSelectedGroup"/> of the given <see cref="BindableObject"/></returns>
        public static string GetTransitionSelectedGroup(Page page) =>
            (string)page.GetValue(TransitionSelectedGroupProperty);

        /// <summary>
        /// Gets the <see cref="BackgroundAnimation"/> of the given <see cref="BindableObject"/>.
        /// </summary>
        /// <returns>The <see cref="BackgroundAnimation"/> of the given <see cref="BindableObject"/></returns>
        public static BackgroundAnimation GetBackgroundAnimation(Page page) =>
            (BackgroundAnimation)page.GetValue(BackgroundAnimationProperty);

        /// <summary>
        /// Gets the <see cref="TransitionDuration"/> of the given <see cref="BindableObject"/>.
        /// </summary>
        /// <returns>The <see cref="TransitionDuration"/> of the given <see cref="BindableObject"/></returns>
        public static long GetTransitionDuration(Page page) =>
            (long)page.GetValue(TransitionDurationProperty);


        /// <summary>
        /// Sets the <see cref="TransitionSelectedGroup"/> of the given <see cref="BindableObject"/> to the given value.
        /// </summary>
        /// <param name="page"></param>
        /// <param name="value"></param>
        public static void SetTransitionSelectedGroup(Page page, string value) =>
            page.SetValue(TransitionSelectedGroupProperty, value);

        /// <summary>
        /// Sets the <see cref="BackgroundAnimation"/> of the given <see cref="BindableObject"/> to the given value.
        /// </summary>
        /// <param name="page"></param>
        /// <param name="value"></param>
        public static void SetBackgroundAnimation(Page page, BackgroundAnimation value) =>
            page.SetValue(BackgroundAnimationProperty, value);

        /// <summary>
        /// Sets the <see cref="TransitionDuration"/> group of the given <see cref="BindableObject"/> to the given value.
        /// </summary>
        /// <param name="page"></param>
        /// <param name="value"></param>
        public static void SetTransitionDuration(Page page, long value) =>
            page.SetValue(TransitionDurationProperty, value);

        #endregion

        #region EventsHandle
        /// <summary>
        /// Empty hooks for subclasses. Each runs after the matching public event and before the
        /// message goes out to child pages.
        /// </summary>
        public virtual void OnTransitionStarted(SharedTransitionEventArgs args) { }
        public virtual void OnTransitionEnded(SharedTransitionEventArgs args) { }
        public virtual void OnTransitionCancelled(SharedTransitionEventArgs args) { }
        #endregion
        #region Invokers
        /// <summary>
        /// Notifies in a fixed order: subscribers of TransitionStarted, then the
        /// OnTransitionStarted override, then ITransitionAware children through the messaging
        /// service under the name SendTransitionStarted. That name must match the one used in
        /// OnChildAdded, or children never receive it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SendTransitionStarted(SharedTransitionEventArgs args)
        {
            TransitionStarted?.Invoke(this, args);
            OnTransitionStarted(args);
            _messaging.Send<MvxBaseNavigationPage, SharedTransitionEventArgs>(this, "SendTransitionStarted", args);
        }

        /// <summary>
        /// Same order as SendTransitionStarted, under the SendTransitionEnded message name.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SendTransitionEnded(SharedTransitionEventArgs args)
        {
            TransitionEnded?.Invoke(this, args);
            OnTransitionEnded(args);
            _messaging.Send<MvxBaseNavigationPage, SharedTransitionEventArgs>(this, "SendTransitionEnded", args);
        }

        /// <summary>
        /// Same order again for a cancelled transition, under the SendTransitionCancelled message
        /// name.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SendTransitionCancelled(SharedTransitionEventArgs args)
        {
            TransitionCancelled?.Invoke(this, args);
            OnTransitionCancelled(args);
            _messaging.Send<MvxBaseNavigationPage, SharedTransitionEventArgs>(this, "SendTransitionCancelled", args);
        }
        #endregion

        #region ChildEvents
        /// <summary>
        /// Subscribes each child that implements ITransitionAware to the three transition messages,
        /// using the child as the subscriber key so OnChildRemoved can remove exactly these
        /// subscriptions. Children that do not implement the interface are not subscribed.
        /// </summary>
        protected override void OnChildAdded(Element child)
        {
            if (child is ITransitionAware aware)
            {
                // An ITransitionAware child that is not a Page throws InvalidCastException here,
                // before any subscription is made.
                var page = (Page)child;

                _messaging.Subscribe<MvxBaseNavigationPage, SharedTransitionEventArgs>(child, "SendTransitionStarted", (sender, args) =>
                {
                    // Forwards a message only when the captured page is args.PageFrom or
                    // args.PageTo. For a push from page A to page B, a third aware child C
                    // receives the message but ignores it.
                    if (page == args.PageFrom || page == args.PageTo) aware.OnTransitionStarted(args);
                }, null);

                _messaging.Subscribe<MvxBaseNavigationPage, SharedTransitionEventArgs>(child, "SendTransitionEnded", (sender, args) =>
                {
                    if (page == args.PageFrom || page == args.PageTo) aware.OnTransitionEnded(args);
                }, null);

                _messaging.Subscribe<MvxBaseNavigationPage, SharedTransitionEventArgs>(child, "SendTransitionCancelled", (sender, args) =>
                {
                    if (page == args.PageFrom || page == args.PageTo) aware.OnTransitionCancelled(args);
                }, null);

            }

            // Subscriptions are made before the base call, so they already exist when the base
            // class handles the new child.
            base.OnChildAdded(child);
        }

        /// <summary>
        /// Drops the removed page's entries from this page's transition map, then removes the three
        /// subscriptions keyed by the child, mirroring OnChildAdded. The cast to Page runs for
        /// every removed child, not only for transition-aware ones.
        /// </summary>
        protected override void OnChildRemoved(Element child)
        {
            TransitionMap.RemoveFromPage((Page)child);

            if (child is ITransitionAware)
            {
                _messaging.Unsubscribe<MvxBaseNavigationPage, SharedTransitionEventArgs>(child, "SendTransitionStarted");

                _messaging.Unsubscribe<MvxBaseNavigationPage, SharedTransitionEventArgs>(child, "SendTransitionEnded");

                _messaging.Unsubscribe<MvxBaseNavigationPage, SharedTransitionEventArgs>(child, "SendTransitionCancelled");
            }

            base.OnChildRemoved(child);
        }
        #endregion
        #endregion
    }
}
