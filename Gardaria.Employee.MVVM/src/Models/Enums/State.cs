namespace Gardaria.Employee.MVVM.Models.Enums
{
    /// <summary>
    /// Outcome state of an operation: pending until it either completes or fails.
    /// </summary>
    public enum State
    {
        Pending,
        Completed,
        Error,
        /// <summary>
        /// Names the cabin crew improvement check uses for the same states.
        /// </summary>
        Invalid = Error,
        Ongoing = Pending
    }
}
