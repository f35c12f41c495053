namespace WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject
{
    /// <summary>
    /// Values start at 1, so a default of 0 matches neither signature.
    /// </summary>
    public enum FileType
    {
      TrainerSignature = 1,
      TraineeSignature = 2
    }
}
