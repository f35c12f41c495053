/*
 * Turns an array of news response DTOs into news entities, one per element, copying the fields of
 * each inner news record plus the separate image value and stamping the time of conversion.
 */
using System;
using System.Collections.Generic;

using Gardaria.Employee.Api.Entities.Response;
using Gardaria.Employee.Converter.IDtoConverter;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.Converter.DtoConverter
{
    public class NewsConverter : INewsConverter
    {
        public IEnumerable<NewsEntity> GetNewsFromDto(ResponseCompleteGetNews[] news)
        {
            foreach (var n in news)
            {
                // Because this method is an iterator, nothing runs until the result is enumerated:
                // a null array fails only then, and each enumeration builds new entities with a
                // fresh LastUpdateUtc.
                yield return new NewsEntity
                {
                    Id = n.News.Id.ToString(),
                    NewsId = n.News.Id,
                    Body = n.News.Body,
                    CreatedDate = n.News.CreatedDate,
                    Image = n.Image,
                    ImageUrl = n.News.Image,
                    Title = n.News.Title,
                    Type = n.News.Type,
                    VideoUrl = n.News.VideoUrl,
                    LastUpdateUtc = DateTime.UtcNow
                };
            }
        }
    }
}
