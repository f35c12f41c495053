/*
 * Has one value, 1, so a default TaskType of 0 is unnamed.
 */
namespace WelsaLin.Domain.Handover.Enum
{
    public enum TaskType
    {
        NonRepeatable = 1
    }
}
