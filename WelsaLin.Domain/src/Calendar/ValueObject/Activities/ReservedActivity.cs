/*
 * Reserved activity kind; it adds only a false IsNavigableActivity.
 */
using WelsaLin.Domain.Calendar.ValueObject.Base;

namespace WelsaLin.Domain.Calendar.ValueObject.Activities
{
    public class ReservedActivity : Activity
    {
        public override bool IsNavigableActivity => false;
    }
}
