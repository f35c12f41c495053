/*
 * Navigable e-learning activity whose Legend joins Title and Description with " | ", treating a
 * null part as empty.
 */
using WelsaLin.Domain.Calendar.ValueObject.Base;

namespace WelsaLin.Domain.Calendar.ValueObject.Activities
{
    public class ElearningActivity : Activity
    {
        public string Legend => Title + " | " + Description;

        public override bool IsNavigableActivity => true;
    }
}
