/*
 * Section numbers for the newer line check layout, which inserts competence result and events
 * before Remarks and moves it to 6.
 */
namespace Gardaria.Employee.Notify.MVVM.Models.Enums
{
	public enum KnownNewLineCheckSection
    {
        GeneralInformation = 1,
        FirstSector = 2,
        SecondSector = 3,
        CompetenceResult = 4,
        Events = 5,
        Remarks = 6,
    }
}
