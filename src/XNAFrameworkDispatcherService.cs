/*
 * Keeps the XNA framework serviced inside a phone application. As an application service it starts
 * a DispatcherTimer when the service starts and stops it when the service stops. Each tick calls
 * FrameworkDispatcher.Update, which XNA audio such as SoundEffect relies on.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Xna.Framework;
using System.Windows.Threading;

namespace _8Queen
{
    public class XNAFrameworkDispatcherService : IApplicationService
    {
        DispatcherTimer frameworkDispatcherTimer;
        public XNAFrameworkDispatcherService()
        {
            this.frameworkDispatcherTimer = new DispatcherTimer();
            // 333333 ticks of 100 ns is about 33.3 ms, so Update runs roughly 30 times a second.
            this.frameworkDispatcherTimer.Interval = TimeSpan.FromTicks(333333);
            this.frameworkDispatcherTimer.Tick += frameworkDispatcherTimer_Tick;
            FrameworkDispatcher.Update();
        }
        void frameworkDispatcherTimer_Tick(object sender, EventArgs e)
        {
            FrameworkDispatcher.Update();
        }

        #region IApplicationService Members

        void IApplicationService.StartService(ApplicationServiceContext context)
        {
            this.frameworkDispatcherTimer.Start();
        }
        void IApplicationService.StopService()
        {
            this.frameworkDispatcherTimer.Stop();
        }

        #endregion
    }
}
