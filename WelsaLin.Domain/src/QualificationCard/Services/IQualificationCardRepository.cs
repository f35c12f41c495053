/*
 * Declares fetch by crew id, local read and local save of a QualificationCard, each wrapped in
 * OperationResult; the type is written as ValueObject.QualificationCard because a bare name binds
 * to the namespace.
 */
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;

namespace WelsaLin.Domain.QualificationCard.Services
{
    public interface IQualificationCardRepository
    {
        Task<OperationResult<ValueObject.QualificationCard>> GetQualificationCardFromApiAsync(int crewId);

        Task<OperationResult<ValueObject.QualificationCard>> GetQualificationCardFromLocalAsync();

        Task<OperationResult<bool>> SaveInLocalAsync(ValueObject.QualificationCard qualificationCard);
    }
}
