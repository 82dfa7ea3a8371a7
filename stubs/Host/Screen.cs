// The phone's screen on a terminal: what the current page shows, read from MAUI's visual tree (an element whose Android
// view is hidden, or inside a hidden one such as a closed popup's content, is left out), and the person's actions on it
// by x:Name (StyleId), carried out through MAUI's own controllers, as the Android handlers do on a touch.
// A native stand-in view that implements Android.Stubs.IScreenView prints and acts for itself (the one place for them).
// The windows open over the page (Android.Stubs.ScreenWindows: dialogs, popups shown by code) follow it, the top one
// last; what has no x:Name is acted on by the text it reads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Stubs;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace Host {
    static class Screen {
        public static Page CurrentPage(Window window) {
            var page = window.Page;
            if(page?.Navigation.ModalStack.LastOrDefault() is Page modal)
                page = modal;
            while(true) {
                var inner = page switch {
                    IPageContainer<Page> container => container.CurrentPage,
                    FlyoutPage flyout => flyout.Detail,
                    _ => null,
                };
                if(inner == null || inner == page)
                    return page;
                page = inner;
            }
        }

        public static List<string> Render(Window window) {
            var lines = new List<string>();
            var page = CurrentPage(window);
            if(page == null)
                return lines;
            bool canGoBack = page.Navigation.NavigationStack.Count > 1 || page.Navigation.ModalStack.Count > 0;
            lines.Add($"== {(canGoBack ? "< " : "")}{page.Title} ==");
            var items = page.ToolbarItems.ToList();
            if(items.Any(i => i.Order != ToolbarItemOrder.Secondary))
                lines.Add("toolbar: " + string.Join(" | ", items.Where(i => i.Order != ToolbarItemOrder.Secondary).Select(Describe)));
            if(items.Any(i => i.Order == ToolbarItemOrder.Secondary))
                lines.Add("menu: " + string.Join(" | ", items.Where(i => i.Order == ToolbarItemOrder.Secondary).Select(Describe)));
            drawn.Clear();
            if(page is ContentPage content)
                Walk(content.Content, "  ", lines);
            else
                foreach(var child in ((IVisualTreeElement)page).GetVisualChildren())
                    Walk(child as Element, "  ", lines);
            foreach(var over in ScreenWindows.Open) {
                var shown = over.ShowsContent ? over.ScreenContent.OfType<Element>().Where(e => !drawn.Contains(e)).ToList() : new List<Element>();
                if(shown.Count == 0)
                    continue;
                lines.Add(over.ScreenLines.First().TrimEnd(':') + " (over the page):");
                foreach(var element in shown)
                    Walk(element, "  ", lines);
            }
            foreach(var dialog in Android.App.AlertDialog.Showing) {
                lines.Add($"alert: {dialog.Title}" + (string.IsNullOrEmpty(dialog.Message) ? "" : $" - {dialog.Message}"));
                lines.AddRange(dialog.Items.Select(i => $"  - {i}"));
                if(dialog.Buttons.Length > 0)
                    lines.Add("  " + string.Join(" ", dialog.Buttons.Select(b => $"[{b}]")));
            }
            return lines;
        }

        /// <summary>The elements drawn on the page: a window that shows one of them is drawn there already.</summary>
        static readonly HashSet<Element> drawn = new();

        /// <summary>An element that draws nothing itself hands its name (CARRY) to the unnamed touch area drawn first inside it (a form item's row).</summary>
        static void Walk(Element element, string indent, List<string> lines, string carry = "") {
            var native = NativeView(element) as Android.Views.View;
            if(element == null || native == null && element is VisualElement { IsVisible: false })
                return;
            drawn.Add(element);
            string name = Name(element);
            // A hidden native view is not drawn (e.g. a popup's placeholder), but its content may be drawn over the page;
            // a hidden list's rows (cells without Android views of their own) are not.
            if(native?.IsShownOnScreen == false) {
                if(element is ListView)
                    return;
                var over = new List<string>();
                foreach(var child in Children(element))
                    Walk(child as Element, indent + "  ", over);
                if(over.Count > 0)
                    lines.Add($"{indent}{name}(over the page):");
                lines.AddRange(over);
                return;
            }
            if(native is IScreenView screenView) {
                lines.AddRange(screenView.ScreenLines.Select((l, i) => i == 0 ? $"{indent}{(name.Length > 0 ? name : carry)}{l}" : $"{indent}{l}"));
                carry = "";
                if(!screenView.ShowsContent)
                    return;
                indent += "  ";
            } else if(Describe(element) is string line) {
                lines.Add(indent + name + line);
                carry = "";
            } else if(name.Length > 0) {
                carry = name;
            }
            if(element is ListView list) {
                int row = 0;
                foreach(var cell in ((ITemplatedItemsView<Cell>)list).TemplatedItems)
                    lines.Add($"{indent}  #{++row}: {CellText(cell)}");
                return;
            }
            foreach(var child in Children(element)) {
                int before = lines.Count;
                Walk(child as Element, indent, lines, carry);
                if(lines.Count > before)
                    carry = "";
            }
        }

        static IEnumerable<object> Children(Element element)
            => (NativeView(element) as IScreenView)?.ScreenContent ?? ((IVisualTreeElement)element).GetVisualChildren();

        static string Name(Element element) => string.IsNullOrEmpty(element.StyleId) ? "" : element.StyleId + " ";

        static object NativeView(Element element) => (element as IElement)?.Handler?.PlatformView;

        static string Describe(ToolbarItem item) => $"{Name(item)}\"{item.Text}\"{(item.IsEnabled ? "" : " (disabled)")}";

        static string Describe(Element element) {
            string disabled = element is VisualElement { IsEnabled: false } ? " (disabled)" : "";
            return element switch {
                Label label => $"\"{label.Text ?? label.FormattedText?.ToString()}\"",
                Button button => $"[{button.Text}]{disabled}",
                ImageButton => $"[image]{disabled}",
                InputView input => $"<{(string.IsNullOrEmpty(input.Text) ? input.Placeholder : input.Text)}>{disabled}",
                Picker picker => $"<{picker.SelectedItem switch { null => "", _ => picker.Items.ElementAtOrDefault(picker.SelectedIndex) }}> of {string.Join(" / ", picker.Items.Take(12))}{(picker.Items.Count > 12 ? " ..." : "")}{disabled}",
                CheckBox box => (box.IsChecked ? "[x]" : "[ ]") + disabled,
                Switch toggle => (toggle.IsToggled ? "(on)" : "(off)") + disabled,
                RadioButton radio => $"({(radio.IsChecked ? "*" : " ")}) {radio.Content}{disabled}",
                ActivityIndicator { IsRunning: true } => "(loading...)",
                ListView => $"list{disabled}",
                ZXing.Net.Maui.Controls.CameraBarcodeReaderView reader => reader.IsDetecting ? "(camera: reading barcodes)" : "(camera)",
                _ => null,
            };
        }

        static string CellText(Cell cell) => cell switch {
            TextCell text => string.Join(" | ", new[] { text.Text, text.Detail }.Where(t => !string.IsNullOrEmpty(t))),
            ViewCell view => string.Join(" | ", Texts(view.View)),
            _ => cell.ToString(),
        };

        static IEnumerable<string> Texts(Element element) {
            var lines = new List<string>();
            Walk(element, "", lines);
            return lines;
        }

        /// <summary>
        /// The named element as the person sees it: null when there is none or it is hidden. A ROW (from 1) picks among
        /// the elements of a name that a list's rows repeat.
        /// </summary>
        public static Element Find(Window window, string name, int row = 0) {
            var page = CurrentPage(window);
            if(page == null)
                return null;
            // XAML gives an x:Name as StyleId.
            var named = Elements(page).Where(e => e.StyleId == name).Distinct().ToList();
            var element = page.ToolbarItems.FirstOrDefault(i => i.StyleId == name || string.IsNullOrEmpty(i.StyleId) && i.Text == name) ?? (named.Count > 1 && row > 0 ? named.ElementAtOrDefault(row - 1) : named.FirstOrDefault());
            return element != null && IsShown(element) ? element : null;
        }

        /// <summary>The elements in the windows that show over the page (the top one first), then those of the page, hidden ones too.</summary>
        static IEnumerable<Element> Elements(Page page)
            => ScreenWindows.Open.Where(w => w.ShowsContent).Reverse().SelectMany(w => w.ScreenContent.OfType<Element>()).Append(page).SelectMany(Descendants);

        /// <summary>
        /// For what has no x:Name: the action on the shown thing that reads TEXT (a list's row, a button, a calendar's date),
        /// in the windows over the page (the top one first), then on the page; null when nothing reads it.
        /// </summary>
        public static Func<bool> TextAction(Window window, string action, string text) {
            var page = CurrentPage(window);
            if(page == null)
                return null;
            return Elements(page).Where(IsShown).Select(e => (NativeView(e) as IScreenView)?.TextAction(action, text)).FirstOrDefault(a => a != null);
        }

        /// <summary>The element and its descendants as the screen walks them.</summary>
        static IEnumerable<Element> Descendants(Element element)
            => Children(element).OfType<Element>().SelectMany(Descendants).Prepend(element);

        /// <summary>Shown when its Android view and the views it is inside are visible; for an element without one, when MAUI shows it.</summary>
        static bool IsShown(Element element) {
            if(element is ToolbarItem)
                return true;
            for(var e = element; e != null; e = e.Parent) {
                if(e != element && NativeView(e) is IScreenView { ShowsContent: false })
                    return false;
                if(NativeView(e) is Android.Views.View native)
                    return native.IsShownOnScreen;
                if(e is VisualElement { IsVisible: false })
                    return false;
            }
            return true;
        }

        /// <summary>The camera barcode reader on the current page (the stand-in's SimulateDetected plays what it reads), or null.</summary>
        public static ZXing.Net.Maui.Controls.CameraBarcodeReaderView Camera(Window window)
            => CurrentPage(window) is Page page ? page.GetVisualTreeDescendants().OfType<ZXing.Net.Maui.Controls.CameraBarcodeReaderView>().FirstOrDefault(IsShown) : null;

        static VisualElement focused;

        /// <summary>Carries out the action on the element; returns what went wrong, or null.</summary>
        public static string Act(Element element, string action, string[] words) {
            string name = element.StyleId;
            if(NativeView(element) is IScreenView native)
                return native.Act(action, words) ? null : $"{name} has no '{action}' with '{string.Join(" ", words)}'";
            if(element is VisualElement { IsEnabled: false } || element is MenuItem { IsEnabled: false })
                return $"{name} is disabled";
            string text = string.Join(" ", words);
            switch(action, element) {
                case ("tap", MenuItem item):
                    ((IMenuItemController)item).Activate();
                    return null;
                case ("tap", IButton button):
                    button.Pressed();
                    button.Released();
                    button.Clicked();
                    return null;
                case ("tap", CheckBox box):
                    box.IsChecked = !box.IsChecked;
                    return null;
                case ("tap", Switch toggle):
                    toggle.IsToggled = !toggle.IsToggled;
                    return null;
                case ("tap", RadioButton radio):
                    radio.IsChecked = true;
                    return null;
                case ("tap", ListView list):
                    var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                    if(!int.TryParse(text, out int row) || row < 1 || row > cells.Count)
                        return $"tap {name} ROW: a row number from 1 to {cells.Count}";
                    list.NotifyRowTapped(row - 1, cells[row - 1]);
                    return null;
                case ("tap", View view) when view.GestureRecognizers.OfType<TapGestureRecognizer>().Any():
                    var sendTapped = typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.NonPublic | BindingFlags.Instance);
                    foreach(var recognizer in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                        sendTapped.Invoke(recognizer, new object[] { view, null });
                    return null;
                case ("scan", ZXing.Net.Maui.Controls.CameraBarcodeReaderView reader):
                    return reader.SimulateDetected(text) ? null : "the camera is not reading";
                case ("type", InputView input):
                    Focus(input);
                    ((ITextInput)input).Text = text;
                    return null;
                case ("done", IEntry entry):
                    entry.Completed();
                    return null;
                case ("done", IEditor editor):
                    editor.Completed();
                    return null;
                case ("done", ISearchBar search):
                    search.SearchButtonPressed();
                    return null;
                case ("pick", Picker picker):
                    int index = picker.Items.ToList().FindIndex(i => string.Equals(i, text, StringComparison.OrdinalIgnoreCase));
                    if(index < 0)
                        return $"{name} has no item '{text}'";
                    Focus(picker);
                    if(picker.IsFocused)
                        picker.SelectedIndex = index;
                    Focus(null);
                    return null;
            }
            // Any other Android view takes a tap as a touch: its touch listener, else its click listener.
            if(action == "tap" && NativeView(element) is Android.Views.View touched && ScreenElements.Touch(touched))
                return null;
            // A view made of parts (a form or filter item) hands the action to its part named by the first word, else the
            // finger lands on the first of its parts that takes it (a form item's row, a filter item's list or chips).
            var parts = Descendants(element).Skip(1).Where(e => e is not VisualElement { InputTransparent: true } && IsShown(e)).ToList();
            if(words.Length > 0 && parts.FirstOrDefault(e => e.StyleId == words[0]) is Element part)
                return Act(part, action, words.Skip(1).ToArray());
            if(parts.Any(e => NativeView(e) is IScreenView view && view.Act(action, words)))
                return null;
            return $"{name} takes no '{action}'";
        }

        /// <summary>Moves the input focus as a touch on a field does: the field that had it loses it.</summary>
        static void Focus(VisualElement element) {
            if(focused == element)
                return;
            if(focused != null)
                ((IView)focused).IsFocused = false;
            focused = element;
            if(element != null)
                ((IView)element).IsFocused = true;
        }
    }
}
