/*
 * Subscribes by reflection to the event named in EventName on the attached view and runs Command
 * when that event fires. Attaching stores the view, copies its binding context, follows later
 * context changes and registers the event. Detaching undoes these steps in reverse. Changing
 * EventName while attached swaps the subscription, while a name set before attaching is registered
 * by OnAttachedTo. The handler and the EventInfo are kept in fields so that exactly that
 * subscription can be removed again.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Behaviors
{
    /// <summary>
    /// Runs <see cref="Command"/> when the view raises the event named <see cref="EventName"/>.
    /// The command receives <see cref="CommandParameter"/> when set, else the event args passed
    /// through <see cref="EventArgsConverter"/> (with <see cref="EventArgsConverterParameter"/>),
    /// else the event args themselves. The behaviour takes the view's binding context, so its
    /// bindings resolve against the view model.
    /// </summary>
    public class EventToCommandBehavior : Behavior<View>
    {
        /// <summary>
        /// The change callback is what lets a later EventName change resubscribe.
        /// </summary>
        public static readonly BindableProperty EventNameProperty = BindableProperty.Create(nameof(EventName),
                                                                                            typeof(string),
                                                                                            typeof(EventToCommandBehavior),
                                                                                            null,
                                                                                            propertyChanged: OnEventNameChanged);

        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command),
                                                                                          typeof(ICommand),
                                                                                          typeof(EventToCommandBehavior));

        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter),
                                                                                                   typeof(object),
                                                                                                   typeof(EventToCommandBehavior));

        public static readonly BindableProperty EventArgsConverterProperty = BindableProperty.Create(nameof(EventArgsConverter),
                                                                                                     typeof(IValueConverter),
                                                                                                     typeof(EventToCommandBehavior));

        public static readonly BindableProperty EventArgsConverterParameterProperty = BindableProperty.Create(nameof(EventArgsConverterParameter),
                                                                                                              typeof(object),
                                                                                                              typeof(EventToCommandBehavior));

        /// <summary>
        /// Looked up once for the type. OnEvent takes (object, object), so it can be bound to any
        /// event handler type whose parameters are reference types.
        /// </summary>
        private static readonly MethodInfo OnEventMethod = typeof(EventToCommandBehavior).GetTypeInfo().GetDeclaredMethod(nameof(OnEvent));

        /// <summary>
        /// The delegate that was added to the view, kept so that the same instance can be removed.
        /// </summary>
        private Delegate _eventHandler;
        private EventInfo _eventInfo;

        public string EventName
        {
            get => (string)GetValue(EventNameProperty);
            set => SetValue(EventNameProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public IValueConverter EventArgsConverter
        {
            get => (IValueConverter)GetValue(EventArgsConverterProperty);
            set => SetValue(EventArgsConverterProperty, value);
        }

        public object EventArgsConverterParameter
        {
            get => GetValue(EventArgsConverterParameterProperty);
            set => SetValue(EventArgsConverterParameterProperty, value);
        }

        /// <summary>
        /// The view the behaviour is attached to.
        /// </summary>
        public View AssociatedObject { get; private set; }

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            AssociatedObject = bindable;
            // Behaviours do not receive the view's binding context on their own. Copying it lets
            // bindings on Command and the other properties resolve against the view model.
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnViewBindingContextChanged;
            // A name set before attaching was only stored, so it is subscribed here.
            RegisterEvent(EventName);
        }

        protected override void OnDetachingFrom(View bindable)
        {
            // Removed first, while AssociatedObject is still set, because DeregisterEvent skips
            // the removal when AssociatedObject is null.
            DeregisterEvent();
            bindable.BindingContextChanged -= OnViewBindingContextChanged;
            AssociatedObject = null;
            base.OnDetachingFrom(bindable);
        }

        private void OnViewBindingContextChanged(object sender, EventArgs e)
        {
            BindingContext = AssociatedObject?.BindingContext;
        }

        private void RegisterEvent(string name)
        {
            // An empty name, or a behaviour not yet attached, subscribes nothing and raises no
            // error.
            if (string.IsNullOrWhiteSpace(name) || AssociatedObject == null)
            {
                return;
            }

            // A name that the view's runtime type lacks throws, both at attach time and when
            // EventName changes.
            _eventInfo = AssociatedObject.GetType().GetRuntimeEvent(name)
                         ?? throw new ArgumentException($"EventToCommandBehavior: the event '{name}' does not exist on {AssociatedObject.GetType().Name}.");

            // The delegate is bound to this instance, so the event runs this behaviour's OnEvent.
            _eventHandler = OnEventMethod.CreateDelegate(_eventInfo.EventHandlerType, this);
            _eventInfo.AddEventHandler(AssociatedObject, _eventHandler);
        }

        private void DeregisterEvent()
        {
            if (_eventInfo != null && _eventHandler != null && AssociatedObject != null)
            {
                _eventInfo.RemoveEventHandler(AssociatedObject, _eventHandler);
            }

            // Both fields are cleared even when nothing was removed, so the next registration
            // starts clean.
            _eventInfo = null;
            _eventHandler = null;
        }

        private void OnEvent(object sender, object eventArgs)
        {
            if (Command == null)
            {
                return;
            }

            // The parameter is chosen in order. A non-null CommandParameter wins. Otherwise the
            // converter's output is used, called with a null culture. Otherwise the raw event args
            // are passed. A converter that returns null passes null.
            var parameter = CommandParameter
                            ?? (EventArgsConverter != null
                                ? EventArgsConverter.Convert(eventArgs, typeof(object), EventArgsConverterParameter, null)
                                : eventArgs);

            // CanExecute is asked on every event. False skips the command without any error.
            if (Command.CanExecute(parameter))
            {
                Command.Execute(parameter);
            }
        }

        private static void OnEventNameChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var behavior = (EventToCommandBehavior)bindable;
            // Before attaching, the new name is only stored, and OnAttachedTo registers it.
            if (behavior.AssociatedObject == null)
            {
                return;
            }

            // The old handler is removed first, so the view never holds two handlers from this
            // behaviour.
            behavior.DeregisterEvent();
            behavior.RegisterEvent((string)newValue);
        }
    }
}
