/*
 * Turns an array of crew photo response items into data-model photos, decoding each Base64 photo
 * string into bytes and mapping a null or empty string to a null photo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.Api.Entities.Response;
using Gardaria.Employee.Notify.Converter.IDtoConverter;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.Converter.DtoConverter
{
    public class CrewPhotoConverter : ICrewPhotoConverter
    {
        public List<CrewPhoto> GetCrewPhotos(ResponseCrewPhotosDto[] photos)
        {
            // A string that is not valid Base64 makes Convert.FromBase64String throw, which aborts
            // the whole list rather than skipping that item.
            return photos.Select(t => new CrewPhoto
            {
                CrewId = t.CrewId,
                Photo = !string.IsNullOrEmpty(t.Photo) ? Convert.FromBase64String(t.Photo) : null
            }).ToList();
        }
    }
}
