using System;

namespace Gardaria.Employee.Entities.DataModel.Users
{
    /// <summary>
    /// A person the user may book staff travel for.
    /// </summary>
    public class BeneficiaryModel
    {
        /// <summary>
        /// Guid identity, so a new beneficiary can get its key on the client before it is saved.
        /// </summary>
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        public string Document { get; set; }
        public DateTime Birthday { get; set; }
        /// <summary>
        /// Nullable short; it is not tied to any enum here.
        /// </summary>
        public short? Type { get; set; }
    }
}
