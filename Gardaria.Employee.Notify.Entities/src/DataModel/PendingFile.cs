using System;

namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class PendingFile
    {
        public PendingFile()
        {
            // Each new instance gets a fresh GUID string as Key, so pending files are distinct
            // without any outside input.
            this.Key = Guid.NewGuid().ToString();
        }
        
        public string Key { get; set; }        
        public string File { get; set; }       
        public bool Sended { get; set; }
    }
}
