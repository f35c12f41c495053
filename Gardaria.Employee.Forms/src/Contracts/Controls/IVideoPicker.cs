/*
 * Lets shared code request a video asynchronously, receiving a string for the chosen file.
 */
using System.Threading.Tasks;

namespace Gardaria.Employee.Forms.Contracts.Controls
{
    public interface IVideoPicker
    {
        Task<string> GetVideoFileAsync();
    }
}
