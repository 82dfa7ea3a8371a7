/*
 * Tests the text, password and multiline editors against their native Android editors, and holds
 * the Host that all the test classes use. Each test connects a MAUI editor to a handler over
 * Host.Context. It then drives the native view with simulated typing, editor actions and icon
 * clicks, or sets MAUI properties and reads them back natively. Host builds one MAUI app lazily
 * with a dispatcher that runs work at once, so every effect is visible when the simulated call
 * returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Maui.Editors;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Hosting;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Hosting;
using Microsoft.Maui.Platform;
using Android.Views.InputMethods;
using Native = DevExpress.Android.Editors;

namespace DevExpress.Maui.Editors.Tests;

public class EditorsTests {
    /// <summary>
    /// Builds the handler over the shared context and returns the native view cast to TNative.
    /// </summary>
    static TNative Connect<TNative>(View editor) => (TNative)(object)editor.ToHandler(Host.Context).PlatformView;

    [Fact]
    public void TextEditTakesTypingDoneKeyAndEndIconFromItsNativeEditor() {
        var edit = new TextEdit { LabelText = "Barcode", Keyboard = Keyboard.Numeric };
        var native = Connect<Native.TextEdit>(edit);
        int completed = 0, endIcon = 0, changed = 0;
        edit.Completed += (s, e) => completed++;
        edit.EndIconClicked += (s, e) => endIcon++;
        edit.TextChanged += (s, e) => changed++;
        // Masking with MaskClass keeps only the input class bits, so Keyboard.Numeric is checked
        // as ClassNumber whatever variation flags are also set.
        Assert.Equal(("Barcode", global::Android.Text.InputTypes.ClassNumber), (native.LabelText, native.InputType & global::Android.Text.InputTypes.MaskClass));

        // The whole typed string counts as one change: TextChanged fires once, and the editor
        // takes focus.
        native.SimulateTextInput("4600123");
        Assert.Equal(("4600123", "4600123", 1), (edit.Text, edit.DisplayText, changed));
        Assert.True(edit.IsFocused);
        // The done key raises Completed; the end icon click reports that it was handled.
        native.SimulateEditorAction();
        Assert.True(native.SimulateEndIconClick());
        Assert.Equal((1, 1), (completed, endIcon));

        // Text set from MAUI also reaches the native editor.
        edit.Text = string.Empty;
        Assert.Equal(string.Empty, native.Text);
    }

    [Fact]
    public void PasswordEditHidesTypedPasswordAndCompletesOnDone() {
        var edit = new PasswordEdit { PasswordIconVisibility = Core.IconVisibility.Always, AutofillContentType = PasswordAutofillContentType.Password };
        var native = Connect<Native.PasswordEdit>(edit);
        int completed = 0;
        edit.Completed += (s, e) => completed++;

        native.SimulateTextInput("1234");
        // The native view shows one bullet per typed character while Text keeps the real value;
        // the password icon click then reveals it.
        Assert.Equal(("1234", "\u2022\u2022\u2022\u2022"), (edit.Text, native.DisplayText));
        Assert.True(native.SimulatePasswordIconClick());
        Assert.Equal("1234", native.DisplayText);
        native.SimulateEditorAction();
        Assert.Equal(1, completed);
        // The Password autofill type reaches the native view as the hint password.
        Assert.Equal((Native.DXIconVisibility.Always, "password"), (native.PasswordIconVisibility, native.AutofillHints[0]));
    }

    [Fact]
    public void FocusTakesTheNativeFocusAndOpensTheKeyboardUnlessReadOnly() {
        var edit = new TextEdit();
        var native = Connect<Native.TextEdit>(edit);
        var keyboard = (InputMethodManager)native.Context.GetSystemService(global::Android.Content.Context.InputMethodService);
        Assert.True(edit.Focus());
        // Focus moves into the native editor's internal editor, and the input method manager then
        // serves that view, so the keyboard is attached to it.
        Assert.Equal((true, true, native.InternalEditor), (edit.IsFocused, native.HasFocusInside, keyboard.ServedView));
        edit.Unfocus();
        Assert.False(edit.IsFocused);

        var readOnly = new TextEdit { IsReadOnly = true };
        var readOnlyNative = Connect<Native.TextEdit>(readOnly);
        // A read-only editor still takes focus, but the keyboard is not attached to it and typed
        // input is refused.
        Assert.True(readOnly.Focus());
        Assert.NotEqual(readOnlyNative.InternalEditor, keyboard.ServedView);
        Assert.False(readOnlyNative.SimulateTextInput("1"));

        // A disconnected handler no longer hears its old native view's focus.
        edit.Handler.DisconnectHandler();
        native.RequestFocus();
        Assert.False(edit.IsFocused);
    }

    [Fact]
    public void IconListenersFollowHandlersAndCommands() {
        var edit = new TextEdit();
        var native = Connect<Native.TextEdit>(edit);
        // With neither a handler nor a command, the end icon click is not handled.
        Assert.False(native.SimulateEndIconClick());
        object parameter = null;
        edit.EndIconCommandParameter = "scan";
        edit.EndIconCommand = new Command(p => parameter = p);
        // Once a command is set, the click runs it with EndIconCommandParameter.
        Assert.True(native.SimulateEndIconClick());
        Assert.Equal("scan", parameter);
    }

    [Fact]
    public void ClearIconClearsTextUnlessItsHandlerHandlesTheTap() {
        var edit = new TextEdit { Text = "abc", ClearIconVisibility = Core.IconVisibility.Always };
        var native = Connect<Native.TextEdit>(edit);
        HandledEventHandler keep = (s, e) => e.Handled = true;
        edit.ClearIconClicked += keep;
        // The handler marks the click handled, so the default clearing is skipped.
        native.SimulateClearIconClick();
        Assert.Equal("abc", edit.Text);
        edit.ClearIconClicked -= keep;
        // With the handler removed, the click clears the text to empty.
        native.SimulateClearIconClick();
        Assert.Equal(string.Empty, edit.Text);
    }

    [Fact]
    public void DoneRunsReturnCommandAndNextMovesFocusToTheFollowingEditor() {
        var first = new TextEdit { ReturnType = ReturnType.Next };
        var second = new TextEdit();
        int returned = 0;
        first.ReturnCommand = new Command(() => returned++);
        var root = new global::Android.Views.ViewGroup(global::Android.App.Application.Context);
        // Both native editors share one parent, so the Next action has a following editor to move
        // focus to.
        root.AddView(Connect<Native.TextEdit>(first));
        root.AddView(Connect<Native.TextEdit>(second));
        var firstNative = (Native.TextEdit)root.GetChildAt(0);
        Assert.Equal(ImeAction.Next, firstNative.ImeActionOptions);

        firstNative.SimulateTextInput("1");
        // The editor action runs ReturnCommand once and, for ReturnType.Next, moves focus from the
        // first editor to the second.
        Assert.True(firstNative.SimulateEditorAction());
        Assert.Equal((1, false, true), (returned, first.IsFocused, second.IsFocused));
    }

    [Fact]
    public void CharacterLimitCasingAndDisplayFormatShapeTheText() {
        var edit = new TextEdit { MaxCharacterCount = 3, MaxCharacterCountOverflowMode = OverflowMode.LimitInput, CharacterCasing = CharacterCasing.Upper };
        var native = Connect<Native.TextEdit>(edit);
        // LimitInput cuts the six typed characters to the first three, and Upper casing turns abc
        // into ABC.
        native.SimulateTextInput("abcdef");
        Assert.Equal("ABC", edit.Text);

        var weight = new TextEdit { Text = "5", DisplayFormat = "{0} kg" };
        Connect<Native.TextEdit>(weight);
        // DisplayFormat works as a composite format: {0} takes the text 5 and gives 5 kg, while
        // Text stays 5.
        Assert.Equal("5 kg", weight.DisplayText);
    }

    [Fact]
    public void SelectionFlowsBothWays() {
        var edit = new TextEdit { Text = "12345" };
        var native = Connect<Native.TextEdit>(edit);
        // The native selection from 1 to 3 arrives as start 1 and length 2 (end minus start), with
        // the cursor at the start.
        native.SetSelection(1, 3);
        Assert.Equal((1, 1, 2), (edit.CursorPosition, edit.SelectionStart, edit.SelectionLength));
        edit.SelectAll();
        // SelectAll on the five-character text selects the native range 0 to 5.
        Assert.Equal((0, 5), (native.SelectionStart, native.SelectionEnd));
    }

    [Fact]
    public void AppearanceTakesThemeDefaultsUnlessSet() {
        var edit = new TextEdit { FocusedLabelColor = Colors.DarkOrange, BoxMode = BoxMode.Filled };
        var native = Connect<Native.TextEdit>(edit);
        // Only FocusedLabelColor and BoxMode are set. The box height, border, text and box colours
        // and clear icon visibility come from the theme, and colours arrive as packed ARGB ints.
        Assert.Equal((56f, 1f), (native.MinBoxHeight, native.BorderThickness));
        Assert.Equal(unchecked((int)0xFF1C1B1F), native.TextColor);
        Assert.Equal(unchecked((int)0xFFFF8C00), native.FocusedLabelColor);
        Assert.Equal(unchecked((int)0xFFE7E0EC), native.BoxBackgroundColor);
        Assert.Equal(Native.DXIconVisibility.WhileFocused, native.ClearIconVisibility);
    }

    [Fact]
    public void MultilineReturnKeyAddsALineInsteadOfCompleting() {
        var edit = new MultilineEdit();
        var native = Connect<Native.MultilineEdit>(edit);
        int completed = 0;
        edit.Completed += (s, e) => completed++;
        // A multiline editor has no IME action, so the return key is not consumed as an action and
        // Completed is not raised.
        Assert.Equal(ImeAction.None, native.ImeActionOptions);
        Assert.False(native.SimulateEditorAction());
        Assert.Equal(0, completed);
    }
}

/// <summary>
/// An empty application type used by UseMauiApp and as the app that holds the pages Show builds.
/// </summary>
class TestApp : Application { }

/// <summary>One MAUI app for the tests, with a dispatcher that runs work at once.</summary>
static class Host {
    /// <summary>
    /// Built once on first use and shared by every test; Lazy's default thread-safety mode keeps
    /// concurrent first calls from building it twice.
    /// </summary>
    static readonly Lazy<MauiContext> context = new(() => {
        // Set before the app is built, so code asking for the current thread's dispatcher gets the
        // synchronous one.
        DispatcherProvider.SetCurrent(new SyncDispatcherProvider());
        var app = MauiApp.CreateBuilder().UseMauiApp<TestApp>().UseDevExpress().Build();
        // The MAUI views inside the controls (list rows, labels, pages) get the Android layer's handlers, as on the phone.
        AndroidHandlers.Register(app.Services.GetRequiredService<IMauiHandlersFactory>());
        // Every ToHandler call in the tests creates its handlers from these services.
        return new MauiContext(app.Services);
    });
    public static MauiContext Context => context.Value;

    /// <summary>The view on a page of the app's navigation page, all with their handlers, as on the phone.</summary>
    public static NavigationPage Show(View view) {
        var navigation = new NavigationPage(new ContentPage { Content = new VerticalStackLayout { view } });
#pragma warning disable CS0618
        // Making the navigation page an app's main page gives it an application parent, as in a
        // running app; the warning for the obsolete MainPage setter is muted here only.
        new TestApp().MainPage = navigation;
#pragma warning restore CS0618
        // Builds handlers for the navigation page and everything under it, so the view's native
        // view exists when Show returns.
        navigation.ToHandler(Context);
        return navigation;
    }
    /// <summary>
    /// Returns every visual descendant of the container that is a T; the container must implement
    /// IVisualTreeElement or the cast throws.
    /// </summary>
    public static IEnumerable<T> Inside<T>(object container) => ((IVisualTreeElement)container).GetVisualTreeDescendants().OfType<T>();
    /// <summary>The first native view of type T inside the container.</summary>
    public static T NativeInside<T>(object container) => Inside<IElement>(container).Select(e => e.Handler?.PlatformView).OfType<T>().First();

    sealed class SyncDispatcherProvider : IDispatcherProvider {
        readonly SyncDispatcher dispatcher = new();
        public IDispatcher GetForCurrentThread() => dispatcher;
    }
    sealed class SyncDispatcher : IDispatcher {
        public bool IsDispatchRequired => false;
        /// <summary>
        /// Runs the action on the calling thread before returning.
        /// </summary>
        public bool Dispatch(Action action) { action(); return true; }
        /// <summary>
        /// The delay is ignored and the action runs at once.
        /// </summary>
        public bool DispatchDelayed(TimeSpan delay, Action action) { action(); return true; }
        /// <summary>
        /// Timers are not supported, so any request for one gets NotSupportedException.
        /// </summary>
        public IDispatcherTimer CreateTimer() => throw new NotSupportedException();
    }
}
