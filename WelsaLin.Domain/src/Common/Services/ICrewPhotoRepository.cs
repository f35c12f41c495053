/*
 * Declares crew photo access: a list fetch by crew ids, a single local read by id, and a save
 * returning a plain bool instead of OperationResult.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Common.ValueObject.PhotoCrew;

namespace WelsaLin.Domain.Common.Services
{
    public interface ICrewPhotoRepository
    {
        Task<bool> SavePhotoInLocalAsync(List<PhotoCrew> crewPhotoList);

        Task<OperationResult<List<PhotoCrew>>> GetPhotosFromApiAsync(List<int> crewIds);
        Task<OperationResult<PhotoCrew>> GetPhotoFromLocalAsync(int CrewId);
    }
}
