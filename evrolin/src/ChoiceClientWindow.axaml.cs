/*
 * Lets the user choose a client type and opens the matching add form as a dialog owned by this
 * window.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;

namespace evrolin;

public partial class ChoiceClientWindow : Window
{
    public ChoiceClientWindow()
    {
        InitializeComponent();
    }

    private void CreateUrClient_OnClick(object? sender, RoutedEventArgs e)
    {
        var window = new AddUrClientWindow();
        // The returned task is not awaited, so the handler returns right away.
        window.ShowDialog(this);
    }

    private void CreateFClient_OnClick(object? sender, RoutedEventArgs e)
    {
        var window = new AddFClientWindow();
        window.ShowDialog(this);
    }
}
