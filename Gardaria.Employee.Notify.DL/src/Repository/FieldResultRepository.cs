/*
 * Exposes the base repository's storage operations for field results unchanged, adding only a
 * parameterless constructor.
 */
using Gardaria.Employee.DL.Repository;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Notify.DL.IRepository;

namespace Gardaria.Employee.Notify.DL.Repository
{
    public class FieldResultRepository : BaseRepository<FieldResult>, IFieldResultRepository
    {
        public FieldResultRepository()
            : base() { }
    }
}
