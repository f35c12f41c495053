/*
 * Gathers an order's data to fill the variables of an HTML confirmation template. GetOrderResults
 * maps each template variable name to a value. The value comes from the order request, the
 * shopping cart, the order response, or the container's own date and signature.
 * SendPDFToBackOffice picks the product source: the submitted order request when true, the cart
 * otherwise. Products are filtered against the remote-config SplitProducts names, compared
 * case-insensitively. OrderRequest, ShoppingCartContainer and RemoteConfigProducts must be
 * assigned before results are built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.MVVM.Models.RemoteConfig;
using Gardaria.Employee.Staff.Entities.DataModel.Uniformity;
using Gardaria.Employee.Staff.Uniformity.Api.Entities.Request;
using Gardaria.Employee.Staff.Uniformity.Api.Entities.Response;

namespace Gardaria.Employee.Staff.MVVM.Models.Uniformity
{
    public class ConfirmationContainer
    {
        #region "Const"

        /// <summary>
        /// Template variable names that GetValueProperty recognizes. Any other name maps to null.
        /// </summary>
        private const string _refNumber = "refNumber";
        private const string _date = "date";
        private const string _fullName = "fullName";
        private const string _nif = "nif";
        private const string _mobile = "mobile";
        private const string _base = "base";
        private const string _address = "address";
        private const string _products = "products";
        private const string _expiryDate = "expiryDate";
        private const string _comments = "comments";
        private const string _signature = "signature";
        #endregion

        #region "Properties"

        public OrderRequest OrderRequest { get; set; }
        /// <summary>
        /// Captured at construction as midnight of the current local day. It feeds both the date
        /// and expiryDate variables.
        /// </summary>
        public DateTime CreationPDFDate { get; set; } = DateTime.Today.Date;
        public ShoppingCartContainer ShoppingCartContainer { get; set; }
        public OrderResultResponse OrderResultResponse { get; set; }
        public RemoteConfigProducts RemoteConfigProducts { get; set; }
        public string SignaturePointsBase64 { get; set; }
        public bool SendPDFToBackOffice { get; set; }

        /// <summary>
        /// True when no product in the chosen source falls outside SplitProducts. An empty product
        /// list also gives true. So does a null RemoteConfigProducts, because the predicate is then
        /// false for every product.
        /// </summary>
        public bool OnlyVestAndBadgeOrder
        {
            get
            {
                if (!SendPDFToBackOffice)
                {
                    return !ShoppingCartContainer.Products.Any(p => ClothesProductsContain(p));
                }

                return !OrderRequest.Products.Any(x => ClothesProductsContain(x));
            }
        }

        #endregion

        #region "Methods"
        /// <summary>
        /// True when the product name matches none of the SplitProducts entries, compared in upper
        /// case. For example, with SplitProducts ["VEST"], "Shirt" gives true and "vest" gives
        /// false. A null RemoteConfigProducts gives false.
        /// </summary>
        private bool ClothesProductsContain(ProductRequest p) => RemoteConfigProducts?.SplitProducts.All(sp => !sp.ToUpper().Equals(p.Name.ToUpper())) ?? false;

        private bool ClothesProductsContain(ProductInBasket p) => RemoteConfigProducts?.SplitProducts.All(sp => !sp.ToUpper().Equals(p.Name.ToUpper())) ?? false;

        /// <summary>
        /// Uses Dictionary.Add, so two variables with the same name throw an ArgumentException.
        /// Unrecognized names are kept with a null value.
        /// </summary>
        public Dictionary<string, object> GetOrderResults(List<HtmlVariable> htmlVariables)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();

            foreach (HtmlVariable variable in htmlVariables)
            {
                values.Add(variable.Name, GetValueProperty(variable));
            }

            return values;
        }

        private object GetValueProperty(HtmlVariable htmlVariable)
        {
            switch (htmlVariable.Name)
            {
                case _refNumber:
                    return OrderResultResponse?.OrderNumber;
                case _date:
                    return CreationPDFDate;
                case _fullName:
                    return ShoppingCartContainer?.UniformityContainer.FullName;
                case _nif:
                    return OrderRequest?.DNI;
                case _mobile:
                    return OrderRequest?.Mobile;
                case _base:
                    return OrderRequest?.Base;
                case _address:
                    return GetAddress(OrderRequest);
                // Returns a deferred Where query rather than a list. Filtering runs when the
                // template enumerates it, against the product list and config as they are at that
                // time.
                case _products:
                    if (SendPDFToBackOffice)
                    {
                        return OrderRequest.Products.Where(x => ClothesProductsContain(x));
                    }
                    else
                    {
                        return ShoppingCartContainer.Products.Where(x => ClothesProductsContain(x));
                    }
                // AddMonths clamps to the last valid day. A creation date on the 31st of a month
                // whose third following month has 30 days gives the 30th.
                case _expiryDate:
                    return CreationPDFDate.AddMonths(3);
                case _comments:
                    return OrderRequest?.Comments;
                case _signature:
                    return SignaturePointsBase64;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Takes the order as dynamic, so member names are resolved at runtime. When
        /// BasePickupAddress is null or empty, the result is "street number, zip population".
        /// Otherwise the pickup address is returned unchanged.
        /// </summary>
        private object GetAddress(dynamic order)
        {
            return string.IsNullOrEmpty(order.BasePickupAddress) ? string.Format("{0} {1}, {2} {3}", order.AddressStreet, order.AddressNumber, order.AddressZipCode, order.AddressPopulation) : order.BasePickupAddress;
        }
        
        #endregion
    }
}
