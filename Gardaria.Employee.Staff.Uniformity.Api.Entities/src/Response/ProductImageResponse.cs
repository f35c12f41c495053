/*
 * Describes one image by title, source string and media type.
 */
namespace Gardaria.Employee.Staff.Uniformity.Api.Entities.Response;

public class ProductImageResponse
{
    public string Title { get; set; }

    public string Source { get; set; }

    public string MediaType { get; set; }
}
