/*
 * Maps line-check qualification response records to domain LineCheckQualification values, turning
 * each numeric Id into a string and copying Code and Name.
 */
using System.Collections.Generic;
using Gardaria.Employee.Notify.Converter.IDtoConverter;
using Gardaria.Employee.Notify.Api.Entities.Response;
using WelsaLin.Domain.LineCheck.ValueObject;

namespace Gardaria.Employee.Notify.Converter.DtoConverter
{
    public class LineCheckQualificationsConverter : ILineCheckQualificationsConverter
    {
        /// <summary>
        /// This is a lazy iterator, so nothing is read until the result is enumerated. A null list
        /// therefore throws only on the first MoveNext, and items added to the list before
        /// enumeration are included.
        /// </summary>
        public IEnumerable<LineCheckQualification> GetQualificationsFromDto(List<ResponseLineCheckQualification> qualifications)
        {
            for (var i = 0; i < qualifications.Count; i++)
            {
                yield return new LineCheckQualification()
                {
                    Id = qualifications[i].Id.ToString(),
                    Code = qualifications[i].Code,
                    Name = qualifications[i].Name
                };
            }
        }
    }
}
