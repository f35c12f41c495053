using Gardaria.Employee.Services.Models;

namespace Gardaria.Employee.MVVM.IViewModels.News
{
    /// <summary>
    /// Contract for the detail of one news item, shown as HTML.
    /// </summary>
    public interface INewsDetailViewModel
    {
        NewsItem NewsItem { get; set; }

        string NewsDetail { get; set; }
    }
}
