/*
 * Line check sections are numbered from 1, so the default zero matches no section.
 */
namespace Gardaria.Employee.Notify.MVVM.Models.Enums
{
	public enum KnownLineCheckSection
    {
        GeneralInformation = 1,
        FirstSector = 2,
        SecondSector = 3,
        Remarks = 4,
    }
}
