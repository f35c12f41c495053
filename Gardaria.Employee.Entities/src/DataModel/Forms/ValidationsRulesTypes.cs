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
        MaxValue,
        /// <summary>
        /// Names of the rule classes; each is the same value as the rule type above.
        /// </summary>
        ObjectIsNotNullRule = Mandatory,
        IsNotNullOrEmptyRule = NotNullOrEmpty,
        MinValueRule = MinValue,
        MaxValueRule = MaxValue
    }
}
