/*
 * Configuration table repository whose IConfigRepository members all come from BaseRepository.
 */
using Gardaria.Employee.DL.IRepository;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.DL.Repository
{
    public class ConfigRepository : BaseRepository<Configuration>, IConfigRepository
    {
    }
}
