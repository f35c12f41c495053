/*
 * Carries paging input for notifications: an email, two separate index counters and an Amount.
 */
namespace Gardaria.Employee.Api.Entities.Request
{
    public class NotificationPaginatorRequest
    {
        public string Email { get; set; }
        public int NotifyIndex { get; set; }
        public int PeopleIndex { get; set; }
        public int Amount { get; set; }
    }
}
