/*
 * Stores a notification with its type, status, text, owner and deep link data. Date may be null,
 * while ReadDateTime is not nullable and holds DateTime.MinValue until set.
 */
using System;
using Gardaria.Employee.Entities.DataModel.Base;
using Gardaria.Employee.Entities.Enums;

namespace Gardaria.Employee.Entities.DataModel
{
    public class NotificationItem : BaseEntity
    {
        public NotificationType NotificationType { get; set; }
        public NotificationStatusEnum Status { get; set; }
        public string Title { get; set; }
        public DateTime? Date { get; set; }
        public string Body { get; set; }
        public string Owner { get; set; }
        public bool IsNewNotification { get; set; }
        public bool PendingToSend { get; set; }
        public DateTime ReadDateTime { get; set; }
        public string DeepLink { get; set; }
        public string DeepLinkQueryStringData { get; set; }
        
    }
}
