/*
 * Tests the sign-in screen's view model with every collaborator replaced by a DispatchProxy
 * recorder. The constructor starts a new Mvx IoC provider and registers a recorder for each
 * interface in the namespaces of IConnectionService and IManagementLogin, plus a few more service
 * types. It then registers new recorders for the connection, login and navigation services and
 * keeps the last two. Real converters and services follow, and three use cases whose constructor
 * dependencies are filled with recorders. LoginViewModel is built last, and each test sets Email,
 * runs CmdTryLogin and reads the field's validation state and the recorded calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.MVVM.Converters;
using Gardaria.Employee.MVVM.Services;
using Gardaria.Employee.MVVM.ViewModels;
using Gardaria.Employee.Notify.Api.Contracts;
using Gardaria.Employee.Notify.Services.IServices;
using Gardaria.Employee.Resources;
using Gardaria.Employee.Services.IServices;
using MvvmCross.IoC;
using MvvmCross.Logging;
using MvvmCross.Navigation;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Services.Services;
using WelsaLin.UseCases.Permissions;
using Xunit;

namespace Gardaria.Employee.Tests
{
    /// <summary>
    /// The rules the sign-in rests on: the e-mail is checked (present, a company address)
    /// before anything is sent, a refused sign-in stays on the screen with its error, and
    /// the command cannot run while the screen is busy. The view model is built by the IoC
    /// container, as navigation builds it; the services it talks to record their calls.
    /// </summary>
    public class LoginViewModelTests
    {
        /// <summary>
        /// Stands for a service the screen resolves: records every call and answers with the
        /// configured result, or with nothing (a completed task, a default value).
        /// </summary>
        public class RecordingService : DispatchProxy
        {
            /// <summary>
            /// Calls are kept in order, with the method name and raw arguments; overloads share a
            /// name.
            /// </summary>
            public List<(string Name, object[] Args)> Calls { get; } = new List<(string, object[])>();

            /// <summary>
            /// Keyed by method name, so one answer serves every overload of that name and receives
            /// the call's arguments.
            /// </summary>
            public Dictionary<string, Func<object[], object>> Answers { get; } = new Dictionary<string, Func<object[], object>>();

            /// <summary>
            /// A configured answer always wins. Otherwise a default is built from the return type,
            /// so unconfigured services never throw.
            /// </summary>
            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                Calls.Add((targetMethod.Name, args));
                if (Answers.TryGetValue(targetMethod.Name, out var answer))
                {
                    return answer(args);
                }

                var returnType = targetMethod.ReturnType;
                if (returnType == typeof(Task))
                {
                    return Task.CompletedTask;
                }

                // T is only known at runtime, so Task.FromResult is made generic by reflection.
                // For example, Task<bool> gets a completed task with false and Task<string> one
                // with null.
                if (returnType.IsGenericType && returnType.GetGenericTypeDefinition() == typeof(Task<>))
                {
                    var result = returnType.GenericTypeArguments[0];
                    return typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(result)
                        .Invoke(null, new[] { result.IsValueType ? Activator.CreateInstance(result) : null });
                }

                // Any other value type gets its default, and reference types and void get null.
                return returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
            }
        }

        private readonly RecordingService _login;
        private readonly RecordingService _navigation;
        private readonly LoginViewModel _viewModel;

        public LoginViewModelTests()
        {
            var ioc = MvxIoCProvider.Initialize();

            // Every contract of the app's services and managers, and the other services the
            // screen's base resolves, answer through a recorder.
            var contracts = new[] { typeof(IConnectionService), typeof(IManagementLogin) }
                .SelectMany(c => c.Assembly.GetTypes().Where(t => t.IsInterface && !t.IsGenericTypeDefinition && t.Namespace == c.Namespace))
                .Concat(new[] { typeof(INotifyDialogService), typeof(INotifyApiConfiguration), typeof(IMvxLog) });
            foreach (var serviceType in contracts)
            {
                // The connection, login and navigation services are registered again below with
                // recorders the test keeps; the test relies on those later registrations.
                ioc.RegisterSingleton(serviceType, Record(serviceType).Service);
            }

            var connection = Record(typeof(IConnectionService));
            // IsConnected answers true, so the screen treats the device as online and goes on to
            // sign in.
            connection.Recorder.Answers["IsConnected"] = _ => true;
            ioc.RegisterSingleton(typeof(IConnectionService), connection.Service);

            var login = Record(typeof(IManagementLogin));
            _login = login.Recorder;
            // Sign-in answers success carrying NullEmployeeUser; the test below expects the screen
            // to refuse this.
            _login.Answers["LoginAsync"] = _ => Task.FromResult(OperationResult<EmployeeUser>.Success(EmployeeUser.NullEmployeeUser));
            ioc.RegisterSingleton(typeof(IManagementLogin), login.Service);

            var navigation = Record(typeof(IMvxNavigationService));
            _navigation = navigation.Recorder;
            ioc.RegisterSingleton(typeof(IMvxNavigationService), navigation.Service);

            // These three are real implementations, and a new one is built on every resolve.
            ioc.RegisterType<IRemoteConfigConverter>(() => new RemoteConfigConverter());
            ioc.RegisterType<ITranslationService>(() => new TranslationService());
            ioc.RegisterType<IPermissionsService>(() => new PermissionService());
            RegisterBuiltWithRecorders(ioc, typeof(GetApplicationDataIfNotExistService));
            RegisterBuiltWithRecorders(ioc, typeof(GetFunctionalitiesPermissionsSavedInLocalApplicationService));
            RegisterBuiltWithRecorders(ioc, typeof(GetFunctionalitiesPermissionsAndSaveInLocalApplicationService));

            // Built only after every registration, since IoCConstruct resolves its constructor
            // arguments at this point.
            _viewModel = (LoginViewModel)ioc.IoCConstruct(typeof(LoginViewModel));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("   ")]
        public async Task AnEmptyEmail_IsRefusedAsRequired_AndNothingIsSent(string email)
        {
            // Both null and whitespace are expected to count as missing.
            _viewModel.Email.Value = email;

            await _viewModel.CmdTryLogin.ExecuteAsync();

            Assert.False(_viewModel.Email.IsValid);
            Assert.Equal(AppResources.Form_Required_Field_Message, _viewModel.Email.Errors.First());
            Assert.DoesNotContain(_login.Calls, c => c.Name == nameof(IManagementLogin.LoginAsync));
        }

        [Theory]
        [InlineData("ana.garcia")]
        [InlineData("ana.garcia@")]
        [InlineData("ana.garcia@gmail.com")]
        [InlineData("ana.garcia@airline.example.com")]
        public async Task AMalformedOrNonCompanyEmail_IsRefused_AndNothingIsSent(string email)
        {
            _viewModel.Email.Value = email;

            await _viewModel.CmdTryLogin.ExecuteAsync();

            Assert.False(_viewModel.Email.IsValid);
            Assert.Equal(AppResources.Login_Email_Invalid, _viewModel.Email.Errors.First());
            Assert.DoesNotContain(_login.Calls, c => c.Name == nameof(IManagementLogin.LoginAsync));
        }

        [Fact]
        public async Task ACompanyEmail_IsSent_AndASignInWithNoUserStaysHereWithTheRefusal()
        {
            // Mixed case is accepted and passed to LoginAsync exactly as typed.
            _viewModel.Email.Value = "Ana.Garcia@col.airline.example";

            await _viewModel.CmdTryLogin.ExecuteAsync();

            var call = Assert.Single(_login.Calls, c => c.Name == nameof(IManagementLogin.LoginAsync));
            Assert.Equal("Ana.Garcia@col.airline.example", call.Args[0]);
            // The refusal must be the field's only error.
            Assert.Equal(new[] { AppResources.Login_Error_Refused }, _viewModel.Email.Errors);
            Assert.False(_viewModel.Email.IsValid);
            // No navigation may follow a refused sign-in.
            Assert.Empty(_navigation.Calls);
            // Busy must be cleared again after the attempt.
            Assert.False(_viewModel.IsBusy);
        }

        [Fact]
        public void TheCommand_CannotRunWhileTheScreenIsBusy()
        {
            Assert.True(_viewModel.CmdTryLogin.CanExecute());

            // Set directly, without running anything, to show CanExecute follows IsBusy.
            _viewModel.IsBusy = true;

            Assert.False(_viewModel.CmdTryLogin.CanExecute());
        }

        private static (object Service, RecordingService Recorder) Record(Type serviceType)
        {
            // DispatchProxy.Create returns an object that implements the interface and derives
            // from RecordingService, so one object serves as both service and recorder.
            var service = DispatchProxy.Create(serviceType, typeof(RecordingService));
            return (service, (RecordingService)service);
        }

        /// <summary>
        /// Registers a use case built by the container through its constructor, with a recorder
        /// for every interface it takes (and the same, recursively, for the classes it takes).
        /// </summary>
        private static void RegisterBuiltWithRecorders(IMvxIoCProvider ioc, Type type)
        {
            // Goes through the parameters of every public constructor of the type.
            foreach (var parameter in type.GetConstructors().SelectMany(c => c.GetParameters()))
            {
                var parameterType = parameter.ParameterType;
                // Anything the container can already resolve is left alone, so earlier
                // registrations win.
                if (ioc.CanResolve(parameterType))
                {
                    continue;
                }

                if (parameterType.IsInterface)
                {
                    ioc.RegisterSingleton(parameterType, Record(parameterType).Service);
                }
                else if (parameterType.IsClass && parameterType != typeof(string))
                {
                    RegisterBuiltWithRecorders(ioc, parameterType);
                }
            }

            // Registered as its own type, so the container builds a new instance with these
            // dependencies on every resolve.
            ioc.RegisterType(type, type);
        }
    }
}
