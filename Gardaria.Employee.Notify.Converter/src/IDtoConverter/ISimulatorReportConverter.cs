/*
 * Declares conversions between simulator report data models and request DTOs: a report goes from
 * entity to DTO, sections only from DTO to entity, and trainees both ways.
 */
namespace Gardaria.Employee.Notify.Converter.IDtoConverter
{
    using Gardaria.Employee.Notify.Entities.DataModel.Simulator;
    using Gardaria.Employee.Notify.Api.Entities.Request.Simulator;
    using System.Collections.Generic;

    public interface ISimulatorReportConverter
    {
        SimulatorReportDto ToRequest(SimulatorReport entity);

        IEnumerable<SimulatorReportSection> SectionsToEntity(IEnumerable<SimulatorReportSectionDto> dtos);

        IEnumerable<Trainee> TraineesToEntity(IEnumerable<TraineeDto> dtos);

        IEnumerable<TraineeDto> TraineesToDto(IEnumerable<Trainee> entities);

        TraineeDto TraineeToDto(Trainee entity);
    }
}
