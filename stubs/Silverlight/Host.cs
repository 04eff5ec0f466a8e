// Plain stand-in for the Silverlight plug-in: "mono Silverlight.exe <site address> <app .dll>" starts the app from
// that address, then reads lines: "name text" types text into that TextBox or PasswordBox, "name" clicks that
// Button; after the start and after each line it prints each Label's content and each Button's enabled state.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Controls;

namespace System.Windows
{
    internal static class Host
    {
        private static void Main(string[] args)
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            SilverlightHost.Current.Source = new Uri(args[0]);
            Type type = Assembly.LoadFrom(args[1]).GetTypes().First(t => t.IsSubclassOf(typeof(Application)));
            var application = (Application)Activator.CreateInstance(type);
            Run(application, delegate
            {
                foreach (IApplicationService service in application.ApplicationLifetimeObjects)
                {
                    service.StartService();
                }
                application.OnStartup();
            });
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Split(new[] { ' ' }, 2);
                FrameworkElement element = Elements(application.RootVisual).FirstOrDefault(e => e.Name == words[0]);
                if (element == null)
                {
                    Console.Error.WriteLine("No element called " + words[0]);
                    continue;
                }
                Run(application, delegate { Input(element, words.Length > 1 ? words[1] : string.Empty); });
            }
            Run(application, application.OnExit);
        }

        private static void Input(FrameworkElement element, string text)
        {
            if (element is TextBox)
            {
                ((TextBox)element).Text = text;
            }
            else if (element is PasswordBox)
            {
                ((PasswordBox)element).Password = text;
            }
            else if (((Button)element).IsEnabled)
            {
                ((Button)element).OnClick();
            }
        }

        // Runs the action, then what it queued on the dispatcher; an exception goes to the app; then prints the page.
        private static void Run(Application application, Action action)
        {
            Queue<Action> queue = Deployment.Current.Dispatcher.Queue;
            queue.Enqueue(action);
            while (queue.Count > 0)
            {
                try
                {
                    queue.Dequeue()();
                }
                catch (Exception e)
                {
                    application.OnUnhandledException(e);
                }
            }
            foreach (FrameworkElement element in Elements(application.RootVisual))
            {
                if (element is Label)
                {
                    Console.WriteLine("{0}: {1}", element.Name, ((Label)element).Content);
                }
                else if (element is Button)
                {
                    Console.WriteLine("{0}: {1}", element.Name, ((Button)element).IsEnabled);
                }
            }
        }

        private static IEnumerable<FrameworkElement> Elements(object element)
        {
            var grid = element as Grid;
            var control = element as ContentControl;
            IEnumerable<object> children = grid != null ? grid.Children : control != null ? new[] { control.Content } : Enumerable.Empty<object>();
            return new[] { element }.OfType<FrameworkElement>().Concat(children.SelectMany(Elements));
        }
    }
}
