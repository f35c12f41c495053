namespace Gardaria.Employee.Notify.Entities.DataModel.Simulator
{
    /// <summary>
    /// Kind of file attached to a simulator session.
    /// </summary>
    public enum SimulatorFileType
    {
        SignatureTrainer,
        SignatureTrainee,
        LicensePhoto
    }
}
