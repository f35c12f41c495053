using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.DL.IRepository
{
    /// <summary>
    /// SaveImage and Reset return void, so callers cannot await them.
    /// </summary>
    public interface IHelpImageRepository
    {
        void SaveImage(HelpImage image);

        Task<HelpImage> GetImage(string name);

        void Reset(List<HelpImage> list);
    }
}
