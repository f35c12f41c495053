/*
 * Plain holder for a signature image's path, album path, name, extension and file string.
 */
namespace Gardaria.Employee.MVVM.Models
{
    public class SignatureImage
    {
        public string Path { get; set; }
        public string AlbumPath { get; set; }
        public string Name { get; set; }
        public string Extension { get; set; }
        public string File { get; set; }
    }
}
