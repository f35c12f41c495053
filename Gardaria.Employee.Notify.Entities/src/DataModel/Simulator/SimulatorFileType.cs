namespace Gardaria.Employee.Notify.Entities.DataModel.Simulator
{
    /// <summary>
    /// Kind of file attached to a simulator session.
    /// </summary>
    public enum SimulatorFileType
    {
        SignatureTrainer,
        SignatureTrainee,
        LicensePhoto,

        /// <summary>
        /// Names the simulator report model uses: the licence photos, the trainee's and the
        /// trainer's signature.
        /// </summary>
        Verification = LicensePhoto,
        SupervisedSignature = SignatureTrainee,
        SupervisorSignature = SignatureTrainer
    }
}
