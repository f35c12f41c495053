/*
 * Converts simulator-report data in both directions. A filled-in report becomes a request DTO
 * carrying its files, chosen answers and free-text answers. Section and question templates and
 * trainee lists from DTOs become data-model entities, and trainees can also be mapped back to
 * DTOs, so TraineeToDto and TraineeToEntity mirror each other field for field. Every helper is
 * static and stateless, and every collection result is materialized with ToList.
 */
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.Api.Entities.Request.Simulator;
using Gardaria.Employee.Notify.Converter.IDtoConverter;
using Gardaria.Employee.Notify.Entities.DataModel.Simulator;

namespace Gardaria.Employee.Notify.Converter.DtoConverter
{
    public class SimulatorReportConverter : ISimulatorReportConverter
    {
        /// <summary>
        /// FileList, Answers and FreeAnswers must be non-null, because each is passed straight to
        /// Select, which throws on null. This differs from QuestionToEntity, which tolerates null
        /// lists.
        /// </summary>
        public SimulatorReportDto ToRequest(SimulatorReport entity)
        {
            return new SimulatorReportDto
            {
                CreatedOn = entity.CreatedOn,
                SessionDate = entity.SessionDate,
                TraineeCrewId = entity.TraineeCrewId,
                TrainerCrewId = entity.TrainerCrewId,
                SessionType = entity.SessionType,
                CourseCode = entity.CourseCode,
                FileList = entity.FileList.Select(FileSimToDto).ToList(),
                Answers = entity.Answers.Select(AnswerToDto).ToList(),
                FreeAnswers = entity.FreeAnswers.Select(FreeAnserToDto).ToList()
            };
        }

        /// <summary>
        /// Only the question id and the free-text value are carried over.
        /// </summary>
        private static SimulatorReportFreeAnswerDto FreeAnserToDto(SimulatorReportFreeAnswer entity)
        {
            return new SimulatorReportFreeAnswerDto
            {
                QuestionId = entity.QuestionId,
                Value = entity.Value
            };
        }

        /// <summary>
        /// A chosen answer is sent as a pair: the question id and the id of the selected possible
        /// answer.
        /// </summary>
        private static SimulatorReportAnswerDto AnswerToDto(SimulatorReportAnswer entity)
        {
            return new SimulatorReportAnswerDto
            {
                QuestionId = entity.QuestionId,
                PossibleAnswerId = entity.PossibleAnswerId
            };
        }

        /// <summary>
        /// Type and Content are copied as they stand, with no encoding or conversion here.
        /// </summary>
        private static SimulatorReportImageDto FileSimToDto(SimulatorReportImage entity)
        {
            return new SimulatorReportImageDto
            {
                Type = entity.Type,
                Content =  entity.Content
            };
        }

        public IEnumerable<SimulatorReportSection> SectionsToEntity(IEnumerable<SimulatorReportSectionDto> dtos)
        {
            return dtos.Select(SectionToEntity).ToList();
        }


        /// <summary>
        /// Questions must be non-null. Each question is converted through the recursive
        /// QuestionToEntity.
        /// </summary>
        private static SimulatorReportSection SectionToEntity(SimulatorReportSectionDto dto)
        {
            return new SimulatorReportSection
            {
                Title = dto.Title,
                Code = dto.Code,
                Questions = dto.Questions.Select(QuestionToEntity).ToList()
            };
        }

        /// <summary>
        /// This method is recursive: sub-questions pass through it again, so a question tree of any
        /// depth is rebuilt. Null PossibleAnswers or SubQuestions become empty lists, so no mapped
        /// question carries a null collection. For example, a question with two possible answers
        /// and null SubQuestions gives Answers with 2 items and Questions with 0.
        /// </summary>
        private static SimulatorReportQuestion QuestionToEntity(SimulatorReportQuestionDto dto)
        {
            return new SimulatorReportQuestion
            {
                Title = dto.Title,
                Code = dto.Code,
                Id = dto.Id,
                Answers = dto.PossibleAnswers == null ? Enumerable.Empty<SimulatorReportPossibleAnswer>().ToList() : dto.PossibleAnswers.Select(PossibleAnswerToEntity).ToList(),
                Questions = dto.SubQuestions == null ? Enumerable.Empty<SimulatorReportQuestion>().ToList() : dto.SubQuestions.Select(QuestionToEntity).ToList()
            };
        }

        /// <summary>
        /// The DTO's Id is stored as AnswerId. Code, Title and Color are copied unchanged.
        /// </summary>
        private static SimulatorReportPossibleAnswer PossibleAnswerToEntity(SimulatorReportPossibleAnswerDto dto)
        {
            return new SimulatorReportPossibleAnswer
            {
                AnswerId = dto.Id,
                Code = dto.Code,
                Title = dto.Title,
                Color = dto.Color
            };
        }

        /// <summary>
        /// Each trainee goes through TraineeToEntity, and the list is built at once.
        /// </summary>
        public IEnumerable<Trainee> TraineesToEntity(IEnumerable<TraineeDto> dtos)
        {
            return dtos.Select(TraineeToEntity).ToList();
        }

        /// <summary>
        /// This is the reverse of TraineesToEntity. It reuses the public TraineeToDto for each
        /// element.
        /// </summary>
        public IEnumerable<TraineeDto> TraineesToDto(IEnumerable<Trainee> entities)
        {
            return entities.Select(TraineeToDto).ToList();
        }

        /// <summary>
        /// Builds fresh nested Rank, Session, Facility and Course request objects. Rank, Session,
        /// Session.Facility, Session.Course and ActiveTrainingQualifications must all be non-null,
        /// or a NullReferenceException or ArgumentNullException results.
        /// </summary>
        public TraineeDto TraineeToDto(Trainee entity)
        {
            return new TraineeDto
            {
                Id = entity.Id,
                HasPendingSessions = entity.HasPendingSessions,
                Name = entity.Name,
                LicenseNumber = entity.LicenseNumber,
                Rank = new Api.Entities.Request.Simulator.Rank
                {
                    Id = entity.Rank.Id,
                    Code = entity.Rank.Code,
                    
                    Description = entity.Rank.Description
                },
                Session = new Api.Entities.Request.Simulator.Session
                {
                    Facility = new Api.Entities.Request.Simulator.Facility
                    {
                        Device = entity.Session.Facility.Device,
                        Description = entity.Session.Facility.Description
                    },
                    SessionType = entity.Session.SessionType,
                    Course = new Api.Entities.Request.Simulator.Course
                    {
                        Code = entity.Session.Course.Code,
                        Description = entity.Session.Course.Description
                    },
                    SessionDate = entity.Session.SessionDate
                },
                ActiveTrainingQualifications = entity.ActiveTrainingQualifications.Select(ActiveTrainingQualificationToDto).ToList()
            };
        }

        /// <summary>
        /// This mirrors TraineeToDto with the same non-null requirements. The fully qualified
        /// Entities.DataModel.Simulator names are needed because the request namespace, also
        /// imported, has types with the same names.
        /// </summary>
        private static Trainee TraineeToEntity(TraineeDto dto)
        {
            return new Trainee
            {
                Id = dto.Id,
                HasPendingSessions = dto.HasPendingSessions,
                Name = dto.Name,
                LicenseNumber = dto.LicenseNumber,
                Rank = new Entities.DataModel.Simulator.Rank
                {
                    Id = dto.Rank.Id,
                    Code = dto.Rank.Code,
                    Description = dto.Rank.Description
                },
                Session = new Entities.DataModel.Simulator.Session
                {
                    Facility = new Entities.DataModel.Simulator.Facility
                    {
                        Device = dto.Session.Facility.Device,
                        Description = dto.Session.Facility.Description
                    },
                    SessionType = dto.Session.SessionType,
                    Course = new Entities.DataModel.Simulator.Course
                    {
                        Code = dto.Session.Course.Code,
                        Description = dto.Session.Course.Description
                    },
                    SessionDate = dto.Session.SessionDate
                },
                ActiveTrainingQualifications = dto.ActiveTrainingQualifications.Select(ActiveTrainingQualificationToEntity).ToList()
            };
        }

        /// <summary>
        /// Copies the same three fields as ActiveTrainingQualificationToDto, in the opposite
        /// direction.
        /// </summary>
        private static ActiveTrainingQualification ActiveTrainingQualificationToEntity(ActiveTrainingQualificationDto dto)
        {
            return new ActiveTrainingQualification
            {
                Id = dto.Id,
                Code = dto.Code,
                Description = dto.Description
            };
        }

        /// <summary>
        /// Although the parameter is named dto, it is the data-model entity being converted.
        /// </summary>
        private static ActiveTrainingQualificationDto ActiveTrainingQualificationToDto(ActiveTrainingQualification dto)
        {
            return new ActiveTrainingQualificationDto
            {
                Id = dto.Id,
                Code = dto.Code,
                Description = dto.Description
            };
        }
    }
}
