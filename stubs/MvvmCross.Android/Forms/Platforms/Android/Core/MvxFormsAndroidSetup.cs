// Stand-in for MvvmCross (Android): the setup of a Forms application on Android.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.Content;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;
using MvvmCross.Forms.Core;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Target;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.ViewModels;
using Xamarin.Forms;

namespace MvvmCross.Forms.Platforms.Android.Core
{
    /// <summary>
    /// Brings up the Forms setup on Android: made by <see cref="MvxAndroidSetupSingleton"/> with the
    /// application context, it registers, as first-chance services, the Android globals, the binding
    /// context stack, the target binding registry (filled by <see cref="FillTargetFactories"/>) and
    /// the value converters of <see cref="ValueConverterAssemblies"/>. Xamarin.Forms is initialized
    /// before the Forms application is first made.
    /// </summary>
    public abstract class MvxFormsAndroidSetup<TApplication, TFormsApplication> : MvxFormsSetup, IMvxAndroidSetup, IMvxAndroidGlobals
        where TApplication : class, IMvxApplication, new()
        where TFormsApplication : Application, new()
    {
        public Context ApplicationContext { get; private set; }

        /// <summary>The Forms application; Xamarin.Forms is initialized (with the application context) first if it is not yet.</summary>
        public override Application FormsApplication
        {
            get
            {
                if (!Xamarin.Forms.Forms.IsInitialized)
                {
                    Xamarin.Forms.Forms.Init(ApplicationContext, null);
                }

                return base.FormsApplication;
            }
        }

        /// <summary>The assemblies whose value converters are registered by name: the application's and the setup's.</summary>
        protected virtual IEnumerable<Assembly> ValueConverterAssemblies
        {
            get
            {
                return new[] { typeof(TApplication).Assembly, GetType().Assembly }.Distinct();
            }
        }

        protected override IMvxApplication CreateApp()
        {
            return new TApplication();
        }

        protected override Application CreateFormsApplication()
        {
            return new TFormsApplication();
        }

        protected override void InitializeFirstChance()
        {
            base.InitializeFirstChance();

            Mvx.IoCProvider.RegisterSingleton<IMvxAndroidGlobals>(this);
            Mvx.IoCProvider.RegisterSingleton<IMvxBindingContextStack<IMvxAndroidBindingContext>>(new MvxBindingContextStack<IMvxAndroidBindingContext>());

            var registry = new MvxTargetBindingFactoryRegistry();
            FillTargetFactories(registry);
            Mvx.IoCProvider.RegisterSingleton<IMvxTargetBindingFactoryRegistry>(registry);

            var converters = new MvxValueConverterRegistry();
            foreach (var assembly in ValueConverterAssemblies)
            {
                converters.Fill(assembly);
            }

            Mvx.IoCProvider.RegisterSingleton<IMvxValueConverterLookup>(converters);
        }

        /// <summary>Registers the target bindings views offer; the base registers Click, Visible, Hidden and TextView Text.</summary>
        protected virtual void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            MvxAndroidTargetBindings.Register(registry);
        }

        /// <summary>The view assemblies of the base, and the Forms application's, which holds the pages.</summary>
        public override IEnumerable<Assembly> GetViewAssemblies()
        {
            return base.GetViewAssemblies().Concat(new[] { typeof(TFormsApplication).Assembly }).Distinct();
        }

        void IMvxAndroidSetup.PlatformInitialize(Context applicationContext)
        {
            ApplicationContext = applicationContext;
        }

        void IMvxAndroidSetup.InitializeAll()
        {
            Initialize();
        }

        Task IMvxAndroidSetup.StartAsync(object hint)
        {
            return StartAsync(hint);
        }
    }
}
