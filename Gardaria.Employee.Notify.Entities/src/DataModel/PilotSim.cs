/*
 * Pilot data for a simulator session, plus the session types that apply to that pilot. The types
 * are kept as SimSessionTypeEnum values and converted to and from four display labels by two
 * private mappers. GetSimSessionTypesFormated turns the list into labels, and HasSesionType checks
 * a single label against the list.
 */
using System;
using System.Collections.Generic;
using Gardaria.Employee.Notify.Entities.Enums;

namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class PilotSim
    {
        public int CrewId { get; set; }
        public string Name { get; set; }
        public string License { get; set; }
        public string Rank { get; set; }
        public string Email { get; set; }
        public int TrainerId { get; set; }
        public string SessionType { get; set; }
        public short Module { get; set; }
        public short Year { get; set; }
        public short Session { get; set; }
        public List<SimSessionTypeEnum> SessionTypes { get; set; }

        public List<string> GetSimSessionTypesFormated()
        {
            // Labels come out in list order, so SessionTypes must be set before this is called. An
            // enum value outside the four mapped ones adds a null entry.
            List<string> types = new List<string>();
            foreach (SimSessionTypeEnum type in this.SessionTypes)
            {
                types.Add(this.SessionTypeToString(type));
            }
            return types;
        }

        public bool HasSesionType(string sessionType)
        {
            if (sessionType == null) return false;
            // Maps the label back to an enum and tests membership. An unrecognized label falls
            // back to OPC, so e.g. "XYZ" returns true whenever OPC is in the list.
            return SessionTypes.Contains(SessionTypeToEnum(sessionType));
        }

        private SimSessionTypeEnum SessionTypeToEnum(string sessionType)
        {
            // The match is exact and case-sensitive. "OPC + LPC" maps to LPC, and any unmatched
            // text, such as "opc", gives OPC.
            if (sessionType.Equals("OPC")) return SimSessionTypeEnum.OPC;
            if (sessionType.Equals("OPC + LPC")) return SimSessionTypeEnum.LPC;
            if (sessionType.Equals("RT")) return SimSessionTypeEnum.RT;
            if (sessionType.Equals("RT Add")) return SimSessionTypeEnum.RTADD;
            return SimSessionTypeEnum.OPC;
        }

        private String SessionTypeToString(SimSessionTypeEnum sessionType)
        {
            // Inverse of SessionTypeToEnum for the four known values; LPC is shown as "OPC + LPC".
            if (sessionType == SimSessionTypeEnum.OPC) return "OPC";
            if (sessionType == SimSessionTypeEnum.LPC) return "OPC + LPC";
            if (sessionType == SimSessionTypeEnum.RT) return "RT";
            if (sessionType == SimSessionTypeEnum.RTADD) return "RT Add";
            return null;
        }

        
    }
}
