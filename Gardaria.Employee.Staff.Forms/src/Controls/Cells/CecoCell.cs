using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Controls.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CecoCell : ContentView
    {
        public static readonly BindableProperty CecoProperty =
            BindableProperty.Create(
                "Ceco",
                typeof(string),
                typeof(CecoCell),
                null,
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    var text = ((CecoCell)bindable).lblCeco.Text = (string)newValue;

                    var control = ((CecoCell)bindable);
                    control.dashedLine.IsVisible = !string.IsNullOrWhiteSpace(text);
                    control.lblCeco.IsVisible = !string.IsNullOrWhiteSpace(text);
                });

        public static readonly BindableProperty TextColorProperty =
           BindableProperty.Create(
                "TextColor",
                typeof(Color),
                typeof(CecoCell),
                Color.FromHex("#333333"));

        public string Ceco
        {
            get { return (string)GetValue(CecoProperty); }
            set { SetValue(CecoProperty, value); }
        }

        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        public CecoCell()
        {
            InitializeComponent();
        }
    }
}
