/*
 * Declares SaveImage for a FileImage or for a string, each taking a token and an optional guid
 * that defaults to null; both overloads return a string.
 */
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.Notify.BL.IManagement
{
    public interface IManagementImages
    {
        Task<string> SaveImage(FileImage file, string token, string guid = null);
        Task<string> SaveImage(string file, string token, string guid = null);
    }
}
