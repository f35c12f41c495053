/*
 * Describes one delivered message: channel and message ids, its ResponseNotificationDto content, a
 * NotificationStatus, an optional send time, the owner and a deep link split from its query-string
 * data.
 */
using System;
using Gardaria.Employee.Api.Entities.Enum;

namespace Gardaria.Employee.Api.Entities.Response
{
    public class ResponseMessageDto
    {
        public long MessageChannelId { get; set; }
        public long MessageId { get; set; }
        public ResponseNotificationDto Message { get; set; }
        public NotificationStatus Status { get; set; }
        public DateTime? SentDateTime { get; set; }
        public string Owner { get; set; }
        public string DeepLink { get; set; }
        public string DeepLinkQueryStringData { get; set; }
    }
}
