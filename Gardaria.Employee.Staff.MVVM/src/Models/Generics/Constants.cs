namespace Gardaria.Employee.Staff.MVVM.Models.Generics
{
    /// <summary>
    /// Fixed values shared by the staff view models.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Extension given to product pictures that arrive without a file name, so the file service
        /// opens them as images.
        /// </summary>
        public const string DefaultImageExt = "jpg";
    }
}
