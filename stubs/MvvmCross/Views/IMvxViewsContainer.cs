// Stand-in for MvvmCross: the view model -> view map the presenter creates views from.
using System;
using System.Collections.Generic;

namespace MvvmCross.Views
{
    public interface IMvxViewsContainer
    {
        /// <summary>Maps <paramref name="viewModelType"/> to <paramref name="viewType"/>, replacing an earlier mapping.</summary>
        void Add(Type viewModelType, Type viewType);

        /// <summary>The view type for <paramref name="viewModelType"/>; throws when none is mapped.</summary>
        Type GetViewType(Type viewModelType);
    }

    public class MvxViewsContainer : IMvxViewsContainer
    {
        private readonly Dictionary<Type, Type> _viewTypes = new Dictionary<Type, Type>();
        private readonly object _lock = new object();

        public void Add(Type viewModelType, Type viewType)
        {
            lock (_lock)
            {
                _viewTypes[viewModelType] = viewType;
            }
        }

        /// <summary>
        /// Looks the type up, then its base classes, so a view model derived from a mapped one
        /// shows the same view.
        /// </summary>
        public Type GetViewType(Type viewModelType)
        {
            lock (_lock)
            {
                for (var type = viewModelType; type != null; type = type.BaseType)
                {
                    if (_viewTypes.TryGetValue(type, out var viewType))
                    {
                        return viewType;
                    }
                }
            }

            throw new KeyNotFoundException($"No view is registered for view model {viewModelType?.FullName}.");
        }
    }
}
