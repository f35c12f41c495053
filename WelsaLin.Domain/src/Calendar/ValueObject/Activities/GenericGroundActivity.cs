/*
 * Generic ground activity kind; it only reports IsNavigableActivity as true.
 */
using WelsaLin.Domain.Calendar.ValueObject.Base;

namespace WelsaLin.Domain.Calendar.ValueObject.Activities
{
    public class GenericGroundActivity : Activity
    {
        public override bool IsNavigableActivity => true;
    }
}
