/*
 * Pairs one user email with a batch of NotificationInfo entries.
 */
using System.Collections.Generic;

namespace Gardaria.Employee.Api.Entities.Request.Notifications
{
    public class NotificationStatusRequestModel
    {
        public string Email { get; set; }
        public List<NotificationInfo> Notifications { get; set; }
    }
}
