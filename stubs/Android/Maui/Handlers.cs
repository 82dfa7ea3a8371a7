// Stand-in for MAUI's Android handlers of its built-in elements (Label, Button, layouts, pages, NavigationPage, Window, Application...)
// and for the Android dialogs that show DisplayAlert and DisplayActionSheet. Each built-in view gets a plain Android view;
// the handler gives the view's children their handlers as the Android handlers add their child views.
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Hosting;

namespace Microsoft.Maui.Platform {
    public static partial class AndroidHandlers {
        /// <summary>
        /// Puts the Android layer's handler in place of every handler MAUI registered of its own. The
        /// project's handlers (and any other non-MAUI one) stay.
        /// </summary>
        public static void Register(IMauiHandlersFactory factory) {
            if(!visibilityMapped) {
                ViewHandler.ViewMapper.AppendToMapping(nameof(IView.Visibility), MapVisibility);
                ImageHandler.Mapper.AppendToMapping<IImage, IImageHandler>(nameof(IImage.Source), MapImageSource);
                visibilityMapped = true;
            }
            var collection = factory.GetCollection();
            foreach(var registration in collection.ToList()) {
                if(registration.ImplementationType?.Assembly.GetName().Name.StartsWith("Microsoft.Maui") != true)
                    continue;
                collection.Remove(registration);
                Add(collection, registration.ServiceType);
            }
            // Some MAUI views name their handler in an attribute instead of a registration.
            foreach(var type in typeof(Element).Assembly.GetExportedTypes())
                if(type.GetCustomAttributes(false).Any(a => a.GetType().Name.StartsWith("ElementHandlerAttribute")))
                    Add(collection, type);
            // The Android layer alone registers ListView (its compatibility renderer); net10.0's MAUI has none.
            Add(collection, typeof(ListView));
        }

        static bool visibilityMapped;

        /// <summary>A view's visibility goes to its Android view, as the Android layer's view mapper does for every handler.</summary>
        public static void MapVisibility(IViewHandler handler, IView view) {
            if(handler.PlatformView is global::Android.Views.View platformView)
                platformView.Visibility = view.Visibility switch {
                    Visibility.Hidden => global::Android.Views.ViewStates.Invisible,
                    Visibility.Collapsed => global::Android.Views.ViewStates.Gone,
                    _ => global::Android.Views.ViewStates.Visible,
                };
        }

        static void Add(IMauiHandlersCollection collection, Type type)
            => collection.AddHandler(type, typeof(IView).IsAssignableFrom(type) ? typeof(AndroidViewHandler) : typeof(AndroidElementHandler));
    }

    /// <summary>A built-in MAUI view: a plain Android view group; its children get their handlers and their views go inside it.</summary>
    public partial class AndroidViewHandler : ViewHandler<IView, global::Android.Views.View> {
        public static readonly PropertyMapper<IView, AndroidViewHandler> Mapper = new() {
            [nameof(IContentView.Content)] = (handler, view) => handler.AddChild((view as IContentView)?.PresentedContent),
            [nameof(IView.Visibility)] = AndroidHandlers.MapVisibility,
        };
        public static readonly CommandMapper<IView, AndroidViewHandler> Commands = new() {
            [nameof(ILayoutHandler.Add)] = (handler, view, args) => handler.AddChild((args as LayoutHandlerUpdate)?.View),
            [nameof(ILayoutHandler.Insert)] = (handler, view, args) => handler.AddChild((args as LayoutHandlerUpdate)?.View),
            [nameof(ILayoutHandler.Update)] = (handler, view, args) => handler.AddChild((args as LayoutHandlerUpdate)?.View),
            [nameof(IView.Focus)] = (handler, view, args) => { view.IsFocused = true; (args as FocusRequest)?.TrySetResult(true); },
            [nameof(IView.Unfocus)] = (handler, view, args) => view.IsFocused = false,
            [nameof(IStackNavigation.RequestNavigation)] = (handler, view, args) => handler.Navigate((IStackNavigation)view, (NavigationRequest)args),
        };

        public AndroidViewHandler() : base(Mapper, Commands) { }

        protected override global::Android.Views.View CreatePlatformView() => new global::Android.Views.ViewGroup(MauiContext.Context);

        protected override void ConnectHandler(global::Android.Views.View platformView) {
            base.ConnectHandler(platformView);
            foreach(var child in ((IVisualTreeElement)VirtualView).GetVisualChildren())
                AddChild(child as IView);
        }

        void AddChild(IView child) {
            if(child != null && MauiContext != null && child.ToPlatform(MauiContext) is global::Android.Views.View view && view != PlatformView)
                ((global::Android.Views.ViewGroup)PlatformView).AddView(view);
        }

        /// <summary>
        /// Shows the top page of the requested stack and tells the navigation it is done, as the Android navigation view does:
        /// only the top page's view stays in the window.
        /// </summary>
        void Navigate(IStackNavigation navigation, NavigationRequest request) {
            var group = (global::Android.Views.ViewGroup)PlatformView;
            while(group.ChildCount > 0)
                group.RemoveView(group.GetChildAt(0));
            AddChild(request.NavigationStack.LastOrDefault());
            navigation.NavigationFinished(request.NavigationStack);
        }
    }

    /// <summary>A built-in MAUI element that is not a view: the window (its platform element is the activity), the application, the toolbar.</summary>
    public partial class AndroidElementHandler : ElementHandler<IElement, Java.Lang.Object> {
        public static readonly PropertyMapper<IElement, AndroidElementHandler> Mapper = new() {
            [nameof(IWindow.Content)] = (handler, element) => {
                if(element is IWindow window && handler.MauiContext != null)
                    window.Content?.ToPlatform(handler.MauiContext);
            },
        };

        public AndroidElementHandler() : base(Mapper) { }

        protected override Java.Lang.Object CreatePlatformElement() => VirtualView switch {
            IWindow => MauiContext.Services.GetService<global::Android.App.Activity>() ?? new global::Android.App.Activity(),
            IApplication => MauiApplication.Current ?? global::Android.App.Application.Context,
            _ => new Java.Lang.Object(),
        };
    }

    /// <summary>
    /// The services of an activity's window: the app's, plus the activity and the dialogs that show
    /// DisplayAlert and DisplayActionSheet (MAUI looks for them under its keys).
    /// </summary>
    sealed class ActivityServices : IServiceProvider, IKeyedServiceProvider {
        readonly IServiceProvider services;
        readonly global::Android.App.Activity activity;
        public ActivityServices(IServiceProvider services, global::Android.App.Activity activity) { this.services = services; this.activity = activity; }

        public object GetService(Type serviceType) => serviceType.IsInstanceOfType(activity) ? activity : services.GetService(serviceType);

        public object GetKeyedService(Type serviceType, object serviceKey) => serviceKey switch {
            "Microsoft.Maui.Controls.DisplayAlert" => new Func<Page, AlertArguments, Task<bool>>(ShowAlert),
            "Microsoft.Maui.Controls.DisplayActionSheet" => new Func<Page, ActionSheetArguments, Task<string>>(ShowActionSheet),
            _ => (services as IKeyedServiceProvider)?.GetKeyedService(serviceType, serviceKey),
        };
        public object GetRequiredKeyedService(Type serviceType, object serviceKey)
            => GetKeyedService(serviceType, serviceKey) ?? throw new InvalidOperationException($"No service {serviceType} under {serviceKey}.");

        static async Task<bool> ShowAlert(Page page, AlertArguments arguments) {
            var buttons = new[] { arguments.Accept, arguments.Cancel }.Where(b => b != null).ToArray();
            return await global::Android.App.AlertDialog.Show(arguments.Title, arguments.Message, Array.Empty<string>(), buttons) == arguments.Accept;
        }
        static Task<string> ShowActionSheet(Page page, ActionSheetArguments arguments) {
            var items = (arguments.Destruction != null ? new[] { arguments.Destruction } : Array.Empty<string>()).Concat(arguments.Buttons ?? Array.Empty<string>());
            var buttons = arguments.Cancel != null ? new[] { arguments.Cancel } : Array.Empty<string>();
            return global::Android.App.AlertDialog.Show(arguments.Title, null, items, buttons);
        }
    }
}

namespace Android.App {
    /// <summary>A shown dialog stays in Showing until one of its items or buttons is clicked; Show's task then gives that text.</summary>
    public partial class AlertDialog : Java.Lang.Object {
        static readonly System.Collections.Generic.List<AlertDialog> showing = new();
        readonly TaskCompletionSource<string> clicked = new();

        AlertDialog(string title, string message, string[] items, string[] buttons) { Title = title; Message = message; Items = items; Buttons = buttons; }
        public string Title { get; }
        public string Message { get; }
        public string[] Items { get; }
        public string[] Buttons { get; }

        public static AlertDialog[] Showing { get { lock(showing) return showing.ToArray(); } }

        public static Task<string> Show(string title, string message, System.Collections.Generic.IEnumerable<string> items, string[] buttons) {
            var dialog = new AlertDialog(title, message, items.ToArray(), buttons);
            lock(showing) showing.Add(dialog);
            return dialog.clicked.Task;
        }

        /// <summary>Clicks the item or button with the text (case ignored); false when the dialog has none.</summary>
        public bool Click(string text) {
            var choice = Items.Concat(Buttons).FirstOrDefault(t => string.Equals(t, text, StringComparison.OrdinalIgnoreCase));
            if(choice == null)
                return false;
            lock(showing) showing.Remove(this);
            clicked.TrySetResult(choice);
            return true;
        }
    }
}
