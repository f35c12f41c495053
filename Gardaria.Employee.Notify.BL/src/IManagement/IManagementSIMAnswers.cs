/*
 * Declares a single async contract that returns a list of SimQuestion entries.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.BL.IManagement
{
    public interface IManagementSIMAnswers
    {
        public Task<List<SimQuestion>> GetSIMAnswersAsync();
    }
}
