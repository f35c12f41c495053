/*
 * PF and PM are numbered from 1, so zero matches neither sector.
 */
namespace Gardaria.Employee.Notify.MVVM.Models.Enums
{
	public enum KnownLineCheckSector
    {
        PF = 1,
        PM = 2,
    }
}
