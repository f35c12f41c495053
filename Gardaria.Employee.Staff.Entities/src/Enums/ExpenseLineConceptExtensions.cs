/*
 * Sorts each ExpenseLineConcept into Food, Car, Hotel or Others through a single switch.
 */
namespace Gardaria.Employee.Staff.Entities.Enums
{
    public static class ExpenseLineConceptExtensions
    {
        /// <summary>
        /// Any concept not listed falls to default and returns Others, including an integer cast
        /// that the enum does not define. The explicit Others cases therefore give the same result
        /// as the fallback.
        /// </summary>
        public static ExpenseLineConceptCategory GetCategory(this ExpenseLineConcept concept)
        {
            switch (concept)
            {
                case ExpenseLineConcept.Invitaciones:
                case ExpenseLineConcept.MaterialOficina:
                case ExpenseLineConcept.Telephone:
                case ExpenseLineConcept.Others:
                case ExpenseLineConcept.IncidenciasOperativas:
                case ExpenseLineConcept.GastosRepresentacion:
                case ExpenseLineConcept.Metro:
                    return ExpenseLineConceptCategory.Others;

                // Example: Breakfast and HalfInternationalDiet both return Food.
                case ExpenseLineConcept.StandardFood:
                case ExpenseLineConcept.Breakfast:
                case ExpenseLineConcept.StandardDinner:
                case ExpenseLineConcept.LunchInternational:
                case ExpenseLineConcept.DinnerInternational:
                case ExpenseLineConcept.NationalDiet:
                case ExpenseLineConcept.InternationalDiet:
                case ExpenseLineConcept.HalfLunchNational:
                case ExpenseLineConcept.HalfInternationalDiet:
                    return ExpenseLineConceptCategory.Food;

                // Example: Taxi and Kilometraje both return Car.
                case ExpenseLineConcept.Peaje:
                case ExpenseLineConcept.Parking:
                case ExpenseLineConcept.Taxi:
                case ExpenseLineConcept.AlquilerVehiculo:
                case ExpenseLineConcept.Kilometraje:
                    return ExpenseLineConceptCategory.Car;

                // Hotel is the only concept that returns the Hotel category.
                case ExpenseLineConcept.Hotel:
                    return ExpenseLineConceptCategory.Hotel;

                default:
                    return ExpenseLineConceptCategory.Others;
            }
        }
    }
}
