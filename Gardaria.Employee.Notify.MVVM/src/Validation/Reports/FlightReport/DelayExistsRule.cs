/*
 * Rejects a delay code that appears for a second time in the flight report's delay list, counting
 * only entries whose selected delay has no sub-delays. A missing list passes and a null value
 * fails.
 */
using System.Linq;
using Gardaria.Employee.Notify.MVVM.Models.FlightReportModels;
using Gardaria.Employee.Services.Validation;
using WelsaLin.Domain.FlightReport.ValueObject.Questions;
using Delay = WelsaLin.Domain.FlightReport.ValueObject.Questions.Delay;

namespace Gardaria.Employee.Notify.MVVM.Validation.Reports.FlightReport;

public class DelayExistsRule<T> : IValidationRule<T>
{
    private readonly FlightReportDelay _delayReport;
        
    public DelayExistsRule(FlightReportDelay delayReport)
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

        var valueAsDelay = value as Delay;
        var count = 0;

        // For example, with list Ids 7, 7 and 9, none of them with sub-delays, checking Id 7 gives
        // a count of 2 and the rule fails, while a list with a single 7 passes.
        foreach (var delay in _delayReport.Delays.Select(d => d.SelectedDelay.Value))
        {
            if (delay == null) continue;
            
            if (delay.Id == valueAsDelay!.Id)
                if (delay.SubDelays == null || !delay.SubDelays.Any())
                    count++;
            
            if (count == 2)
                break;
        }

        return !(count == 2);
    }
}
