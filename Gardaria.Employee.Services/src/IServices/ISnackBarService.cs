/*
 * Declares one call that shows a snack bar message, optionally with an action button, a colour, a
 * font style, placement margins and an entrance animation from the model enums.
 */
using System;
using Gardaria.Employee.Services.Models;
using Xamarin.Forms;

namespace Gardaria.Employee.Services.IServices
{
    public interface ISnackBarService
    {
        /// <summary>
        /// Only message is required; duration and snackColor are nullable and default to null,
        /// while font size, height and margins default to fixed numbers such as 51f and 20f.
        /// </summary>
        void ShowSnack(
            string message,
            int? duration = null,
            Action action = null,
            string textButton = null,
            Color? snackColor = null,
            int fontSize = 12,
            float height = 51f,
            float left = 20f,
            float right = 20f,
            float bottom = 20f,
            TypeFaceStyleEnum typeFaceStyle = TypeFaceStyleEnum.Normal,
            AnimationsEnum animationType = AnimationsEnum.enterBottom);
    }
}
