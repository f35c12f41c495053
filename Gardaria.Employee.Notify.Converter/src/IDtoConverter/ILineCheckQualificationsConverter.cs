/*
 * Declares the mapping from line check qualification response DTOs to domain
 * LineCheckQualification values, returned as a sequence rather than a list.
 */
namespace Gardaria.Employee.Notify.Converter.IDtoConverter
{
    using System.Collections.Generic;

    using WelsaLin.Domain.LineCheck.ValueObject;

    using Api.Entities.Response;

    public interface ILineCheckQualificationsConverter
    {
        IEnumerable<LineCheckQualification> GetQualificationsFromDto(List<ResponseLineCheckQualification> qualifications);
    }
}
