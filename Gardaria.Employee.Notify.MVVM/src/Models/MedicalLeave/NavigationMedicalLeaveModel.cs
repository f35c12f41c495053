/*
 * Carries what the medical leave screen needs on navigation. MedicalLeaveModel reads Action and
 * the country configuration to decide whether attachments are mandatory.
 */
using Gardaria.Employee.Notify.MVVM.Models.MedicalLeave;
using WelsaLin.Domain.MedicalManagement.ValueObject;

namespace Gardaria.Employee.Notify.MVVM.Models.MedicalLeave
{
    public class NavigationMedicalLeaveModel
    {
        public MadicalLeaveAction Action { get; set; }

        public MedicalConfiguration Configuration { get; set; }
    }
}
