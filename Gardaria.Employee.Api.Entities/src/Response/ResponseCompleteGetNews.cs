/*
 * Bundles a news item with an expiration date and raw image bytes, kept apart from the item's
 * string Image.
 */
using System;
namespace Gardaria.Employee.Api.Entities.Response
{
    public class ResponseCompleteGetNews
    {        
        public ResponseGetNews News { get; set; }

        public DateTime ExpirationDate { get; set; }
        public byte[] Image { get; set; }
    }
}
