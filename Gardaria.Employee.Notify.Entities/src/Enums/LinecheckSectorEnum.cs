/*
 * Sector choices for a line check, PF at 1 and PM at 2.
 */
namespace Gardaria.Employee.Notify.Entities.Enums
{
    public enum LinecheckSectorEnum
    {
        PF =1,
        PM =2
    }
}
