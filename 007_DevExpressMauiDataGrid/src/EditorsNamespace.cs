// DataGridView.EventArgs.cs and DataGridView.Legacy-EventArgs.cs import DevExpress.Maui.Editors but use none of its
// types. The grid does not reference the Editors assembly; this empty declaration keeps those imports resolvable.
namespace DevExpress.Maui.Editors { }
