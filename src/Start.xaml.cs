/*
 * Code-behind for a page with two navigation buttons: one opens /MainPage.xaml to play and the
 * other opens /Controls.xaml. Each Navigate call pushes a new back-stack entry.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Windows.Resources;
using Microsoft.Xna.Framework.Audio;

namespace _8Queen
{
    public partial class Page1 : PhoneApplicationPage
    {
        public Page1()
        {
            InitializeComponent();
        }

        private void onClick(object sender, RoutedEventArgs e)
        {
            Uri toNavigateTo = new Uri("/MainPage.xaml", UriKind.Relative);
            NavigationService.Navigate(toNavigateTo);
        }

        /// <summary>
        /// Image load failures reach this handler and are ignored.
        /// </summary>
        private void image1_ImageFailed(object sender, ExceptionRoutedEventArgs e)
        {

        }

        private void btnControls_Click(object sender, RoutedEventArgs e)
        {
            Uri toNavigateTo = new Uri("/Controls.xaml", UriKind.Relative);
            NavigationService.Navigate(toNavigateTo);
        }

    }
}
