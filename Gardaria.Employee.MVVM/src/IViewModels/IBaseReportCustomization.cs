/*
 * Base report hook that turns a raw answer string, keyed by question id, into a
 * ProcessResultsResult.
 */
using System.Threading.Tasks;

namespace Gardaria.Employee.MVVM.IViewModels
{
    public interface IBaseReportCustomization
    {
        Task<ProcessResultsResult> ProcessResult(string result, string questionId);
    }
}
