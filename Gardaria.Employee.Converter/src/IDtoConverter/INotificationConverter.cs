/*
 * Declares how a list of message response DTOs is mapped into a list of notification items.
 */
using System.Collections.Generic;

using Gardaria.Employee.Api.Entities.Response;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.Converter.IDtoConverter
{
    public interface INotificationConverter
    {
        List<NotificationItem> Map(List<ResponseMessageDto> responseMessageDtos);
    }
}
