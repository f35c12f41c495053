using System.Threading.Tasks;

namespace Gardaria.Employee.MVVM.Models.SilentPush.Base
{
    /// <summary>
    /// A silent push payload. Each concrete payload carries SilentPushForEnum naming the
    /// SilentPushType it is built for; it does its own work when received, before the open view
    /// models listening for it are told.
    /// </summary>
    public abstract class SilentPushBase
    {
        public abstract Task OnSilentPushRecived();
    }
}
