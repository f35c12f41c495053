/*
 * Declares how an array of news response DTOs is turned into a sequence of news entities.
 */
using System.Collections.Generic;

using Gardaria.Employee.Api.Entities.Response;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.Converter.IDtoConverter
{
    public interface INewsConverter
    {
        IEnumerable<NewsEntity> GetNewsFromDto(ResponseCompleteGetNews[] news);
    }
}
