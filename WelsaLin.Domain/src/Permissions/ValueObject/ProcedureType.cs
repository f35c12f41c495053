namespace WelsaLin.Domain.Permissions.ValueObject
{
    /// <summary>
    /// The group a procedure belongs to (e.g. reports or requests); Order sorts the groups.
    /// </summary>
    public class ProcedureType
    {
        public string Code { get; set; }

        public int Order { get; set; }
    }
}
