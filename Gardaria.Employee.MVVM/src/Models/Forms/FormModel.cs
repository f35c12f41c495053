/*
 * Holds a form's sections or top-level fields and a FormResults dictionary, keyed by field name
 * code, that stores the answers. SetFieldModelValue writes one field's answer into the dictionary,
 * RemoveFieldFormResults deletes it, and SetFieldsResults sends saved pairs back so the fields can
 * restore themselves. Signature fields take two entries: the image string under the name code and
 * JSON points under the name code plus "_SignaturePoints". Multi-radio fields store the chosen
 * item's index rather than the item.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Gardaria.Employee.Entities.DataModel.Forms;
using Gardaria.Employee.MVVM.Models.Base;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.MVVM.Models.Forms
{
    public class FormModel : Form
    {
        bool _rememberDataChecked;
        public FormModel()
        {
            // Created here so the write and remove methods can use it without a null check.
            FormResults = new Dictionary<string, object>();
        }

        #region Sections or Fields
        public List<ValidatableObject<SectionModel>> Sections { get; set; }
        public List<ValidatableObject<FieldModel>> Fields { get; set; }
        #endregion
        public Dictionary<string, object> FormResults { get; set; }
        public bool RememberDataChecked
        {
            get => _rememberDataChecked;
            set => SetProperty(ref _rememberDataChecked, value);
        }
        public void SetFieldModelValue(ValidatableObject<FieldModel> fieldParam)
        {
            // Fields without a name code are not recorded. An existing key is overwritten through
            // the indexer, and a new one is added.
            if (!string.IsNullOrEmpty(fieldParam.Value.NameCode))
            {
                if (FormResults.ContainsKey(fieldParam.Value.NameCode))
                {
                    if (fieldParam.Value.FieldType == FieldTypes.ClientSignature)
                    {
                        FormResults[fieldParam.Value.NameCode] = fieldParam.Value.SignaturePointsBase64.Value;
                        FormResults[fieldParam.Value.NameCode + "_SignaturePoints"] = JsonConvert.SerializeObject(fieldParam.Value.SignaturePoints);
                    }
                    else if(fieldParam.Value.FieldType == FieldTypes.MultiRadioButtons)
                    {
                        List<object> listItems = CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToLower() == "es" ? fieldParam.Value.DataListItems_ES.ToList() : fieldParam.Value.DataListItems_EN.ToList();
                        // IndexOf uses the current-language list, so the index matches what
                        // FieldModel.SetFieldResult reads back; an item missing from the list
                        // gives -1.
                        int value = listItems.IndexOf(fieldParam.Value.FieldValue.Value);
                        FormResults[fieldParam.Value.NameCode] = value;
                    }
                    else
                    {
                        FormResults[fieldParam.Value.NameCode] = fieldParam.Value.FieldValue.Value;
                    }                    
                }
                else
                {
                    if (fieldParam.Value.FieldType == FieldTypes.ClientSignature)
                    {
                        FormResults.Add(fieldParam.Value.NameCode, fieldParam.Value.SignaturePointsBase64.Value);
                        FormResults.Add(fieldParam.Value.NameCode + "_SignaturePoints", JsonConvert.SerializeObject(fieldParam.Value.SignaturePoints));
                    }
                    else if (fieldParam.Value.FieldType == FieldTypes.MultiRadioButtons)
                    {
                        List<object> listItems = CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToLower() == "es" ? fieldParam.Value.DataListItems_ES.ToList() : fieldParam.Value.DataListItems_EN.ToList();
                        int value = listItems.IndexOf(fieldParam.Value.FieldValue.Value);
                        FormResults.Add(fieldParam.Value.NameCode, value);
                    }
                    else
                    {
                        FormResults.Add(fieldParam.Value.NameCode, fieldParam.Value.FieldValue.Value);
                    }
                }
            }            
        }
        /// <summary>
        /// Each pair goes to every section when any exist, otherwise to every top-level field.
        /// Sections must be non-null here, and Fields must also be non-null when Sections is empty,
        /// because Count is read on them.
        /// </summary>
        public void SetFieldsResults(Dictionary<string, object> results)
        {
            foreach (var result in results)
            {
                if (Sections.Count > 0)
                {
                    foreach (var section in Sections)
                    {
                        section.Value.SetFieldResult(result);
                    }
                }
                else if (Fields.Count > 0)
                {
                    foreach (var field in Fields)
                    {
                        field.Value.SetFieldResult(result);
                    }
                }
            }
        }
        public void RemoveFieldFormResults(ValidatableObject<FieldModel> validatableField)
        {
            if (FormResults.ContainsKey(validatableField.Value.NameCode)) FormResults.Remove(validatableField.Value.NameCode);
            // The second entry is removed without a key check, since Dictionary.Remove returns
            // false on a missing key.
            if (validatableField.Value.FieldType == FieldTypes.ClientSignature) FormResults.Remove(validatableField.Value.NameCode + "_SignaturePoints");
        }
    }    
}
