/*
 * Fetches simulator pilots for a date from the notify API through _apiCaller, keeps one entry per
 * trainee, and converts the result to PilotSim models.
 */
namespace Gardaria.Employee.Notify.BL.Management
{
    using MvvmCross;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Gardaria.Employee.DL.IRepository;
    using Gardaria.Employee.Notify.BL.IManagement;
    using Gardaria.Employee.Notify.Converter.IDtoConverter;
    using Gardaria.Employee.Notify.Converter.IRequestConverter;
    using Gardaria.Employee.Notify.DL.IRepository;
    using Gardaria.Employee.Notify.Entities.DataModel;
    using Gardaria.Employee.Notify.Api.Entities.Response.Simulator;

    public class ManagementPilotSim : ManagementNotifyBase, IManagementPilotSim
    {
        protected readonly IPilotSimRequestConverter _pilotSimConverter;

        public ManagementPilotSim()
        {
            // The converter is taken from the MvvmCross IoC container, not passed in.
            _pilotSimConverter = Mvx.IoCProvider.Resolve<IPilotSimRequestConverter>();
        }

        public async Task<List<PilotSim>> GetPilotsAsync(DateTime date)
        {
            var responsePilots = await _apiCaller.ExecuteAsync(async token =>
            {
                return await _apiNotify.GetSimPilotsAsync(date, token);
            });

            // Removes duplicates by Trainee.Id and keeps the first occurrence: ids 7, 9, 7 leave
            // the first 7 and the 9. The first item is always added because the list starts empty.
            var listFilterData = new List<ResponseCrewMemberInTraining>();

            foreach (var item in responsePilots)
            {
                var exist = listFilterData.Any(f => f.Trainee.Id == item.Trainee.Id);

                if (listFilterData.Count == 0 || !exist)
                {
                    listFilterData.Add(item);
                }
            }

            return _pilotSimConverter.Convert(listFilterData);
        }
    }
}
