/*
 * Describes one product in full: reference, name, sizes, points, category and provider ids with
 * their descriptions, images, rank, gender, heights in centimetres, ordering limits, availability
 * and washing-instruction images.
 */
using System;
using System.Collections.Generic;

namespace Gardaria.Employee.Staff.Uniformity.Api.Entities.Response;

public class ProductResponse
{
    public Guid Id { get; set; }
    
    public string ReferenceNumber { get; set; }

    public string Name { get; set; }

    public List<string> Sizes { get; set; }

    public int Points { get; set; }

    public Guid Category { get; set; }

    public string CategoryDescription { get; set; }

    public string Description { get; set; }

    public List<ProductImageResponse> Images { get; set; }

    public Guid Provider { get; set; }

    public string ProviderDescription { get; set; }

    public string Rank { get; set; }

    public string Gender { get; set; }

    public List<int> HeightsInCms { get; set; }

    /// <summary>
    /// Null leaves a limit unset; the yearly limit is a decimal, while the interval count and its
    /// length in months are bytes holding 0 to 255.
    /// </summary>
    public decimal? MaxUnitsPerYear { get; set; }

    public byte? MaxUnitsInInterval { get; set; }

    public byte? MaxUnitsIntervalInMonths { get; set; }

    public bool OnlyForIndefiniteEmployees { get; set; }

    public bool MaxUnitsIntervalStartsWithLastOrder { get; set; }

    public bool Available { get; set; }

    public List<ProductImageResponse> WashingInstructionsImages { get; set; }

    public string DefaultPhotoTitle { get; set; }
}
