/*
 * Turns items into display text by reading the member named MemberName. The property accessor is
 * cached and rebuilt when the name changes or an item of a different runtime type arrives. Each
 * real change of MemberName raises MemberNameChanged.
 */
using System;
using DevExpress.Maui.Core.Internal;

namespace DevExpress.Maui.Editors.Internal {
    class ItemFormatter {
        DevExpress.Maui.Core.Internal.PropertyAccessor propertyInfo;
        bool needsUpdatePropertyInfo = true;
        string memberName;
        public event EventHandler MemberNameChanged;
        public string MemberName {
            get => memberName;
            set {
                if(object.Equals(memberName, value)) return;
                memberName = value;
                needsUpdatePropertyInfo = true;
                MemberNameChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        public string Format(object item) {
            // A null item gives null, and an empty member name falls back to the item's own
            // ToString.
            if(item == null) return null;
            if(string.IsNullOrEmpty(MemberName))
                return item.ToString();
            return GetMemberValue(item)?.ToString();
        }
        public object GetMemberValue(object obj) {
            if(ShouldUpdatePropertyInfo(obj))
                UpdatePropertyInfo(obj);
            return propertyInfo?.GetValue(obj);
        }
        bool ShouldUpdatePropertyInfo(object obj) {
            if(propertyInfo == null) return true;
            // For example, after formatting a Person, an item of another type forces the accessor
            // to be rebuilt for that type.
            return needsUpdatePropertyInfo || propertyInfo.ObjectType != obj.GetType();
        }
        void UpdatePropertyInfo(object template) {
            // Built from the passed object's runtime type, so the cache matches the most recently
            // formatted item.
            propertyInfo = PropertyAccessor.Create(template.GetType(), MemberName);
            needsUpdatePropertyInfo = false;
        }
    }
}
