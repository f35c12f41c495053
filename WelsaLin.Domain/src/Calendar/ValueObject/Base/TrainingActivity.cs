/*
 * Abstract base for simulator and ground training activities, adding the Facility where training
 * takes place.
 */
using WelsaLin.Domain.Calendar.ValueObject.Base.Training;
using WelsaLin.Domain.Calendar.ValueObject.Settings;

namespace WelsaLin.Domain.Calendar.ValueObject.Base
{
    public abstract class TrainingActivity : Activity
    {
        protected TrainingActivity()
        {
        }

        public Facility Facility { get; set; }
    }
}
