/*
 * Gets crew photos for a set of crew ids, trying the remote API first and falling back to local
 * storage. On API success each returned photo gets the current UTC time and an Id equal to its
 * CrewId, and the batch is saved locally. On API failure each id is looked up locally, and a
 * placeholder holding only the CrewId stands in when nothing usable is stored. The method always
 * reports success.
 */
using MvvmCross;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Common.Services;
using WelsaLin.Domain.Common.ValueObject.PhotoCrew;

namespace WelsaLin.UseCases.Common.Crew
{
    public class GetPhotosFromApiOrLocalApplicationService
    {
        private readonly ICrewPhotoRepository _crewPhotoRepository;

        public GetPhotosFromApiOrLocalApplicationService()
        {
            // The repository is resolved from the MvvmCross IoC provider rather than passed in, so
            // an ICrewPhotoRepository must be registered before this class is constructed.
            _crewPhotoRepository = Mvx.IoCProvider.Resolve<ICrewPhotoRepository>();
        }

        public async Task<OperationResult<List<PhotoCrew>>> GetPhotosAsync(IEnumerable<int> crewIds)
        {
            var crewPhotos = new List<PhotoCrew>();

            var apiPhotoCrewsResult = await _crewPhotoRepository.GetPhotosFromApiAsync(crewIds.ToList());
            if (apiPhotoCrewsResult.IsSuccess)
            {
                foreach(PhotoCrew result in apiPhotoCrewsResult.Data)
                {
                    result.LastUpdateUtc = System.DateTime.UtcNow;
                    result.CrewId = result.CrewId;
                    result.Id = result.CrewId;
                    crewPhotos.Add(result);                    
                }

                // The save outcome is discarded, so a failed local save does not change the
                // returned photos.
                _ = await _crewPhotoRepository.SavePhotoInLocalAsync(crewPhotos);
            }
            else
            {
                foreach (var crewId in crewIds)
                {
                    var getPhotoCrew = await _crewPhotoRepository.GetPhotoFromLocalAsync(crewId);
                    // A stored photo whose Id is 0 is treated the same as no stored photo.
                    if (getPhotoCrew.Data == null || (getPhotoCrew.Data != null && getPhotoCrew.Data.Id == 0))
                    {
                        crewPhotos.Add(new WelsaLin.Domain.Common.ValueObject.PhotoCrew.PhotoCrew { CrewId = crewId });
                    }
                    else
                    {
                        crewPhotos.Add(getPhotoCrew.Data);
                    }
                }
            }

            return OperationResult<List<PhotoCrew>>.Success(crewPhotos);
        }
    }
}
