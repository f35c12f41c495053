using Gardaria.Employee.DL.IRepository;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.Notify.DL.IRepository
{
    /// <summary>
    /// Stored answers of report fields; only the base storage operations.
    /// </summary>
    public interface IFieldResultRepository : IBaseRepository<FieldResult>
    {
    }
}
