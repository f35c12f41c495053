// Stand-in for MvvmCross: the platform-neutral part of the start-up sequence.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using MvvmCross.IoC;
using MvvmCross.Logging;
using MvvmCross.Navigation;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Core
{
    /// <summary>
    /// Brings the framework up: a fresh container, the first-chance services (the log and
    /// whatever a platform adds), the navigation service, the application (created and
    /// initialized), the URL routes of the view model assemblies, the views container and the
    /// presenter. <see cref="StartAsync"/> then runs the registered app start. A platform setup
    /// derives from this and supplies the presenter.
    /// </summary>
    public abstract class MvxSetup
    {
        private const string ViewModelSuffix = "ViewModel";

        public virtual void Initialize()
        {
            var ioc = MvxIoCProvider.Initialize();
            InitializeFirstChance();
            var navigation = new MvxNavigationService();
            ioc.RegisterSingleton<IMvxNavigationService>(navigation);

            var application = CreateApp();
            ioc.RegisterSingleton(application);
            application.Initialize();
            navigation.LoadRoutes(GetViewModelAssemblies().Distinct());

            ioc.RegisterSingleton(InitializeViewsContainer());
            ioc.RegisterSingleton(CreateViewPresenter());
        }

        /// <summary>
        /// Runs the app start the application registered (RegisterCustomAppStart).
        /// </summary>
        public virtual Task StartAsync(object hint = null)
        {
            return Mvx.IoCProvider.Resolve<IMvxAppStart>().StartAsync(hint);
        }

        /// <summary>
        /// Registers the services everything after it may resolve; here the log. Platforms add
        /// theirs (e.g. the main-thread dispatcher) after calling the base.
        /// </summary>
        protected virtual void InitializeFirstChance()
        {
            Mvx.IoCProvider.RegisterSingleton<IMvxLog>(new MvxConsoleLog());
        }

        protected abstract IMvxApplication CreateApp();

        protected abstract IMvxViewPresenter CreateViewPresenter();

        /// <summary>
        /// Maps each view model of <see cref="GetViewModelAssemblies"/> named XViewModel to the view
        /// of <see cref="GetViewAssemblies"/> named XPage or, failing that, XView.
        /// </summary>
        protected virtual IMvxViewsContainer InitializeViewsContainer()
        {
            var container = new MvxViewsContainer();
            var views = GetViewAssemblies().Distinct()
                                           .SelectMany(a => a.CreatableTypes())
                                           .Where(t => typeof(IMvxView).IsAssignableFrom(t))
                                           .ToList();

            var viewModels = GetViewModelAssemblies().Distinct()
                                                     .SelectMany(a => a.CreatableTypes())
                                                     .Where(t => typeof(IMvxViewModel).IsAssignableFrom(t))
                                                     .Where(t => t.Name.EndsWith(ViewModelSuffix, StringComparison.Ordinal));
            foreach (var viewModel in viewModels)
            {
                var baseName = viewModel.Name.Substring(0, viewModel.Name.Length - ViewModelSuffix.Length);
                var view = views.FirstOrDefault(v => v.Name == baseName + "Page")
                           ?? views.FirstOrDefault(v => v.Name == baseName + "View");
                if (view != null)
                {
                    container.Add(viewModel, view);
                }
            }
            return container;
        }

        /// <summary>The assemblies holding view models: the application's.</summary>
        public virtual IEnumerable<Assembly> GetViewModelAssemblies()
        {
            return new[] { Mvx.IoCProvider.Resolve<IMvxApplication>().GetType().Assembly };
        }

        /// <summary>The assemblies holding views: the setup's.</summary>
        public virtual IEnumerable<Assembly> GetViewAssemblies()
        {
            return new[] { GetType().Assembly };
        }
    }
}
