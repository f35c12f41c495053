/*
 * Downloads the current user's qualification card from the API and saves it locally. The crew id
 * comes from IUserRepository.GetCurrentUserAsync. The returned result keeps the download's success
 * flag and errors.
 */
using System;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.QualificationCard.Services;
using Gardaria.Employee.DL.IRepository;
using WelsaLin.Domain.QualificationCard.ValueObject;

namespace WelsaLin.UseCases.QualificationCard
{
    public class GetQualificationCardFromApiApplicationService
    {
        readonly IQualificationCardRepository _qualificationCardRepository;
        readonly IUserRepository _userRepository;

        public GetQualificationCardFromApiApplicationService(IQualificationCardRepository qualificationCardRepository, IUserRepository userRepository)
        {
            _qualificationCardRepository = qualificationCardRepository;
            _userRepository = userRepository;
        }
        public async Task<OperationResult<WelsaLin.Domain.QualificationCard.ValueObject.QualificationCard>> ExecuteAsync()
        {
            var getCurrentUserResult = await _userRepository.GetCurrentUserAsync();
            var qualificationCardResut = await _qualificationCardRepository.GetQualificationCardFromApiAsync(getCurrentUserResult.CrewData.CrewId);
            
            // On failure, Data on the same result is replaced with QualificationCard.Empty. The
            // caller then receives the empty card rather than whatever the failed call held.
            if (qualificationCardResut.IsSuccess == false)
            {
                qualificationCardResut.Data = WelsaLin.Domain.QualificationCard.ValueObject.QualificationCard.Empty;
            }

            // Whatever card Data holds, downloaded or empty, is passed to SaveInLocalAsync.
            // Nothing from the save call affects the returned result.
            await _qualificationCardRepository.SaveInLocalAsync(qualificationCardResut.Data);

            return qualificationCardResut;
        }
    }
}
