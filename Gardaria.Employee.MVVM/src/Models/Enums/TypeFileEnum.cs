/*
 * File kind classification. None has the value zero, so unset values read as None.
 */
namespace Gardaria.Employee.MVVM.Models.Enums
{
    public enum TypeFileEnum
    {
        None,
        Image,
        Doc
    }
}
