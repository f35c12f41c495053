/*
 * Waiting-time result held as text, with a validity flag and its list of error messages.
 */
using System.Collections.Generic;

namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class MocEstimatedWaitingTime
    {       
            public string WaitingTime { get; set; }
            public bool IsValid { get; set; }
            public List<string> ErrorMessages { get; set; }
    }
}
