/*
 * Passes field-level commands from the MAUI data form to the native Android DataFormView, which is
 * held only through a weak reference. Commands name a field. GetPathForProperty turns that name
 * into every (group index, position in group) pair whose item has the field. Each pair is then
 * reset, validated, committed, invalidated or read on the native view. Group-level calls translate
 * a group name to its index through the data source.
 */
using System;
using System.Collections.Generic;
using DevExpress.Maui.Core.Android.Internal;
using Microsoft.Maui.Controls.Platform;
using XFView = Microsoft.Maui.Controls.View;
using NativeView = Android.Views.View;
using XFApplication = Microsoft.Maui.Controls.Application;
using NativeDataFormView = DevExpress.Android.Editors.DataFormView;
using Microsoft.Maui.Graphics;
using DevExpress.Android.Editors;
using Size = Microsoft.Maui.Graphics.Size;

namespace DevExpress.Maui.DataForm.Internal {
    class DataFormNativeBridge : INativeDataForm {
        /// <summary>
        /// The weak reference does not keep the native view alive. The DataFormView property yields
        /// null once the view has been collected.
        /// </summary>
        readonly WeakReference<NativeDataFormView> dataFormViewWeak;
        readonly DataFormDataSource dataSource;

        NativeDataFormView DataFormView => dataFormViewWeak.TryGetTarget(out NativeDataFormView value) ? value : null;

        public DataFormNativeBridge(WeakReference<NativeDataFormView> dataFormView, DataFormDataSource dataSource) {
            this.dataFormViewWeak = dataFormView;
            this.dataSource = dataSource;
        }

        /// <summary>
        /// Stored here only; nothing in this class reads them.
        /// </summary>
        CommitMode INativeDataForm.CommitMode { get; set; }
        CommitMode INativeDataForm.ValidationMode { get; set; }

        /// <summary>
        /// The editor id is the item's position in its group's list. A field placed in several
        /// groups or positions gives several pairs, and an unknown field gives an empty list. If a
        /// group's item list is null, the search stops and returns the pairs found so far.
        /// </summary>
        List<(int groupId, int editorId)> GetPathForProperty(string propertyName) {
            var result = new List<(int groupId, int editorId)>();
            foreach (var group in dataSource.GetGroups()) {
                var groupItems = dataSource.GetGroupItems(group.GroupName);
                if(groupItems == null)
                    return result;
                var groupIndex = dataSource.GetGroupIndex(group.GroupName);
                for (int j = 0; j < groupItems.Count; j++) {
                    if(groupItems[j].FieldName == propertyName) {
                        result.Add((groupIndex, j));
                    }
                }
            }
            return result;
        }

        void INativeDataForm.ResetValue(string propertyName) {
            foreach (var item in GetPathForProperty(propertyName)) {
                DataFormView.ResetEditorValue(item.groupId, item.editorId);
            }
        }
        bool INativeDataForm.Validate(string propertyName) {
            var result = true;
            foreach (var item in GetPathForProperty(propertyName)) {
                // The && stops at the first failure, so later editors of the field are not
                // validated. With no matching editors the result is true.
                result = result && DataFormView.Validate(item.groupId, item.editorId);
            }
            return result;
        }
        bool INativeDataForm.Validate() {
            return DataFormView.Validate();
        }
        void INativeDataForm.Commit(string propertyName) {
            foreach (var item in GetPathForProperty(propertyName)) {
                DataFormView.Commit(item.groupId, item.editorId);
            }
        }
        void INativeDataForm.Commit() {
            DataFormView.Commit();
        }

        void INativeDataForm.UpdateBackground(Color color) {
            DataFormView.SetBackgroundColor(color.ToAndroidColor());
        }

        void INativeDataForm.UpdateGroup(string groupName) {
            int groupIndex = dataSource.GetGroupIndex(groupName);
            DataFormView.InvalidateGroup(groupIndex);
        }
        void INativeDataForm.UpdateAllGroups() {
            // A null group list updates nothing.
            for (int i = 0; i < (dataSource.GetGroups()?.Count ?? 0) ; i++) {
                DataFormView?.InvalidateGroup(i);
            }
        }
        void INativeDataForm.UpdateAllEditors() {
            foreach (var group in dataSource.GetGroups()) {
                int groupIndex = dataSource.GetGroupIndex(group.GroupName);
                // Invalidates every editor, each addressed by its index within its group.
                for (int j = 0; j < dataSource.GetGroupSize(group.GroupName); j++) {
                    DataFormView.InvalidateEditor(groupIndex, j);
                }
            }
        }
        void INativeDataForm.ViewsStructureChanged() {
            DataFormView?.GroupsStructureChanged();
        }
        void INativeDataForm.ViewsStructureChanged(string groupName) {
            int groupIndex = dataSource.GetGroupIndex(groupName);
            DataFormView.GroupStructureChanged(groupIndex);
        }
        void INativeDataForm.UpdateEditor(string propertyName) {
            foreach (var item in GetPathForProperty(propertyName)) {
                DataFormView.InvalidateEditor(item.groupId, item.editorId);
            }
        }
        object INativeDataForm.GetValue(string propertyName) {
            var paths = GetPathForProperty(propertyName);
            if (paths.Count == 0)
                return null;
            // Only the first matching editor's value is read. When the conversion throws, null is
            // returned.
            var path = paths[0];
            var value = DataFormView?.GetEditorValue(path.groupId, path.editorId);
            var item = dataSource?.GetItem(path.groupId, path.editorId);
            try {
                return ValueConverter.ConvertFromNative(item.GetActualPropertyType(), value);
            } catch { }
            return null;
        }
    }
}
