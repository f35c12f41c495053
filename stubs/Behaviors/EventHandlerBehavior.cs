// Stand-in for Behaviors.Forms: runs its actions whenever a named event of the attached element fires.
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Xamarin.Forms;

namespace Behaviors
{
    /// <summary>
    /// Listens to the event named by <see cref="EventName"/> on the attached element and runs each
    /// <see cref="IAction"/> of <see cref="BehaviorPropertiesBase.Actions"/> in order, with the
    /// event's sender and arguments.
    /// </summary>
    [ContentProperty(nameof(Actions))]
    public class EventHandlerBehavior : BehaviorPropertiesBase
    {
        #region Fields

        private static readonly MethodInfo OnEventMethod = typeof(EventHandlerBehavior).GetTypeInfo().GetDeclaredMethod(nameof(OnEvent));

        private EventInfo _eventInfo;
        private Delegate _eventHandler;

        #endregion

        #region BindableProperties

        public static readonly BindableProperty EventNameProperty = BindableProperty.Create(
            nameof(EventName),
            typeof(string),
            typeof(EventHandlerBehavior),
            propertyChanged: OnEventNameChanged);

        #endregion

        #region Public Properties

        public string EventName
        {
            get { return (string)GetValue(EventNameProperty); }
            set { SetValue(EventNameProperty, value); }
        }

        #endregion

        protected override void OnAttachedTo(VisualElement bindable)
        {
            base.OnAttachedTo(bindable);
            RegisterEvent(EventName);
        }

        protected override void OnDetachingFrom(VisualElement bindable)
        {
            DeregisterEvent();
            base.OnDetachingFrom(bindable);
        }

        /// <summary>
        /// Hooks a handler of the event's own delegate type that forwards to <see cref="OnEvent"/>.
        /// Handlers with two parameters pass (sender, args); with one, the element is the sender.
        /// </summary>
        private void RegisterEvent(string name)
        {
            if (string.IsNullOrWhiteSpace(name) || AssociatedObject == null)
            {
                return;
            }

            _eventInfo = AssociatedObject.GetType().GetRuntimeEvent(name);
            if (_eventInfo == null)
            {
                throw new ArgumentException($"EventHandlerBehavior: the event '{name}' does not exist on {AssociatedObject.GetType().Name}.");
            }

            var handlerType = _eventInfo.EventHandlerType;
            var parameters = handlerType.GetTypeInfo().GetDeclaredMethod("Invoke").GetParameters()
                .Select(p => Expression.Parameter(p.ParameterType, p.Name))
                .ToArray();

            Expression sender = parameters.Length >= 2
                ? (Expression)Expression.Convert(parameters[0], typeof(object))
                : Expression.Constant(AssociatedObject, typeof(object));
            Expression args = parameters.Length >= 1
                ? (Expression)Expression.Convert(parameters[parameters.Length - 1], typeof(object))
                : Expression.Constant(null, typeof(object));

            var body = Expression.Call(Expression.Constant(this), OnEventMethod, sender, args);
            _eventHandler = Expression.Lambda(handlerType, body, parameters).Compile();
            _eventInfo.AddEventHandler(AssociatedObject, _eventHandler);
        }

        private void DeregisterEvent()
        {
            if (_eventInfo != null && _eventHandler != null && AssociatedObject != null)
            {
                _eventInfo.RemoveEventHandler(AssociatedObject, _eventHandler);
            }

            _eventInfo = null;
            _eventHandler = null;
        }

        private void OnEvent(object sender, object eventArgs)
        {
            foreach (var action in Actions.OfType<IAction>().ToList())
            {
                action.Execute(sender, eventArgs);
            }
        }

        private static void OnEventNameChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var behavior = (EventHandlerBehavior)bindable;
            if (behavior.AssociatedObject == null)
            {
                return;
            }

            behavior.DeregisterEvent();
            behavior.RegisterEvent((string)newValue);
        }
    }
}
