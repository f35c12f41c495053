/*
 * Attachment record holding an Id, a Nombre, a Size and the File bytes.
 */
namespace Gardaria.Employee.Staff.Entities.Models
{
    using SQLiteNetExtensions.Attributes;
    using System;
    using Gardaria.Employee.Staff.Entities.Enums;

    public class AdjuntoModel
    {
        /// <summary>
        /// Size starts at 0 rather than null, Id and Nombre start empty, and File starts null.
        /// </summary>
        public AdjuntoModel()
        {
            Id = string.Empty;
            Nombre = string.Empty;
            Size = 0.0M;
            File = null;
        }

        public string Id { get; set; }
        public string Nombre { get; set; }
        public decimal? Size { get; set; }
        public byte[] File { get; set; }

        /// <summary>
        /// Id must be non-null here because Equals is called on it.
        /// </summary>
        public bool ShouldSerializeFichero()
        {
            return Id.Equals(new Guid().ToString());
        }

    }
}
