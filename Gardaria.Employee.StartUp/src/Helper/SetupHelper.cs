/*
 * Builds the MvvmCross view lookup by pairing each creatable view model type with the page type
 * whose name matches it, across three assembly pairs. Separately, it adds the three view model
 * assemblies to a caller's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MvvmCross.IoC;
using MvvmCross.Views;
using Gardaria.Employee.Forms.Pages.Base;
using Gardaria.Employee.MVVM.IViewModels;
using Gardaria.Employee.MVVM.ViewModels.Base;
using Gardaria.Employee.Notify.Forms.Pages;
using Gardaria.Employee.Notify.MVVM.ViewModels;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;

namespace Gardaria.Employee.StartUp.Helper
{
    public static class SetupHelper
    {
        private const string ViewModelLiteral = "ViewModel";
        private const string PageLiteral = "Page";

        public static IMvxViewsContainer InitializeViewsController(IMvxViewsContainer container)
        {
            // Each tuple joins a view model assembly with its page assembly, and a view model is
            // matched only against pages from its own tuple.
            var couples = new List<(IEnumerable<Type> viewModels, IEnumerable<Type> views)>
            {
                (typeof(ILoginViewModel).Assembly.CreatableTypes().EndingWith(ViewModelLiteral),
                    typeof(MvxBasePage).Assembly.CreatableTypes().EndingWith(PageLiteral)),
                (typeof(TabsViewModel).Assembly.CreatableTypes().EndingWith(ViewModelLiteral),
                    typeof(TabsPage).Assembly.CreatableTypes().EndingWith(PageLiteral)),
                (typeof(BaseStaffViewModel).Assembly.CreatableTypes().EndingWith(ViewModelLiteral),
                    typeof(BaseStaffPage).Assembly.CreatableTypes().EndingWith(PageLiteral)),
            };

            foreach (var (viewModels, views) in couples)
            {
                foreach (var viewModel in viewModels)
                {
                    // Every occurrence of ViewModel is replaced, so LoginViewModel looks for
                    // LoginPage. View models with no page of that name are skipped without error.
                    var viewmodelName = viewModel.Name.Replace(ViewModelLiteral, PageLiteral);
                    if (views.Any(c => c.Name.Equals(viewmodelName)))
                    {
                        // If several pages share the name, the first one found is registered.
                        container.Add(viewModel, views.FirstOrDefault(c => c.Name.Equals(viewmodelName)));
                    }
                }
            }

            return container;
        }

        /// <summary>
        /// Mutates and returns the list passed in, so a null list throws. The assemblies added are
        /// the same ones AssemblyLocatorService.GetViewModelAssemblies returns.
        /// </summary>
        public static IEnumerable<Assembly> GetViewModelAssemblies(List<Assembly> assemblies)
        {
            assemblies.Add(typeof(BaseViewModel).GetTypeInfo().Assembly);
            assemblies.Add(typeof(BaseNotifyViewModel).GetTypeInfo().Assembly);
            assemblies.Add(typeof(BaseStaffViewModel).GetTypeInfo().Assembly);

            return assemblies;
        }
    }
}
