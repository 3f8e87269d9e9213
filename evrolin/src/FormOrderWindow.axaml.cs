/*
 * Builds orders from a client chosen in a combo box and services chosen in a list box, and writes
 * them through the database context. The constructor fills two fields, clients and services, and
 * shows their names in the same order. A click on the order button maps the selected combo index
 * back into clients, so the combo items and that list must stay aligned. The create-client handler
 * keeps them aligned by reloading both together. Each order is saved first, then one OrderService
 * row per chosen service is saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using evrolin.Models;
using Microsoft.EntityFrameworkCore;

namespace evrolin;

public partial class FormOrderWindow : Window
{
    private List<Client> clients;
    private List<Service> services;
    /// <summary>
    /// Id of the logged-in employee, stamped on every order this window creates.
    /// </summary>
    private int _employeeId;
    public FormOrderWindow(int EmployeeId)
    {
        InitializeComponent();
        using (var context = new DemkoSelvolixContext())
        {
            _employeeId = EmployeeId;
            clients = context.Clients.Include(c=> c.CodeFClientNavigation).Include(c=> c.CodeUrClientNavigation).ToList();
            // The name comes from the legal-entity record when UrOrNo is true, otherwise from the
            // other record; it is null when that record is missing. Position i here matches
            // clients[i].
            var nameClients = clients.Select(c => c.UrOrNo == true ? c.CodeUrClientNavigation?.Name : c.CodeFClientNavigation?.Name).ToList();
            OrderClientComboBox.ItemsSource = nameClients;
            
            services = context.Services.ToList();
            OrderServicesListBox.ItemsSource = services.Select(s => s.Name).ToList();

        }
    }

    private void FormOrderButton_OnClick(object? sender, RoutedEventArgs e)
    {
        using (var context = new DemkoSelvolixContext())
        {
            if (OrderClientComboBox.SelectedIndex == -1)
            {
                ErrorTextBlock.Text = "Выберите услуги или клиента";
                ErrorTextBlock.IsVisible = true;
                return;
            }

            if (OrderServicesListBox.SelectedItems == null || OrderServicesListBox.SelectedItems.Count == 0)
            {
                ErrorTextBlock.Text = "Выберите услуги или клиента";
                ErrorTextBlock.IsVisible = true;
                return;
            }
            
            int indexClient = OrderClientComboBox.SelectedIndex;
            // Valid only because the combo items were built from clients in the same order.
            var selectedClient = clients[indexClient];
            var selectedServiceNames = OrderServicesListBox.SelectedItems.Cast<string>().ToList();
            // Services are matched by name, so every service carrying a selected name is included.
            var selectedServices = services.Where(s => selectedServiceNames.Contains(s.Name)).ToList(); 
            var now = DateTime.Now;
            
            // The new Id is the largest existing Id plus one: if the highest is 41, the order gets
            // 42; an empty table gives 1.
            int maxId = context.Orders.Any() ? context.Orders.Max(o => o.Id) : 0;
            int newOrderId = maxId + 1;

            var newOrder = new Order
            {
                Id = newOrderId,
                OrderNumber = selectedClient.ClientCode + "/" + now.ToString("yyyyMMdd"),
                CreatedAt = now,
                ClientCode = selectedClient.ClientCode,
                Status = "Новая",
                Orederclosetime = null,
                Prokattime = 1, 
                EmployeeId = _employeeId
            };

            context.Orders.Add(newOrder);
            // Saves the order before adding link rows that reference its Id.
            context.SaveChanges();

            foreach (var service in selectedServices)
            {
                var orderService = new OrderService
                {
                    OrderId = newOrder.Id,
                    ServiceId = service.Id
                };

                context.OrderServices.Add(orderService);
            }
            // Writes all link rows in one save.
            context.SaveChanges();
            ErrorTextBlock.Text = "Заказ создан";
            ErrorTextBlock.IsVisible = true;
        }
    }
    
    
    private async void CreateClientButton_OnClick(object? sender, RoutedEventArgs e)
    {
        var choiceClientWindow = new ChoiceClientWindow();
        // Awaiting the dialog delays the reload until it closes, so a newly created client
        // appears.
        await choiceClientWindow.ShowDialog(this);
        using (var context = new DemkoSelvolixContext())
        {
            // Replaces the list and the combo items together to keep their indices aligned.
            clients = context.Clients.Include(c=> c.CodeFClientNavigation).Include(c=> c.CodeUrClientNavigation).ToList();
            OrderClientComboBox.ItemsSource = clients.Select(c => c.UrOrNo == true ? c.CodeUrClientNavigation?.Name : c.CodeFClientNavigation?.Name).ToList();
        }
    }
}
