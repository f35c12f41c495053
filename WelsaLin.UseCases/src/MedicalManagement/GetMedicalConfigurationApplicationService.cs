/*
 * Fetches the medical configuration for a given country and crew id and returns the repository
 * result unchanged. The caller must supply both values, because nothing here looks up the current
 * user.
 */
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.MedicalManagement.Services;
using WelsaLin.Domain.MedicalManagement.ValueObject;

namespace WelsaLin.UseCases.MedicalManagement
{
    public class GetMedicalConfigurationApplicationService
    {
        readonly IMedicalManagementRepository _repository;

        public GetMedicalConfigurationApplicationService(IMedicalManagementRepository repository)
        {
            _repository = repository;
        }
        
        public async Task<OperationResult<MedicalConfiguration>> ExecuteAsync(string country, int crewId)
        {
            return await _repository.GetConfigurationAsync(country, crewId);
        }
    }
}
