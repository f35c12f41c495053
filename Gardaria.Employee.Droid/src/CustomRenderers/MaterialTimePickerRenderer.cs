/*
 * Renders the Forms time picker as a native time field. The selected time, the hour and minute
 * bounds, and the last-hour and default-to-now options are copied when the element is attached and
 * again when each property changes. A time chosen on the native side is written back to the
 * element.
 */
using Android.Content;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts;
using Gardaria.Employee.Forms.Controls.Material;

[assembly: Xamarin.Forms.ExportRenderer(typeof(MaterialTimePicker), typeof(Gardaria.Employee.Droid.CustomRenderers.MaterialTimePickerRenderer))]

namespace Gardaria.Employee.Droid.CustomRenderers 
{
    public class MaterialTimePickerRenderer : BaseMaterialRenderer<MaterialTimePicker, TimeMaterialTextField>
    {
        public MaterialTimePickerRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(MaterialTimePicker element)
        {
            Control.TimeSelected = Element.Time;
            Control.MaxHours = Element.MaxHours;
            Control.MinHours = Element.MinHours;
            Control.MaxMinutes = Element.MaxMinutes;
            Control.MinMinutes = Element.MinMinutes;
            Control.LastHourHasNoMinutes = Element.LastHourHasNoMinutes;
            Control.TimeNowAsDefaultHour = Element.TimeNowAsDefaultHour;
            Control.OnTimePropertyChanged -= OnTimeSelected;
            Control.OnTimePropertyChanged += OnTimeSelected;
            
        }
        protected override void OnElementPropertyChanged(object sender, string propertyName)
        {

            // Names are matched as literal strings, so each one must equal the Forms property name
            // exactly, or that change is not passed on.
            if (propertyName == "Time")
                Control.TimeSelected = Element.Time;

            if (propertyName == "MinHours")
                Control.MinHours = Element.MinHours;

            if (propertyName == "MinMinutes")
                Control.MinMinutes = Element.MinMinutes;

            if (propertyName == "MaxHours")
                Control.MaxHours = Element.MaxHours;

            if (propertyName == "MaxMinutes")
                Control.MaxMinutes = Element.MaxMinutes;

            if (propertyName == "LastHourHasNoMinutes")
                Control.LastHourHasNoMinutes = Element.LastHourHasNoMinutes;

            if (propertyName == "TimeNowAsDefaultHour")
                Control.TimeNowAsDefaultHour = Element.TimeNowAsDefaultHour;
        }

        private void OnTimeSelected(object sender, System.EventArgs e)
        {
            // The chosen time is stored before the focus-lost command runs, so the element already
            // holds the new time when the command executes.
            Element.Time = Control.TimeSelected;
            Element.OnFocusLostCommand?.Execute(null);
        }
    }
}
