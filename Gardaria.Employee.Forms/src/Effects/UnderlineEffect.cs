using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Effects
{
    /// <summary>
    /// Underlines a label's text. The platform effect is registered as "Gardaria.UnderlineEffect"
    /// (group "Gardaria", name "UnderlineEffect"); without one the label is left as it is.
    /// </summary>
    public class UnderlineEffect : RoutingEffect
    {
        public const string EffectId = "Gardaria.UnderlineEffect";

        public UnderlineEffect() : base(EffectId)
        {
        }
    }
}
