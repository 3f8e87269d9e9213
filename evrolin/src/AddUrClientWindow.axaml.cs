/*
 * Collects a legal client's details from the form and stores them as a UrClient row plus a linked
 * Client row. The click handler checks the fields, builds both entities and writes them with one
 * SaveChanges call on a context created per click.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using evrolin.Models;
using Microsoft.EntityFrameworkCore;

namespace evrolin;

public partial class AddUrClientWindow : Window
{
    public AddUrClientWindow()
    {
        InitializeComponent();
    }

    private void AddUrClient_OnClick(object? sender, RoutedEventArgs e)
    {
        using var db = new DemkoSelvolixContext();
        // Only blank or whitespace-only input is rejected; values are not checked for format,
        // length or an already used code.
        if (string.IsNullOrWhiteSpace(FioTextBox.Text)||
            string.IsNullOrWhiteSpace(InnTextBox.Text)||
            string.IsNullOrWhiteSpace(PcTextBox.Text)||
            string.IsNullOrWhiteSpace(BikTextBox.Text)||
            string.IsNullOrWhiteSpace(FioRukTextBox.Text)||
            string.IsNullOrWhiteSpace(FioKontaktTextBox.Text)||
            string.IsNullOrWhiteSpace(PhoneKontaktTextBox.Text)||
            string.IsNullOrWhiteSpace(AddressTextBox.Text)||
            string.IsNullOrWhiteSpace(EmailTextBox.Text)||
            string.IsNullOrWhiteSpace(PasswordTextBox.Text)||
            string.IsNullOrWhiteSpace(CodeTextBox.Text))
        {
            ErrorTextBlock.Text = "Заполните все поля";
            ErrorTextBlock.IsVisible = true;
            return;
        }
        var urClient = new UrClient
        {
            Name = FioTextBox.Text,
            Inn = InnTextBox.Text,
            Pc = PcTextBox.Text,
            Bik = BikTextBox.Text,
            FioRuk = FioRukTextBox.Text,
            FioKontakt = FioKontaktTextBox.Text,
            PhoneKontakt = PhoneKontaktTextBox.Text,
            Adress = AddressTextBox.Text,
            Email = EmailTextBox.Text,
            Password = PasswordTextBox.Text,
            Code = CodeTextBox.Text
        };
        // The entered code becomes both ClientCode and CodeUrClient, while UrOrNo true and a null
        // CodeFClient mark it as a legal client.
        var client = new Client
        {
            UrOrNo = true,
            ClientCode = CodeTextBox.Text,
            CodeFClient = null,
            CodeUrClient = CodeTextBox.Text
        };
        db.UrClients.Add(urClient);
        db.Clients.Add(client);
        // Both rows are written in one call; if it throws, the success message is not shown.
        db.SaveChanges();
        ErrorTextBlock.Text = "Клиент создан";
        ErrorTextBlock.IsVisible = true;
    }
}
