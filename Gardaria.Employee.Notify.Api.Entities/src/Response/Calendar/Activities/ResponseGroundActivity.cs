/*
 * Carries a ground training activity with its crew details, component and course, and maps them
 * into a GroundActivity. Facility and crew details use their own ToEntity and ToEntities
 * extensions. Title, planifications and the other shared fields are set afterwards by
 * FillCommonInformation, which ResponseActivityExtensions.ToEntity calls after this mapper.
 */
using System.Collections.Generic;
using System.Linq;
using WelsaLin.Domain.Calendar.ValueObject.Activities;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities
{
    public class ResponseGroundActivity : ResponseTrainingActivity
    {
        #region Properties

        public List<ResponseCrewGroundActivityDetail> CrewDetails { get; set; }
        public string Component { get; set; }
        public string Course { get; set; }

        #endregion

        #region CTOR

        public ResponseGroundActivity()
        {

        }

        #endregion
    }

    public static class ResponseGroundActivityExtensions
    {
        public static GroundActivity ToGroundTrainingActivityEntity(this ResponseGroundActivity context)
        {
            return new GroundActivity
            {
                Facility = context.Facility.ToEntity(),
                CrewDetails = context.CrewDetails.ToEntities().ToList(),
                Component = context.Component,
                Course = context.Course
            };
        }
    }
}
