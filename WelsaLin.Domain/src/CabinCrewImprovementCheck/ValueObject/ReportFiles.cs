/*
 * A report attachment: its content as a string and its file type.
 */
namespace WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject
{
    public class ReportFiles
    {
        public string Content { get; set; }

        public FileType FileTypeId { get; set; }
    }
}
