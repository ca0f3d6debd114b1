// Stands in for the browser plug-in runtime: the application, its start and its dispatcher.
using System.Collections.Generic;

namespace System.Windows
{
    public class Application
    {
        public static Application Current { get; private set; }
        public event EventHandler<StartupEventArgs> Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;
        public UIElement RootVisual { get; set; }
        public Dictionary<object, object> Resources { get; } = new Dictionary<object, object>();
        public List<object> ApplicationLifetimeObjects { get; } = new List<object>();
        public SilverlightHost Host { get; } = new SilverlightHost();

        public Application() { Current = this; }

        public static void LoadComponent(object component, Uri resourceLocator) => XamlReader.Load(component, resourceLocator);

        public static T Start<T>(Uri source) where T : Application, new()
        {
            var app = new T();
            app.Host.Source = source;
            app.Startup?.Invoke(app, new StartupEventArgs());
            (app.RootVisual as FrameworkElement)?.RaiseLoaded();
            Deployment.Current.Dispatcher.Pump();
            return app;
        }

        public void Shutdown()
        {
            Deployment.Current.Dispatcher.Pump();
            Exit?.Invoke(this, EventArgs.Empty);
        }

        internal bool Report(Exception error)
        {
            var e = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = error };
            UnhandledException?.Invoke(this, e);
            return e.Handled;
        }
    }

    public sealed class SilverlightHost { public Uri Source { get; set; } }
    public class StartupEventArgs : EventArgs { }
    public class RoutedEventArgs : EventArgs { }
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; internal set; }
        public bool Handled { get; set; }
    }

    public sealed class Deployment
    {
        public static Deployment Current { get; } = new Deployment();
        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public sealed class Dispatcher
    {
        readonly Queue<Action> queue = new Queue<Action>();

        public void BeginInvoke(Action a) => queue.Enqueue(a);

        public void Pump()
        {
            while (queue.TryDequeue(out var a))
            {
                try { a(); }
                catch (Exception e) when (Application.Current.Report(e)) { }
            }
        }
    }

    public enum MessageBoxButton { OK }

    public static class MessageBox
    {
        public static void Show(string messageBoxText) => Show(messageBoxText, "", MessageBoxButton.OK);
        public static void Show(string messageBoxText, string caption, MessageBoxButton button) => Console.WriteLine($"[{caption}] {messageBoxText}");
    }
}

namespace System.Windows.Ink { internal static class Placeholder { } }
namespace System.Windows.Media.Animation { internal static class Placeholder { } }

namespace System.Windows.Browser
{
    public static class HtmlPage { public static HtmlWindow Window { get; } = new HtmlWindow(); }
    public sealed class HtmlWindow { public object Eval(string code) { Console.Error.WriteLine(code); return null; } }
}
