/*
 * Starts background jobs found by reflection. CronManagement subclasses are started first without
 * waiting. The permissions refresher is then awaited through its first run before every other
 * BaseCronService subclass is launched without waiting.
 */
using System;
using System.Linq;
using MvvmCross;
using Gardaria.Employee.Notify.BL.Management;
using WelsaLin.Services.CronServices.Refreshers;

namespace WelsaLin.Services.CronServices.Base
{
    public class CronServiceCaller
    {
        public async void StarAllCronsIfNeeded()
        {
            var notifyCrons = typeof(CronManagement).Assembly.GetTypes().Where(type => type.IsSubclassOf(typeof(CronManagement)));
            foreach (var type in notifyCrons)
            {
                // Each job is resolved through the interface whose name contains the class name,
                // for example class Foo through IFoo; types with no such interface are skipped.
                var cronInterface = type.GetInterfaces().FirstOrDefault(tpe => tpe.Name.Contains(type.Name));
                if (cronInterface == null)
                    continue;
                (Mvx.IoCProvider.Resolve(cronInterface) as CronManagement)
                    ?.StartCronIfNeededAndForget();
            }

            var crons = typeof(BaseCronService).Assembly.GetTypes().Where(type => type.IsSubclassOf(typeof(BaseCronService))).ToList();
            // Single throws if this type is not among the discovered subclasses.
            var firstCron = crons.Single(cron => cron == typeof(RefreshFunctionalitiesPermissionsCronService)); // RefreshFunctionalitiesPermissionsCronService should be the first always, because it matters for other crons
            await (Mvx.IoCProvider.Resolve(firstCron) as BaseCronService)?.StartCronIfNeededAndWaitFirstExecution();

            // The refresher is removed here because it has already been started above.
            crons.Remove(firstCron);
            foreach (var cron in crons)
            {
                (Mvx.IoCProvider.Resolve(cron) as BaseCronService)?.StartCronIfNeededAndForget();
            }
        }
    }
}
