/*
 * Extends a form field with the state the form screen binds to: a validatable value, a validatable
 * signature image string, nested dynamic field lists and an input keyboard. The constructor stores
 * the rule list and limits, wraps the initial value, turns each rule enum into a validation rule
 * on that value, and maps the keyboard enum to a Xamarin keyboard. SetFieldResult works the other
 * way, restoring a saved result pair into the matching field or, failing that, into the nested
 * dynamic fields.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Gardaria.Employee.Entities.DataModel.Forms;
using Gardaria.Employee.MVVM.Models.Base;
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.Resources;
using Gardaria.Employee.Services.Validation;
using Keyboard = Xamarin.Forms.Keyboard;

namespace Gardaria.Employee.MVVM.Models.Forms
{
    public class FieldModel : Field
    {
        /// <summary>
        /// Compared with the current culture's lower-cased two-letter language code to choose the
        /// Spanish item list; any other language uses the English list.
        /// </summary>
        private const string ES = "es";
        public ValidatableObject<object> FieldValue { get; set; }
        public ValidatableObject<string> SignaturePointsBase64 { get; set; }
        /// <summary>
        /// Nested fields keyed by group; SetFieldResult recurses into every field of every list
        /// when this field's own name code does not match.
        /// </summary>
        public Dictionary<string, List<ValidatableObject<FieldModel>>> DynamicsFieldValues { get; set; }
        public Keyboard Keyboard { get; set; }
        public FieldModel() { }
        public FieldModel(
            List<ValidationsRulesTypes> validationsRules,
            object fieldValue,
            FieldKeyboardType keyboardType = FieldKeyboardType.Default,
            object minValue = null,
            object maxValue = null) : base()
        {

            ValidationsRules = validationsRules;           
            MinValue = minValue;
            MaxValue = maxValue;
            // FieldValue must exist before SetValidationsRules runs, since the rules are added to
            // its Validations collection.
            FieldValue = new ValidatableObject<object> { Value = fieldValue };
            SetValidationsRules();
            // KeyboardType is set before SetKeyboardType because that method reads it; an unlisted
            // value falls to Keyboard.Default.
            KeyboardType = keyboardType;
            SetKeyboardType();
        }

        private void SetValidationsRules()
        {
            // A null rule list leaves the value without validations, and a rule listed twice is
            // added twice.
            if (ValidationsRules != null)
            {
                for (int i = 0; i < ValidationsRules.Count; i++)
                {
                    switch (ValidationsRules[i])
                    {
                        case ValidationsRulesTypes.ObjectIsNotNullRule:
                            FieldValue.Validations.Add(new ObjectIsNotNullRule<object> { ValidationMessage = AppResources.Form_Required_Field_Message });
                            break;
                        case ValidationsRulesTypes.IsNotNullOrEmptyRule:
                            FieldValue.Validations.Add(new IsNotNullOrEmptyRule<object> { ValidationMessage = AppResources.Form_Required_Field_Message });
                            break;
                        case ValidationsRulesTypes.MinValueRule:
                            var minValueRule = new MinValueRule<object>(MinValue);
                            // A null MinValue appears as an empty string in the message.
                            minValueRule.ValidationMessage = $"{string.Format(AppResources.Form_Min_Value_Field_Rule, MinValue ?? string.Empty)}";
                            FieldValue.Validations.Add(minValueRule);
                            break;
                        case ValidationsRulesTypes.MaxValueRule:
                            var maxValueRule = new MaxValueRule<object>(MaxValue);
                            maxValueRule.ValidationMessage = $"{string.Format(AppResources.Form_Max_Value_Field_Rule, MaxValue ?? string.Empty)}";
                            FieldValue.Validations.Add(maxValueRule);
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        private void SetKeyboardType()
        {
            switch (KeyboardType)
            {
                case FieldKeyboardType.Chat:
                    Keyboard = Keyboard.Chat;
                    break;
                case FieldKeyboardType.Email:
                    Keyboard = Keyboard.Email;
                    break;
                case FieldKeyboardType.Numeric:
                    Keyboard = Keyboard.Numeric;
                    break;
                case FieldKeyboardType.Plain:
                    Keyboard = Keyboard.Plain;
                    break;
                case FieldKeyboardType.Telephone:
                    Keyboard = Keyboard.Telephone;
                    break;
                case FieldKeyboardType.Text:
                    Keyboard = Keyboard.Text;
                    break;
                case FieldKeyboardType.Url:
                    Keyboard = Keyboard.Url;
                    break;
                default:
                    Keyboard = Keyboard.Default;
                    break;
            }
        }

        /// <summary>
        /// Matching is by substring, so a key such as "Age_SignaturePoints" also contains "Age";
        /// this is how the signature's second entry reaches the same field. After a match the
        /// method returns, so nested dynamic fields are not visited.
        /// </summary>
        public void SetFieldResult(KeyValuePair<string, object> pair)
        {
			if (!string.IsNullOrEmpty(NameCode))
			{
                if (pair.Key.Contains(NameCode))
				{
                    switch (FieldType)
                    {
                        case FieldTypes.ClientSignature:
                            if (pair.Key.Contains("SignaturePoints"))
                            {
                                // The points arrive as JSON text, as FormModel writes them under
                                // the name code plus "_SignaturePoints".
                                SignaturePoints = JsonConvert.DeserializeObject<IEnumerable<IEnumerable<Xamarin.Forms.Point>>>((string)pair.Value);
                            }
                            else
                            {
                                SignaturePointsBase64.Value = (string)pair.Value;
                            }
                            return;
                        case FieldTypes.MultiRadioButtons:
                            // The saved value is an index into the current language's item list.
                            // For example, with English items ["Yes", "No"] and a saved value of
                            // 1, FieldValue becomes "No".
                            List<object> listItems = CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToLower() == ES ? DataListItems_ES.ToList() : DataListItems_EN.ToList();                            
                            FieldValue.Value = listItems[int.Parse(pair.Value.ToString())];
                            return;
                        default:
                            FieldValue.Value = pair.Value;
                            return;
                    }
                }
			}
            // Reached only when this field's name code is empty or not in the key; each nested
            // field then checks the pair itself.
            if (DynamicsFieldValues != null && DynamicsFieldValues.Count > 0)
            {
                foreach (var key in DynamicsFieldValues.Keys)
                {
                    for (int i = 0; i < DynamicsFieldValues[key].Count(); i++)
                    {
                        DynamicsFieldValues[key][i].Value.SetFieldResult(pair);
                    }
                }
            }
        }        
    }
}
