/*
 * Crew member entry for a simulator session, adding component, role, category and licenses.
 */
using System.Collections.Generic;
using WelsaLin.CrossCutting;
using WelsaLin.Domain.Calendar.ValueObject.Base;

namespace WelsaLin.Domain.Calendar.ValueObject.Activities.Simulator
{
    public class CrewSimulatorDetail : CrewDetail
    {
        public string Component { get; set; }

        public string Role { get; set; }

        public string Category { get; set; }

        public string License { get; set; }

        public List<string> Licenses { get; set; }

        /// <summary>
        /// The match is case-sensitive: "LSC" and "LSJ" both give "LSC", and anything else, null
        /// included, gives an empty string.
        /// </summary>
        public string LSCCategory => Category == "LSC" || Category == "LSJ" ? "LSC" : string.Empty;

        /// <summary>
        /// For example, the licenses A and B give "A, B".
        /// </summary>
        public string FullLicenses => !Licenses.IsNullOrEmpty() ? string.Join(", ", Licenses) : string.Empty;
    }
}
