/*
 * Contract for turning an array of crew-photo response DTOs into a list of CrewPhoto data models.
 */
using System.Collections.Generic;
using Gardaria.Employee.Notify.Api.Entities.Response;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.Converter.IDtoConverter
{
    public interface ICrewPhotoConverter
    {
        List<CrewPhoto> GetCrewPhotos(ResponseCrewPhotosDto[] photos);
    }
}
