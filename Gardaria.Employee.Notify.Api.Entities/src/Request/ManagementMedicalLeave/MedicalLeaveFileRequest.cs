/*
 * One attached file, given as a name plus its content held in a string.
 */
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.ManagementMedicalLeave
{
    [ExcludeFromCodeCoverage]
    public class MedicalLeaveFileRequest
    {
        public string Name { get; set; }
        public string Content { get; set; }
    }
}
