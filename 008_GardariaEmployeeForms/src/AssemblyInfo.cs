using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: ComVisible(false)]

[assembly: Guid("72e51c6b-01db-4c3a-9e3f-c13c285b37dd")]
