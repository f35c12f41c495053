namespace Gardaria.Employee.Staff.Entities.Enums
{
    /// <summary>
    /// No explicit values, so Image is zero and is the default.
    /// </summary>
    public enum MediaType
    {
        Image,
        Video
    }
}
