/*
 * Serves crew photos from a local cache backed by the notify API, and sends messages to crew
 * members. For photos, each requested crew id is checked against the cache. Ids that are missing,
 * or edited since they were cached, are fetched in a single API call, stamped, saved and merged
 * with the cached hits. A fetch failure or a lack of connection does not throw. It is reported
 * through ErrorMsg while the cached photos are still returned.
 */
using MvvmCross;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.Notify.Api.Entities.Request;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.Converter.IDtoConverter;
using Gardaria.Employee.Notify.DL.IRepository;
using Gardaria.Employee.Notify.Entities.DataModel;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Notify.BL.Management
{
    public class ManagementCrew : ManagementNotifyBase, IManagementCrew
    {
        private readonly ICrewPhotoConverter _crewPhotoConverter;
        private readonly ICrewPhotoRepository _crewPhotoRepository;

        public ManagementCrew()
        {
            // Dependencies come from the MvvmCross container rather than the constructor, so both
            // must be registered before this class is built.
            _crewPhotoConverter = Mvx.IoCProvider.Resolve<ICrewPhotoConverter>();
            _crewPhotoRepository = Mvx.IoCProvider.Resolve<ICrewPhotoRepository>();
        }

        public async Task<ManagementCrewPhotoRequestResult> GetPhotosAsync(IEnumerable<ManagementCrewPhotoRequest> crewIds)
        {
            var finalPhotos = new List<CrewPhoto>();
            var notUpdatedPhotos = new List<ManagementCrewPhotoRequest>();
            foreach (var photoRequest in crewIds)
            {
                var cachedPhoto = await _crewPhotoRepository.Get(photoRequest.CrewId);
                // A request is refetched only when it has no cache entry, or when both timestamps
                // exist and the edit is newer. For example, a photo cached at 10:00 and edited at
                // 10:05 is refetched. If either time is null, the cached copy is used.
                if (cachedPhoto == null || (cachedPhoto.LastUpdateUtc is DateTime cachedAt && photoRequest.LastTimeEdited is DateTime editedAt && editedAt > cachedAt))
                {
                    notUpdatedPhotos.Add(photoRequest);
                }
                else
                {
                    finalPhotos.Add(cachedPhoto);
                }
            }

            string errorMsg = null;
            // When every photo was a cache hit, no connection check or API call is made and
            // ErrorMsg stays null.
            if (notUpdatedPhotos.Count > 0)
            {
                if (await ConnectionService.IsApiNotifyVisible())
                {
                    try
                    {
                        var photosDtoList = await _apiCaller.ExecuteAsync(async token =>
                        {
                            // All stale ids go out in one batch request instead of one call per
                            // crew member.
                            var request = new CrewPhotosRequest()
                            {
                                CrewIds = notUpdatedPhotos.Select(o => o.CrewId).ToArray()
                            };
                            return await _apiNotify.GetCrewPhotosAsync(request, token);
                        });

                        var photos = _crewPhotoConverter.GetCrewPhotos(photosDtoList);

                        foreach (var photo in photos)
                        {
                            // The fetch time becomes the cache timestamp compared against
                            // LastTimeEdited on later calls.
                            photo.LastUpdateUtc = DateTime.UtcNow;
                            // The cache key is the crew id as a string, matching the later Get by
                            // CrewId.
                            photo.Id = photo.CrewId.ToString();
                            await _crewPhotoRepository.Save(photo);
                            finalPhotos.Add(photo);
                        }
                    }
                    catch (Exception e)
                    {
                        var msg = e.Message;
                        // The inner exception's message is preferred because it usually carries
                        // the underlying cause.
                        if (e.InnerException != null) msg = e.InnerException.Message;
                        errorMsg = string.Format(AppResources.Scheduler_FlightEvent_PhotoApi_Error_Msg, msg);
                    }
                }
                else
                {
                    errorMsg = string.Format(AppResources.Scheduler_FlightEvent_PhotoApi_NoConnection_Msg);
                }
            }
            // Cached photos come first in the list, followed by freshly fetched ones.
            return new ManagementCrewPhotoRequestResult
            {
                Photos = finalPhotos,
                ErrorMsg = errorMsg
            };
        }

        public async Task SendEmailAsync(string subject, string body, int[] crewIds)
        {
            // Unlike GetPhotosAsync, a missing connection here throws, and errors from the API
            // call propagate to the caller.
            if (await ConnectionService.IsApiNotifyVisible())
            {
                var user = await GetUserAsync();

                await _apiCaller.ExecuteAsync(async token =>
                {
                    var sendMessageRequest = new SendMessageRequest
                    {
                        MessageBody = body,
                        Subject = subject,
                        ToCrewIds = crewIds,
                        FromCrewId = user.CrewData.CrewId.ToString()
                    };
                    await _apiNotify.SendMessagesAsync(sendMessageRequest, token);
                });
            }
            else
            {
                throw new Exception(AppResources.ErrorReport_Msg_Error_NoConnection);
            }
        }
    }
}
