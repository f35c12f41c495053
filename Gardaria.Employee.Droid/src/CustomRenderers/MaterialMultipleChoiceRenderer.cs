/*
 * Bridges a Xamarin.Forms multiple-choice field to a native Android control. When an element is
 * attached, a new native control is created, seeded with copies of the element's values and wired
 * to two native events. A size change re-measures the control and writes the result back to the
 * element as its requested size. A selection change copies the native selection back into the
 * element. Later property changes on the element flow the other way through
 * OnElementPropertyChanged, one property at a time.
 */
using Android.Content;
using System.Linq;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Gardaria.Employee.Forms.Controls.Material.MaterialMultipleChoiceField), typeof(Gardaria.Employee.Droid.CustomRenderers.MaterialMultipleChoiceRenderer))]

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class MaterialMultipleChoiceRenderer : ViewRenderer<Gardaria.Employee.Forms.Controls.Material.MaterialMultipleChoiceField, Controls.MaterialEditTexts.MultipleChoice.MaterialMultipleChoiceField>
    {
        public MaterialMultipleChoiceRenderer(Context context) : base(context)
        {

        }

        protected override Controls.MaterialEditTexts.MultipleChoice.MaterialMultipleChoiceField CreateNativeControl()
        {
            return new Controls.MaterialEditTexts.MultipleChoice.MaterialMultipleChoiceField(Context);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Gardaria.Employee.Forms.Controls.Material.MaterialMultipleChoiceField> e)
        {
            base.OnElementChanged(e);

            // A null Element means no element is attached, so no control is created or wired.
            if (Element == null)
            {
                return;
            }

            SetNativeControl(CreateNativeControl());

            // The null-conditional ToList hands the control a list copy, or null when the element
            // has none.
            Control.SelectedItems = Element.SelectedItems?.ToList();
            Control.MaxSelectedItems = Element.MaxSelectedItems;
            Control.ItemsSource = Element.ItemsSource?.ToList();
            Control.DisplayMemberPath = Element.DisplayMemberPath;
            Control.CounterText = Element.CounterText;
            Control.SubTitle = Element.SubTitle;
            Control.SelectionMaterialEditext.Hint = Element.Placeholder;
            Control.ItemTitleHeader = Element.SelectionTitle;
            Control.MultipleChoiceAdapter.TitleHeader = Element.SelectionTitle;
            // Removing before adding leaves exactly one subscription of each handler on this
            // control.
            Control.OnSizeChangeEvent -= SizeChanged;
            Control.OnSizeChangeEvent += SizeChanged;
            Control.ItemsSelected -= ItemsSelectedChanged;
            Control.ItemsSelected += ItemsSelectedChanged;

            // Sizes the element once at setup; later resizes arrive through SizeChanged.
            MesureControl();

        }

        private void MesureControl()
        {
            var screenMetrics = DeviceDisplay.MainDisplayInfo;
            var scalingFactor = screenMetrics.Density;

            Control.Measure(-1, -2);

            // Measured sizes are in pixels and Forms requests are in density-independent units, so
            // each is divided by display density: 300 px wide at density 2.0 gives a WidthRequest
            // of 150.
            Element.WidthRequest = Control.MeasuredWidth / scalingFactor;
            Element.HeightRequest = (Control.MeasuredHeight / scalingFactor);
        }

        private void ItemsSelectedChanged(object sender, System.EventArgs e)
        {
            // Gives the element the control's own list; if the element reports this as a
            // SelectedItems change, the switch below assigns the same list back to the control.
            Element.SelectedItems = Control.SelectedItems;
        }

        private void SizeChanged(object sender, SizeEventArgs e)
        {
            MesureControl();
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            switch (e.PropertyName)
            {
                case nameof(Element.ItemsSource):
                    // Passes the element's collection as it is, without the list copy made at
                    // setup.
                    Control.ItemsSource = Element.ItemsSource;
                    break;
                case nameof(Element.DisplayMemberPath):
                    Control.DisplayMemberPath = Element.DisplayMemberPath;
                    break;
                case nameof(Element.SelectedItems):
                    Control.SelectedItems = Element.SelectedItems;
                    break;
                case nameof(Element.Placeholder):
                    Control.SelectionMaterialEditext.PlaceholderText = Element.Placeholder;
                    break;
                case nameof(Element.CounterText):
                    Control.CounterText = Element.CounterText;
                    break;
                case nameof(Element.SubTitle):
                    Control.SubTitle = Element.SubTitle;
                    break;
                case nameof(Element.SelectionTitle):
                    Control.ItemTitleHeader = Element.SelectionTitle;
                    break;
                default:
                    break;
            }
        }
    }
}
