/*
 * A report attachment: its content as a string and its file type.
 */
namespace WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject
{
    public class ReportFiles
    {
        public string Content { get; set; }

        public FileType Type { get; set; }
    }
}
