/*
 * Describes one remote-config form field: its value and limits, ES/EN labels, list items,
 * suggestions and link texts, integer validation rules, signature data and an optional command. A
 * field can hold child fields grouped by string key, forming a tree that SetMaxAmount walks to cap
 * matching leaves.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;

namespace Gardaria.Employee.Api.Entities.Response
{
    public class ResponseRemoteConfigField
    {
        public object FieldValue { get; set; }
        public string SignaturePointsBase64 { get; set; }
        /// <summary>
        /// When non-empty, this field acts as a container: SetMaxAmount descends into these
        /// children and never checks this field's own NameCode.
        /// </summary>
        public Dictionary<string, IEnumerable<ResponseRemoteConfigField>> DynamicsFieldValues { get; set; }
        public string NameCode { get; set; }
        public string Name_ES { get; set; }
        public string Name_EN { get; set; }
        public string Description_ES { get; set; }
        public string Description_EN { get; set; }
        public int FieldType { get; set; }
        public int FieldValueType { get; set; }
        public int KeyboardType { get; set; }
        /// <summary>
        /// MinValue and MaxValue are dynamic, so SetMaxAmount stores whatever type the caller
        /// passes, unconverted.
        /// </summary>
        public dynamic MinValue { get; set; }
        public dynamic MaxValue { get; set; }
        public int Order { get; set; }
        public bool? IsMandatory { get; set; }
        public bool ReadOnly { get; set; }
        public List<int> ValidationsRules { get; set; }
        public IEnumerable<dynamic> DataListItems_ES { get; set; }
        public IEnumerable<dynamic> DataListItems_EN { get; set; }
        public ObservableCollection<ResponseSuggestion> Suggestions_ES { get; set; }
        public ObservableCollection<ResponseSuggestion> Suggestions_EN { get; set; }
        public string AutoCompleteDisplayMemberPath { get; set; }
        public IEnumerable<IEnumerable<Point>> SignaturePoints { get; set; }
        public bool Visible { get; set; }
        public bool Enable { get; set; }
        public string Uri { get; set; }
        public string BeforeLinkText_ES { get; set; }
        public string BeforeLinkText_EN { get; set; }
        public string AfterLinkText_ES { get; set; }
        public string AfterLinkText_EN { get; set; }
        public string Command { get; set; }
        public dynamic CommandParameter { get; set; }
        /// <summary>
        /// Recurses through every group and child; only a field whose dictionary is null or empty
        /// compares NameCode, using ordinal, case-sensitive string equality. Example:
        /// SetMaxAmount(3000, "amount") on a parent with leaves "amount" and "months" sets MaxValue
        /// 3000 on the first leaf only; the parent keeps its own MaxValue even if its NameCode is
        /// "amount".
        /// </summary>
        public void SetMaxAmount(dynamic maxAmount, string nameCode)
        {
            if (DynamicsFieldValues != null && DynamicsFieldValues.Count > 0)
            {
                foreach (var fieldsValue in DynamicsFieldValues.Values)
                {
                    foreach (var field in fieldsValue)
                    {
                        field.SetMaxAmount(maxAmount, nameCode);
                    }
                }
            }
            else
            {
                if (NameCode == nameCode)
                    MaxValue = maxAmount;
            }
        }
    }
}
