/*
 * Each test opens a form and takes the page now on top of the navigation stack. It works the
 * page's native data form through the Lines and Act helpers from DataFormTests, then checks the
 * goods collection, the raised event arguments and which page the navigation ends on. A fresh
 * collection, view and navigation page are built for every test, since xUnit makes a new instance
 * of the class per test.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using DevExpress.Maui.CollectionView;
using DevExpress.Maui.Core;
using DevExpress.Maui.DataForm;
using Microsoft.Maui.Controls;
using Native = DevExpress.Android.Editors;
using static DevExpress.Maui.Editors.Tests.DataFormTests;

namespace DevExpress.Maui.Editors.Tests;

/// <summary>The collection view's detail, edit, new-item and filtering forms, opened through its commands on a navigation page.</summary>
public class DetailFormsTests {
    /// <summary>
    /// Only Price raises PropertyChanged; Name is a plain auto-property.
    /// </summary>
    public class Good : INotifyPropertyChanged {
        decimal price;
        public string Name { get; set; }
        public decimal Price { get => price; set { price = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Price))); } }
        public event PropertyChangedEventHandler PropertyChanged;
    }
    readonly ObservableCollection<Good> goods = new() { new Good { Name = "Milk", Price = 1.2m }, new Good { Name = "Bread", Price = 0.9m } };
    readonly DXCollectionView view;
    readonly NavigationPage navigation;

    public DetailFormsTests() {
        // The view sits on the root page that Host.Show builds, so the form pages its commands
        // open are pushed onto this navigation page.
        view = new DXCollectionView { ItemsSource = goods };
        navigation = Host.Show(view);
    }

    /// <summary>
    /// Fails the test unless the page on top of the navigation stack is of type T, and returns it
    /// typed.
    /// </summary>
    T Top<T>() where T : Page => Assert.IsType<T>(navigation.CurrentPage);
    /// <summary>
    /// Looks up the form view named dataFormView on the page and returns its native Android view.
    /// </summary>
    static Native.DataFormView Form(Page page) => (Native.DataFormView)page.FindByName<DataFormView>("dataFormView").Handler.PlatformView;
    /// <summary>
    /// Raises the button's click through IButtonController, as a tap would, without going through
    /// its native view.
    /// </summary>
    static void Tap(Controls.SimpleButton button) => ((IButtonController)button).SendClicked();

    [Fact]
    public void DetailFormShowsTheItemItsEditFormSavesIntoItAndDeleteRemovesIt() {
        view.Commands.ShowDetailForm.Execute(goods[1]);
        var detail = Top<DetailFormPage>();
        Assert.Same(goods[1], detail.ViewModel.Item);
        var detailForm = Form(detail);
        Assert.Equal(new[] { "form:", "  Name: <Bread>", "  Price: <0.9>" }, Lines(detailForm));

        Tap(detail.EditToolbarButton);
        var edit = Top<DetailEditFormPage>();
        Assert.False(edit.IsNewItem);
        var editForm = Form(edit);
        // The typed value stays in the edit form, so the item keeps 0.9 until Save commits it.
        Assert.True(Act(editForm, "type Price 1.1"));
        Assert.Equal(0.9m, goods[1].Price);
        // Saving writes 1.1 into the item and pops back to the detail page, whose form then shows
        // the new price.
        Tap(edit.SaveButton);
        Assert.Equal(1.1m, goods[1].Price);
        Assert.Same(detail, navigation.CurrentPage);
        Assert.Equal("  Price: <1.1>", Lines(detailForm)[2]);

        // Delete removes Bread from the source, leaving only Milk, and navigates back to the root
        // page.
        Tap(detail.DeleteToolbarButton);
        Assert.Equal(new[] { "Milk" }, goods.Select(g => g.Name));
        Assert.IsType<ContentPage>(navigation.CurrentPage);
    }

    [Fact]
    public void NewItemFormAddsTheItemOnceValidateAndSaveLetsIt() {
        bool valid = false;
        ValidateItemEventArgs validated = null;
        view.ValidateAndSave += (s, e) => { validated = e; e.IsValid = valid; };
        view.Commands.ShowDetailNewItemForm.Execute(null);
        var page = Top<DetailEditFormPage>();
        Assert.True(page.IsNewItem);
        var good = Assert.IsType<Good>(page.ViewModel.Item);
        var form = Form(page);
        Assert.True(Act(form, "type Name Tea"));
        // The handler leaves IsValid false, so this Save is rejected. The arguments describe an
        // Add of a new item with SourceIndex -1, the typed name is not applied, the collection
        // keeps two goods and the page stays open.
        Tap(page.SaveButton);
        Assert.Equal((good, -1, DataChangeType.Add), (validated.Item, validated.SourceIndex, validated.DataChangeType));
        Assert.Null(good.Name);
        Assert.Equal(2, goods.Count);
        Assert.Same(page, navigation.CurrentPage);

        // With IsValid true, the same Save appends the item at index 2, applies the typed name and
        // leaves the form.
        valid = true;
        Tap(page.SaveButton);
        Assert.Same(good, goods[2]);
        Assert.Equal("Tea", good.Name);
        Assert.IsType<ContentPage>(navigation.CurrentPage);
    }

    [Fact]
    public void ShowingCanBeCancelledAndTheViewModelComeFromCreateDetailFormViewModel() {
        var context = new object();
        // A view model with its own context is supplied only for the edit form; for every other
        // form type Result is set to null.
        view.CreateDetailFormViewModel += (s, e) => e.Result = e.DetailFormType == DetailFormType.Edit ? new DetailEditFormViewModel(e.Item, context: context) : null;
        DetailFormShowingEventArgs showing = null;
        view.DetailFormShowing += (s, e) => { showing = e; e.Cancel = e.DetailFormType == DetailFormType.View; };

        // The Showing handler cancels view-type forms, so the detail form never opens and the root
        // page stays on top.
        view.ShowDetailForm(view.FindItemHandle(goods[0]));
        Assert.IsType<ContentPage>(navigation.CurrentPage);

        view.Commands.ShowDetailEditForm.Execute(goods[0]);
        var page = Top<DetailEditFormPage>();
        Assert.Same(context, page.ViewModel.Context);
        Assert.Same(goods[0], page.ViewModel.Item);
        Assert.Equal((page, DetailFormType.Edit), (showing.Content, showing.DetailFormType));
    }

    [Fact]
    public void FilteringFormShowsTheTemplateOverTheViewsContextUnlessCancelled() {
        // The command cannot run until a FilteringUITemplate is set.
        Assert.False(view.Commands.ShowFilteringUIForm.CanExecute(null));
        view.FilteringUITemplate = new DataTemplate(() => new FilterNumericRangeItem { FieldName = "Price" });
        Assert.True(view.Commands.ShowFilteringUIForm.CanExecute(null));
        var cancel = true;
        Controls.BottomSheet sheet = null;
        FilteringUIFormViewModel viewModel = null;
        // Captures the sheet and its view model and sets Cancel from the local flag, which is read
        // anew at each raise.
        view.FilteringUIFormShowing += (s, e) => { (sheet, viewModel, e.Cancel) = ((Controls.BottomSheet)e.Form, e.ViewModel, cancel); };
        view.Commands.ShowFilteringUIForm.Execute(null);
        // The first show is cancelled, so the sheet never reaches HalfExpanded.
        Assert.NotEqual(Controls.BottomSheetState.HalfExpanded, sheet.State);

        cancel = false;
        view.Commands.ShowFilteringUIForm.Execute(null);
        Assert.Equal(Controls.BottomSheetState.HalfExpanded, sheet.State);
        Assert.Same(view.FilteringContext, viewModel.FilteringContext);
        var range = Host.Inside<FilterNumericRangeItem>(sheet).Single();
        Assert.Same(view.FilteringContext, range.Context);
        var from = Host.NativeInside<Native.NumericEdit>(range);
        // Typing 1 into the range's lower bound filters the view. Bread at 0.9 falls below it and
        // gets no handle, int.MinValue, while Milk at 1.2 keeps one.
        from.SimulateTextInput("1");
        Assert.Equal(int.MinValue, view.FindItemHandle(goods[1]));
        Assert.NotEqual(int.MinValue, view.FindItemHandle(goods[0]));
    }
}
