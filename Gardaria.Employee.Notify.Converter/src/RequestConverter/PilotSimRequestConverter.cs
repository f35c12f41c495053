/*
 * Flattens each trainee-in-training response item into a PilotSim, copying the trainee's identity,
 * licence, rank code, module, year and session along with the item's trainer id.
 */
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.Api.Entities.Response.Simulator;
using Gardaria.Employee.Notify.Converter.IRequestConverter;
using Gardaria.Employee.Notify.Entities.DataModel;
using Gardaria.Employee.Notify.Entities.Enums;

namespace Gardaria.Employee.Notify.Converter.RequestConverter
{
    public class PilotSimRequestConverter : IPilotSimRequestConverter
    {
        public List<PilotSim> Convert(List<ResponseCrewMemberInTraining> list)
        {
            return list.Select(q => new PilotSim
							{
									CrewId = q.Trainee.Id,
									Email = q.Trainee.Email,
									Name = q.Trainee.Name,
									License = q.Trainee.LicenseNumber,
									Rank = q.Trainee.Rank.Code,
									TrainerId = q.TrainerId,
									Module = q.Trainee.Module,
									Year = q.Trainee.Year,
									Session = q.Trainee.Session,
									SessionTypes = q.Trainee.SessionTypes.Select(s => (SimSessionTypeEnum)s).ToList()
							}).ToList();
        }
    }
}
