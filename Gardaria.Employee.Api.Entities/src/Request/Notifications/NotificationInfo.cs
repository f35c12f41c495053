/*
 * Holds one notification's status update; an unset ReadDateTime is DateTime.MinValue, and an unset
 * Status is 0, which no NotificationStatus member names.
 */
using System;
using Gardaria.Employee.Api.Entities.Enum;

namespace Gardaria.Employee.Api.Entities.Request.Notifications
{
    public class NotificationInfo
    {
        public long Id { get; set; }
        public NotificationStatus Status { get; set; }
        public string Owner { get; set; }
        public DateTime ReadDateTime { get; set; }
    }
}
