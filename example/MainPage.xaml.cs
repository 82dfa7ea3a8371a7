/*
 * Opens a page for each group of controls when its button is tapped: every handler builds a new
 * page and pushes it onto the navigation stack, so each visit starts with fresh state.
 */
namespace Example;

/// <summary>Opens a page for each group of controls.</summary>
public partial class MainPage : ContentPage {
    public MainPage() { InitializeComponent(); }

    /// <summary>
    /// Handlers are async void to fit the event signature, and each awaits its push.
    /// </summary>
    async void OnLists(object sender, EventArgs e) => await Navigation.PushAsync(new ListsPage());
    async void OnEditors(object sender, EventArgs e) => await Navigation.PushAsync(new EditorsPage());
    async void OnChips(object sender, EventArgs e) => await Navigation.PushAsync(new ChipsPage());
    async void OnForm(object sender, EventArgs e) => await Navigation.PushAsync(new FormPage());
    async void OnFormItems(object sender, EventArgs e) => await Navigation.PushAsync(new FormItemsPage());
    async void OnFilters(object sender, EventArgs e) => await Navigation.PushAsync(new FilterPage());
}
