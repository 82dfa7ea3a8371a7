/*
 * Tests the autocomplete editor against its Android view. Create builds the editor over a
 * suggestion provider and returns both views. Each test simulates typing, a pick or a submit on
 * the native view and checks the editor's text, suggestions, selection and events. The Good items
 * come from the combo box tests.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;
using Native = DevExpress.Android.Editors;
using Good = DevExpress.Maui.Editors.Tests.ComboBoxEditTests.Good;

namespace DevExpress.Maui.Editors.Tests;

public class AutoCompleteEditTests {
    static readonly Good Milk = new() { Name = "Milk" }, Bread = new() { Name = "Bread" }, Mint = new() { Name = "Mint" };

    static (AutoCompleteEdit, Native.AutoCompleteEdit) Create(ItemsSourceProviderBase provider = null) {
        // Unless a provider is given, suggestions come from a FilteredItemsSourceProvider over
        // Milk, Bread and Mint, shown by Name.
        var edit = new AutoCompleteEdit { DisplayMember = "Name", ItemsSourceProvider = provider ?? new FilteredItemsSourceProvider { ItemsSource = new List<Good> { Milk, Bread, Mint } } };
        return (edit, (Native.AutoCompleteEdit)edit.ToHandler(Host.Context).PlatformView);
    }

    [Fact]
    public void TypedTextGetsSuggestionsFromTheProviderAndAPickReplacesIt() {
        var (edit, native) = Create();
        var reasons = new List<AutoCompleteEditTextChangeReason>();
        edit.TextChanged += (s, e) => reasons.Add(e.Reason);
        Assert.True(native.SimulateTextInput("mi"));
        Assert.Equal("mi", edit.Text);
        // Milk and Mint match "mi" regardless of case, and Bread does not. ItemsSource holds the
        // suggestions, not the full source.
        Assert.Equal(new[] { Milk, Mint }, edit.ItemsSource.Cast<Good>());
        Assert.True(edit.IsDropDownOpen);

        // Index 1 counts within the suggestions, so it picks Mint, whose Name replaces the typed
        // text.
        Assert.True(native.SimulatePickItem(1));
        Assert.Equal((Mint, "Mint"), (edit.SelectedItem, edit.Text));
        Assert.False(edit.IsDropDownOpen);
        edit.Text = "Bread";
        // Each text change reports its cause: typing, a picked item, then code setting Text.
        // Setting Text from code also clears the selection.
        Assert.Equal(new[] { AutoCompleteEditTextChangeReason.UserInput, AutoCompleteEditTextChangeReason.ItemSelected, AutoCompleteEditTextChangeReason.ProgrammaticChange }, reasons);
        Assert.Null(edit.SelectedItem);
    }

    [Fact]
    public void NoMatchShowsTheNoResultsTextAndSubmitCloses() {
        var (edit, native) = Create();
        int submitted = 0;
        edit.Submitted += (s, e) => submitted++;
        native.SimulateTextInput("zz");
        // With no match, the suggestion list holds just the no-results text.
        Assert.Equal(new object[] { edit.ActualNoResultsFoundText }, edit.ItemsSource.Cast<object>());
        native.SimulateEditorAction();
        Assert.Equal((1, false), (submitted, edit.IsDropDownOpen));
    }

    [Fact]
    public async Task AsyncProviderRequestsItemsForTheTypedText() {
        // With a threshold of 2, the one-letter "b" asks for nothing. Only "br" raises
        // ItemsRequested.
        var provider = new AsyncItemsSourceProvider { CharacterCountThreshold = 2 };
        var asked = new List<string>();
        provider.ItemsRequested += (s, e) => {
            asked.Add(e.Text);
            e.Request = () => new[] { Milk, Bread, Mint }.Where(g => g.Name.StartsWith(e.Text, System.StringComparison.OrdinalIgnoreCase)).ToList();
        };
        var (edit, native) = Create(provider);
        native.SimulateTextInput("b");
        native.SimulateTextInput("br");
        // Items arrive only once the request completes. The test polls up to 100 times at 20 ms,
        // two seconds in all, until items are there and loading has ended.
        for(int i = 0; i < 100 && (edit.ItemsSource == null || edit.IsLoadingInProgress); i++)
            await Task.Delay(20);
        Assert.Equal(new[] { "br" }, asked);
        Assert.Equal(new[] { Bread }, edit.ItemsSource.Cast<Good>());
        Assert.False(edit.IsLoadingInProgress);
    }
}
