namespace Gardaria.Employee.Entities.DataModel.Forms
{
    public enum ValidationsRulesTypes
    {
        /// <summary>
        /// Implicit values from 0; append new rules at the end.
        /// </summary>
        Mandatory,
        NotNullOrEmpty,
        SectionRule,
        EmailRule,
        MinDate,
        MaxDate,
        MinValue,
        MaxValue
    }
}
