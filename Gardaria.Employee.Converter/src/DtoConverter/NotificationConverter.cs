/*
 * Maps a list of message response DTOs into notification items in one pass, choosing the id and
 * the notification type by whether the owner is "Staff".
 */
using System.Collections.Generic;
using System.Linq;

using Gardaria.Employee.Api.Entities.Response;
using Gardaria.Employee.Converter.IDtoConverter;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.Enums;

namespace Gardaria.Employee.Converter.DtoConverter
{
    public class NotificationConverter : INotificationConverter
    {
        /// <summary>
        /// Added to the message type for any owner other than "Staff", so those messages land in a
        /// separate range of NotificationType, e.g. type 3 becomes 103.
        /// </summary>
        private const int NotifyBaseEnumValue = 100;

        public List<NotificationItem> Map(List<ResponseMessageDto> responseMessageDtos)
        {
            // Staff items take MessageId as their id and others take MessageChannelId; the status
            // is cast by numeric value, so both status enums must keep matching values.
            // IsNewNotification is true only for Unread, and PendingToSend always starts false.
            return responseMessageDtos.Select(t => new NotificationItem
            {
                Id = t.Owner.Equals("Staff") ? t.MessageId.ToString() : t.MessageChannelId.ToString(),
                Title = t.Message.Subject,
                Body = t.Message.MessageContent,
                Date = t.SentDateTime.Value,
                NotificationType = (NotificationType)(t.Owner.Equals("Staff") ? t.Message.Type : t.Message.Type + NotifyBaseEnumValue),
                Status = (NotificationStatusEnum)t.Status,
                Owner = t.Owner,
                IsNewNotification = t.Status == Api.Entities.Enum.NotificationStatus.Unread,
                PendingToSend = false,
                DeepLink = t.DeepLink,
                DeepLinkQueryStringData = t.DeepLinkQueryStringData
            }).ToList();
        }
    }
}
