// Stand-in for Xamarin.Forms.PancakeView: a ContentView that carries corner radius, border and shadow.
namespace Xamarin.Forms.PancakeView
{
    /// <summary>
    /// Lays out its content like a ContentView and holds the decoration a renderer would draw;
    /// it draws nothing of its own. Border and shadow share the view's binding context.
    /// </summary>
    public class PancakeView : ContentView
    {
        #region BindableProperties

        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(
            nameof(CornerRadius),
            typeof(CornerRadius),
            typeof(PancakeView),
            default(CornerRadius));

        public static readonly BindableProperty BorderProperty = BindableProperty.Create(
            nameof(Border),
            typeof(Border),
            typeof(PancakeView),
            propertyChanged: OnDecorationChanged);

        public static readonly BindableProperty ShadowProperty = BindableProperty.Create(
            nameof(Shadow),
            typeof(DropShadow),
            typeof(PancakeView),
            propertyChanged: OnDecorationChanged);

        #endregion

        #region Public Properties

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public Border Border
        {
            get { return (Border)GetValue(BorderProperty); }
            set { SetValue(BorderProperty, value); }
        }

        public DropShadow Shadow
        {
            get { return (DropShadow)GetValue(ShadowProperty); }
            set { SetValue(ShadowProperty, value); }
        }

        #endregion

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (Border != null)
            {
                SetInheritedBindingContext(Border, BindingContext);
            }

            if (Shadow != null)
            {
                SetInheritedBindingContext(Shadow, BindingContext);
            }
        }

        private static void OnDecorationChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue is BindableObject decoration)
            {
                SetInheritedBindingContext(decoration, bindable.BindingContext);
            }
        }
    }
}
