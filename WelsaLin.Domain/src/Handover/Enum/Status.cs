/*
 * Numbers handover task states from 1, so a default zero matches no named state.
 */
namespace WelsaLin.Domain.Handover.Enum
{
    public enum Status
    {
        Pending = 1,
        InProgress = 2,
        Blocked = 3,
        Resolved = 4,
        Rejected = 5,
        Assigned = 6,
        WaitingConfirmation = 7
    }
}
