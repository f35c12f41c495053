/*
 * Crew member identity and contact data: id, names, base, rank code, email, phone and photo with
 * its update time. CrewSimulatorDetail extends it.
 */
using System;

namespace WelsaLin.Domain.Calendar.ValueObject.Base
{
    public class CrewDetail
    {
        public int CrewId { get; set; }

        public string FullName { get; set; }

        public string Name { get; set; }

        public string Base { get; set; }
                
        public string RankCode { get; set; }

        public string Email { get; set; }

        public string PhoneNumber { get; set; }

        public DateTime? PhotoUpdateDate { get; set; }

        public string Photo { get; set; }
    }
}
