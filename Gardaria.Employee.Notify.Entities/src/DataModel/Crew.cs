/*
 * Crew member profile with contact data, rank and aircraft type. CrewId, Base and even
 * IsPositional are strings, and the photo is raw bytes paired with a nullable last-edit time.
 */
using System;

namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class Crew
    {
        public Crew() { }

        public string Base { get; set; }
        public string CrewId { get; set; }
        public string Email { get; set; }
        public string InternalPhone { get; set; }        
        public byte[] Photo { get; set; }
        public DateTime? LastPhotoEdition { get; set; }
        public string PublicPhone { get; set; }
        public string Rank { get; set; }
        public string Name { get; set; }
        public string AircraftType { get; set; }
        public string IsPositional { get; set; }
    }
}
