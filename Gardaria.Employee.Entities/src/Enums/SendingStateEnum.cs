/*
 * Send states run from 1 to 4; All is 0, the value a field gets when it is not set.
 */
namespace Gardaria.Employee.Entities.Enums
{
    public enum SendingStateEnum
    {
        Pending = 1,
        Sending = 2,
        Sent = 3,
        Expired = 4,
        All = 0
    }
}
