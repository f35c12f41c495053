using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Common
{
    /// <summary>
    /// A StackLayout screens style on their own (e.g. the disabled news grid); the platforms draw
    /// it with rounded corners.
    /// </summary>
    public class StackLayoutCustom : StackLayout
    {
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius),
                                                                                               typeof(float),
                                                                                               typeof(StackLayoutCustom),
                                                                                               0f);

        public float CornerRadius
        {
            get => (float)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }
    }
}
