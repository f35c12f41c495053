/*
 * A selectable answer with code, title, color and optional minimum grade.
 */
namespace WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject
{
    public class PossibleAnswer : System.ICloneable
    {
        object System.ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// MemberwiseClone gives a fully independent copy here, because every field is a value type
        /// or an immutable string.
        /// </summary>
        public virtual PossibleAnswer Clone()
        {
            return (PossibleAnswer)MemberwiseClone();
        }

        public int Id { get; set; }

        public string Code { get; set; }

        public string Title { get; set; }

        public string Color { get; set; }

        public double? MinimumGrade { get; set; }
    }
}
