using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.DL.IRepository
{
    /// <summary>
    /// SaveImage and Reset return tasks, so callers can await them.
    /// </summary>
    public interface IHelpImageRepository
    {
        Task SaveImage(HelpImage image);

        Task<HelpImage> GetImage(string name);

        Task Reset(List<HelpImage> list);
    }
}
