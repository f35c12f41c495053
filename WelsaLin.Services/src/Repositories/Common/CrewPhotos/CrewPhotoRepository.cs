/*
 * Fetches crew photos from the notification API for a list of crew ids, converts them to PhotoCrew
 * entities, and stores and reads them in local SQLite. Before calling the API, the fetch asks the
 * connection service whether the API is reachable; when it is not, an offline error comes back and
 * no call is made. Saving inserts or updates without deleting, so stored rows missing from a new
 * list stay in place. The local read looks up one crew by CrewId.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Common.Services;
using WelsaLin.Domain.Common.ValueObject.PhotoCrew;
using WelsaLin.Services.Repositories.Base;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Notify.Api.Contracts;
using Gardaria.Employee.Notify.Api.Entities.Extensions;
using Gardaria.Employee.Notify.Api.Entities.Request;
using Gardaria.Employee.Notify.Api.Entities.Response;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.IServices;

namespace WelsaLin.Services.Repositories.Common.CrewPhotos
{
    public class CrewPhotoRepository : SqLiteRepository<PhotoCrew>, ICrewPhotoRepository
    {
        private readonly IApiCaller _caller;
        private readonly INotifyApiHandler _api;
        private readonly IConnectionService _connection;

        public CrewPhotoRepository(INotifyApiHandler api, IApiCaller caller,
            IConnectionService connection)
        {
            _api = api;
            _caller = caller;
            _connection = connection;
        }

        /// <summary>
        ///     Guarda los datos en localdb
        /// </summary>
        /// <param name="crewList"></param>
        /// <returns></returns>
        public async Task<bool> SavePhotoInLocalAsync(List<PhotoCrew> crewList)
        {
            // Only the overall IsSuccess is returned and the per-item outcome in Data is dropped,
            // so a batch where some items failed still returns true.
            var dbRes = await InsertOrUpdateAllAsync(crewList);
            return dbRes.IsSuccess;
        }

        /// <summary>
        ///     Obtiene las fotos desde API
        /// </summary>
        /// <param name="crewIds"></param>
        /// <returns></returns>
        public async Task<OperationResult<List<PhotoCrew>>> GetPhotosFromApiAsync(List<int> crewIds)
        {
            var res = new OperationResult<ResponseCrewPhotosDto[]>();

            // The reachability check comes first, so when the API is not reachable no request is
            // made and the 503 error below is returned.
            var apiAvailable = await _connection.IsApiNotifyVisible();

            if (apiAvailable)
            {
                OperationResult<IEnumerable<ResponseCrewPhotosDto>> result;

                try
                {
                    // The crew ids are copied into the request array. The try block covers only
                    // this call and turns its exceptions into an error result.
                    result = await _caller.ExecuteAsync(async token =>
                        await _api.GetPhotosCrewAsync(new CrewPhotosRequest {CrewIds = crewIds.ToArray()}, token));
                }
                catch (System.Exception ex)
                {
                    return OperationResult<List<PhotoCrew>>.Error(ex);
                }

                // A failed call result is returned with its own errors; otherwise the local result
                // starts empty and takes only the data.
                if (result.IsSuccess == false)
                    return OperationResult<List<PhotoCrew>>.Error(result.Errors);

                res.Data = result.Data.ToArray();

                return res.IsSuccess == false
                    ? OperationResult<List<PhotoCrew>>.Error(res.Errors)
                    : OperationResult<List<PhotoCrew>>.Success(res.Data.ToEntities());
            }
            else
            {
                //Offline
                return OperationResult<List<PhotoCrew>>.Error(
                    new ErrorResult(
                        string.Format(AppResources.Scheduler_FlightEvent_PhotoApi_NoConnection_Msg), 503, null, null));
            }
        }

        /// <summary>
        ///     Obtiene foto de local
        /// </summary>
        /// <param name="crewId"></param>
        /// <returns></returns>
        public async Task<OperationResult<PhotoCrew>> GetPhotoFromLocalAsync(int crewId)
        {
            // Filters by CrewId. When no row matches, the result is still a success with
            // FirstOrDefault's default as its data, so callers must check the data as well as
            // IsSuccess.
            var photoCrew = await GetAllWithChildrenAsync(x => x.CrewId == crewId);
            return photoCrew.IsSuccess == false
                ? OperationResult<PhotoCrew>.Error(photoCrew.Errors)
                : OperationResult<PhotoCrew>.Success(photoCrew.Data.FirstOrDefault());
        }
    }
}
