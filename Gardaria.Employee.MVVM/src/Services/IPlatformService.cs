/*
 * Platform PDF services. HTMLToPDF returns void, so the PDF bytes reach the caller only through
 * the async success callback, and the cancel callback is optional. OpenPdf shows the given bytes
 * under a file name.
 */
using System;
using System.Threading.Tasks;

namespace Gardaria.Employee.MVVM.Services
{
    public interface IPlatformService
    {
        void HTMLToPDF(
            string html,
            string fileName,
            Func<byte[], Task> PDFHandleTaskOk,
            Func<Task> PDFHandleTaskCancel = null);

        void OpenPdf(byte[] pdfData, string fileName);
    }
}
