using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Gardaria.Employee.MVVM.Converters;
using Gardaria.Employee.MVVM.Services;
using Gardaria.Employee.Services.IServices;
using MvvmCross.IoC;
using MvvmCross.Logging;
using MvvmCross.Navigation;
using WelsaLin.Services.Services;
using WelsaLin.UseCases.Permissions;

namespace Gardaria.Employee.Tests
{
    /// <summary>
    /// Stands for a service the screens, their view models or the styles resolve: answers every
    /// call with nothing (a completed task, a default value).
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

    /// <summary>
    /// The container the Forms tests build their view models through, as navigation does, with
    /// every service answering through a <see cref="SilentService"/>.
    /// </summary>
    internal static class HeadlessForms
    {
        /// <summary>
        /// A new container with a silent service for every interface in the namespaces of
        /// <paramref name="namespacesOf"/>, for each of <paramref name="contracts"/>, the log and
        /// the navigation; the real converters, translation and permissions; and the application
        /// data and permissions use cases built with silent services.
        /// </summary>
        public static IMvxIoCProvider CreateContainer(Type[] namespacesOf, params Type[] contracts)
        {
            var ioc = MvxIoCProvider.Initialize();
            var serviceTypes = namespacesOf
                .SelectMany(c => c.Assembly.GetTypes().Where(t => t.IsInterface && !t.IsGenericTypeDefinition && t.Namespace == c.Namespace))
                .Concat(contracts)
                .Concat(new[] { typeof(IMvxLog), typeof(IMvxNavigationService) });
            foreach (var serviceType in serviceTypes)
            {
                ioc.RegisterSingleton(serviceType, DispatchProxy.Create(serviceType, typeof(SilentService)));
            }

            ioc.RegisterType<IRemoteConfigConverter>(() => new RemoteConfigConverter());
            ioc.RegisterType<ITranslationService>(() => new TranslationService());
            ioc.RegisterType<IPermissionsService>(() => new PermissionService());
            RegisterBuiltWithSilentServices(ioc, typeof(GetApplicationDataIfNotExistService));
            RegisterBuiltWithSilentServices(ioc, typeof(GetFunctionalitiesPermissionsSavedInLocalApplicationService));
            RegisterBuiltWithSilentServices(ioc, typeof(GetFunctionalitiesPermissionsAndSaveInLocalApplicationService));
            return ioc;
        }

        /// <summary>
        /// Runs a test of the screens on the host's main thread, where the app shows and changes
        /// its pages (a change made elsewhere reaches a page through the main thread's queue).
        /// </summary>
        public static void OnMainThread(Action test) => new Android.App.Instrumentation().RunOnMainSync(test);

        /// <summary>
        /// Registers a type built by the container, with a silent service for every interface it
        /// takes (and the same, recursively, for the classes it takes).
        /// </summary>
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
    }
}
