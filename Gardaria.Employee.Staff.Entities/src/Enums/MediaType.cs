namespace Gardaria.Employee.Staff.Entities.Enums
{
    /// <summary>
    /// No explicit values, so Image is zero and is the default.
    /// </summary>
    public enum MediaType
    {
        Image,
        Video,
        /// <summary>
        /// The media Source holds the bytes as Base64 text.
        /// </summary>
        Base64,
        /// <summary>
        /// The media Source is a URL.
        /// </summary>
        Url
    }
}
