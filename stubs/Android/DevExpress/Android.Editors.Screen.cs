// The native editor stand-ins (DevExpress.Android.Editors.EditBase and its text editors) on the host's terminal screen:
// an editor prints its label, its text as it shows it (or the placeholder), the icons it draws and its help or error
// text, and takes the person's actions through its Simulate entry points, so the handler's listeners run.
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Android.Editors {
    public partial class EditBase : global::Android.Stubs.IScreenView {
        public IEnumerable<string> ScreenLines {
            get {
                string text = string.IsNullOrEmpty(DisplayText) ? Placeholder : DisplayText;
                var marks = new List<string>();
                if(!Enabled)
                    marks.Add("(disabled)");
                else if(ReadOnly)
                    marks.Add("(read-only)");
                if(HasFocusInside)
                    marks.Add("(focused)");
                if(StartIconVisible && StartIcon != null)
                    marks.Add("[start icon]");
                if(IsClearIconShown)
                    marks.Add("[clear]");
                marks.AddRange(ExtraIcons);
                if(EndIconVisible && EndIcon != null)
                    marks.Add("[end icon]");
                yield return string.Join(" ", new[] { string.IsNullOrEmpty(LabelText) ? null : $"\"{LabelText}\"", $"<{text}>" }.Concat(marks).Where(s => s != null));
                if(HasError && !string.IsNullOrEmpty(ErrorText))
                    yield return "  ! " + ErrorText;
                else if(!string.IsNullOrEmpty(HelpText))
                    yield return "  " + HelpText;
            }
        }
        protected virtual IEnumerable<string> ExtraIcons => Enumerable.Empty<string>();

        public bool ShowsContent => false;

        /// <summary>"type TEXT", "done", "tap" (in the box), "tap start|end|clear|password" (an icon).</summary>
        public bool Act(string action, string[] words) {
            string word = words.Length > 0 ? words[0].ToLowerInvariant() : null;
            switch(action) {
                case "type" when this is TextEditBase textEdit:
                    return textEdit.SimulateTextInput(string.Join(" ", words));
                case "done" when OnEditActionListener != null:
                    SimulateEditorAction();
                    return true;
                case "tap" when word == null:
                    return SimulateTap();
                case "tap" when word == "start":
                    return SimulateStartIconClick();
                case "tap" when word == "end":
                    return SimulateEndIconClick();
                case "tap" when word == "clear":
                    return SimulateClearIconClick();
                case "tap" when word == "password" && this is PasswordEdit password:
                    return password.SimulatePasswordIconClick();
            }
            return false;
        }
    }

    public partial class PasswordEdit {
        protected override IEnumerable<string> ExtraIcons {
            get {
                if(IsPasswordIconShown)
                    yield return IsPasswordVisible ? "[hide password]" : "[show password]";
            }
        }
    }
}
