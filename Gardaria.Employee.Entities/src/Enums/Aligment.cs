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
        End,
        /// <summary>
        /// Names used by the report definitions; each is the same value as None, Start or End, so
        /// stored reports read the same whichever name wrote them.
        /// </summary>
        Undefined = None,
        Left = Start,
        Izquierda = Start,
        Right = End,
        Rigth = End,
        Derecha = End
    }
}
