/*
 * Restricts what users can type into an Entry, Editor or SearchBar according to a bindable
 * EntryType value. Attaching subscribes to the view's TextChanged event. Each change is then
 * routed by type, either to a regex check-and-strip pass or to a phone-number cleanup, and
 * disallowed characters are removed by writing corrected text back to the view. For decimal input,
 * the separator of the installed UI culture shapes the pattern, and a "," or "." the user types is
 * converted to it. The behavior also mirrors the attached view's binding context so that
 * EntryTypeValue can be bound.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Gardaria.Employee.Forms.Behaviors
{
    public class AllowOnlyEntryTypeParameterBehavior : Behavior<View>
    {
        /// <summary>
        /// Defaults to EntryType.None, which matches no case in the TextChanged switch, so text is
        /// left unfiltered until a type is set.
        /// </summary>
        public static BindableProperty EntryTypeValueProperty =
            BindableProperty.Create("EntryTypeValue", typeof(Entities.Enums.EntryType), typeof(AllowOnlyEntryTypeParameterBehavior), Entities.Enums.EntryType.None);

        public Gardaria.Employee.Entities.Enums.EntryType EntryTypeValue
        {
            get { return (Gardaria.Employee.Entities.Enums.EntryType)GetValue(EntryTypeValueProperty); }
            set { SetValue(EntryTypeValueProperty, value); }
        }

        private const string _dateValidation = @"^[\d/ ]+$";
        private const string _dateReplace = @"[^\d/ ]";

        /// <summary>
        /// Each validation pattern is an anchored whole-string check, and its paired replace
        /// pattern is a negated character class that removes every character outside the allowed
        /// set.
        /// </summary>
        private const string _numericValidation = @"^[0-9., ]+$";
        private const string _numericReplace = "[^0-9., ]";

        private const string _alphaNumericValidation = @"^[\w ,.'\-_]+$";
        private const string _alphaNumericReplace = "[^\\w ,.'\\-_]";

        private const string _decimalValidation = @"^[0-9]\d{0,2}(\d{3})*((([,]\d+)*([.]\d+)?)|(([.]\d+)*([,]\d+)?))$";
        private const string _decimalReplace = @"^[0-9]\d{0,2}(\d{3})*((([,]\d+)*([.]\d+)?)|(([.]\d+)*([,]\d+)?))$";

        /// <summary>
        /// Text passes only if it starts with an uppercase letter; the replace pattern drops
        /// anything other than letters, spaces and the characters , . ' -
        /// </summary>
        private const string _textValidation = @"^\p{Lu}[\p{L} ,.'-]+$";
        private const string _textReplace = @"[^\p{L} ,.'-]";


        /// <summary>
        /// Separators the user may type for a decimal value; any that differ from the culture's own
        /// separator are rewritten to it before validation.
        /// </summary>
        private readonly List<string> _decimalSeparators = new List<string> { ",", "." };
        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);

            switch(bindable)
            {
                case Entry entry:
                    entry.TextChanged += Bindable_TextChanged;
                    break;

                case Editor editor:
                    editor.TextChanged += Bindable_TextChanged;
                    break;

                case SearchBar searchBar:
                    searchBar.TextChanged += Bindable_TextChanged;
                    break;

            }
            // Copies the view's BindingContext onto the behavior, because a behavior does not pick
            // it up from its view, so a binding on EntryTypeValue resolves against the same data
            // as the view.
            bindable.BindingContextChanged += (sender, _) =>
            {
                BindingContext = ((BindableObject)sender).BindingContext;
            };
        }

        protected override void OnDetachingFrom(View bindable)
        {
            switch (bindable)
            {
                case Entry entry:
                    entry.TextChanged -= Bindable_TextChanged;
                    break;

                case Editor editor:
                    editor.TextChanged -= Bindable_TextChanged;
                    break;

                case SearchBar searchBar:
                    searchBar.TextChanged -= Bindable_TextChanged;
                    break;

            }
        }

        private void Bindable_TextChanged(object sender, TextChangedEventArgs e)
        {

            switch (EntryTypeValue)
            {
                case Entities.Enums.EntryType.Numeric:
                    ValidateAndReplace(sender, e, _numericValidation, _numericReplace);
                    break;
                case Entities.Enums.EntryType.Text:
                    ValidateAndReplace(sender, e, _textValidation, _textReplace);
                    break;
                case Entities.Enums.EntryType.Date:
                    ValidateAndReplace(sender, e, _dateValidation, _dateReplace);
                    break;
                case Entities.Enums.EntryType.AlphaNumeric:
                    ValidateAndReplace(sender, e, _alphaNumericValidation, _alphaNumericReplace);
                    break;
                case Entities.Enums.EntryType.Decimal:

                    // Escapes "." so it matches literally inside the pattern. With a "," culture
                    // the patterns become ^[0-9]\d*(,\d*)?$ and [^0-9,], so "12," and "12,5" pass
                    // while letters and other symbols are stripped.
                    var numberDecimalSeparator = System.Globalization.CultureInfo.InstalledUICulture.NumberFormat.NumberDecimalSeparator.Replace(".", @"\.");
                    var decimalValidation = @"^[0-9]\d*("+ numberDecimalSeparator + @"\d*)?$";
                    var decimalReplace = @"[^0-9" + numberDecimalSeparator + @"]";

                    ValidateAndReplace(sender, e, decimalValidation, decimalReplace);
                    break;
                case Entities.Enums.EntryType.Phone:
                    Phone(sender, e);
                    break;

            }

        }


        /// <summary>
        /// Returns early when the text is null or already matches the validation pattern. Otherwise
        /// it strips the text with the replace pattern and writes the result back, which raises
        /// TextChanged again for the corrected text. For example, with Numeric the text "12a3"
        /// fails ^[0-9., ]+$ and becomes "123".
        /// </summary>
        public void ValidateAndReplace(object obj, TextChangedEventArgs e, string validation, string replace)
        {
            var newString = e.NewTextValue;

            // For Decimal, the other separator is normalized first: with a "," culture, "3.5"
            // becomes "3,5" before the regex check.
            if(newString != null && EntryTypeValue == Entities.Enums.EntryType.Decimal)
            {
                var numberDecimalSeparator = System.Globalization.CultureInfo.InstalledUICulture.NumberFormat.NumberDecimalSeparator;
                var validSeparator = numberDecimalSeparator.Replace(".", ".");
                foreach(var separator in _decimalSeparators)
                {
                    if(separator != numberDecimalSeparator)
                    {
                        newString = newString.Replace(separator, validSeparator);
                        ReplaceText(obj, newString);
                    }
                }
            }


            if (newString == null)
            {
                return;
            }

            if (Regex.IsMatch(newString, validation, RegexOptions.CultureInvariant))
            {
                return;
            }

            var stringToInsert = Regex.Replace(newString, replace, string.Empty);
            ReplaceText(obj, stringToInsert);
        }

        /// <summary>
        /// Sets Text on whichever supported view raised the event; a sender of any other type is
        /// ignored.
        /// </summary>
        public void ReplaceText(object obj, string textToReplace)
        {
            switch (obj)
            {
                case Entry entry:
                    entry.Text = textToReplace;
                    break;
                case Editor editor:
                    editor.Text = textToReplace;
                    break;
                case SearchBar searchBar:
                    searchBar.Text = textToReplace;
                    break;
            }
        }

        public static void Phone(object obj, TextChangedEventArgs e)
        {

            //Null check
            if (e.NewTextValue == null)
            {
                return;
            }

            if (Regex.IsMatch(e.NewTextValue, @"^+?[0-9 ]+$", RegexOptions.CultureInvariant))
            {
                return;
            }

            // Text that does not match is rebuilt, keeping one leading "+" if present followed by
            // only the digits and spaces; for example, "+1-555" becomes "+1555".
            var newString = (e.NewTextValue.StartsWith("+", StringComparison.InvariantCulture) ? "+" : string.Empty)
                + Regex.Replace(e.NewTextValue, @"[^0-9 ]", string.Empty);

            switch (obj)
            {
                case Entry entry:
                    entry.Text = newString;
                    break;
                case Editor editor:
                    editor.Text = newString;
                    break;
                case SearchBar searchBar:
                    searchBar.Text = newString;
                    break;
            }
        }
    }
}
