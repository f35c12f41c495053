/*
 * Declares an async check-in for a crew id that returns a CheckIn, and an async check-in delay
 * send that returns a bool.
 */
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.BL.IManagement
{
    public interface IManagementSignature
    {
        public Task<CheckIn> DoCheckInAsync(int crewId);
        public Task<bool> SendCheckInDelayAsync(CheckInDelay checkInDelay);
    }
}
