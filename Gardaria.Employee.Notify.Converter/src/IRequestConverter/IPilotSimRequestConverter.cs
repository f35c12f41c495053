/*
 * Declares one mapping from a list of simulator crew-in-training responses to a list of PilotSim
 * data models.
 */
namespace Gardaria.Employee.Notify.Converter.IRequestConverter
{
    using System.Collections.Generic;

    using Gardaria.Employee.Notify.Api.Entities.Response.Simulator;
    using Gardaria.Employee.Notify.Entities.DataModel;

    public interface IPilotSimRequestConverter
    {
        List<PilotSim> Convert(List<ResponseCrewMemberInTraining> list);
    }
}
