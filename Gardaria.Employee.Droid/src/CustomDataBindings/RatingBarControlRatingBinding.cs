/*
 * Binds a RatingBarControl's integer Rating. Values from the view model are written in, and each
 * RatingChanged event sends the control's current rating back. Dispose detaches the handler.
 */
using System.Reflection;

using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using Gardaria.Employee.Droid.Controls.Widgets;

namespace Gardaria.Employee.Droid.CustomDataBindings
{
    public class RatingBarControlRatingBinding : MvxPropertyInfoTargetBinding<RatingBarControl>
    {
        public RatingBarControlRatingBinding(object target, PropertyInfo targetPropertyInfo)
            : base(target, targetPropertyInfo)
        { }

        protected override void SetValueImpl(object target, object value)
        {
            if (View == null) return;
            // A boxed int 3 gives 3, while null or a boxed long or double such as 3.0 gives 0,
            // because the as-cast only matches an exact int.
            View.Rating = value as int? ?? 0;
        }

        public override void SubscribeToEvents()
        {
            if (View == null) return;

            // Removing first avoids attaching the handler twice.
            View.RatingChanged -= HandleMyPropertyChanged;
            View.RatingChanged += HandleMyPropertyChanged;
        }

        private void HandleMyPropertyChanged(object sender, int value)
        {
            if (View == null) return;

            // Ignores the event's value argument and reads Rating again.
            FireValueChanged(View.Rating);
        }

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);

            if (View == null) return;
            View.RatingChanged -= HandleMyPropertyChanged;
        }
    }
}
