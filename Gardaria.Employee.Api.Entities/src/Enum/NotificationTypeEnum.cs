/*
 * Lists notification types numbered from 1, UrgentAlert 1 through ActivityExceeded 9, so 0 names
 * none.
 */
namespace Gardaria.Employee.Api.Entities.Enum
{
    public enum NotificationTypeEnum
    {
        UrgentAlert = 1,
        UpdateDoc,
        MedicDown,
        ExpandDown,
        MedicalLeave,
        ChangeRequest,
        ShareSchedule,
        FlightWith,
        ActivityExceeded
    }
}
