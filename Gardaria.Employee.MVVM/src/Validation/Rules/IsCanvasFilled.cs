/*
 * Validation rule for a canvas that passes when the canvas exists and its ContentBase64 is neither
 * null nor empty.
 */
using System;
using Gardaria.Employee.Services.Validation;
using Gardaria.Employee.MVVM.Models.Canvas;

namespace Gardaria.Employee.MVVM.Validation.Rules
{
    [Serializable]
    public class IsCanvasFilled : IValidationRule<CanvasModel>
    {
        public string ValidationMessage { get; set; }

        public bool Check(CanvasModel value)
        {
            if (value == null)
            {
                return false;
            }

            return (!string.IsNullOrEmpty(value.ContentBase64));
        }
    }
}
