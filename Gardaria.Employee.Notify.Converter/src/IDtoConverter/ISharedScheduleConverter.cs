/*
 * Declares one mapping that turns a single shared schedule response DTO into a list of
 * SharedSchedule data models.
 */
namespace Gardaria.Employee.Notify.Converter.IDtoConverter
{
    using System.Collections.Generic;

    using Gardaria.Employee.Notify.Api.Entities.Response;
    using Gardaria.Employee.Notify.Entities.DataModel;

    public interface ISharedScheduleConverter
    {
        List<SharedSchedule> GetSharedScheduleFromDto(ResponseSharedScheduleDto events);
    }
}
