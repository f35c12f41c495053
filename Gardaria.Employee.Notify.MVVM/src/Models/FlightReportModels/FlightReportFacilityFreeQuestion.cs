/*
 * Holds one numeric sub-question. Its constructor attaches a not-null-or-empty rule to
 * NumberValue, using the shared empty-text error message, and Validate runs that rule. Clones
 * built with an object initializer keep this rule, because they set the value on the object this
 * constructor creates.
 */
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.Notify.MVVM.Models.FlightReportModels
{
    public class FlightReportFacilityFreeQuestion
    {
        public long Id { get; set; }
        public int QuestionId { get; set; }
        public bool IsVisible { get; set; }
        public int Order { get; set; }
        public string Title { get; set; }
        public ValidatableObject<int?> NumberValue { get; set; }

        public int? DefaultValue { get; set; }

        public FlightReportFacilityFreeQuestion()
        {
            NumberValue = new ValidatableObject<int?>();
            NumberValue.Validations.Add(new IsNotNullOrEmptyRule<int?>
            {
                ValidationMessage = AppResources.Report_Error_EmptyText
            });
        }
        public bool Validate()
        {
            return NumberValue.Validate();
        }
    }
}
