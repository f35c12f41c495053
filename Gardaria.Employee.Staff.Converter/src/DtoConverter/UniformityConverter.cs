/*
 * Translates between the uniformity API's order and product DTOs and the staff data model, with
 * one mapping method per shape. Full order and product responses become detailed Order and Product
 * objects, and their nested lists go through the basket-item and media mappings. List-style
 * responses fill only a summary subset. Two methods go the other way and rebuild API request
 * objects. Model-side Ids come from ToString on the DTO Id, and basket items parse theirs back
 * with new Guid; the class holds no state.
 */
namespace Gardaria.Employee.Staff.Converter.DtoConverter
{
    using System;
    using System.Linq;
    using Gardaria.Employee.Staff.Converter.IDtoConverter;
    using Gardaria.Employee.Staff.Entities.DataModel.Uniformity;
    using Gardaria.Employee.Staff.Uniformity.Api.Entities.Response;

    public class UniformityConverter : IUniformityConverter
    {
        /// <summary>
        /// Builds the full order view, including delivery address, contact data and the product
        /// list. Products must be non-null because Select is called on it directly, and each entry
        /// goes through GetUniformityProductInBasketFromDto. Status is a plain numeric cast, so a
        /// value with no matching OrderStatus member passes through unchecked.
        /// </summary>
        public Order GetUniformityOrderFromDto(OrderResponse orderResponse)
        {
            return new Order()
            {
                Id = orderResponse.Id.ToString(),
                Date = orderResponse.Date,
                Points = orderResponse.Points,
                ReferenceNumber = orderResponse.ReferenceNumber,
                Status = (Entities.Enums.OrderStatus)orderResponse.Status,
                Base = orderResponse.Base,
                AddressStreet = orderResponse.AddressStreet,
                AddressNumber = orderResponse.AddressNumber,
                AddressPopulation = orderResponse.AddressPopulation,
                AddressZipCode = orderResponse.AddressZipCode,
                BasePickupAddress = orderResponse.BasePickupAddress,
                Comments = orderResponse.Comments,
                DNI = orderResponse.DNI,
                Email = orderResponse.Email,
                Mobile = orderResponse.Mobile,
                Products = orderResponse.Products.Select(x =>
                {
                    return GetUniformityProductInBasketFromDto(x);
                }).ToList(),
            };;
        }

        /// <summary>
        /// Summary shape for order listings: only Id, Date, Points, ReferenceNumber and Status are
        /// set, so address, contact data and Products keep their defaults.
        /// </summary>
        public Order GetUniformityOrdersFromDto(OrdersResponse orderResponse)
        {
            return new Order()
            {
                Id = orderResponse.Id.ToString(),
                Date = orderResponse.Date,
                Points = orderResponse.Points,
                ReferenceNumber = orderResponse.ReferenceNumber,
                Status = (Entities.Enums.OrderStatus)orderResponse.Status,
            };
        }

        /// <summary>
        /// Builds the detailed product, converting each image and washing-instruction entry with
        /// GetUniformityProductImageFromDto; a null list becomes an empty one.
        /// </summary>
        public Product GetUniformityProductFromDto(ProductResponse productResponse)
        {
            return new Product()
            {
                Id = productResponse.Id.ToString(),
                Name = productResponse.Name,
                Points = productResponse.Points,
                ReferenceNumber = productResponse.ReferenceNumber,
                Image = Convert.FromBase64String(productResponse.Images?.Where(x => (Entities.Enums.MediaType)Enum.Parse(typeof(Entities.Enums.MediaType), x.MediaType) == Entities.Enums.MediaType.Image).FirstOrDefault()?.Source ?? string.Empty),
                Images = productResponse.Images?.Select(i => this.GetUniformityProductImageFromDto(i)).ToList() ?? new(),
                CategoryId = productResponse.Category.ToString(),
                CategoryDescription = productResponse.CategoryDescription,
                Description = productResponse.Description,
                Gender = productResponse.Gender,
                ProviderId = productResponse.Provider.ToString(),
                ProviderDescription = productResponse.ProviderDescription,
                Rank = productResponse.Rank,
                Sizes = productResponse.Sizes,
                MaxUnitsPerYear = productResponse.MaxUnitsPerYear,
                MaxUnitsInInterval = productResponse.MaxUnitsInInterval,
                MaxUnitsIntervalInMonths = productResponse.MaxUnitsIntervalInMonths,
                MaxUnitsIntervalStartsWithLastOrder = productResponse.MaxUnitsIntervalStartsWithLastOrder,
                OnlyForIndefiniteEmployees = productResponse.OnlyForIndefiniteEmployees,
                Available = productResponse.Available,
                HeightsInCms = productResponse.HeightsInCms,
                WashingInstructionsImages = productResponse.WashingInstructionsImages?.Select(i => this.GetUniformityProductImageFromDto(i)).ToList() ?? new(),
                DefaultPhotoTitle = productResponse.DefaultPhotoTitle,
            };
        }

        /// <summary>
        /// List-style product: Image and Category are copied as delivered instead of being decoded
        /// or turned into an Id, and the remaining Product properties stay at their defaults.
        /// </summary>
        public Product GetUniformityProductsFromDto(ProductsResponse productResponse)
        {
            return new Product()
            {
                Id = productResponse.Id.ToString(),
                Name = productResponse.Name,
                Points = productResponse.Points,
                ReferenceNumber = productResponse.ReferenceNumber,
                Image = productResponse.Image,
                Category = productResponse.Category,
                Gender = productResponse.Gender,
                MaxUnitsLimit = productResponse.MaxUnitsLimit,
            };
        }

        /// <summary>
        /// Maps a basket line field by field and is used for each product of an order. The Id
        /// becomes a string, which GetUniformityProductRequestFromDto parses back.
        /// </summary>
        public ProductInBasket GetUniformityProductInBasketFromDto(Uniformity.Api.Entities.Request.ProductRequest productRequest)
        {
            return new ProductInBasket()
            {
                Id = productRequest.Id.ToString(),
                Name = productRequest.Name,
                Points = productRequest.Points,
                ReferenceNumber = productRequest.ReferenceNumber,
                Quantity = productRequest.Quantity,
                Size = productRequest.Size,
                Height = productRequest.Height,
                Image = productRequest.Image,
            };
        }

        public Uniformity.Api.Entities.Request.ProductRequest GetUniformityProductRequestFromDto(ProductInBasket productInBasket)
        {
            return new Uniformity.Api.Entities.Request.ProductRequest()
            {
                Id = new Guid(productInBasket.Id),
                Name = productInBasket.Name,
                Points = productInBasket.Points,
                ReferenceNumber = productInBasket.ReferenceNumber,
                Quantity = productInBasket.Quantity,
                Size = productInBasket.Size,
                Height = productInBasket.Height,
                Image = productInBasket.Image,
            };
        }

        public ProductMedia GetUniformityProductImageFromDto(ProductImageResponse productImageResponse)
        {
            return new ProductMedia()
            {
                Title = productImageResponse.Title,
                Source = productImageResponse.Source,
                MediaType = (Entities.Enums.MediaType)Enum.Parse(typeof(Entities.Enums.MediaType), productImageResponse.MediaType),
            };
        }

        /// <summary>
        /// Base is taken from CollectionBase rather than Base, and Products is assigned as is
        /// instead of being converted. Id, Date, ReferenceNumber and Status are not carried over.
        /// </summary>
        public Uniformity.Api.Entities.Request.OrderRequest GetUniformityOrderRequestFromDto(OrderResponse orderResponse)
        {
            return new Uniformity.Api.Entities.Request.OrderRequest()
            {
                Base = orderResponse.CollectionBase,
                DNI = orderResponse.DNI,
                Mobile = orderResponse.Mobile,
                Email = orderResponse.Email,
                AddressStreet = orderResponse.AddressStreet,
                AddressNumber = orderResponse.AddressNumber,
                AddressPopulation = orderResponse.AddressPopulation,
                AddressZipCode = orderResponse.AddressZipCode,
                BasePickupAddress = orderResponse.BasePickupAddress,
                Comments = orderResponse.Comments,
                Points = orderResponse.Points,
                Products = orderResponse.Products,
            };
        }
    }
}
