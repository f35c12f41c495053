/*
 * File to attach, given as id, name and raw bytes.
 */
using System;

namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class MocFile
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public Byte[] File { get; set; }
    }
}
