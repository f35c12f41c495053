// Stand-in for MvvmCross (Android): this.CreateBindingSet<TView, TViewModel>() and this.DelayBind(...).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace MvvmCross.Binding.BindingContext
{
    public static class MvxBindingSetExtensions
    {
        private static readonly ConditionalWeakTable<IMvxBindingContext, DelayedBindings> Delayed = new ConditionalWeakTable<IMvxBindingContext, DelayedBindings>();

        public static MvxFluentBindingDescriptionSet<TTarget, TSource> CreateBindingSet<TTarget, TSource>(this TTarget target)
            where TTarget : class, IMvxBindingContextOwner
        {
            return new MvxFluentBindingDescriptionSet<TTarget, TSource>(target);
        }

        /// <summary>
        /// Runs <paramref name="bindingAction"/> now when the owner's binding context has a data
        /// context, or else once, when it first gets one.
        /// </summary>
        public static void DelayBind(this IMvxBindingContextOwner owner, Action bindingAction)
        {
            var context = owner.BindingContext ?? throw new InvalidOperationException($"{owner.GetType().Name} has no binding context to bind to.");
            if (context.DataContext != null)
            {
                bindingAction();
                return;
            }

            Delayed.GetValue(context, key => new DelayedBindings(key)).Add(bindingAction);
        }

        private sealed class DelayedBindings
        {
            private readonly IMvxBindingContext _context;
            private readonly List<Action> _actions = new List<Action>();

            public DelayedBindings(IMvxBindingContext context)
            {
                _context = context;
                _context.DataContextChanged += OnDataContextChanged;
            }

            public void Add(Action action)
            {
                _actions.Add(action);
            }

            private void OnDataContextChanged(object sender, EventArgs e)
            {
                if (_context.DataContext == null || _actions.Count == 0)
                {
                    return;
                }

                var actions = _actions.ToArray();
                _actions.Clear();
                foreach (var action in actions)
                {
                    action();
                }
            }
        }
    }
}
