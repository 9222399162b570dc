// Stand-in for the Windows Phone 7 runtime: pages, the frame that navigates between them, the
// application service, and the phone itself (launch, tap, close). Headless: nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : ContentControl
    {
        public NavigationService NavigationService { get; internal set; }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }
    }

    /// <summary>
    /// Shows one page at a time. Navigate makes the page that the URI's XAML names in x:Class and
    /// keeps the page it leaves on the back stack; GoBack shows that page again.
    /// </summary>
    public class PhoneApplicationFrame : ContentControl
    {
        private readonly Stack<KeyValuePair<PhoneApplicationPage, Uri>> backStack = new Stack<KeyValuePair<PhoneApplicationPage, Uri>>();
        private readonly NavigationService navigationService;

        public PhoneApplicationFrame()
        {
            navigationService = new NavigationService(this);
            if (Application.Current.frame == null)
                Application.Current.frame = this;
        }

        public Uri CurrentSource { get; private set; }
        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        public bool Navigate(Uri source)
        {
            Assembly app = Application.Current.GetType().Assembly;
            XElement markup = Xaml.Read(app, source);
            if (markup == null)
            {
                if (NavigationFailed != null)
                    NavigationFailed(this, new NavigationFailedEventArgs());
                return false;
            }
            Type type = app.GetType((string)markup.Attribute(Xaml.X + "Class"));
            PhoneApplicationPage page = (PhoneApplicationPage)Activator.CreateInstance(type);
            if (Content != null)
                backStack.Push(new KeyValuePair<PhoneApplicationPage, Uri>((PhoneApplicationPage)Content, CurrentSource));
            Show(page, source);
            return true;
        }

        public void GoBack()
        {
            KeyValuePair<PhoneApplicationPage, Uri> back = backStack.Pop();
            Show(back.Key, back.Value);
        }

        internal void Show(PhoneApplicationPage page, Uri source)
        {
            page.NavigationService = navigationService;
            Content = page;
            CurrentSource = source;
            NavigationEventArgs e = new NavigationEventArgs();
            if (Navigated != null)
                Navigated(this, e);
            page.OnNavigatedTo(e);
            page.RaiseLoaded();
        }
    }
}

namespace System.Windows.Navigation
{
    public class NavigationService
    {
        private readonly PhoneApplicationFrame frame;

        internal NavigationService(PhoneApplicationFrame frame)
        {
            this.frame = frame;
        }

        public bool Navigate(Uri source)
        {
            return frame.Navigate(source);
        }

        public void GoBack()
        {
            frame.GoBack();
        }
    }

    public class NavigationEventArgs : EventArgs
    {
    }

    public class NavigationFailedEventArgs : EventArgs
    {
    }
}

namespace Microsoft.Phone.Shell
{
    public enum IdleDetectionMode
    {
        Enabled,
        Disabled
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }

    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }
        public IdleDetectionMode UserIdleDetectionMode { get; set; }
        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;
        public event EventHandler<ClosingEventArgs> Closing;

        internal void OnLaunching()
        {
            if (Launching != null)
                Launching(this, new LaunchingEventArgs());
        }

        internal void OnReactivated()
        {
            if (Deactivated != null)
                Deactivated(this, new DeactivatedEventArgs());
            if (Activated != null)
                Activated(this, new ActivatedEventArgs());
        }

        internal void OnClosing()
        {
            if (Closing != null)
                Closing(this, new ClosingEventArgs());
        }
    }
}

namespace Microsoft.Phone
{
    /// <summary>
    /// The phone's part: launches an app on its first page, taps what is on the page shown,
    /// reactivates the app and closes it. An exception that escapes a tap goes to
    /// Application.UnhandledException and, unless a handler marks it handled, ends the app.
    /// </summary>
    public class PhoneHost
    {
        internal static readonly object UI = new object();

        private PhoneHost(Application app)
        {
            App = app;
        }

        public Application App { get; private set; }

        public PhoneApplicationFrame Frame
        {
            get { return App.frame; }
        }

        private IEnumerable<IApplicationService> Services
        {
            get { return App.ApplicationLifetimeObjects.OfType<IApplicationService>(); }
        }

        private IEnumerable<FrameworkElement> Shown
        {
            get { return ((PhoneApplicationPage)Frame.Content).Descendants(); }
        }

        public static PhoneHost Launch(Func<Application> create, Uri firstPage)
        {
            lock (UI)
            {
                PhoneHost phone = new PhoneHost(create());
                foreach (IApplicationService service in phone.Services)
                    service.StartService(new ApplicationServiceContext());
                if (PhoneApplicationService.Current != null)
                    PhoneApplicationService.Current.OnLaunching();
                phone.Frame.Navigate(firstPage);
                return phone;
            }
        }

        /// <summary>Taps the button with this caption on the page shown; false when there is none.</summary>
        public bool Tap(string caption)
        {
            Button button = Shown.OfType<Button>().FirstOrDefault(b => Equals(b.Content, caption));
            if (button != null)
                Run(button.OnClick);
            return button != null;
        }

        /// <summary>Taps item index of the list on the page shown, which selects it.</summary>
        public void TapItem(int index)
        {
            ListBox list = Shown.OfType<ListBox>().FirstOrDefault();
            if (list != null)
                Run(() => list.SelectedIndex = index);
        }

        /// <summary>
        /// Sends the app to the background and brings it back, as a call does: the page shown stays
        /// and is navigated to again.
        /// </summary>
        public void Reactivate()
        {
            lock (UI)
            {
                if (PhoneApplicationService.Current != null)
                    PhoneApplicationService.Current.OnReactivated();
                Frame.Show((PhoneApplicationPage)Frame.Content, Frame.CurrentSource);
            }
        }

        public void Close()
        {
            lock (UI)
            {
                if (PhoneApplicationService.Current != null)
                    PhoneApplicationService.Current.OnClosing();
                foreach (IApplicationService service in Services)
                    service.StopService();
            }
        }

        private void Run(Action tap)
        {
            lock (UI)
            {
                try
                {
                    tap();
                }
                catch (Exception) when (App.Handle())
                {
                }
            }
        }
    }
}
