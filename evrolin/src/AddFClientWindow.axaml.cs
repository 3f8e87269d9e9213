/*
 * Saves a new individual client from the form. On click it rejects the input unless every text box
 * holds non-blank text and a date is picked. It then builds an FClient and a Client that both
 * carry the entered code, and stores them with one save.
 */
using System;
using Avalonia.Controls;
using Avalonia.Interactivity;
using evrolin.Models;

namespace evrolin;

public partial class AddFClientWindow : Window
{
    public AddFClientWindow()
    {
        InitializeComponent();
    }

    private void AddFClient_OnClick(object? sender, RoutedEventArgs e)
    {
        // The context is disposed when the handler returns, including on the early validation
        // exit.
        using var context = new DemkoSelvolixContext();

        if (string.IsNullOrWhiteSpace(FioTextBox.Text) ||
            string.IsNullOrWhiteSpace(CodeTextBox.Text) ||
            string.IsNullOrWhiteSpace(PassportTextBox.Text) ||
            string.IsNullOrWhiteSpace(AddressTextBox.Text) ||
            string.IsNullOrWhiteSpace(EmailTextBox.Text) ||
            string.IsNullOrWhiteSpace(PasswordTextBox.Text) ||
            !FClientDatePicker.SelectedDate.HasValue)
        {
            ErrorTextBlock.Text = "Заполните все поля";
            ErrorTextBlock.IsVisible = true;
            return;
        }

        FClient fClient = new FClient
        {
            Name = FioTextBox.Text,
            Code = CodeTextBox.Text,
            Passport = PassportTextBox.Text,
            Birthday = DateOnly.FromDateTime(FClientDatePicker.SelectedDate.Value.DateTime),
            Address = AddressTextBox.Text,
            Email = EmailTextBox.Text,
            Password = PasswordTextBox.Text
        };

        // This Client points to the FClient through the shared code and leaves CodeUrClient null.
        Client client = new Client
        {
            UrOrNo = false,
            ClientCode = CodeTextBox.Text,
            CodeFClient = CodeTextBox.Text,
            CodeUrClient = null
        };
        
        context.FClients.Add(fClient);
        context.Clients.Add(client);
        // If saving throws, the success message below is never shown.
        context.SaveChanges();
        
        
        // The success text reuses the error block.
        ErrorTextBlock.Text = "Клиент создан";
        ErrorTextBlock.IsVisible= true;
    }
}
