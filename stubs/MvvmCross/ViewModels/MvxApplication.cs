// Stand-in for MvvmCross: the application object that registers the app's services at start.
using System;
using System.Collections.Generic;
using System.Reflection;
using MvvmCross.IoC;

namespace MvvmCross.ViewModels
{
    public interface IMvxApplication
    {
        /// <summary>Registers the application's services; the setup calls it once the container is ready.</summary>
        void Initialize();
    }

    public abstract class MvxApplication : IMvxApplication
    {
        public abstract void Initialize();

        /// <summary>
        /// The types of <paramref name="assembly"/> the container can build, to be filtered and
        /// registered (see <see cref="MvxTypeExtensions"/>).
        /// </summary>
        protected static IEnumerable<Type> CreatableTypes(Assembly assembly)
        {
            return assembly.CreatableTypes();
        }

        /// <summary>
        /// Makes <typeparamref name="TMvxAppStart"/> the app start: it is built, with its
        /// constructor's services injected, the first time it is resolved.
        /// </summary>
        protected void RegisterCustomAppStart<TMvxAppStart>() where TMvxAppStart : class, IMvxAppStart
        {
            Mvx.IoCProvider.RegisterSingleton<IMvxAppStart>(() => (TMvxAppStart)Mvx.IoCProvider.IoCConstruct(typeof(TMvxAppStart)));
        }
    }
}
