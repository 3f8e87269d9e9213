/*
 * Checks the login form on button click. It rejects empty fields, then finds the first employee
 * with the entered login. If that employee's password matches, it opens the order window as a
 * dialog and passes the employee's Id.
 */
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using evrolin.Models;
using Microsoft.EntityFrameworkCore;

namespace evrolin;

public partial class MainWindow : Window
{
    public MainWindow()
    {
        InitializeComponent();
    }

    private void AuthButton_OnClick(object? sender, RoutedEventArgs e)
    {
        using (var context = new DemkoSelvolixContext())
        {
            var loginText = LoginTextBox?.Text;
            var passwordText = PasswordTextBox?.Text;
            if (string.IsNullOrEmpty(loginText) || string.IsNullOrEmpty(passwordText))
            {
                ErrorTextBlock.Text = "Пароль или логин не заполнен";
                ErrorTextBlock.IsVisible = true;
                return;
            }

            // When no login matches, this is null and the code shows the same message as a wrong
            // password.
            var employee = context.Employees.FirstOrDefault(c=> c.Login == loginText);
            if(employee != null && employee.Password == passwordText)
            {
                var formOrderWindow = new FormOrderWindow(employee.Id);
                formOrderWindow.ShowDialog(this);
                
            }
            else
            {
                ErrorTextBlock.Text = "Неправильный пароль";
                ErrorTextBlock.IsVisible = true;
            }
        }
    }
}
