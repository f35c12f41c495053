/*
 * Carries a simulator activity with its facility and crew details and maps both into a
 * SimulatorActivity. Facility comes from the ResponseTrainingActivity base. Title, planifications
 * and the other shared fields are left to FillCommonInformation, which runs after this mapper in
 * ResponseActivityExtensions.ToEntity.
 */
using System.Collections.Generic;
using System.Linq;
using WelsaLin.Domain.Calendar.ValueObject.Activities;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities
{
    public class ResponseSimulatorActivity : ResponseTrainingActivity
    {
        #region Properties

        public List<ResponseCrewSimulatorDetail> CrewDetails { get; set; }

        #endregion

        #region CTOR

        public ResponseSimulatorActivity()
        {

        }

        #endregion
    }

    public static class ResponseSimulatorActivityExtensions
    {
        public static SimulatorActivity ToSimulatorActivityEntity(this ResponseSimulatorActivity context)
        {
            return new SimulatorActivity
            {
                Facility = context.Facility.ToEntity(),
                CrewDetails = context.CrewDetails.ToEntities().ToList()
            };
        }
    }
}
