namespace Gardaria.Employee.Forms.Controls.Loading.Interfaces
{
    /// <summary>
    /// A view that shows work in progress while <see cref="IsLoading"/> is set.
    /// </summary>
    public interface ILoadingView
    {
        bool IsLoading { get; set; }
    }
}
