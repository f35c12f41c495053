/*
 * Declares crew services for fetching photos and emailing crew members, plus the request and
 * result shapes used for the photo lookup.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.BL.IManagement
{
    public interface IManagementCrew {   
        Task<ManagementCrewPhotoRequestResult> GetPhotosAsync(IEnumerable<ManagementCrewPhotoRequest> crewIds);
        Task SendEmailAsync(string subject, string body, int[] crewIds);
    }

    public class ManagementCrewPhotoRequestResult
    {
        public IEnumerable<CrewPhoto> Photos { get; set; }
        public string ErrorMsg { get; set; }
    }

    /// <summary>
    /// One entry per crew member. LastTimeEdited is nullable, so an entry may carry no edit time.
    /// </summary>
    public class ManagementCrewPhotoRequest
    {
        public int CrewId { get; set; }
        public DateTime? LastTimeEdited { get; set; }
    }
}
