namespace Gardaria.Employee.Staff.Expenses.Api.Contracts
{
    /// <summary>
    /// Endpoint members are names relative to BaseUrlApiPath. DeleteDraft is a format string that
    /// takes the expense id.
    /// </summary>
    public interface IExpensesApiConfiguration
    {
        int ApiVersion { get; }
        string BaseUrl { get; }
        string BaseUrlApiPath { get; }
        string GetExpensesSummary { get; }
        string GetUserInfo { get; }
        string GetOwn { get; }
        string Create { get; }
        string UploadAttachment { get; }
        string GetExpenseDetail { get; }
        string GetExpenseAttachments { get; }
        string DownloadDocument { get; }
        string GetMyTasks { get; }
        string ChangeStatusExpenseNote { get; }
        string Update { get; }
        string DeleteDraft { get; }
    }
}
