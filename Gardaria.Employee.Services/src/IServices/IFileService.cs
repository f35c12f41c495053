/*
 * Describes a file and photo service that is generic over its result type T. It can pick a photo,
 * take a photo or pick a file, each returning T, and it offers an alert wiring those actions as
 * callbacks. It also has viewers for a T, two status flags and an error hook.
 */
namespace Gardaria.Employee.Services.IServices
{
    using System.Threading.Tasks;

    public interface IFileService<T>
    {
        bool PhotoStatus { get; set; }
        
        bool StorageStatus { get; set; }

        T Info { get; set; }

        Task<T> PickPhoto(string _questionId = null, System.Action<string, string> _result = null);

        Task<T> PickFile();

        Task<T> TakePhoto(string _questionId = null, System.Action<string, string> _result = null);

        Task ShowAlert(System.Action pickPhoto, System.Action takePhoto, System.Action pickFile = null);

        Task ShowPhoto(T Info);

        void ShowDoc(T Info);

        void ProcessError(System.Exception ex);
    }
}
