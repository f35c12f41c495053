/*
 * Reads the qualification card through the repository's GetQualificationCardFromLocalAsync and
 * returns that result unchanged. It makes no API call and adds no fallback to an empty card.
 */
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.QualificationCard.Services;
using WelsaLin.Domain.QualificationCard.ValueObject;

namespace WelsaLin.UseCases.QualificationCard
{
    public class GetQualificationCardFromLocalApplicationService
    {
        readonly IQualificationCardRepository _qualificationCardRepository;

        public GetQualificationCardFromLocalApplicationService(IQualificationCardRepository qualificationCardRepository)
        {
            _qualificationCardRepository = qualificationCardRepository;
        }
        public async Task<OperationResult<WelsaLin.Domain.QualificationCard.ValueObject.QualificationCard>> ExecuteAsync()
        {
            return await _qualificationCardRepository.GetQualificationCardFromLocalAsync();
        }
    }
}
