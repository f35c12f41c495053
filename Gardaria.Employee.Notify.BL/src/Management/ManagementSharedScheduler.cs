/*
 * Builds a crew member's shared schedule for a date range and fills in partner photos. The API
 * response is converted into SharedSchedule items. Photo requests for every partner, plus one for
 * the crew member, then go in one batch to IManagementCrew. Each item whose id matches a returned
 * non-empty photo gets that photo as a Base64 string.
 */
using MvvmCross;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Api.Entities.Request;
using Gardaria.Employee.Notify.Api.Entities.Response;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.Converter.IDtoConverter;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.BL.Management
{
    public class ManagementSharedScheduler : ManagementNotifyBase, IManagementSharedScheduler
    {
        private readonly IManagementCrew _crewManagement;
        private readonly ISharedScheduleConverter _sharedScheduleConverter;


        public ManagementSharedScheduler()
        {
            _crewManagement = Mvx.IoCProvider.Resolve<IManagementCrew>();
            _sharedScheduleConverter = Mvx.IoCProvider.Resolve<ISharedScheduleConverter>();
        }

        public async Task<List<SharedSchedule>> GetCrewScheduleAsync(DateTime dateStart, DateTime dateEnd, int crewId)
        {
            return (await GetSharedScheduleAsync(dateStart, dateEnd, crewId));
        }

        private async Task<List<SharedSchedule>> GetSharedScheduleAsync(DateTime dateStart, DateTime dateEnd, int crewId)
        {
            // Dates are sent as month-day-year with dashes, so the fifth of March goes out as
            // 03-05 followed by the four-digit year.
            var request = new SharedScheduleInformationRequest()
            {
                BeginDate = dateStart.ToString("MM-dd-yyyy"),
                EndDate = dateEnd.ToString("MM-dd-yyyy"),
                CrewId = crewId
            };

            var response = await _apiCaller.ExecuteAsync(async token =>
            {
                return await _apiNotify.GetSharedScheduleAsync(request, token);
            });

            var resultConversor = _sharedScheduleConverter.GetSharedScheduleFromDto(response);

            
            var peopleWithAphoto = response.Partners.Select( t => new ManagementCrewPhotoRequest
            {
               CrewId = t.CrewId,
               LastTimeEdited = t.PhotoUpdateDate
            }).ToList();

            
            // The crew member is appended after the partners, so its photo is fetched in the same
            // call.
            peopleWithAphoto.Add(new ManagementCrewPhotoRequest
            { 
               CrewId = response.Crew.CrewId,
               LastTimeEdited = response.Crew.PhotoUpdateDate
            });
            
            var result = await _crewManagement.GetPhotosAsync(peopleWithAphoto);

            foreach (var partner in resultConversor)
            {
                // Ids are matched as strings, so CrewId 42 matches Id "42". With duplicate photos
                // the first one wins, and an item with no photo or an empty array keeps its Photo
                // unchanged.
                var crewPhoto = result.Photos.FirstOrDefault(o => o.CrewId.ToString() == partner.Id);

                if (crewPhoto is { Photo: { Length: > 0 } })
                {
                    partner.Photo = Convert.ToBase64String(crewPhoto.Photo);
                }
            }

            return resultConversor;
        }

    }
}
