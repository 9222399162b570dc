/*
 * Drives the 8Queen app through the headless phone and checks what a player would see: the page
 * shown and its address, the score text, the square images kept in App.ViewModel, and the messages
 * the headless MessageBox writes to the console. xUnit builds a new GameTests for each test, so
 * each test launches the app on Start.xaml itself and closes it in Dispose. Console output is
 * captured before the launch, so a test can count the messages raised during it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using _8Queen;
using Microsoft.Phone;
using Xunit;

// One app and one console at a time, as on the phone.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests : IDisposable
{
    private const string Refused = "Sorry. You cannot make this move. Please try again.";
    private readonly StringWriter messages = new StringWriter();
    private readonly PhoneHost phone;

    public GameTests()
    {
        // Redirected before Launch, so anything the app writes from its first step on lands in
        // messages.
        Console.SetOut(messages);
        phone = PhoneHost.Launch(() => new App(), new Uri("/Start.xaml", UriKind.Relative));
    }

    public void Dispose()
    {
        phone.Close();
    }

    private FrameworkElement Shown
    {
        get { return (FrameworkElement)phone.Frame.Content; }
    }

    private string Score
    {
        get { return ((TextBlock)Shown.FindName("score")).Text; }
    }

    private string[] Board
    {
        // Square i sits at row i / 8 and column i % 8; the colour checks and ray cases below
        // depend on that order.
        get { return App.ViewModel.Items.Select(item => item.image).ToArray(); }
    }

    private void Tap(params int[] squares)
    {
        foreach (int square in squares)
            phone.TapItem(square);
    }

    [Fact]
    public void LaunchShowsTheStartMenu()
    {
        Assert.IsType<Page1>(Shown);
        Assert.Same(((App)phone.App).RootFrame, phone.App.RootVisual);
        Assert.Single(phone.App.ApplicationLifetimeObjects.OfType<XNAFrameworkDispatcherService>());
    }

    [Fact]
    public void PlayShowsTheBoard()
    {
        Assert.True(phone.Tap("Play"));
        Assert.IsType<MainPage>(Shown);
        Assert.Equal("/MainPage.xaml", phone.Frame.CurrentSource.OriginalString);
    }

    [Fact]
    public void ControlsShowsTheRulesAndMenuPushesANewStartMenu()
    {
        FrameworkElement start = Shown;
        phone.Tap("Controls");
        Assert.IsType<Page2>(Shown);
        Assert.Contains("diagonal", ((TextBlock)((StackPanel)((Page2)Shown).Content).Children[0]).Text);
        phone.Tap("Menu");
        Assert.IsType<Page1>(Shown);
        Assert.NotSame(start, Shown);
    }

    [Fact]
    public void BackReturnsToTheStartMenu()
    {
        FrameworkElement start = Shown;
        phone.Tap("Play");
        phone.Tap("Back");
        Assert.Same(start, Shown);
    }

    [Fact]
    public void TheBoardStartsEmptyAndColouredAsAChessboard()
    {
        phone.Tap("Play");
        ItemContainerGenerator squares = ((ListBox)Shown.FindName("listbox")).ItemContainerGenerator;
        Assert.Equal("Queens placed:0/8", Score);
        Assert.All(Board, image => Assert.Equal("blank.png", image));
        // A square is white where row + column is even: 0 and 9 are white, 1 and 8 black.
        Assert.Equal(Colors.White, ((ListBoxItem)squares.ContainerFromIndex(0)).Background.Color);
        Assert.Equal(Colors.Black, ((ListBoxItem)squares.ContainerFromIndex(1)).Background.Color);
        Assert.Equal(Colors.Black, ((ListBoxItem)squares.ContainerFromIndex(8)).Background.Color);
        Assert.Equal(Colors.White, ((ListBoxItem)squares.ContainerFromIndex(9)).Background.Color);
    }

    [Fact]
    public void ATapPlacesAQueenInTheOtherColour()
    {
        phone.Tap("Play");
        Tap(0);
        Assert.Equal("black.png", Board[0]);
        Assert.Equal("Queens placed:1/8", Score);
        // 10 is row 1, column 2, so it shares no row, column or diagonal with 0; it is a black
        // square, so its queen is white.
        Tap(10);
        Assert.Equal("white.png", Board[10]);
        Assert.Equal("Queens placed:2/8", Score);
        // The page is navigated to again, and the queens and the score must survive that.
        phone.Reactivate();
        Assert.Equal(new[] { "black.png", "white.png" }, new[] { Board[0], Board[10] });
        Assert.Equal("Queens placed:2/8", Score);
    }

    [Fact]
    public void AnAttackedSquareIsRefused()
    {
        phone.Tap("Play");
        // With a queen on 0, square 1 shares its row, 8 its column and 9 its diagonal, so all
        // three are refused.
        Tap(0, 1, 8, 9);
        Assert.Equal(3, messages.ToString().Split('\n').Count(line => line.Trim() == Refused));
        Assert.Equal(63, Board.Count(image => image == "blank.png"));
        Assert.Equal("Queens placed:1/8", Score);
    }

    [Fact]
    public void TappingAQueenTakesItAway()
    {
        phone.Tap("Play");
        // The second tap on 0 removes that queen and leaves the one on 10.
        Tap(0, 10, 0);
        Assert.Equal("blank.png", Board[0]);
        Assert.Equal("Queens placed:1/8", Score);
    }

    [Fact]
    public void ResetEmptiesTheBoard()
    {
        phone.Tap("Play");
        Tap(0, 10);
        phone.Tap("Reset");
        Assert.All(Board, image => Assert.Equal("blank.png", image));
        Assert.Equal("Queens placed:0/8", Score);
        Tap(0);
        Assert.Equal("Queens placed:1/8", Score);
    }

    [Fact]
    public void EightQueensWinAndANewGameStartsEmpty()
    {
        phone.Tap("Play");
        // One queen per row, in columns 0, 4, 7, 5, 2, 6, 1, 3, so no two share a column or a
        // diagonal.
        Tap(0, 12, 23, 29, 34, 46, 49, 59);
        Assert.Contains("Bravo! You did it!", messages.ToString());
        Assert.IsType<Page1>(Shown);
        phone.Tap("Play");
        Assert.All(Board, image => Assert.Equal("blank.png", image));
    }

    [Fact]
    public void EachRayStopsAtTheBoardsEdge()
    {
        (int queen, int square, bool allowed)[] cases =
        {
            (15, 8, false), (16, 15, true),   // row, and the next row's first square
            (49, 1, false), (9, 57, false),   // column
            (63, 0, false), (16, 7, true), (32, 5, true),     // down and right
            (0, 63, false), (7, 16, true), (31, 58, true),    // up and left
            (56, 7, false), (47, 5, true),                    // down and left
            (7, 56, false), (16, 58, true),                   // up and right
        };
        phone.Tap("Play");
        // Each pair tests a ray at the board's edge. 16 and 15 differ by one but lie in rows 2 and
        // 1. 7 and 16 differ by nine, the down-right step, but 7 is the last square of row 0. So
        // both pairs are allowed, while 15 and 8, both in row 1, are not.
        foreach ((int queen, int square, bool allowed) in cases)
        {
            Tap(queen, square);
            // A square that took a queen is no longer blank.png, so this compares the expected
            // ruling with what happened.
            Assert.True(allowed == (Board[square] != "blank.png"), queen + " against " + square);
            phone.Tap("Reset");
        }
    }
}
