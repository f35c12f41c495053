/*
 * Integer ids of simulator report sections. The numbering skips 5, so the sections cannot be
 * walked as one range starting at 2.
 */
namespace Gardaria.Employee.Notify.Resources.Constant.Reports.Sim
{
    public class SectionsConstants
    {
        public const int CompetenciesResultSectionId = 2;
        public const int RepeatedManeuversSectionId = 3;
        public const int Appendix9ManeuversSectionId = 4;
        public const int OpcFormSectionId = 6;
        public const int Notices = 7;

    }
}
