/*
 * Declares medical management calls: a configuration fetch by country and crew id, and three
 * MedicalLeave operations (send, update, discharge), each answering with a bool OperationResult.
 */
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.MedicalManagement.ValueObject;

namespace WelsaLin.Domain.MedicalManagement.Services
{
    public interface IMedicalManagementRepository
    {
        Task<OperationResult<MedicalConfiguration>> GetConfigurationAsync(string country, int crewId);
        Task<OperationResult<bool>> SendMedicalLeaveAsync(MedicalLeave medicalLeave);
        Task<OperationResult<bool>> UpdateMedicalLeaveAsync(MedicalLeave medicalLeave);
        Task<OperationResult<bool>> DischargeMedicalLeaveAsync(MedicalLeave medicalLeave);
    }
}
