using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.MVVM.Converters;
using Gardaria.Employee.MVVM.Services;
using Gardaria.Employee.Notify.Entities.DataModel;
using Gardaria.Employee.Notify.Entities.Enums;
using Gardaria.Employee.Notify.Forms.Converters.Reports.Simulator;
using Gardaria.Employee.Notify.Forms.Pages.MoreOptions;
using Gardaria.Employee.Notify.MVVM.Models;
using Gardaria.Employee.Notify.MVVM.ViewModels.MoreOptions;
using Gardaria.Employee.Notify.Services.IServices;
using Gardaria.Employee.Services.IServices;
using MvvmCross.Forms.Presenters;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.IoC;
using MvvmCross.Logging;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using WelsaLin.Services.Services;
using WelsaLin.UseCases.Permissions;
using Xamarin.Forms;
using Xunit;

namespace Gardaria.Employee.Tests
{
    /// <summary>
    /// The crew area's Forms pages: a page made by the presenter for its view model shows that
    /// view model's state and follows its changes; and the rule the simulator report's session
    /// type options rest on.
    /// </summary>
    public class NotifyFormsTests
    {
        /// <summary>
        /// Stands for a service the view model resolves: answers every call with nothing (a
        /// completed task, a default value).
        /// </summary>
        public class SilentService : DispatchProxy
        {
            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                var returnType = targetMethod.ReturnType;
                if (returnType == typeof(Task))
                {
                    return Task.CompletedTask;
                }

                if (returnType.IsGenericType && returnType.GetGenericTypeDefinition() == typeof(Task<>))
                {
                    var result = returnType.GenericTypeArguments[0];
                    return typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(result)
                        .Invoke(null, new[] { result.IsValueType ? Activator.CreateInstance(result) : null });
                }

                return returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
            }
        }

        [Fact]
        public void AppVersionPage_MadeByThePresenter_ShowsItsViewModelsState()
        {
            Xamarin.Forms.Forms.Init(new Android.App.Activity(), null);
            var viewModel = CreateAppVersionViewModel();
            viewModel.VersionItem = new VersionAppItem { Version = "Versió 5.2.1", UpdatedLabel = "Actualitzat el 01/03/2024" };
            viewModel.CurrentEndPoint = "http://127.0.0.1:5080/notify";

            var presenter = new MvxFormsPagePresenter(null);
            var page = presenter.CreatePage(typeof(AppVersionPage), new MvxViewModelInstanceRequest(viewModel), new MvxContentPagePresentationAttribute());

            var appVersionPage = Assert.IsType<AppVersionPage>(page);
            Assert.Same(viewModel, appVersionPage.ViewModel);
            var labels = Descendants(appVersionPage).OfType<Label>().ToList();
            Assert.Contains(labels, label => label.Text == "Versió 5.2.1");
            Assert.Contains(labels, label => label.Text == "Actualitzat el 01/03/2024");
            var endPointLabel = Assert.Single(labels, label => label.Text == "http://127.0.0.1:5080/notify");
            Assert.False(endPointLabel.IsVisible);

            // The page follows the view model: a new version and the revealed end point show at once.
            viewModel.VersionItem = new VersionAppItem { Version = "Versió 5.3.0", UpdatedLabel = "Ja dispose de l'última versió." };
            viewModel.IsSecretVisible = true;

            labels = Descendants(appVersionPage).OfType<Label>().ToList();
            Assert.Contains(labels, label => label.Text == "Versió 5.3.0");
            Assert.DoesNotContain(labels, label => label.Text == "Versió 5.2.1");
            Assert.True(endPointLabel.IsVisible);
        }

        [Fact]
        public void SessionTypeOption_IsEnabledOnlyForTheSelectedPilotsSessionTypes()
        {
            var converter = new SessionTypeEnabledConverter();
            var pilot = new PilotSim { Name = "Marta Soler", SessionTypes = new List<SimSessionTypeEnum> { SimSessionTypeEnum.LPC, SimSessionTypeEnum.RT } };
            var lpcOption = new Label { BindingContext = new SimAnswer { Title = "OPC + LPC" } };
            var rtOption = new Label { BindingContext = new SimAnswer { Title = "RT" } };
            var opcOption = new Label { BindingContext = new SimAnswer { Title = "OPC" } };

            Assert.Equal(true, converter.Convert(pilot, typeof(bool), lpcOption, null));
            Assert.Equal(true, converter.Convert(pilot, typeof(bool), rtOption, null));
            Assert.Equal(false, converter.Convert(pilot, typeof(bool), opcOption, null));

            // No pilot chosen yet: no session type can be picked.
            Assert.Equal(false, converter.Convert(null, typeof(bool), rtOption, null));
        }

        /// <summary>
        /// Builds the view model through the container, as navigation does, with every service
        /// its base and its constructor resolve answering through a silent stand-in.
        /// </summary>
        private static AppVersionViewModel CreateAppVersionViewModel()
        {
            var ioc = MvxIoCProvider.Initialize();
            var contracts = new[] { typeof(IConnectionService), typeof(IManagementSettings) }
                .SelectMany(c => c.Assembly.GetTypes().Where(t => t.IsInterface && !t.IsGenericTypeDefinition && t.Namespace == c.Namespace))
                .Concat(new[] { typeof(INotifyDialogService), typeof(IMvxLog), typeof(IMvxNavigationService) });
            foreach (var serviceType in contracts)
            {
                ioc.RegisterSingleton(serviceType, DispatchProxy.Create(serviceType, typeof(SilentService)));
            }

            ioc.RegisterType<IRemoteConfigConverter>(() => new RemoteConfigConverter());
            ioc.RegisterType<ITranslationService>(() => new TranslationService());
            ioc.RegisterType<IPermissionsService>(() => new PermissionService());
            RegisterBuiltWithSilentServices(ioc, typeof(GetApplicationDataIfNotExistService));
            RegisterBuiltWithSilentServices(ioc, typeof(GetFunctionalitiesPermissionsSavedInLocalApplicationService));
            RegisterBuiltWithSilentServices(ioc, typeof(GetFunctionalitiesPermissionsAndSaveInLocalApplicationService));

            return (AppVersionViewModel)ioc.IoCConstruct(typeof(AppVersionViewModel));
        }

        private static void RegisterBuiltWithSilentServices(IMvxIoCProvider ioc, Type type)
        {
            foreach (var parameterType in type.GetConstructors().SelectMany(c => c.GetParameters()).Select(p => p.ParameterType))
            {
                if (ioc.CanResolve(parameterType))
                {
                    continue;
                }

                if (parameterType.IsInterface)
                {
                    ioc.RegisterSingleton(parameterType, DispatchProxy.Create(parameterType, typeof(SilentService)));
                }
                else if (parameterType.IsClass && parameterType != typeof(string))
                {
                    RegisterBuiltWithSilentServices(ioc, parameterType);
                }
            }

            if (!ioc.CanResolve(type))
            {
                ioc.RegisterType(type, type);
            }
        }

        private static IEnumerable<Element> Descendants(Element element)
        {
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                yield return child;
                foreach (var descendant in Descendants(child))
                {
                    yield return descendant;
                }
            }
        }
    }
}
