// Plays 8Queen on the stand-in phone from a console: each line of input taps a button by its
// caption or, as a number 0 to 63, a square of the board; after each step the screen is printed.
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Phone;

PhoneHost phone = PhoneHost.Launch(() => new _8Queen.App(), new Uri("/Start.xaml", UriKind.Relative));
Print(phone);
string line;
while ((line = Console.ReadLine()) != null)
{
    int square;
    if (int.TryParse(line, out square) && square >= 0 && square < 64)
        phone.TapItem(square);
    else
        phone.Tap(line.Trim());
    Print(phone);
}
phone.Close();

static void Print(PhoneHost phone)
{
    Console.WriteLine(phone.Frame.CurrentSource);
    Show(phone.Frame.Content);
}

static void Show(object element)
{
    if (element is TextBlock)
        Console.WriteLine(((TextBlock)element).Text);
    else if (element is Button)
        Console.WriteLine("[" + ((Button)element).Content + "]");
    else if (element is ContentControl)
        Show(((ContentControl)element).Content);
    else if (element is StackPanel)
        foreach (object child in ((StackPanel)element).Children)
            Show(child);
    else if (element is ListBox)
    {
        ListBox board = (ListBox)element;
        for (int row = 0; row < board.Items.Count; row += 8)
            Console.WriteLine(string.Join(" ", Enumerable.Range(row, 8).Select(i => Square((ListBoxItem)board.ItemContainerGenerator.ContainerFromIndex(i)))));
    }
}

// An empty square shows its colour, a queen its image: w or b, and B or W.
static string Square(ListBoxItem square)
{
    string image = ((Image)square.Content).Source;
    if (image == "blank.png")
        return square.Background.Color == Colors.White ? "w" : "b";
    return image.Substring(0, 1).ToUpper();
}
