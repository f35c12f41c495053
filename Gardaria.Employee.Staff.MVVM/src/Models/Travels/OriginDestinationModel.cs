using System.Collections.Generic;
using MvvmCross.ViewModels;

namespace Gardaria.Employee.Staff.MVVM.Models.Travels
{
    /// <summary>
    /// Process-wide list of the airport pickers open on top of the flight search. The search screen
    /// starts a new list, each picker adds itself and removes itself when closed on its own, and
    /// choosing a destination closes all of them at once and empties it.
    /// </summary>
    public static class OriginDestinationModel
    {
        public static IEnumerable<IMvxViewModel> NavigationStack { get; set; } = new List<IMvxViewModel>();
    }
}
