/*
 * Pages cached news items by descending news id, and saves or clears them.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.DL.IRepository
{
    public interface INewsRepository
    {
        Task<IEnumerable<NewsEntity>> GetNews(long id, int pagesize);
        Task SaveNews(IEnumerable<NewsEntity> entities);
        Task DeleteAll();
    }
}
