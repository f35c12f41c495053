/*
 * Stores one news item, including an optional image byte array and a nullable valuation count.
 */
using System;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Entities.DataModel.Base;
using Gardaria.Employee.Entities.Enums;

namespace Gardaria.Employee.Entities.DataModel
{
    public class NewsEntity : BaseEntity
    {
        /// <summary>
        /// Each new instance gets a fresh hyphenated GUID string as Id, independent of the numeric
        /// NewsId.
        /// </summary>
        public NewsEntity()
        {
            Id = Guid.NewGuid().ToString();
        }

        public DateTime CreatedDate { get; set; }
        public long NewsId { get; set; }
        public string Title { get; set; }
        public string ImageUrl { get; set; }
        public string Body { get; set; }
        public int? Valorations { get; set; }
        public string VideoUrl { get; set; }
        public int Type { get; set; }
        public byte[] Image { get; set; }
    }
}
