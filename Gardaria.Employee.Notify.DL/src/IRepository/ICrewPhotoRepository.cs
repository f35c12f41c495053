/*
 * Stores and reads a crew member's photo, looked up by integer crew id.
 */
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.DL.IRepository
{
    public interface ICrewPhotoRepository
    {
        Task<CrewPhoto> Get(int crewId);

        Task Save(CrewPhoto crew);
    }
}
