/*
 * Abstract base for training activities that adds a Facility. The ground and simulator responses
 * derive from it, and each maps Facility into its own domain entity.
 */
using Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities.Base;
using WelsaLin.Domain.Calendar.ValueObject.Activities;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Activities
{
    public abstract class ResponseTrainingActivity : ResponseActivity
    {
        #region Properties
        public ResponseFacility Facility { get; set; }
        #endregion

        #region CTOR
        protected ResponseTrainingActivity()
        {

        }
        #endregion
    }
}
