/*
 * Line check roles; CPFO is its own value, not a flag combination of CP and FO.
 */
namespace Gardaria.Employee.Notify.MVVM.Models.Enums
{
	public enum KnownLineCheckRole
    {
        CP,
        FO,
        CPFO
    }
}
