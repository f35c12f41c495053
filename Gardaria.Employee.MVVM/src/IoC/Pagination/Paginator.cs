using System;
using System.Threading.Tasks;
using MvvmCross.ViewModels;
using Gardaria.Employee.MVVM.Services;

namespace Gardaria.Employee.MVVM.IoC.Pagination
{
    /// <summary>
    /// Loads a list page by page: the owner loads the first page, and scrolling near the end of
    /// what is loaded asks for the next one, until the reported total is reached. One page is
    /// loaded at a time.
    /// </summary>
    public class Paginator<TItem> : MvxNotifyPropertyChanged, IInfiniteListLoader
    {
        /// <summary>
        /// How many rows before the last loaded one scrolling starts the next page.
        /// </summary>
        private const int LoadThreshold = 2;

        private readonly Func<int, int, bool, Task<PageResult<TItem>>> _pageSourceLoader;
        private readonly Action<PageResult<TItem>> _onPageLoaded;
        private readonly int _pageSize;

        private int _currentPage;
        private int _loadedCount;
        private int _totalCount;
        private bool _isLoadingPage;

        /// <param name="pageSourceLoader">Loads a page: page number, page size and whether the list
        /// starts again; it returns the page's items and the total count.</param>
        /// <param name="onPageLoaded">Called with each page once it is loaded; may be null.</param>
        /// <param name="pageSize">Items per page.</param>
        public Paginator(Func<int, int, bool, Task<PageResult<TItem>>> pageSourceLoader,
            Action<PageResult<TItem>> onPageLoaded = null, int pageSize = 10)
        {
            _pageSourceLoader = pageSourceLoader ?? throw new ArgumentNullException(nameof(pageSourceLoader));
            _onPageLoaded = onPageLoaded;
            _pageSize = pageSize;
        }

        public bool IsLoadingPage
        {
            get => _isLoadingPage;
            private set => SetProperty(ref _isLoadingPage, value);
        }

        /// <summary>
        /// True while the reported total is above what has been loaded.
        /// </summary>
        public bool HasMorePages => _loadedCount < _totalCount;

        /// <summary>
        /// Loads <paramref name="pageNumber"/>. With <paramref name="isRefresh"/> the counts start
        /// again from this page. Nothing is loaded while another page is loading.
        /// </summary>
        public async Task LoadPage(int pageNumber, bool isRefresh = false)
        {
            if (IsLoadingPage)
            {
                return;
            }

            IsLoadingPage = true;
            try
            {
                var page = await _pageSourceLoader(pageNumber, _pageSize, isRefresh);
                // A loader with nothing more to give returns an empty page with no items list.
                var itemsCount = page.Items?.Count ?? 0;

                if (isRefresh)
                {
                    _loadedCount = 0;
                }

                _currentPage = pageNumber;
                _loadedCount += itemsCount;
                if (page.Items != null)
                {
                    _totalCount = page.TotalCount;
                }

                _onPageLoaded?.Invoke(page);
            }
            finally
            {
                IsLoadingPage = false;
            }

            RaisePropertyChanged(nameof(HasMorePages));
        }

        /// <summary>
        /// Starts the next page when the last visible row is within LoadThreshold rows of the
        /// end of what is loaded and more pages remain.
        /// </summary>
        public async void OnScroll(int lastVisibleIndex)
        {
            if (IsLoadingPage || !HasMorePages || lastVisibleIndex < _loadedCount - 1 - LoadThreshold)
            {
                return;
            }

            await LoadPage(_currentPage + 1);
        }
    }
}
