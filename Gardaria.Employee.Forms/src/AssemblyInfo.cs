using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Xamarin.Forms.Xaml;

[assembly: ComVisible(false)]

// Every XAML file of this assembly is compiled by XamlC, so a XAML error fails the build.
[assembly: XamlCompilation(XamlCompilationOptions.Compile)]

[assembly: Guid("72e51c6b-01db-4c3a-9e3f-c13c285b37dd")]
