/*
 * Provides a numeric entry for report lines that accepts whole numbers or decimals of type T
 * within an inclusive minimum and maximum. CreateElement checks the type and bounds, builds the
 * view without loading its text, wraps it in a base field control, then loads the starting text
 * and wires the result and error callbacks. Every text change goes through one handler. Rejected
 * input is put back to the previous text and a message goes to the error callback, while accepted
 * input becomes DefaultValue and is passed to the result callback. Comma and dot are both taken as
 * decimal separators and converted to the current culture's separator before parsing.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Forms.Extensions;
using Gardaria.Employee.Notify.Resources;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Reporting.Common
{
    /// <summary>
    /// Imputacion de un valor numérico, tanto entero como decimal. Especificar una o ambos valores limites
    /// </summary>
    public class NumericTextView<T> : ReportLineEntry
    {
        /// <summary>
        /// Inclusive bounds: a default outside them is replaced by minValue, and typed values
        /// outside them are refused.
        /// </summary>
        private T minValue;
        private T maxValue;
        public FieldControlBase BaseControl { get; set; }
        /// <summary>
        /// Empty means no digit limit; otherwise the format is "integerDigits,decimalDigits", e.g.
        /// "3,2" accepts "123.45" but not "1234" or "1.234".
        /// </summary>
        private string decimalValidation = "";
        private string question = string.Empty;
        private int MaxLengthIntType = 18;
        /// <summary>
        /// Both characters are accepted as a decimal separator; used as a character set in the
        /// repeated-separator check and inside the decimalValidation regex bracket.
        /// </summary>
        private String _cultureDecimalSeparator = ",.";

        /// <summary>
        /// Backed by IsValidProperty and set by the text handler after each check, so bindings can
        /// follow whether the last input was accepted.
        /// </summary>
        public bool IsValid
        {
            get { return (bool)GetValue(IsValidProperty); }
            set { SetValue(IsValidProperty, value); }
        }

        /// <summary>
        /// Holds the starting value, then the last text that passed every check.
        /// </summary>
        public T DefaultValue
        { get; set; }

        private bool fractionalPart;

        /// <summary>
        /// Set only by CreateElement; a view built directly with the constructor leaves both null
        /// and raises no callbacks.
        /// </summary>
        private Action<string, int> error;
        private Action<T> result;

        /// <summary>
        /// Creacion del elemento
        /// </summary>
        /// <param name="questionId">Identificador de la linea</param>
        /// <param name="question">Pregunta</param>
        /// <param name="minValue">Valor minimo</param>
        /// <param name="maxValue">Valor maximo</param>
        /// <param name="isMandatory">Imputacion obligatoria</param>
        /// <param name="result">Metodo para resubir resultado</param>
        /// <param name="hasHelp">Indica si existe ayuda para la pregunta</param>
        /// <param name="help">Texto de ayuda</param>
        public static FieldControlBase CreateElement(string questionId, string question, T minValue, T maxValue, bool isMandatory, Action<T> result, bool hasHelp = false, string help = null, T defaultValue = default(T), bool iniToBlank = false, string decimalValidation = "")
        {
            // default(T) is used only to test the type, since no real value is at hand yet.
            var typeOfValue = default(T);
            if (!typeOfValue.IsNumber())
            {
                throw new ArgumentException(AppResources.OnlyNumeric, nameof(typeOfValue));
            }

            // Bounds are checked before anything is built, so min 10 with max 1 throws here.
            if (Comparer<T>.Default.Compare(minValue, maxValue) == 1)
            {
                throw new ArgumentOutOfRangeException(nameof(minValue), AppResources.MinHigherThanMax);
            }

            // initialize is false so the text is not loaded before the base control exists;
            // InitializeWithValue is called below once BaseControl is set.
            var numericText = new NumericTextView<T>(minValue, maxValue, defaultValue, typeOfValue.IsNumberWithFractionalPart(), iniToBlank, decimalValidation, false);
            //Keyboard.Numeric on Android does not show decimal separator.
            Keyboard keyboard = typeof(T) == typeof(double) && Device.RuntimePlatform == Device.Android ? Keyboard.Text : Keyboard.Numeric;
            var baseControl = GetBaseControl(numericText, numericText, null, questionId, question, numericText.GetDefaultValue(), isMandatory, null, keyboard, hasHelp, help);
            numericText.BaseControl = baseControl;
            // Runs before the callbacks are assigned, so the TextChanged raised by loading the
            // starting text reaches the handler with result and error still null and reports
            // nothing.
            numericText.InitializeWithValue();
            numericText.AssignResult(result);
            numericText.AssignError(baseControl.SetError);
            return baseControl;
        }

        /// <summary>
        /// Constructor for the NumericTextView control
        /// </summary>
        /// <param name="minValue">Minimum numeric value allowed in the range.</param>
        /// <param name="maxValue">Maximum numeric value allowed in the range.</param>
        /// <param name="defaultValue">Control's starting value.</param>
        /// <param name="hasFractionalPart">Allow only integers or decimals</param>
        /// <param name="initialize">Set the content values into the input text</param>
        public NumericTextView(T minValue, T maxValue, T defaultValue, bool hasFractionalPart, bool iniToBlank = false, string decimalValidation = "", bool initialize = true)
        {
            this.minValue = minValue;
            this.maxValue = maxValue;
            this.fractionalPart = hasFractionalPart;
            this.decimalValidation = decimalValidation;
            this.iniToBlank = iniToBlank;
            this.IsValid = true;

            // int.MaxValue has 10 digits, which replaces the 18 set on the field, so integer text
            // longer than ten characters is refused.
            MaxLengthIntType = int.MaxValue.ToString().Length;

            // Example: with min 1, max 10 and default 0, the default is out of range, so
            // DefaultValue becomes 1.
            if (!IsInRange(defaultValue))
            {
                defaultValue = minValue;
            }
            DefaultValue = defaultValue;

            if (initialize)
                InitializeWithValue();

            // Subscribed after any initial load, so text set during construction is not validated.
            this.TextChanged += NumericTextView_TextChanged;

            IsValid = true;
            this.BorderColor = Color.FromHex("dddddd");
        }

        private bool iniToBlank;

        /// <summary>
        /// Returns null when iniToBlank is set. Otherwise it returns DefaultValue as text through
        /// Convert.ToString, which formats with the current culture, so 2.5 may read "2,5".
        /// </summary>
        public string GetDefaultValue()
        {
            string val = null;
            if (!iniToBlank)
            {
                val = Convert.ToString(this.DefaultValue);
            }

            return val;
        }

        /// <summary>
        /// Does nothing when iniToBlank is set, leaving the field empty.
        /// </summary>
        public void InitializeWithValue()
        {
            if (!iniToBlank)
            {
                this.Text = GetDefaultValue();
            }
        }

        private void AssignResult(Action<T> action)
        {
            this.result = action;
        }

        private void AssignError(Action<string, int> action)
        {
            this.error = action;
        }

        /// <summary>
        /// Keeps the text most recently restored after a rejection; an event carrying that same
        /// text returns at once, and any other text clears it.
        /// </summary>
        string _oldValue;
        private void NumericTextView_TextChanged(Object sender, TextChangedEventArgs e)
        {
            string message = null;
            // Passed unchanged to the error callback on every call.
            int type = 4;
            var inputtedText = e.NewTextValue;

            // Text ending in "}" is read as a serialized Value, and its DefaultValue becomes the
            // text. Setting Text raises this handler again with the plain number, which is then
            // validated normally. JSON text written back after that number is rejected is not
            // unwrapped again.
            if (!String.IsNullOrEmpty(inputtedText) && inputtedText.EndsWith("}") && inputtedText != _oldValue)
            {
                try
                {
                    inputtedText = JsonConvert.DeserializeObject<Value>(inputtedText).DefaultValue.ToString();
                    this.Text = inputtedText;
                    return;
                }
                catch (Exception) { }
            }
            
            if (inputtedText == _oldValue)
                return;
            _oldValue = null;
            
            // Empty text returns before the error callback, so clearing the field neither reports
            // anything nor changes DefaultValue.
            if (string.IsNullOrEmpty(inputtedText))
            {
                return;
            }

            // Text is never empty here, so the branch depends on fractionalPart alone and the else
            // branch runs only in decimal mode.
            if (!fractionalPart && !String.IsNullOrEmpty(inputtedText))
            {
                // Only the last character is checked, since each change normally appends one;
                // "12a" is refused and "12" restored.
                if (!char.IsDigit(inputtedText[inputtedText.Length - 1]))
                {
                    this.Text = e.OldTextValue;
                    _oldValue = e.OldTextValue;
                    message = AppResources.OnlyIntegers;
                    IsValid = false;
                }
                else if (inputtedText.Length > MaxLengthIntType)
                {
                    this.Text = e.OldTextValue;
                    _oldValue = e.OldTextValue;
                    message = AppResources.MaxLength;
                    IsValid = false;
                }
                else
                {
                    IsValid = true;
                }
            }
            else
            {
                //9.5.345.. --> entra en el caso, no son dígitos 
                //Escribir punto o coma, o intentar añadir más de una vez un signo decimal
                if (!string.IsNullOrEmpty(e.OldTextValue) && inputtedText.Length >= e.OldTextValue.Length && e.OldTextValue.ToCharArray().Any(c => !char.IsDigit(c)) && !char.IsDigit(inputtedText[inputtedText.Length - 1]))
                {
                    // Reached when the old text already held a non-digit and the new text, no
                    // shorter, ends in another one. "9.5" to "9.5." gives the separator message
                    // and "9.5" to "9.5a" gives the decimals message. Going from "9" to "9."
                    // passes on to the parse check.
                    this.Text = e.OldTextValue;
                    _oldValue = e.OldTextValue;
                    if (_cultureDecimalSeparator.IndexOf(inputtedText[inputtedText.Length - 1]) >= 0)
                    {
                        message = AppResources.DecimalSeparatorAlreadyIn;
                    }
                    else
                    {
                        if (fractionalPart)
                        {
                            message = AppResources.NumericTextView_OnlyDecimals;
                        }
                        else
                        {
                            message = AppResources.OnlyIntegers;
                        }
                    }

                    IsValid = false;
                }
                else
                {
                    double result;
                    // Both separators are turned into the culture's own before TryParse, so "3.5"
                    // and "3,5" read alike.
                    if (this.fractionalPart && !double.TryParse(NormalizeDecimalSeparator(inputtedText), out result))
                    {
                        this.Text = e.OldTextValue;
                        _oldValue = e.OldTextValue;
                        message = AppResources.NumericTextView_OnlyDecimals;
                        IsValid = false;
                    }
                    else
                    {
                        // The regex is applied to the raw text with both separators allowed; a
                        // leading minus sign never matches it.
                        if(!this.decimalValidation.Equals(String.Empty))
                        {
                            var parteEntera = decimalValidation.Split(',')[0];
                            var parteDecimal = decimalValidation.Split(',')[1];
                            Regex regex = new Regex("^[0-9]{1," + parteEntera + "}([" + _cultureDecimalSeparator + "][0-9]{0," + parteDecimal + "})?$");

                            if (!regex.IsMatch(inputtedText))
                            {
                                this.Text = e.OldTextValue;
                                _oldValue = e.OldTextValue;
                                IsValid = false;
                                message += String.Format(AppResources.NeedToBeInRange, minValue, maxValue);
                            }
                            else
                            {
                                IsValid = true;
                            }
                        }
                        else
                        {
                            IsValid = true;
                        }
                    }
                }
            }

            // Only input that passed the format checks is converted and range-checked.
            if (IsValid)
            {
                try
                {
                    // Convert.ChangeType parses with the current culture, matching the normalized
                    // separator; text that does not convert lands in the catch and is restored.
                    T value = (T)Convert.ChangeType(NormalizeDecimalSeparator(inputtedText), typeof(T));
                    // The whole text is checked at every change, so with a minimum of 5, typing
                    // "1" on the way to "12" is refused at the first digit.
                    if (!AcomplishLowerRange(value))
                    {
                        value = minValue;
                        IsValid = false;
                        this.Text = e.OldTextValue;
                        _oldValue = e.OldTextValue;
                        message += String.Format(AppResources.NeedToBeInRange, minValue, maxValue);
                    }
                    else if (!AcomplishUpperRange(value))
                    {
                        value = maxValue;
                        IsValid = false;
                        this.Text = e.OldTextValue;
                        _oldValue = e.OldTextValue;
                        message += String.Format(AppResources.NeedToBeInRange, minValue, maxValue);
                    }
                    else
                    {
                        // Only here is a value stored and sent to the result callback.
                        DefaultValue = value;
                        message = string.Empty;
                        IsValid = true;
                        result?.Invoke(DefaultValue);
                    }
                }
                catch (Exception)
                {
                    this.Text = e.OldTextValue;
                    _oldValue = e.OldTextValue;
                    message += String.Format(AppResources.NeedToBeInRange, minValue, maxValue);
                }
            }

            // Called after every non-empty change, with an empty message when the value was
            // accepted.
            this.error?.Invoke(message, type);
        }

        /// <summary>
        /// Replaces every comma and dot with the culture separator; under a comma culture "1.5"
        /// becomes "1,5".
        /// </summary>
        private static string NormalizeDecimalSeparator(string text)
        {
            return Regex.Replace(text, "[,.]", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
        }

        private bool IsInRange(T value)
        {
            return AcomplishLowerRange(value) && AcomplishUpperRange(value);
        }

        private bool AcomplishLowerRange(T value)
        {
            // Inclusive: holds when value is equal to or above minValue.
            return Comparer<T>.Default.Compare(value, minValue) > -1;
        }

        private bool AcomplishUpperRange(T value)
        {
            // Inclusive: holds when value is equal to or below maxValue.
            return Comparer<T>.Default.Compare(value, maxValue) < 1;
        }

        /// <summary>
        /// Defaults to false and binds one way; the constructor sets it to true.
        /// </summary>
        public static readonly BindableProperty IsValidProperty = BindableProperty.Create("IsValid", typeof(bool), typeof(NumericTextView<T>), false, BindingMode.OneWay);
    }
}
