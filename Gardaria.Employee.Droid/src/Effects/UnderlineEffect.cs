/*
 * Underlines the native Android text view behind a Xamarin.Forms label while this effect is
 * attached, removes the underline on detach, and logs any failure instead of throwing.
 */
using Android.Graphics;
using Android.Widget;
using MvvmCross;
using System;
using System.ComponentModel;
using Gardaria.Employee.Services.IServices;
using Xamarin.Forms.Platform.Android;

namespace Gardaria.Employee.Droid.Effects
{
    public class UnderlineEffect : PlatformEffect
    {
        #region Variables

        /// <summary>
        /// Resolved from the MvvmCross container when the effect is constructed, so a logger
        /// service must already be registered by then.
        /// </summary>
        private readonly ILoggerService logger = Mvx.IoCProvider.Resolve<ILoggerService>();

        #endregion Variables

        #region MethodsActivities

        protected override void OnAttached()
        {
            SetUnderline(true);
        }

        protected override void OnDetached()
        {
            SetUnderline(false);
        }

        protected override void OnElementPropertyChanged(PropertyChangedEventArgs args)
        {
            base.OnElementPropertyChanged(args);
            // Only text or formatted-text changes set the flag again; other property changes leave
            // PaintFlags as they are.
            if (args.PropertyName == Xamarin.Forms.Label.TextProperty.PropertyName ||
                args.PropertyName == Xamarin.Forms.Label.FormattedTextProperty.PropertyName)
                SetUnderline(true);
        }

        private void SetUnderline(bool underlined)
        {
            try
            {
                // OR sets just the underline bit and AND with its complement clears just that bit,
                // keeping the view's other paint flags.
                if (underlined)
                    ((TextView)Control).PaintFlags |= PaintFlags.UnderlineText;
                else
                    ((TextView)Control).PaintFlags &= ~PaintFlags.UnderlineText;
            }
            catch (Exception ex)
            {
                // The caught exception is kept as the inner exception, so its stack trace is
                // logged too.
                logger.SaveException(new Exception("Cannot underline Label. Error: " + ex.Message, ex), null);
            }
        }
        #endregion MethodsActivities
    }
}
