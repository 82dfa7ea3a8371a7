/*
 * Tests the data form against its Android view, which reports its fields as text lines and takes
 * typed, tapped or picked input through Act. Customer and Contact are the edited objects. Connect
 * creates the handler, Lines reads the screen, and Act splits a command such as "type Age 41" into
 * an action word and its arguments. The tests cover items generated from properties and
 * attributes, XAML items and groups, commit modes and validation.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using DevExpress.Maui.DataForm;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Platform;
using Native = DevExpress.Android.Editors;

namespace DevExpress.Maui.Editors.Tests;

public class DataFormTests {
    public enum Kind { Retail, Wholesale }
    /// <summary>
    /// Its properties yield one generated item of each kind, and Code has only a getter.
    /// </summary>
    public class Customer {
        [Required]
        public string Name { get; set; }
        [DataFormNumericEditor(MaxValue = 120)]
        public int Age { get; set; }
        public bool IsActive { get; set; }
        public DateTime Since { get; set; }
        public Kind Kind { get; set; }
        [DataFormPasswordEditor(Placeholder = "4 digits")]
        public string Pin { get; set; }
        public string Code { get; } = "C-1";
    }
    /// <summary>
    /// Starts with values that the expected lines show.
    /// </summary>
    public class Contact {
        public string Name { get; set; } = "Ann";
        public string Phone { get; set; } = "555-01";
        public string Email { get; set; } = "ann@shop.example";
        public int Age { get; set; } = 30;
    }

    static Native.DataFormView Connect(DataFormView form) => (Native.DataFormView)form.ToHandler(Host.Context).PlatformView;
    internal static string[] Lines(Native.DataFormView native) => ((global::Android.Stubs.IScreenView)native).ScreenLines.ToArray();
    /// <summary>
    /// Splits on spaces, so an argument cannot contain one. "type Name" with no value sends only
    /// the field name, and the field is left empty.
    /// </summary>
    internal static bool Act(Native.DataFormView native, string command) {
        var words = command.Split(' ');
        return ((global::Android.Stubs.IScreenView)native).Act(words[0], words[1..]);
    }

    [Fact]
    public void DataObjectGeneratesAnItemPerPropertyByItsTypeAndEditorAttribute() {
        var form = new DataFormView { DataObject = new Customer { Name = "Ann", Age = 30, Kind = Kind.Wholesale } };
        // A null label keeps an item showing its field name. Only Pin gets the label PIN.
        form.GeneratePropertyItem += (s, e) => e.Item.LabelText = e.Item.FieldName == "Pin" ? "PIN" : null;
        var native = Connect(form);
        // The item kind follows the property: string gives text, int numeric, bool check box,
        // DateTime date and enum combo box. The password attribute makes Pin a password item, and
        // the getter-only Code becomes a text item.
        Assert.Equal(new[] { typeof(DataFormTextItem), typeof(DataFormNumericItem), typeof(DataFormCheckBoxItem), typeof(DataFormDateItem),
            typeof(DataFormComboBoxItem), typeof(DataFormPasswordItem), typeof(DataFormTextItem) }, form.Items.Select(i => i.GetType()));
        var age = (DataFormNumericItem)form.Items[1];
        // MaxValue comes from the attribute, 120. MinValue stays the numeric editor's default.
        Assert.Equal((120m, (decimal)NumericEdit.MinValueProperty.DefaultValue), (age.MaxValue, age.MinValue));
        var lines = Lines(native);
        // Each field is a line "  Label: <value>" under "form:". A check box shows [ ], a combo
        // box [open], an empty password its placeholder, and a read-only field a suffix. Index 4,
        // the date, is not checked.
        Assert.Equal(new[] { "form:", "  Name: <Ann>", "  Age: <30>", "  IsActive: [ ] " }, lines[..4]);
        Assert.Equal(new[] { "  Kind: <Wholesale> [open]", "  PIN: <4 digits>", "  Code: <C-1> (read-only)" }, lines[5..]);

        // A new DataObject regenerates the seven items with the new values.
        form.DataObject = new Customer { Name = "Bob" };
        Assert.Equal(7, form.Items.Count);
        Assert.Equal("  Name: <Bob>", Lines(native)[1]);
    }

    [Fact]
    public void ItemsFollowANewBindingContextOfTheForm() {
        var item = new DataFormTextItem { FieldName = "Name" };
        // The label binds to Email on the form's binding context, and setting a second context
        // updates it.
        item.SetBinding(DataFormItem.LabelTextProperty, "Email");
        var form = new DataFormView { Items = { item } };
        form.BindingContext = new Contact();
        form.BindingContext = new Contact { Email = "bob@shop.example" };
        Assert.Equal("bob@shop.example", item.LabelText);
    }

    [Fact]
    public void EditedValuesReachTheObjectOnCommitOrAsTypedInInputMode() {
        var customer = new Customer { Name = "Ann", Age = 30 };
        var form = new DataFormView { DataObject = customer };
        var native = Connect(form);
        // In the default mode, edits stay in the form. The object keeps its values while GetValue
        // already returns the edited 41.
        Assert.True(Act(native, "type Name Bob"));
        Assert.True(Act(native, "type Age 41"));
        Assert.True(Act(native, "tap IsActive"));
        Assert.True(Act(native, "pick Kind Wholesale"));
        Assert.Equal(("Ann", 30, false, Kind.Retail), (customer.Name, customer.Age, customer.IsActive, customer.Kind));
        Assert.Equal(41, form.GetValue("Age"));

        // Commit writes the edited fields, and the getter-only Code keeps C-1.
        form.Commit();
        Assert.Equal(("Bob", 41, true, Kind.Wholesale, "C-1"), (customer.Name, customer.Age, customer.IsActive, customer.Kind, customer.Code));

        // In Input mode each typed value reaches the object at once.
        form.CommitMode = CommitMode.Input;
        Assert.True(Act(native, "type Name Cid"));
        Assert.Equal("Cid", customer.Name);
    }

    [Fact]
    public void ValidateShowsAFieldsErrorUnderItUntilTheValueIsValid() {
        var customer = new Customer { Name = "Ann", Age = 30 };
        var form = new DataFormView { DataObject = customer };
        // Adds a rule beside the data annotations: an Age under 18 is an error with its own text.
        form.ValidateProperty += (s, e) => {
            if(e.PropertyName == "Age" && (int)e.NewValue < 18) {
                e.HasError = true;
                e.ErrorText = "Adults only";
            }
        };
        var native = Connect(form);
        // Clearing Name breaks its Required attribute, and Age 12 breaks the handler's rule.
        Act(native, "type Name");
        Act(native, "type Age 12");
        Assert.False(form.Validate());
        var lines = Lines(native);
        // Each error line, marked "!", sits under its field, and the last edited field shows as
        // focused.
        Assert.Equal(new[] { "  Name: <>", "    ! The Name field is required.", "  Age: <12> (focused)", "    ! Adults only" }, lines[1..5]);
        // Commit with errors leaves the object as it was.
        form.Commit();
        Assert.Equal(("Ann", 30), (customer.Name, customer.Age));

        Act(native, "type Name Bob");
        Act(native, "type Age 20");
        // Valid values leave no error line.
        Assert.True(form.Validate());
        Assert.DoesNotContain(Lines(native), l => l.Contains('!'));
    }

    [Fact]
    public void ItemsGivenInXamlShowInTheirGroupsByRowOrderBesideTheGeneratedOnes() {
        // XAML items replace the generated items of the same field, and the other fields are still
        // generated beside them.
        var form = new DataFormView().LoadFromXaml("""
            <dxdf:DataFormView xmlns="http://schemas.microsoft.com/dotnet/2021/maui"
                               xmlns:dxdf="clr-namespace:DevExpress.Maui.DataForm;assembly=DevExpress.Maui.Editors">
                <dxdf:DataFormView.Groups>
                    <dxdf:DataFormGroup GroupName="Contact" HeaderText="How to reach" />
                </dxdf:DataFormView.Groups>
                <dxdf:DataFormTextItem FieldName="Name" LabelText="Full name" />
                <dxdf:DataFormTextItem FieldName="Email" GroupName="Contact" RowOrder="2" HelpText="For the receipts" />
                <dxdf:DataFormTextItem FieldName="Phone" GroupName="Contact" RowOrder="1" />
            </dxdf:DataFormView>
            """);
        form.DataObject = new Contact();
        var native = Connect(form);
        // Name and the generated Age come first, then the group header. Its items follow in
        // RowOrder, Phone (1) before Email (2), with Email's help text on the line below.
        Assert.Equal(new[] { "form:", "  Full name: <Ann>", "  Age: <30>", "  [How to reach]", "  Phone: <555-01>", "  Email: <ann@shop.example>", "    For the receipts" }, Lines(native));

        // Turning generation off leaves only the three XAML items.
        form.IsAutoGenerationEnabled = false;
        Assert.Equal(3, form.Items.Count);
        Assert.DoesNotContain("  Age: <30>", Lines(native));
    }

    [Fact]
    public void AnItemsChangeRedrawsItsFieldAndANewGroupOrRowPlacesItAnew() {
        var form = new DataFormView { DataObject = new Contact() };
        var native = Connect(form);
        // Generated items follow property order: Name, Phone, Email, Age. Changing Phone's label
        // redraws it, and hiding Age drops its line.
        form.Items[1].LabelText = "Tel.";
        form.Items[3].IsVisible = false;
        Assert.Equal(new[] { "form:", "  Name: <Ann>", "  Tel.: <555-01>", "  Email: <ann@shop.example>" }, Lines(native));
        // Moving Name into group Who puts it under its own header, and RowOrder 1 puts Phone after
        // Email.
        form.Items[0].GroupName = "Who";
        form.Items[1].RowOrder = 1;
        Assert.Equal(new[] { "form:", "  [Who]", "  Name: <Ann>", "  Email: <ann@shop.example>", "  Tel.: <555-01>" }, Lines(native));
    }

    [Fact]
    public void ValidateFormErrorsAreShownOnTheirFieldsAndKeepTheObjectOnCommit() {
        var contact = new Contact();
        var form = new DataFormView { DataObject = contact };
        // A form-wide rule: with both Phone and Email empty, the error is set on Phone.
        form.ValidateForm += (s, e) => {
            if(string.IsNullOrEmpty((string)e.Values["Phone"]) && string.IsNullOrEmpty((string)e.Values["Email"]))
                e.Errors["Phone"] = "A phone or an e-mail";
        };
        var native = Connect(form);
        Act(native, "type Phone");
        Act(native, "type Email");
        Act(native, "type Name Bob");
        // Commit with that error writes nothing, not even the valid Name.
        form.Commit();
        Assert.Equal(("Ann", "555-01"), (contact.Name, contact.Phone));
        Assert.Contains("    ! A phone or an e-mail", Lines(native));

        // The e-mail satisfies the rule, so the commit writes Name, the emptied Phone and Email.
        Act(native, "type Email bob@shop.example");
        Assert.True(form.Validate());
        form.Commit();
        Assert.Equal(("Bob", "", "bob@shop.example"), (contact.Name, contact.Phone, contact.Email));
    }

    [Fact]
    public void LostFocusModeCommitsAFieldWhenItsEditorLosesFocus() {
        var contact = new Contact();
        var form = new DataFormView { DataObject = contact, CommitMode = CommitMode.LostFocus };
        var native = Connect(form);
        // In LostFocus mode a typed field waits. Name commits only once typing moves to Phone, and
        // Phone then waits in turn.
        Act(native, "type Name Bob");
        Assert.Equal("Ann", contact.Name);
        Act(native, "type Phone 555-02");
        Assert.Equal(("Bob", "555-01"), (contact.Name, contact.Phone));
    }

    [Fact]
    public void IgnoredDataAnnotationsLetAnyValueThrough() {
        var customer = new Customer { Name = "Ann" };
        // With data annotations ignored, the Required Name accepts an empty value and commits it.
        var form = new DataFormView { DataObject = customer, IgnoreDataAnnotationValidation = true };
        var native = Connect(form);
        Act(native, "type Name");
        Assert.True(form.Validate("Name"));
        form.Commit();
        Assert.Equal("", customer.Name);
    }

    [Fact]
    public void ItemLengthsReadAsStarsNumbersOrDefault() {
        var converter = new DevExpress.Maui.DataForm.Internal.DataFormItemLengthConverter();
        // "2*" reads as two stars and "*" as one star. A plain number reads as a length built from
        // that number alone, and "Default" as the shared Default instance itself.
        Assert.Equal(new DataFormItemLength(2, DataFormItemLengthUnitType.Star), converter.ConvertFromInvariantString("2*"));
        Assert.Equal(DataFormItemLength.Star, converter.ConvertFromInvariantString("*"));
        Assert.Equal(new DataFormItemLength(120), converter.ConvertFromInvariantString("120"));
        Assert.Same(DataFormItemLength.Default, converter.ConvertFromInvariantString("Default"));
    }
}
