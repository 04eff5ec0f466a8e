// Plain stand-in for the Silverlight 3 runtime's application model (System.Windows): what App.xaml and its code use.
using System.Collections;
using System.Collections.Generic;

namespace System.Windows
{
    public interface IApplicationService
    {
        void StartService();
    }

    public class Application
    {
        public Application()
        {
            Current = this;
            this.Resources = new Dictionary<object, object>();
            this.ApplicationLifetimeObjects = new List<object>();
        }

        public static Application Current { get; private set; }

        public event EventHandler<StartupEventArgs> Startup;

        public event EventHandler Exit;

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public SilverlightHost Host
        {
            get { return SilverlightHost.Current; }
        }

        public Dictionary<object, object> Resources { get; private set; }

        public IList ApplicationLifetimeObjects { get; private set; }

        public FrameworkElement RootVisual { get; set; }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            // Only the file name of the address is used, as a manifest resource name in the
            // component's own assembly. Silverlight resolves the whole address, including the
            // assembly named in it.
            XamlLoader.Load(component, resourceLocator);
        }

        internal void OnStartup()
        {
            this.Startup?.Invoke(this, new StartupEventArgs());
        }

        internal void OnExit()
        {
            this.Exit?.Invoke(this, EventArgs.Empty);
        }

        internal void OnUnhandledException(Exception exception)
        {
            var e = new ApplicationUnhandledExceptionEventArgs(exception);
            this.UnhandledException?.Invoke(this, e);
            if (!e.Handled)
            {
                throw exception;
            }
        }
    }

    public sealed class SilverlightHost
    {
        internal static readonly SilverlightHost Current = new SilverlightHost();

        public Uri Source { get; internal set; }
    }

    public sealed class StartupEventArgs : EventArgs
    {
    }

    public sealed class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        internal ApplicationUnhandledExceptionEventArgs(Exception exception)
        {
            this.ExceptionObject = exception;
        }

        public Exception ExceptionObject { get; private set; }

        public bool Handled { get; set; }
    }

    public sealed class Deployment
    {
        public static readonly Deployment Current = new Deployment();

        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    // The host runs what is queued here, one at a time, after each thing it did.
    public sealed class Dispatcher
    {
        internal readonly Queue<Action> Queue = new Queue<Action>();

        /// <summary>
        /// Returns nothing here, unlike Silverlight's, which returns a DispatcherOperation.
        /// </summary>
        public void BeginInvoke(Action action)
        {
            this.Queue.Enqueue(action);
        }
    }
}
