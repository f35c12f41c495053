// Stand-in for MvvmCross (Android): the stack of binding contexts views made now should use.
using System.Collections.Generic;

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContextStack<TContext>
        where TContext : class
    {
        /// <summary>The context pushed last, or null when none is.</summary>
        TContext Current { get; }

        void Push(TContext context);

        /// <summary>Removes and returns the context pushed last (null when none is).</summary>
        TContext Pop();
    }

    public class MvxBindingContextStack<TContext> : IMvxBindingContextStack<TContext>
        where TContext : class
    {
        private readonly Stack<TContext> _stack = new Stack<TContext>();
        private readonly object _lock = new object();

        public TContext Current
        {
            get
            {
                lock (_lock)
                {
                    return _stack.Count == 0 ? null : _stack.Peek();
                }
            }
        }

        public void Push(TContext context)
        {
            lock (_lock)
            {
                _stack.Push(context);
            }
        }

        public TContext Pop()
        {
            lock (_lock)
            {
                return _stack.Count == 0 ? null : _stack.Pop();
            }
        }
    }
}
