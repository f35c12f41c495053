using Xamarin.Forms.Xaml;

// Every XAML file of this assembly is compiled by XamlC, so a XAML error fails the build.
[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
