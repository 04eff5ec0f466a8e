// Plain stand-in for the Silverlight 3 controls that MainPage.xaml uses: they hold their values; nothing is drawn.
using System.Collections.Generic;

namespace System.Windows
{
    public class FrameworkElement
    {
        public string Name { get; set; }
    }

    public sealed class RoutedEventArgs : EventArgs
    {
    }
}

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        public bool IsEnabled { get; set; } = true;
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }
    }

    public class UserControl : ContentControl
    {
    }

    public sealed class Label : ContentControl
    {
    }

    public sealed class Button : ContentControl
    {
        public event EventHandler<RoutedEventArgs> Click;

        internal void OnClick()
        {
            this.Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    public sealed class TextBox : Control
    {
        public string Text { get; set; } = string.Empty;
    }

    public sealed class PasswordBox : Control
    {
        public string Password { get; set; } = string.Empty;
    }

    public sealed class Grid : FrameworkElement
    {
        public List<FrameworkElement> Children { get; } = new List<FrameworkElement>();
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static readonly HtmlWindow Window = new HtmlWindow();
    }

    // The page's script: what it is given to run goes to standard error.
    public sealed class HtmlWindow
    {
        /// <summary>
        /// Returns null here, whereas in the browser Eval returns the value of the script it ran.
        /// </summary>
        public object Eval(string code)
        {
            Console.Error.WriteLine(code);
            return null;
        }
    }
}

// App.xaml.cs and MainPage.xaml.cs import these namespaces and use nothing of them.
namespace System.Windows.Ink
{
    internal static class Namespace
    {
    }
}

namespace System.Windows.Media.Animation
{
    internal static class Namespace
    {
    }
}
