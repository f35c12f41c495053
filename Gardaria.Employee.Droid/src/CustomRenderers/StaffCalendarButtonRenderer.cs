/*
 * Calendar button renderer that sets the native button's gravity from the element's vertical and
 * horizontal content alignment. If setting it throws, the error is wrapped and passed to the
 * logging service instead of escaping. In that case the button keeps its previous gravity.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Gardaria.Employee.Droid.CustomRenderers;
using Android.Widget;
using Gardaria.Employee.Forms.Controls.Calendar;
using MvvmCross;
using Gardaria.Employee.Services.IServices;

using Gardaria.Employee.Droid.Extensions;
using Android.Content;
using Gardaria.Employee.Staff.Forms.Controls.Calendar;

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class StaffCalendarButtonRenderer : CalendarButtonRenderer
    {
        /// <summary>
        /// Resolved from the MvvmCross container when the renderer is constructed, so the logger
        /// must be registered before any such button is rendered.
        /// </summary>
        readonly ILoggerService logger = Mvx.IoCProvider.Resolve<ILoggerService>();
        public StaffCalendarButtonRenderer(Context context) : base(context)
        {
        }

        protected override void UpdateAlignment()
        {
            var view = Element as StaffCalendarButton;

            try
            {
                // The vertical and horizontal gravity flags are OR-ed into one value.
                Control.Gravity = view.VerticalContentAlignment.ToDroidVerticalGravity() | view.HorizontalContentAlignment.ToDroidHorizontalGravity();
            }
            catch (Exception ex)
            {
                logger.SaveException(new Exception("Error in UpdatingAlignment", ex),null);
            }
        }
    }
}
