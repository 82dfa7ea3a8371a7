// Stand-in for the vendor's native data form (DevExpress.Android.Editors.DataFormView) and the protocol types it works
// with: its data provider (DXDataFormDataProvider), the editor items that bring their own views (DXDataFormEditorItem,
// EditorErrorProvider), an editor's description (DataFormEditorInfo and its enums and lengths), the validation results,
// AsyncImageInfo. It is compiled into 002's assembly, beside the ExpanderInfo (a group's settings) that 002 binds.
// The form asks its provider for the groups and each group's editor descriptions, asks its editor item factory for the
// item of every editor and lays out the items' views group by group, each with its label and, below it, its error or
// help text. Reset, validation and commit go to the items; Validate() and Commit() first hand all values to the
// provider's form-level check and show its errors on the fields it names (Commit() writes nothing while there are any).
//
// On the host's screen: the group headers, every visible editor as its label and the editor's own lines, then its error
// or help text; "type NAME FIELD TEXT", "done NAME FIELD", "tap NAME FIELD [...]", "pick NAME FIELD ITEM" act on the
// editor of FIELD (its field name or label) as on that editor by itself.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using DevExpress.Android.Editors.DataForm;
using DevExpress.Android.Editors.DataForm.Protocols;

namespace DevExpress.Android.Editors.DataForm.Protocols {
    public enum DXDataFormEditorType { Text, Numeric, Password, Switch, Mask, MultilineText, Date, Time, Picker, AutoComplete, Checkbox, Custom }
    public enum DXLabelPosition { Left, Top }
    public enum DXHorizontalAlignment { Start, Center, End, Fill }

    /// <summary>A label's or editor's width: a share of the row (star) or pixels, within a minimum and maximum in pixels.</summary>
    public class DataFormLengthInfo : Java.Lang.Object {
        public DataFormLengthInfo(float value, bool isStar, float minValue, float maxValue) {
            Value = value;
            IsStar = isStar;
            MinValue = minValue;
            MaxValue = maxValue;
        }
        public float Value { get; }
        public bool IsStar { get; }
        public float MinValue { get; }
        public float MaxValue { get; }
    }

    /// <summary>What the form draws of one editor: its place, label, bottom text and their looks.</summary>
    public class DataFormEditorInfo : Java.Lang.Object {
        public DataFormEditorInfo(string id) { Id = id; }
        public string Id { get; }
        public string FieldName { get; set; }
        public DXDataFormEditorType Type { get; set; }
        public bool Visible { get; set; } = true;
        public int RowIndex { get; set; }
        public int RowItemIndex { get; set; }
        public int RowSpan { get; set; } = 1;
        public string LabelText { get; set; }
        public bool LabelVisible { get; set; } = true;
        public AsyncImageInfo LabelIconInfo { get; set; }
        public string HelpText { get; set; }
        public int BackgroundColor { get; set; }
        public DXLabelPosition LabelPosition { get; set; }
        public DXHorizontalAlignment LabelHorizontalAlignment { get; set; }
        public DXHorizontalAlignment EditorHorizontalAlignment { get; set; }
        public bool ReserveBottomTextLine { get; set; }
        public DataFormLengthInfo LabelWidth { get; set; }
        public DataFormLengthInfo EditorWidth { get; set; }
        public Model.Thickness Padding { get; private set; }
        public void SetPadding(int left, int top, int right, int bottom) { Padding = new Model.Thickness(left, top, right, bottom); }
        public int LabelIndent { get; set; }
        public Typeface LabelTextTypeface { get; set; }
        public float LabelTextSize { get; set; }
        public Typeface BottomTextTypeface { get; set; }
        public float BottomTextSize { get; set; }
        public int LabelFontColor { get; set; }
        public int ErrorFontColor { get; set; }
        public int HelperFontColor { get; set; }
    }

    /// <summary>An image that arrives after the editor is described (a label icon).</summary>
    public class AsyncImageInfo : Java.Lang.Object {
        public Drawable Image { get; private set; }
        public void SetImage(Drawable image) { Image = image; }
    }

    public class DataFormValueValidationError : Java.Lang.Object {
        public DataFormValueValidationError(bool hasError, string errorText) {
            HasError = hasError;
            ErrorText = errorText;
        }
        public bool HasError { get; }
        public string ErrorText { get; }
    }

    /// <summary>The form-level check's errors by field name.</summary>
    public class DataFormValuesValidationErrors : Java.Lang.Object {
        public DataFormValuesValidationErrors(IReadOnlyDictionary<string, string> errors) {
            Errors = errors ?? new Dictionary<string, string>();
        }
        public IReadOnlyDictionary<string, string> Errors { get; }
        public bool HasErrors => Errors.Count > 0;
    }
}

namespace DevExpress.Android.Editors.DataForm {
    /// <summary>What the native form asks of the app: the groups, the editors of a group, their picker lists and checks.</summary>
    public abstract class DXDataFormDataProvider : Java.Lang.Object {
        public abstract IList<ExpanderInfo> Groups { get; }
        public abstract ExpanderInfo GetGroup(int groupId);
        public abstract IList<DataFormEditorInfo> GetEditors(int groupIndex);
        public abstract DataFormEditorInfo GetEditor(int groupId, int editorId);
        public abstract bool IsLastElementInLine(int groupId, int editorId);
        public abstract IList<Java.Lang.Object> GetPickerDataSource(int groupId, int editorId);
        public abstract bool IsSourceUpdated(int groupId, int editorId);
        public abstract void PostValue(Java.Lang.Object newValue, int groupId, int editorId);
        public abstract DataFormValueValidationError Validate(Java.Lang.Object value, int groupId, int editorId);
        public abstract DataFormValueValidationError PreValidate(Java.Lang.Object value, int groupId, int editorId);
        public abstract DataFormValueValidationError PostValidate(int groupId, int editorId);
        public abstract DataFormValuesValidationErrors ValidateValues(IDictionary<string, Java.Lang.Object> newValues);
    }
}

namespace DevExpress.Android.Editors {
    /// <summary>The error text the form shows under an editor.</summary>
    public class EditorErrorProvider : Java.Lang.Object {
        public bool HasError { get; private set; }
        public string ErrorText { get; private set; }
        public void UpdateError(bool hasError, string errorText) {
            HasError = hasError;
            ErrorText = errorText;
        }
    }

    /// <summary>An editor of the form that brings its own view and commits, checks and resets its value itself.</summary>
    public abstract class DXDataFormEditorItem : Java.Lang.Object {
        protected DXDataFormEditorItem(View editorView) { EditorView = editorView; }
        public View EditorView { get; protected set; }
        public EditorErrorProvider EditorErrorProvider { get; } = new EditorErrorProvider();
        public abstract bool CommitEditorValue();
        public abstract bool ValidateEditorValue();
        public abstract void ResetEditorValue();
        public abstract Java.Lang.Object EditorWrappedValue { get; }
    }

    /// <summary>Gives the form the editor item of an editor it lays out.</summary>
    public interface IDXDataFormEditorItemFactory {
        DXDataFormEditorItem CreateEditorItem(int groupId, int editorId);
    }

    public class DataFormView : ViewGroup, global::Android.Stubs.IScreenView {
        sealed class Row {
            public int Group, Editor;
            public DataFormEditorInfo Info;
            public DXDataFormEditorItem Item;
        }

        readonly List<ExpanderInfo> groups = new List<ExpanderInfo>();
        readonly List<Row> rows = new List<Row>();
        DXDataFormDataProvider dataProvider;

        public DataFormView(Context context) : base(context) { }

        public IDXDataFormEditorItemFactory EditorItemFactory { get; set; }
        /// <summary>A new provider lays the form out anew.</summary>
        public DXDataFormDataProvider DataProvider {
            get => dataProvider;
            set {
                dataProvider = value;
                GroupsStructureChanged();
            }
        }

        /// <summary>Drops every editor item and lays out the provider's groups and editors anew.</summary>
        public void GroupsStructureChanged() {
            Clear(rows.ToList());
            groups.Clear();
            if(DataProvider == null || EditorItemFactory == null)
                return;
            groups.AddRange(DataProvider.Groups);
            for(int group = 0; group < groups.Count; group++)
                rows.AddRange(CreateRows(group));
        }
        /// <summary>Lays out the editors of one group anew, in its place.</summary>
        public void GroupStructureChanged(int group) {
            if(DataProvider == null || EditorItemFactory == null || group < 0 || group >= groups.Count)
                return;
            int index = rows.FindIndex(r => r.Group >= group);
            Clear(rows.Where(r => r.Group == group).ToList());
            groups[group] = DataProvider.GetGroup(group);
            rows.InsertRange(index < 0 ? rows.Count : Math.Min(index, rows.Count), CreateRows(group));
        }
        void Clear(List<Row> dropped) {
            foreach(var row in dropped) {
                rows.Remove(row);
                row.Item?.Dispose();
            }
            RemoveAllViews();
            foreach(var row in rows.Where(r => r.Item?.EditorView != null))
                AddView(row.Item.EditorView);
        }
        /// <summary>A picker's list is brought up to date before its editor item is made, so the editor starts with it.</summary>
        List<Row> CreateRows(int group) {
            var created = new List<Row>();
            var infos = DataProvider.GetEditors(group);
            for(int editor = 0; editor < infos.Count; editor++) {
                if(infos[editor].Type == DXDataFormEditorType.Picker)
                    DataProvider.IsSourceUpdated(group, editor);
                var item = EditorItemFactory.CreateEditorItem(group, editor);
                item.ResetEditorValue();
                if(item.EditorView != null) {
                    item.EditorView.Visibility = infos[editor].Visible ? ViewStates.Visible : ViewStates.Gone;
                    AddView(item.EditorView);
                }
                created.Add(new Row { Group = group, Editor = editor, Info = infos[editor], Item = item });
            }
            return created;
        }

        Row Find(int group, int editor) => rows.FirstOrDefault(r => r.Group == group && r.Editor == editor);
        IEnumerable<Row> VisibleRows => rows.Where(r => r.Info.Visible).ToList();

        public void InvalidateGroup(int group) {
            if(DataProvider != null && group >= 0 && group < groups.Count)
                groups[group] = DataProvider.GetGroup(group);
        }
        public void InvalidateEditor(int group, int editor) {
            if(Find(group, editor) is not Row row || DataProvider == null)
                return;
            row.Info = DataProvider.GetEditor(group, editor);
            if(row.Item.EditorView != null)
                row.Item.EditorView.Visibility = row.Info.Visible ? ViewStates.Visible : ViewStates.Gone;
        }
        public void ResetEditorValue(int group, int editor) => Find(group, editor)?.Item.ResetEditorValue();
        public Java.Lang.Object GetEditorValue(int group, int editor) => Find(group, editor)?.Item.EditorWrappedValue;
        public bool Validate(int group, int editor) => Find(group, editor)?.Item.ValidateEditorValue() ?? true;
        public void Commit(int group, int editor) => Find(group, editor)?.Item.CommitEditorValue();

        /// <summary>Checks every visible editor, then all values together; true when nothing failed.</summary>
        public bool Validate() {
            bool valid = true;
            foreach(var row in VisibleRows)
                valid &= row.Item.ValidateEditorValue();
            return ValidateValues() && valid;
        }
        /// <summary>Commits every visible editor unless the check of all values together fails.</summary>
        public void Commit() {
            if(!ValidateValues())
                return;
            foreach(var row in VisibleRows)
                row.Item.CommitEditorValue();
        }
        bool ValidateValues() {
            if(DataProvider == null)
                return true;
            var values = new Dictionary<string, Java.Lang.Object>();
            foreach(var row in VisibleRows.Where(r => !string.IsNullOrEmpty(r.Info.FieldName)))
                values[row.Info.FieldName] = row.Item.EditorWrappedValue;
            var result = DataProvider.ValidateValues(values);
            foreach(var row in VisibleRows)
                if(row.Info.FieldName != null && result.Errors.TryGetValue(row.Info.FieldName, out string error))
                    row.Item.EditorErrorProvider.UpdateError(true, error);
            return !result.HasErrors;
        }

        static global::Android.Stubs.IScreenView ScreenViewOf(View view) => view switch {
            global::Android.Stubs.IScreenView screen => screen,
            ViewGroup { ChildCount: > 0 } group => ScreenViewOf(group.GetChildAt(0)),
            _ => null,
        };

        public IEnumerable<string> ScreenLines {
            get {
                yield return Enabled ? "form:" : "form: (disabled)";
                for(int group = 0; group < groups.Count; group++) {
                    if(groups[group].HeaderVisible)
                        yield return $"  [{groups[group].HeaderText}]{(groups[group].Collapsed ? " (collapsed)" : "")}";
                    if(groups[group].Collapsed)
                        continue;
                    foreach(var row in VisibleRows.Where(r => r.Group == group)) {
                        var lines = ScreenViewOf(row.Item.EditorView)?.ScreenLines.ToList() ?? new List<string> { "(view)" };
                        string label = row.Info.LabelVisible && !string.IsNullOrEmpty(row.Info.LabelText) ? row.Info.LabelText + ": " : "";
                        yield return "  " + label + lines[0];
                        foreach(var line in lines.Skip(1))
                            yield return "    " + line;
                        if(row.Item.EditorErrorProvider.HasError)
                            yield return "    ! " + row.Item.EditorErrorProvider.ErrorText;
                        else if(!string.IsNullOrEmpty(row.Info.HelpText))
                            yield return "    " + row.Info.HelpText;
                    }
                }
            }
        }
        public bool ShowsContent => false;
        /// <summary>The first word names the field (its field name or label); the rest goes to that field's editor.</summary>
        public bool Act(string action, string[] words) {
            if(words.Length == 0)
                return false;
            var row = VisibleRows.FirstOrDefault(r => string.Equals(r.Info.FieldName, words[0], StringComparison.OrdinalIgnoreCase))
                ?? VisibleRows.FirstOrDefault(r => string.Equals(r.Info.LabelText, words[0], StringComparison.OrdinalIgnoreCase));
            return row != null && ScreenViewOf(row.Item.EditorView) is global::Android.Stubs.IScreenView editor && editor.Act(action, words[1..]);
        }
    }
}
