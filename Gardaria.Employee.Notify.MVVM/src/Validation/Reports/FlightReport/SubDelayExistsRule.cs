/*
 * Rejects a delay and sub-delay combination that appears twice in the flight report's delay list.
 * An entry matches when its delay Id equals the value's DelayId and its selected sub-delay has the
 * same CodeId. A missing list passes and a null value fails.
 */
using Gardaria.Employee.Notify.MVVM.Models.FlightReportModels;
using Gardaria.Employee.Services.Validation;
using WelsaLin.Domain.FlightReport.ValueObject.Questions;

namespace Gardaria.Employee.Notify.MVVM.Validation.Reports.FlightReport;

public class SubDelayExistsRule<T> : IValidationRule<T>
{
    private readonly FlightReportDelay _delayReport;
        
    public SubDelayExistsRule(FlightReportDelay delayReport)
    {
        _delayReport = delayReport;
    }

    public string ValidationMessage { get; set; }

    public bool Check(T value)
    {
        if (_delayReport.Delays == null) 
            return true;

        if (value == null) 
            return false;

        var valueAsSubDelay = value as SubDelay;
        var count = 0;

        // Entries with no selected delay are skipped, and counting stops at two because a single
        // match is allowed.
        foreach (var delay in _delayReport.Delays)
        {
            if (delay.SelectedDelay.Value == null) continue;
            
            if (delay.SelectedDelay.Value.Id == valueAsSubDelay!.DelayId &&
                delay.SelectedSubDelay?.Value?.CodeId == valueAsSubDelay.CodeId)
                count++;
            
            if (count == 2)
                break;
        }

        return !(count == 2);
    }
}
