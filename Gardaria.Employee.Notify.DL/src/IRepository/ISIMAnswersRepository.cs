/*
 * Reads the stored SimQuestion answers and takes a new list of them through Reset.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.DL.IRepository
{
    public interface ISIMAnswersRepository
    {
        Task<List<SimQuestion>> GetAnswers();

        Task Reset(List<SimQuestion> answers);
    }
}
