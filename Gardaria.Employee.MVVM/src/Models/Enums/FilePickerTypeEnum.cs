/*
 * Flags for the file kinds to pick. JustDocuments and JustImages alias single bits, and Either
 * combines both bits into 3.
 */
using System;
namespace Gardaria.Employee.MVVM.Models.Enums
{
    [Flags]
    public enum FilePickerTypeEnum
    {
        Document = 1,
        Photo = 2,
        JustDocuments = Document,
        JustImages = Photo,
        Either = Document | Photo,
    }
}
