namespace Gardaria.Employee.Entities.Enums
{
    public enum Aligment
    {
        /// <summary>
        /// None is 0 and therefore the default.
        /// </summary>
        None,
        Start,
        Center,
        End
    }
}
