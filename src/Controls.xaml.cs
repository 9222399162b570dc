/*
 * Code-behind for a page whose button navigates to /Start.xaml; Navigate adds a new back-stack
 * entry rather than returning to an earlier page, and the page's Loaded handler does nothing.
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
    public partial class Page2 : PhoneApplicationPage
    {
        public Page2()
        {
            InitializeComponent();
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            Uri toNavigateTo = new Uri("/Start.xaml", UriKind.Relative);
            NavigationService.Navigate(toNavigateTo);
        }
    }
}
