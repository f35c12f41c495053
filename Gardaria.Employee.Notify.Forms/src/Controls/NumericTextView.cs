namespace Gardaria.Employee.Notify.Forms.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Gardaria.Employee.Entities.DataModel;
    using Gardaria.Employee.Forms.Controls.Reporting.Base;
    using Gardaria.Employee.Forms.Controls.Reporting.Common;
    using Gardaria.Employee.Forms.Extensions;
    using Xamarin.Forms;
    using Newtonsoft.Json;

    /// <summary>
    /// A text view which allow numbers with || without a fractional part and with
    /// MinValue and MaxValue. Two buildings methods, methos contructor or with a builder CreateElement static
    /// if this is going to added inside a Form in a <see cref="ReportingPageBase"/>.
    /// </summary>
    /// <typeparam name="T">Number type.</typeparam>
    public class NumericTextView<T> : ReportLineEntry
    {
        /// <summary>
        /// Bindable property for the Set of be valid for the list.
        /// </summary>
        public static readonly BindableProperty IsValidProperty = BindableProperty.Create("IsValid", typeof(bool), typeof(Gardaria.Employee.Forms.Controls.Reporting.Common.NumericTextView), false, BindingMode.TwoWay);
        /// <summary>
        /// To allow limit over and below limits.
        /// </summary>
        private T minValue;
        /// <summary>
        /// Inclusive bounds that every accepted value is checked against.
        /// </summary>
        private T maxValue;
        private bool fractionalPart;
        private Action<string, int> error;
        private Action<T> result;
        private bool iniToBlank;
        private string decimalValidation = "";
        private string question = string.Empty;
        /// <summary>
        /// Maximum number of characters for whole-number entry. The constructor sets it to 10, the
        /// digit count of int.MaxValue.
        /// </summary>
        private int MaxLengthIntType = 18;
        /// <summary>
        /// Both comma and period are accepted as decimal separators whatever the device culture is.
        /// </summary>
        private string _cultureDecimalSeparator = ",.";
        /// <summary>
        /// Holds the last text written back after a rejection, so the TextChanged event that this
        /// write-back causes is ignored.
        /// </summary>
        private string _oldValue;

        /// <summary>
        /// A control with min and max value for a list, series or other type of text.
        /// </summary>
        /// <param name="minValue">Low value.</param>
        /// <param name="maxValue">High value.</param>
        /// <param name="defaultValue">Initial value.</param>
        /// <param name="hasFractionalPart">Allow a fractional part.</param>
        public NumericTextView(T minValue, T maxValue, T defaultValue, bool hasFractionalPart, bool iniToBlank = false, string decimalValidation = "",bool initialize = true)
        {
            this.minValue = minValue;
            this.maxValue = maxValue;
            this.fractionalPart = hasFractionalPart;
            this.decimalValidation = decimalValidation;
            this.iniToBlank = iniToBlank;
            IsValid = true;
            // A ten-character limit still lets values such as 9999999999 through. Those fail the
            // later conversion and are rejected there.
            this.MaxLengthIntType = int.MaxValue.ToString().Length;

            // An out-of-range default is replaced by the minimum, so the control never starts with
            // a value outside the bounds.
            if (!this.IsInRange(defaultValue))
            {
                defaultValue = minValue;
            }

            this.DefaultValue = defaultValue;
            // Passing false lets CreateElement build the surrounding layout first and fill in the
            // text afterwards.
            if (initialize)
            {
                this.InitializeWithValue();
            }            
            // Subscribed after the first text is set, so the initial value does not fire
            // validation or the result callback.
            this.TextChanged += this.NumericTextView_TextChanged;
            IsValid = true;
            BorderColor = Color.FromHex("dddddd");

        }

        public bool IsValid
        {
            get => (bool)GetValue(IsValidProperty);
            set => SetValue(IsValidProperty, value);
        }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        /// <value>
        /// The default value. If the value is not in range, the mínimum value is assign.
        /// </value>
        public T DefaultValue { get; set; }

        /// <summary>
        /// Create a full control whithin a <see cref="RelativeLayout"/> in a Contain.
        /// </summary>
        /// <param name="questionId">The uqique id of the control.</param>
        /// <param name="question">The question expected to show.</param>
        /// <param name="minValue">Limit low of the value.</param>
        /// <param name="maxValue">Limit hight of the value.</param>
        /// <param name="isMandatory">true if is mandatory the question.</param>
        /// <param name="result">The result.</param>
        /// <param name="hasHelp">If show an information label.</param>
        /// <param name="help">If hasHelp is on true, this is tye displayed text.</param>
        /// <param name="defaultValue">The default value of this control, if the value is not in range, will assign the minValue.</param>
        /// <returns>The final control generated.</returns>
        public static FieldControlBase CreateElement(string questionId, string question, T minValue, T maxValue, bool isMandatory,
                                                 Action<T> result, bool hasHelp = false, string help = null, T defaultValue = default(T), bool iniToBlank = false, string decimalValidation = "")
        {
            var typeOfValue = default(T);
            // Rejects types that are not numeric before any control is built.
            if (!typeOfValue.IsNumber())
            {
                throw new ArgumentException(Notify.Resources.AppResources.OnlyNumeric, nameof(typeOfValue));
            }

            // A minimum above the maximum throws. Equal bounds are allowed and then permit a
            // single value.
            if (Comparer<T>.Default.Compare(minValue, maxValue) == 1)
            {
                throw new ArgumentOutOfRangeException(nameof(minValue), Notify.Resources.AppResources.MinHigherThanMax);
            }

            var internalControl = new NumericTextView<T>(minValue, maxValue, defaultValue, typeOfValue.IsNumberWithFractionalPart(),iniToBlank, decimalValidation, false);
            // Android decimal fields get the text keyboard, which keeps comma and period available
            // for typing.
            var keyBoard = typeof(T) == typeof(double) && Device.RuntimePlatform == Device.Android ? Keyboard.Text : Keyboard.Numeric;
            var control = GetBaseControl(internalControl, internalControl, null, questionId, question, internalControl.GetDefaultValue(), isMandatory, null, keyBoard, hasHelp, help);
            // Runs after GetBaseControl has attached this entry to its layout. Result and error
            // callbacks are assigned afterwards, so setting the initial text reports nothing.
            internalControl.InitializeWithValue();
            internalControl.AssignResult(result);
            internalControl.AssignError(control.SetError);
            return control;
        }

        /// <summary>
        /// Gets the default value as text, or null when the control starts blank.
        /// </summary>
        /// <returns>The default value of the control.</returns>
        public string GetDefaultValue()
        {
            string defaultValue = null;
            if (!this.iniToBlank)
            {
                // Convert.ToString uses the current culture, so 1.5 may appear as "1,5".
                defaultValue = Convert.ToString(this.DefaultValue);
            }
            return defaultValue;
        }

        /// <summary>
        /// Initialize the control with the default value of the control.
        /// </summary>
        public void InitializeWithValue()
        {
            if (!iniToBlank)
            {
                this.Text = this.GetDefaultValue();
            }
        }

        /// <summary>
        /// Assigns the result.
        /// </summary>
        /// <param name="action">The action executed with each accepted value.</param>
        private void AssignResult(Action<T> action)
        {
            this.result = action;
        }

        /// <summary>
        /// Assigns the error.
        /// </summary>
        /// <param name="action">The action executed with the validation message.</param>
        private void AssignError(Action<string, int> action)
        {
            this.error = action;
        }

        /// <summary>
        /// Event executed when the text has change.
        /// </summary>
        /// <param name="sender">Whom that invoke the event, in this case ReadOnlyEntryExpanded.</param>
        /// <param name="e">The argument with values associated.</param>
        private void NumericTextView_TextChanged(object sender, TextChangedEventArgs e)
        {
            var deserialize = e.NewTextValue;

            // A value arriving as a JSON Value object such as {"DefaultValue":3} is unwrapped.
            // Setting Text raises this handler again with the plain number. JSON text written back
            // after that number is rejected is not unwrapped again.
            if (!string.IsNullOrEmpty(deserialize) && deserialize.EndsWith("}") && deserialize != _oldValue) //JSON
            {
                try
                {
                    deserialize = JsonConvert.DeserializeObject<Value>(deserialize).DefaultValue.ToString();
                    if (deserialize != e.OldTextValue)
                    {
                        Text = deserialize;
                    }
                    return;
                }
                catch (Exception)
                {
                    //ignore            
                }
            }

            // Skips the echo event raised after the code itself restores the previous text.
            var isRestoredText = deserialize == _oldValue;
            _oldValue = null;
            if (isRestoredText) return;

            string error = null;
            // Fixed code passed with every error message to the error callback.
            Int32 errorControl = 4;

            // Clearing the field sends no result and no error, so the last accepted value stays
            // reported.
            if (string.IsNullOrEmpty(deserialize))
            {
                return;
            }

            if (!this.fractionalPart && !string.IsNullOrEmpty(deserialize))
            {
                // Only the last character is checked because each keystroke is validated on its
                // own. Every rejection restores the previous text.
                if (!char.IsDigit(deserialize[deserialize.Length - 1]))//If not a number, except in data with a fractional part
                {
                    this.Text = e.OldTextValue;
                    _oldValue = e.OldTextValue;
                    error = Notify.Resources.AppResources.OnlyIntegers;
                    IsValid = false;
                }
                 else if (deserialize.Length > this.MaxLengthIntType)
                {
                    this.Text = e.OldTextValue;
                    _oldValue = e.OldTextValue;
                    error = Notify.Resources.AppResources.MaxLength;
                    IsValid = false;
                }
                else
                {
                    IsValid = true;
                }
            }
            else  //Decimals
            {
                // Rejects a typed non-digit once the old text already holds a non-digit, such as a
                // second separator. Deleting characters is never blocked here.
                if (!string.IsNullOrEmpty(e.OldTextValue) && deserialize.Length >= e.OldTextValue.Length //Adding digits
                    && e.OldTextValue.ToCharArray().Any(c => !char.IsDigit(c)) && !char.IsDigit(deserialize[deserialize.Length - 1]))//we want to accept only numbers.
                {
                    Text = e.OldTextValue;
                    _oldValue = e.OldTextValue;

                    if (_cultureDecimalSeparator.IndexOf(deserialize[deserialize.Length - 1]) >= 0)
                    {
                        error = Notify.Resources.AppResources.DecimalSeparatorAlreadyIn;
                    }
                    else
                    {
                        if (fractionalPart)
                        {
                            error = Notify.Resources.AppResources.NumericTextView_OnlyDecimals;
                        }
                        else
                        {
                            error = Notify.Resources.AppResources.OnlyIntegers;
                        }
                    }
                    IsValid = false;
                }
                else if (fractionalPart && !double.TryParse(ToCultureNumber(deserialize), out _)) //If not a number, except in data with a fractional part
                {
                    this.Text = e.OldTextValue;
                    _oldValue = e.OldTextValue;
                    error = Notify.Resources.AppResources.NumericTextView_OnlyDecimals;
                    IsValid = false;
                }
                else if (!decimalValidation.Equals(string.Empty))
                {
                    // decimalValidation has the form "integerDigits,fractionDigits". For example
                    // "3,2" allows 123.45 or 123,4 but not 1234. A value without a comma throws
                    // here.
                    var lengthpreComa = decimalValidation.Split(',')[0];
                    var lengthaftercoma = decimalValidation.Split(',')[1];
                    var validacion = new Regex("^[0-9]{1," + lengthpreComa + "}([" + _cultureDecimalSeparator + "][0-9]{0," + lengthaftercoma + "})?$");

                    if (!validacion.IsMatch(deserialize))
                    {
                        this.Text = e.OldTextValue;
                        _oldValue = e.OldTextValue;
                        IsValid = false;
                        error += string.Format(Notify.Resources.AppResources.NeedToBeInRange, this.minValue, this.maxValue);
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

            // Only input that passed the character checks is converted and range-checked.
            if (IsValid) //To avoid if before value is not acceptable
            {
                try
                {
                    // Either separator is mapped to the current culture's decimal separator before
                    // conversion. A failure restores the old text in the catch block.
                    var parsed = (T)Convert.ChangeType(ToCultureNumber(deserialize), typeof(T));

                    if (!this.AcomplishLowerRange(parsed))
                    {
                        parsed = minValue;
                        IsValid = false;
                        this.Text = e.OldTextValue;
                        _oldValue = e.OldTextValue;
                        error += string.Format(Notify.Resources.AppResources.NeedToBeInRange, this.minValue, this.maxValue);
                    }
                    else if (!this.AcomplishUpperRange(parsed))
                    {
                        parsed = maxValue;
                        IsValid = false;
                        this.Text = e.OldTextValue;
                        _oldValue = e.OldTextValue;
                        error += string.Format(Notify.Resources.AppResources.NeedToBeInRange, this.minValue, this.maxValue);
                    }
                    else
                    {
                        // Only an in-range value becomes the new current value and reaches the
                        // result callback.
                        this.DefaultValue = parsed;
                        error = string.Empty;
                        this.IsValid = true;
                        this.result?.Invoke(DefaultValue);

                    }
                }
                catch (Exception)
                {
                    this.Text = e.OldTextValue;
                    _oldValue = e.OldTextValue;
                    error += string.Format(Notify.Resources.AppResources.NeedToBeInRange, this.minValue, this.maxValue);
                }
                
            }

            // Runs on every change that gets this far. An empty message tells the layout to clear
            // its error, and a null error string does the same.
            this.error?.Invoke(error, errorControl);
        }

        /// <summary>
        /// Determines whether [is in range] [the specified value].
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        ///   <c>true</c> if [is in range] [the specified value]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsInRange(T value)
        {
            return this.AcomplishLowerRange(value) && this.AcomplishUpperRange(value);
        }

        /// <summary>
        /// Check the lower range accomplished.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        private bool AcomplishLowerRange(T value)
        {
            // Inclusive check: equal to the minimum passes.
            return Comparer<T>.Default.Compare(value, this.minValue) > -1;
        }

        /// <summary>
        /// Check the upper range accomplished.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        private bool AcomplishUpperRange(T value)
        {
            return Comparer<T>.Default.Compare(value, this.maxValue) < 1;
        }

        /// <summary>
        /// Maps comma and period to the decimal separator of the current culture.
        /// </summary>
        /// <param name="text">The typed text.</param>
        /// <returns>The text using the current culture's decimal separator.</returns>
        private static string ToCultureNumber(string text)
        {
            var separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            return text.Replace(",", separator).Replace(".", separator);
        }
    }
}
