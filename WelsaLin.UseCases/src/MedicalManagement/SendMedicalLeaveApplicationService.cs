/*
 * Sends a medical leave through the repository's SendMedicalLeaveAsync and returns its boolean
 * result as is, with no validation or error handling of its own.
 */
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.MedicalManagement.Services;
using WelsaLin.Domain.MedicalManagement.ValueObject;

namespace WelsaLin.UseCases.MedicalManagement
{
    public class SendMedicalLeaveApplicationService
    {
        readonly IMedicalManagementRepository _repository;

        public SendMedicalLeaveApplicationService(IMedicalManagementRepository repository)
        {
            _repository = repository;
        }
        
        public async Task<OperationResult<bool>> ExecuteAsync(MedicalLeave medicalLeave)
        {
            return await _repository.SendMedicalLeaveAsync(medicalLeave);
        }
    }
}
