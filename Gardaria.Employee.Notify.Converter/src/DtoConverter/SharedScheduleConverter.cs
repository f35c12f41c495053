/*
 * Flattens a shared-schedule response into one SharedSchedule per person, with the partners first
 * and the Crew entry appended last. Each entry gathers the activities of all its schedule days
 * into a single event list. Spaces are trimmed from names, base and activity text.
 */
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.Converter.IDtoConverter;
using Gardaria.Employee.Notify.Api.Entities.Response;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.Converter.DtoConverter
{
    public class SharedScheduleConverter: ISharedScheduleConverter
    {
        public List<SharedSchedule> GetSharedScheduleFromDto(ResponseSharedScheduleDto events)
        {
            var sharedSchedule = new List<Entities.DataModel.SharedSchedule>();
            // ToList copies Partners, so appending Crew leaves the response untouched. A null
            // Partners throws here.
            var crews = events.Partners.ToList();
            crews.Add(events.Crew);

            for (var i = 0; i < crews.Count; i++)
            {
                // Photo is always left null. When SharedScheduleDays is null, Events is null
                // rather than empty. The trimmed Activity text fills both Subject and
                // ShortDescription.
                var sSchedule = new SharedSchedule()
                {
                    Id = crews.ElementAt(i).CrewId.ToString(),
                    FullName = crews.ElementAt(i).FullName?.Trim(' '),
                    Photo = null,
                    Events = crews[i].SharedScheduleDays?.SelectMany(d => d.Activities).Select(e =>
                        new Entities.DataModel.SharedScheduleEvent()
                        {
                            Endtime = e.EndActivity,
                            ShortDescription = e.Activity?.Trim(' '),
                            StartTime = e.BeginActivity,
                            Subject = e.Activity?.Trim(' ')
                        }).ToList(),
                    Base = crews[i].Base?.Trim(' '),
                    Rank = crews[i].Rank.ToString()
                };

                sharedSchedule.Add(sSchedule);
            }

            return sharedSchedule;
        }
    }
}
