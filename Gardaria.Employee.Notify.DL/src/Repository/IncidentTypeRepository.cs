/*
 * Stores the incident types as children of one wrapper row, so the whole list is read and replaced
 * at once. SaveAll deletes every wrapper and writes a new one with a fresh Guid id and the current
 * UTC time. GetAll reads the first wrapper back and copies each listed type into a new object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.DL.Repository;
using Gardaria.Employee.Notify.DL.IRepository;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.DL.Repository
{
    public class IncidentTypeRepository : BaseRepository<IncidentTypes>, IIncidentTypeRepository
    {
        public async Task<List<IncidentType>> GetAll()
        {
            // Only the first wrapper is used; SaveAll deletes all wrappers before writing, so
            // after a save just one is stored.
            var types = (await GetAllWithChildrenAsync()).FirstOrDefault();

            if (types != null)
                return types.IncidentTypesList.Select(t => new IncidentType()
                {
                    Id = t.Id,
                    Title = t.Title,
                    Deprecated = t.Deprecated,
                    DisplayOrder = t.DisplayOrder,
                    SendAlert = t.SendAlert,
                    Incidents = t.Incidents
                })
                .ToList();

            // With no stored wrapper the result is an empty list, not null.
            return Enumerable.Empty<IncidentType>().ToList();
        }

        public async Task SaveAll(List<IncidentType> data)
        {
            // Each save gets a new Guid id, so without this delete the upsert would add a second
            // wrapper rather than replace the old one.
            await base.DeleteAllAsync();
            IncidentTypes types = new IncidentTypes()
            {
                Id = Guid.NewGuid().ToString(),
                IncidentTypesList = data.Select(t => new IncidentType()
                {
                    Id = t.Id,
                    Title = t.Title,
                    Deprecated = t.Deprecated,
                    DisplayOrder = t.DisplayOrder,
                    SendAlert = t.SendAlert,
                    Incidents = t.Incidents
                }).ToList(),
                LastUpdateUtc = DateTime.UtcNow
            };

            await base.InsertOrUpdateWithChildrenAsync(types).ConfigureAwait(false);
        }
    }
}
