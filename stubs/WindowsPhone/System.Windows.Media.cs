// Stand-in for Silverlight's colours, brushes, resource streams and dispatcher timer on Windows Phone 7.
using System.IO;
using System.Threading;

namespace System.Windows.Media
{
    public record struct Color(byte A, byte R, byte G, byte B);

    public static class Colors
    {
        public static Color White
        {
            get { return new Color(255, 255, 255, 255); }
        }

        public static Color Black
        {
            get { return new Color(255, 0, 0, 0); }
        }
    }

    public class SolidColorBrush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }
        public Color Color { get; set; }
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        public StreamResourceInfo(Stream stream)
        {
            Stream = stream;
        }
        public Stream Stream { get; private set; }
    }
}

namespace System.Windows.Threading
{
    /// <summary>Ticks every Interval until stopped, on a pool thread, taking turns with the taps.</summary>
    public class DispatcherTimer
    {
        private Timer timer;

        public TimeSpan Interval { get; set; }
        public event EventHandler Tick;

        public void Start()
        {
            if (timer == null)
                timer = new Timer(_ =>
                {
                    lock (Microsoft.Phone.PhoneHost.UI)
                        if (Tick != null)
                            Tick(this, EventArgs.Empty);
                });
            timer.Change(Interval, Interval);
        }

        public void Stop()
        {
            if (timer != null)
                timer.Change(Timeout.Infinite, Timeout.Infinite);
        }
    }
}

// The pages name these namespaces in their using lines but use nothing from them.
namespace System.Windows.Ink
{
    internal class Unused
    {
    }
}

namespace System.Windows.Documents
{
    internal class Unused
    {
    }
}

namespace System.Windows.Media.Animation
{
    internal class Unused
    {
    }
}
