/*
 * Scroll hook that receives the index of the last visible list item.
 */
using Gardaria.Employee.MVVM.ViewModels.News;

namespace Gardaria.Employee.MVVM.IoC.Pagination
{

    public interface IInfiniteListLoader
    {
        void OnScroll(int lastVisibleIndex);
    }
}
