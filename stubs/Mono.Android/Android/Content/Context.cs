// Stand-in for the Android host (Mono.Android): Android.Content.Context and its wrappers — the
// app's resources, system services, activity starts and the app's files on this machine.
using System;
using Android.Content.PM;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Content
{
    /// <summary>
    /// Imitates Android's Context: an abstract context, a wrapper that forwards each member to a
    /// base context set once (throwing while unset), and a themed wrapper that builds its theme on
    /// first read and caches one layout inflater.
    /// </summary>
    public abstract class Context : Java.Lang.Object
    {
        public const string LayoutInflaterService = "layout_inflater";
        public const string NotificationService = "notification";
        public const string WindowService = "window";
        public const string AlarmService = "alarm";

        protected Context()
        {
        }

        protected Context(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public abstract Resources Resources { get; }

        public abstract Context ApplicationContext { get; }

        public abstract Resources.Theme Theme { get; }

        public abstract AssetManager Assets { get; }

        public abstract string PackageName { get; }

        public abstract PackageManager PackageManager { get; }

        public abstract ApplicationInfo ApplicationInfo { get; }

        public abstract Java.Lang.Object GetSystemService(string name);

        public abstract void StartActivity(Intent intent);

        public abstract ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode);

        public abstract Java.IO.File GetExternalFilesDir(string type);

        public string GetString(int resId) => Resources.GetString(resId);

        public Graphics.Drawables.Drawable GetDrawable(int resId) => Resources.GetDrawable(resId, Theme);

        /// <summary>
        /// The values the element's attributes give for the attributes in <paramref name="attrs"/>,
        /// in that order.
        /// </summary>
        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs) => Theme.ObtainStyledAttributes(set, attrs, 0, 0);

        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => Theme.ObtainStyledAttributes(set, attrs, defStyleAttr, defStyleRes);
    }

    /// <summary>
    /// A context that hands every call to the context it wraps.
    /// </summary>
    public class ContextWrapper : Context
    {
        public ContextWrapper(Context baseContext)
        {
            BaseContext = baseContext;
        }

        protected ContextWrapper(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public Context BaseContext { get; private set; }

        /// <summary>
        /// Sets the wrapped context once, as Android does when it creates an activity or service.
        /// </summary>
        protected void AttachBaseContext(Context baseContext)
        {
            if (BaseContext != null)
            {
                throw new InvalidOperationException("Base context already set");
            }

            BaseContext = baseContext;
        }

        private Context Base => BaseContext ?? throw new InvalidOperationException($"{GetType().Name} is not attached to a context yet");

        public override Resources Resources => Base.Resources;

        public override Context ApplicationContext => Base.ApplicationContext;

        public override Resources.Theme Theme => Base.Theme;

        public override AssetManager Assets => Base.Assets;

        public override string PackageName => Base.PackageName;

        public override PackageManager PackageManager => Base.PackageManager;

        public override ApplicationInfo ApplicationInfo => Base.ApplicationInfo;

        public override Java.Lang.Object GetSystemService(string name) => Base.GetSystemService(name);

        public override void StartActivity(Intent intent) => Base.StartActivity(intent);

        public override ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => Base.GetSharedPreferences(name, mode);

        public override Java.IO.File GetExternalFilesDir(string type) => Base.GetExternalFilesDir(type);
    }

    /// <summary>
    /// A context with a theme of its own.
    /// </summary>
    public class ContextThemeWrapper : ContextWrapper
    {
        private Resources.Theme _theme;
        private LayoutInflater _inflater;

        public ContextThemeWrapper(Context baseContext, int themeResId) : base(baseContext)
        {
            ThemeResId = themeResId;
        }

        protected ContextThemeWrapper() : base(null)
        {
        }

        protected ContextThemeWrapper(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        /// <summary>
        /// The style the theme starts from; 0 takes the application's theme.
        /// </summary>
        public int ThemeResId { get; private set; }

        public override Resources.Theme Theme
        {
            get
            {
                if (_theme == null)
                {
                    // Unlike Android, which first copies the base context's theme into the new
                    // theme, this stub starts from a fresh theme and applies only the style.
                    _theme = Resources.NewTheme();
                    OnApplyThemeResource(_theme, ThemeResId != 0 ? ThemeResId : Resources.DefaultThemeId(), true);
                }

                return _theme;
            }
        }

        /// <summary>
        /// Puts the style in the theme when the theme is made.
        /// </summary>
        protected virtual void OnApplyThemeResource(Resources.Theme theme, int resid, bool first)
        {
            theme.ApplyStyle(resid, true);
        }

        public virtual void SetTheme(int resId)
        {
            ThemeResId = resId;
            // Android applies a changed style at once on top of the existing theme; this stub
            // drops the theme, so the next read rebuilds it.
            _theme = null;
        }

        public override Java.Lang.Object GetSystemService(string name)
        {
            if (name == LayoutInflaterService)
            {
                return _inflater ??= new LayoutInflater(this);
            }

            return base.GetSystemService(name);
        }
    }

    public enum FileCreationMode
    {
        Private = 0,
        Append = 32768,
    }

    /// <summary>
    /// Thrown when no activity can take an intent.
    /// </summary>
    public class ActivityNotFoundException : Java.Lang.RuntimeException
    {
        public ActivityNotFoundException()
        {
        }

        public ActivityNotFoundException(string message) : base(message)
        {
        }
    }

    public interface IDialogInterface
    {
        void Cancel();

        void Dismiss();
    }

    public interface IDialogInterfaceOnCancelListener
    {
        void OnCancel(IDialogInterface dialog);
    }
}
