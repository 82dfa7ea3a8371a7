namespace Example;

/// <summary>A new good in a DataFormView: its fields come from the good's properties; Save checks and writes them.</summary>
public partial class FormPage : ContentPage {
    readonly Good good = new() { Kind = "Dairy" };

    public FormPage() {
        InitializeComponent();
        form.DataObject = good;
    }

    void OnSave(object sender, EventArgs e) {
        if(!form.Validate()) {
            lblSaved.Text = "Not saved";
            return;
        }
        form.Commit();
        lblSaved.Text = $"Saved: {good.Name}, {good.Kind}, {good.Price:0.00}";
    }
}
