// Until the library controls land, MainPage.xaml and its code stay out of the build (see ZenviRio.csproj), but App
// creates a MainPage at start: this empty page holds its place. Delete this file when MainPage joins the build.
namespace ZenviRio;

public partial class MainPage : ContentPage
{
}
