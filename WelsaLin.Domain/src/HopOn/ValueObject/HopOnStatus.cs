/*
 * Values are implicit: Pending 0, Rejected 1, Approved 2, so Pending is the default and reordering
 * renumbers them.
 */
namespace WelsaLin.Domain.HopOn.ValueObject
{
    public enum HopOnStatus
    {
        Pending,
        Rejected,
        Approved
    }
}
