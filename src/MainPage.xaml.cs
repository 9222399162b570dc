/*
 * Runs the eight-queens puzzle on an 8x8 board shown as a 64-item list box bound to the shared
 * App.ViewModel.Items, where index i is row i / 8 and column i % 8. OnNavigatedTo fills the 64
 * squares and Loaded paints their containers as a checkerboard. Each tap either removes a placed
 * queen or, after movePossible finds no queen in the same row, column or either diagonal, places
 * one. The selected list records the placed indices, so the score text, the win test at eight
 * queens and reset_Click all agree with the board.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Windows.Resources;
using Microsoft.Xna.Framework.Audio;
using System.IO;

namespace _8Queen
{
    public partial class MainPage : PhoneApplicationPage
    {
        // Constructor
        public MainPage()
        {
            InitializeComponent();
            this.DataContext = App.ViewModel;
            // Indices of squares holding a queen, in placement order. Its Count drives the score
            // and the win test, and reset walks it to blank exactly those squares.
            this.selected = new List<int>();
            

            
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            // Clearing first stops a repeat visit from appending another 64 squares. This page
            // navigated to again with queens placed (the app reactivated mid-game) keeps its board,
            // so selected still matches it.
            if (selected.Count == 0)
            {
                App.ViewModel.Items.Clear();
                for (int i = 0; i < 64; i++)
                {
                    // Every square starts blank; type alternates 0, 1 along the index.
                    App.ViewModel.Items.Add(new ItemViewModel() { type = (i % 2), image = "blank.png" });
                }
            }
            // LoadData only sets the flag, so this call is made once per view-model lifetime.
            if (!App.ViewModel.IsDataLoaded)
                App.ViewModel.LoadData();
            base.OnNavigatedTo(e);
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            load_components();
        }

        public void load_components()
        {
            for (int j = 0; j < 64; j++)
            {
                ListBoxItem item = (ListBoxItem)listbox.ItemContainerGenerator.ContainerFromIndex(j);
                // The parity of row plus column picks the colour: index 9 is row 1, column 1, sum
                // 2, so it is white; index 10 sums to 3 and is black.
                if ((j / 8 + j % 8) % 2 == 0)
                    item.Background = new SolidColorBrush(Colors.White);
                else
                    item.Background = new SolidColorBrush(Colors.Black);
            }
        }

        private List<int> selected;
        public void itemTapped(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged is used as a tap event; the index of the tapped item is its board
            // position.
            int index = listbox.SelectedIndex;
            if (index < 0)
                return;

            ItemViewModel item = (ItemViewModel)listbox.SelectedItem;

            // Clearing the selection lets the same square be tapped again. It raises
            // SelectionChanged once more with index -1, which the early return above ignores.
            listbox.SelectedIndex = -1;
            
            // Square state is read from its image name: blank.png means empty, and any other image
            // means a queen is there.
            if (item.image.Equals("blank.png"))
            {
                if (movePossible(index))
                {
                    //Code to Play Sound
                    
                    StreamResourceInfo info =  System.Windows.Application.GetResourceStream(new Uri("tap.wav", UriKind.RelativeOrAbsolute));
                    // FromStream loads the sound data up front, so the resource stream is closed
                    // before Play.
                    SoundEffect effect = SoundEffect.FromStream(info.Stream);
                    info.Stream.Close();
                    effect.Play();

                    //Adding to list so that we can reset properly
                    selected.Add(index);
                    string image;
                    // Uses the same parity as load_components: a white square (even row plus
                    // column) gets black.png and a black square gets white.png, so index 0 gets
                    // black.png.
                    if ((index / 8 + index % 8) % 2 == 0)
                        image = "black.png";
                    else
                        image = "white.png";
                    item.image = image;

                    //Updating Score
                    score.Text = "Queens placed:" + selected.Count + "/8";

                    //Check Win
                    if (selected.Count == 8)
                    {
                        // Eight queens that do not attack each other make a full solution; after
                        // the message the page goes back in the navigation history.
                        MessageBox.Show("Bravo! You did it!");
                        NavigationService.GoBack();
                    }
                }
                else
                {
                    StreamResourceInfo info = System.Windows.Application.GetResourceStream(new Uri("buzz.wav", UriKind.RelativeOrAbsolute));
                    SoundEffect effect = SoundEffect.FromStream(info.Stream);
                    info.Stream.Close();
                    effect.Play();
                    // A rejected tap changes nothing: the board and selected stay as they were.
                    MessageBox.Show("Sorry. You cannot make this move. Please try again.");
                }

            }
            else
            {
                // Tapping an occupied square takes that queen off; its index leaves selected, so
                // the count drops by one.
                selected.Remove(index);
                score.Text = "Queens placed:" + selected.Count + "/8";
                item.image = "blank.png";
            }
            
        }

        private bool movePossible(int index)
        {
            System.Diagnostics.Debug.WriteLine("In mov" + index);
            // Each check returns false at the first occupied square it meets, so the first failing
            // direction ends the test. The tapped square is blank, so scans that include it still
            // pass.
            if (!checkHorizontal(index))
                return false;
            System.Diagnostics.Debug.WriteLine("Ina mov");
            if (!checkVertical(index))
                return false;
            System.Diagnostics.Debug.WriteLine("Ina mov");
            if (!checkUpperRightDiagonal(index))
                return false;
            System.Diagnostics.Debug.WriteLine("Ina mov");
            if (!checkLowerLeftDiagonal(index))
                return false;
            System.Diagnostics.Debug.WriteLine("Ina mov");
            if (!checkUpperLeftDiagonal(index))
                return false;
            System.Diagnostics.Debug.WriteLine("Ina mov");
            if (!checkLowerRightDiagonal(index))
                return false;
            System.Diagnostics.Debug.WriteLine("Ina mov");
            return true;
        }

        private bool checkLowerRightDiagonal(int index)
        {
            // Walks down-right in steps of 9, one row down and one column right. From 18 (row 2,
            // column 2) it visits 27, 36, 45, 54 and 63. A square already in column 7 has nothing
            // down-right of it.
            int i = index + 9;
            if ((index + 1) % 8 == 0)
                return true;
            while (i < 64)
            {
                ItemViewModel item = (ItemViewModel)listbox.Items[i];
                if (!item.image.Equals("blank.png"))
                    return false;
                // Reaching column 7 ends the walk, since a further +9 would wrap to column 0 of a
                // lower row.
                if ((i + 1) % 8 == 0)
                    break;
                i += 9;
            }
            return true;
        }

        private bool checkUpperLeftDiagonal(int index)
        {
            // Walks up-left in steps of 9 and stops at column 0 or past the top row; from 27 it
            // visits 18, 9 and 0.
            if (index % 8 == 0)
                return true;
            int i = index - 9;
            while (i >= 0)
            {
                ItemViewModel item = (ItemViewModel)listbox.Items[i];
                if (!item.image.Equals("blank.png"))
                    return false;
                if (i % 8 == 0)
                    break;
                i -= 9;
            }
            return true;
        }

        private bool checkLowerLeftDiagonal(int index)
        {
            // Walks down-left in steps of 7, one row down and one column left; from 5 it visits
            // 12, 19, 26, 33 and 40, stopping at 40 because it is in column 0.
            int i = index + 7;
            if (index % 8 == 0)
                return true;
            while (i < 64)
            {
                ItemViewModel item = (ItemViewModel)listbox.Items[i];
                if (!item.image.Equals("blank.png"))
                    return false;
                if (i % 8 == 0)
                    break;
                i += 7;
            }
            return true;
        }

        private bool checkUpperRightDiagonal(int index)
        {
            // Walks up-right in steps of 7; from 57 it visits 50, 43, 36, 29, 22 and 15, stopping
            // at 15 because it is in column 7.
            if ((index + 1) % 8 == 0)
                return true;
            int i = index - 7;
            while (i >= 0)
            {
                ItemViewModel item = (ItemViewModel)listbox.Items[i];
                if (!item.image.Equals("blank.png"))
                    return false;
                if ((i + 1) % 8 == 0)
                    break;
                i -= 7;
            }
            return true;
        }
        

        private bool checkVertical(int index)
        {
            // No edge guard is needed here: steps of 8 keep the column, and the loops stop at the
            // top and bottom of the board.
            int i = index - 8;
            while (i >= 0)
            {
                ItemViewModel item = (ItemViewModel)listbox.Items[i];
                if (!item.image.Equals("blank.png"))
                    return false;
                i -= 8;
            }
            i = index + 8;
            while (i < 64)
            {
                ItemViewModel item = (ItemViewModel)listbox.Items[i];
                if (!item.image.Equals("blank.png"))
                    return false;
                i += 8;
            }
            return true;
        }

        private bool checkHorizontal(int index)
        {
            // Rewinds to the first square of the row, then scans all eight squares of that row;
            // for index 13 it checks 8 through 15.
            int i = index;
            while (i % 8 != 0)
                i--;
            do
            {
                ItemViewModel item = (ItemViewModel)listbox.Items[i];
                if (!item.image.Equals("blank.png"))
                    return false;
                i++;
            }
            while (i % 8 != 0);
            return true;
        }

        private void reset_Click(object sender, RoutedEventArgs e)
        {
            // Only the recorded queens need blanking; clearing selected afterwards makes the score
            // read 0/8.
            foreach (int i in selected)
            {
                ItemViewModel item = (ItemViewModel)listbox.Items[i];
                item.image = "blank.png";
            }
            selected.Clear();
            score.Text = "Queens placed:" + selected.Count + "/8";
        }

        private void back_Click(object sender, RoutedEventArgs e)
        {
            // Leaves the game without resetting the board or selected.
            NavigationService.GoBack();
        }
    }
}
