// Stand-in for Behaviors.Forms: the base of the behaviours, holding their actions and binding context.
using System;
using Xamarin.Forms;

namespace Behaviors
{
    /// <summary>
    /// A behaviour for any visual element. While attached it takes the element's binding context
    /// and passes it to its actions, so their bindings follow the element.
    /// </summary>
    [ContentProperty(nameof(Actions))]
    public abstract class BehaviorPropertiesBase : Behavior<VisualElement>
    {
        #region BindableProperties

        public static readonly BindableProperty ActionsProperty = BindableProperty.Create(
            nameof(Actions),
            typeof(ActionCollection),
            typeof(BehaviorPropertiesBase),
            defaultValueCreator: bindable => new ActionCollection(),
            propertyChanged: OnActionsChanged);

        #endregion

        #region Public Properties

        public ActionCollection Actions
        {
            get { return (ActionCollection)GetValue(ActionsProperty); }
            set { SetValue(ActionsProperty, value); }
        }

        /// <summary>
        /// The element the behaviour is attached to, or null while detached.
        /// </summary>
        public VisualElement AssociatedObject { get; private set; }

        #endregion

        protected override void OnAttachedTo(VisualElement bindable)
        {
            base.OnAttachedTo(bindable);
            AssociatedObject = bindable;
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnAssociatedBindingContextChanged;
        }

        protected override void OnDetachingFrom(VisualElement bindable)
        {
            bindable.BindingContextChanged -= OnAssociatedBindingContextChanged;
            AssociatedObject = null;
            base.OnDetachingFrom(bindable);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            Actions?.SetInheritedBindingContext(BindingContext);
        }

        private void OnAssociatedBindingContextChanged(object sender, EventArgs e)
        {
            BindingContext = AssociatedObject?.BindingContext;
        }

        private static void OnActionsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (newValue as ActionCollection)?.SetInheritedBindingContext(bindable.BindingContext);
        }
    }
}
