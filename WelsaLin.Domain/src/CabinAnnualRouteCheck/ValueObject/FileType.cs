namespace WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject
{
    /// <summary>
    /// Values start at 1, so a default of 0 matches neither signature.
    /// </summary>
    public enum FileType
    {
      TrainerSignature = 1,
      TraineeSignature = 2,

      /// <summary>
      /// Names used by the evaluation screens: the supervisor is the trainer and the supervised
      /// crew member the trainee.
      /// </summary>
      SupervisorSignature = TrainerSignature,
      SupervisedSignature = TraineeSignature
    }
}
