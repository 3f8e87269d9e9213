/*
 * Runs NUnit tests that open the program's windows on Avalonia's headless platform and check the
 * messages they show and the rows they write to the database. HeadlessSession starts one session
 * before any test in the assembly and disposes it after all of them. Every test body goes through
 * Run, so it executes on that session's dispatcher thread. The helpers find controls by name or by
 * button caption, set text and raise Click events directly, so no real input is simulated. The
 * tests do not remove the rows they add, so codes that must be unique come from NewCode.
 */
using System;
using System.Linq;
using System.Threading;

using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Interactivity;
using Avalonia.LogicalTree;
using Avalonia.Threading;
using NUnit.Framework;

using evrolin;
using evrolin.Models;

namespace TestLibrary {

    /// <summary>
    /// Starts the program's own App on Avalonia's headless platform once for all window tests.
    /// </summary>
    [SetUpFixture]
    public class HeadlessSession {

        /// <summary>
        /// Start sets this before any test runs. The null! only silences the nullable warning until
        /// then.
        /// </summary>
        public static HeadlessUnitTestSession Session = null!;

        /// <summary>
        /// PerAssembly isolation keeps one App and one UI thread for all tests, so windows opened
        /// by one test can still exist during the next.
        /// </summary>
        [OneTimeSetUp]
        public void Start() => Session = HeadlessUnitTestSession.StartNew(typeof(App), AvaloniaTestIsolationLevel.PerAssembly);

        /// <summary>
        /// Disposing shuts down the headless session's dispatcher after the last test in the
        /// assembly.
        /// </summary>
        [OneTimeTearDown]
        public void Stop() => Session.Dispose();
    }

    /// <summary>
    /// Drives the real windows against the database that .ci/run creates from schema.sql
    /// (seed employee manager/manager, clients F001 and U001, three services).
    /// </summary>
    [TestFixture]
    public class WindowsTests {

        /// <summary>
        /// Dispatches the test onto the headless UI thread and blocks until it finishes. GetResult
        /// rethrows any assertion failure or exception from the test, so NUnit reports it as that
        /// test's failure.
        /// </summary>
        static void Run(Action test) =>
            HeadlessSession.Session.Dispatch(test, CancellationToken.None).GetAwaiter().GetResult();

        /// <summary>
        /// Finds the one button whose Content equals the caption and raises its Click event. Single
        /// throws when no button or more than one button matches, which fails the test.
        /// </summary>
        static void Click(Window window, string content) =>
            window.GetLogicalDescendants().OfType<Button>().Single(b => (string?)b.Content == content)
                .RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

        /// <summary>
        /// Returns the only window of type T owned by the given window. It throws when none or
        /// several are open, so each call also asserts that exactly one opened.
        /// </summary>
        static T Owned<T>(Window window) where T : Window => window.OwnedWindows.OfType<T>().Single();

        /// <summary>
        /// The windows use ErrorTextBlock for success messages as well as errors, so the tests read
        /// outcomes from it.
        /// </summary>
        static string? Message(Window window) => window.FindControl<TextBlock>("ErrorTextBlock")!.Text;

        static void Type(Window window, string name, string text) => window.FindControl<TextBox>(name)!.Text = text;

        /// <summary>
        /// Builds a nine-character code from "T" and the first eight hex digits of a new GUID, for
        /// example T3f9a0c1b, so repeated runs don't clash with keys left by earlier runs.
        /// </summary>
        static string NewCode() => "T" + Guid.NewGuid().ToString("N")[..8];

        /// <summary>
        /// Opens a fresh MainWindow, fills both fields and presses the login button. A successful
        /// login is seen through the FormOrderWindow that the main window then owns.
        /// </summary>
        static MainWindow LogIn(string login, string password) {
            var main = new MainWindow();
            main.Show();
            Type(main, "LoginTextBox", login);
            Type(main, "PasswordTextBox", password);
            Click(main, "Вход");
            return main;
        }

        [Test]
        public void LogIn_SeedEmployee_OpensOrderWindow() => Run(() => {
            Assert.That(LogIn("manager", "manager").OwnedWindows.OfType<FormOrderWindow>().Count(), Is.EqualTo(1));
        });

        [Test]
        public void LogIn_WrongPasswordOrEmptyField_ShowsMessage() => Run(() => {
            var main = LogIn("manager", "wrong");
            Assert.That(Message(main), Is.EqualTo("Неправильный пароль"));
            Assert.That(main.OwnedWindows, Is.Empty);

            // Only the password is cleared. The expected message still becomes the empty-field
            // one, even though the login is correct.
            Type(main, "PasswordTextBox", "");
            Click(main, "Вход");
            Assert.That(Message(main), Is.EqualTo("Пароль или логин не заполнен"));
        });

        [Test]
        public void FormOrder_ClientAndServices_StoresOrderWithServices() => Run(() => {
            var window = Owned<FormOrderWindow>(LogIn("manager", "manager"));
            var clients = window.FindControl<ComboBox>("OrderClientComboBox")!;
            var services = window.FindControl<ListBox>("OrderServicesListBox")!;
            var names = clients.ItemsSource!.Cast<string>().ToList();
            // Both kinds of client are listed: a physical one and a legal one.
            Assert.That(names, Does.Contain("Иванов Иван Иванович").And.Contain("ООО Ромашка"));

            // The context is opened before the click so the highest existing order id can be
            // recorded. The new order is then found as the row with a greater id.
            using var db = new DemkoSelvolixContext();
            // Max on an empty table would throw, so an empty Orders table starts from 0.
            int lastId = db.Orders.Any() ? db.Orders.Max(o => o.Id) : 0;
            // The index is looked up by name so the legal client is selected wherever it appears
            // in the list. Its client code is U001, as checked below.
            clients.SelectedIndex = names.IndexOf("ООО Ромашка");
            services.SelectedItems!.Add("Доставка");
            services.SelectedItems.Add("Консультация");
            Click(window, "Сформировать заказ");

            Assert.That(Message(window), Is.EqualTo("Заказ создан"));
            // Single also fails the test if the click stored more than one order.
            var order = db.Orders.Single(o => o.Id > lastId);
            Assert.That(order.ClientCode, Is.EqualTo("U001"));
            Assert.That(order.EmployeeId, Is.EqualTo(db.Employees.Single(e => e.Login == "manager").Id));
            // The order's link rows are joined to Services so the check compares service names
            // rather than ids.
            var serviceNames = db.OrderServices.Where(s => s.OrderId == order.Id)
                .Join(db.Services, s => s.ServiceId, s => s.Id, (o, s) => s.Name).ToList();
            Assert.That(serviceNames, Is.EquivalentTo(new[] { "Доставка", "Консультация" }));
        });

        [Test]
        public void FormOrder_NoClientOrNoServices_ShowsMessage() => Run(() => {
            var window = Owned<FormOrderWindow>(LogIn("manager", "manager"));
            Click(window, "Сформировать заказ");
            Assert.That(Message(window), Is.EqualTo("Выберите услуги или клиента"));

            // Clearing the message first proves that the second assertion comes from the second
            // click and not from leftover text.
            window.FindControl<TextBlock>("ErrorTextBlock")!.Text = "";
            // A client is selected but no services are, which must still be refused.
            window.FindControl<ComboBox>("OrderClientComboBox")!.SelectedIndex = 0;
            Click(window, "Сформировать заказ");
            Assert.That(Message(window), Is.EqualTo("Выберите услуги или клиента"));
        });

        [Test]
        public void AddClient_ChoiceWindow_OpensEachAddWindow() => Run(() => {
            var orderWindow = Owned<FormOrderWindow>(LogIn("manager", "manager"));
            Click(orderWindow, "Добавить клиента");
            var choice = Owned<ChoiceClientWindow>(orderWindow);

            Click(choice, "Создать Физ лицо");
            // Each add window is closed before the next button is pressed, because Owned and the
            // Single check below expect exactly one owned window.
            Owned<AddFClientWindow>(choice).Close();
            Click(choice, "Создать Юр лицо");
            Assert.That(choice.OwnedWindows.Single(), Is.InstanceOf<AddUrClientWindow>());

            // A client added while the choice is open is listed once it closes.
            string code = NewCode();
            // Adds a physical client directly through the context, bypassing the add windows, with
            // placeholder values in the required fields.
            using (var db = new DemkoSelvolixContext()) {
                db.FClients.Add(new FClient { Code = code, Name = "Клиент " + code, Passport = "-", Address = "-", Email = "-", Password = "-" });
                db.Clients.Add(new Client { ClientCode = code, CodeFClient = code });
                db.SaveChanges();
            }
            choice.Close();
            // Runs the queued dispatcher jobs so the order window has handled the choice window's
            // closing before its list is checked.
            Dispatcher.UIThread.RunJobs();
            Assert.That(orderWindow.FindControl<ComboBox>("OrderClientComboBox")!.ItemsSource, Does.Contain("Клиент " + code));
        });

        [Test]
        public void AddFClient_StoresPersonAndClient() => Run(() => {
            // The window is created without an owner or a login, so it is tested on its own.
            var window = new AddFClientWindow();
            Click(window, "Создать");
            Assert.That(Message(window), Is.EqualTo("Заполните все поля"));

            string code = NewCode();
            Type(window, "FioTextBox", "Смирнов Олег");
            Type(window, "CodeTextBox", code);
            Type(window, "PassportTextBox", "4511 654321");
            // The DatePicker works with DateTimeOffset, while the stored Birthday is a DateOnly,
            // so the assertion below checks that only the date part is kept.
            window.FindControl<DatePicker>("FClientDatePicker")!.SelectedDate = new DateTimeOffset(new DateTime(1995, 3, 8));
            Type(window, "AddressTextBox", "г. Москва, ул. Тверская, 3");
            Type(window, "EmailTextBox", "smirnov@mail.ru");
            Type(window, "PasswordTextBox", "pass");
            Click(window, "Создать");

            Assert.That(Message(window), Is.EqualTo("Клиент создан"));
            using var db = new DemkoSelvolixContext();
            Assert.That(db.FClients.Single(f => f.Code == code).Birthday, Is.EqualTo(new DateOnly(1995, 3, 8)));
            var client = db.Clients.Single(c => c.ClientCode == code);
            // The tuple checks three client columns in one assertion. A physical client has UrOrNo
            // false, CodeFClient set to its code and CodeUrClient null.
            Assert.That((client.UrOrNo, client.CodeFClient, client.CodeUrClient), Is.EqualTo((false, code, (string?)null)));
        });

        [Test]
        public void AddUrClient_StoresCompanyAndClient() => Run(() => {
            var window = new AddUrClientWindow();
            Click(window, "Создать");
            Assert.That(Message(window), Is.EqualTo("Заполните все поля"));

            string code = NewCode();
            // Fills every other text box with its own name plus the code, so each stored column
            // can be traced to its box. The Inn assertion below relies on this.
            foreach (var name in new[] { "FioTextBox", "AddressTextBox", "InnTextBox", "PcTextBox", "BikTextBox",
                         "FioRukTextBox", "FioKontaktTextBox", "PhoneKontaktTextBox", "EmailTextBox", "PasswordTextBox" })
                Type(window, name, name + " " + code);
            // Code is set separately so that it is exactly the key, without a prefix.
            Type(window, "CodeTextBox", code);
            Click(window, "Создать");

            Assert.That(Message(window), Is.EqualTo("Клиент создан"));
            using var db = new DemkoSelvolixContext();
            Assert.That(db.UrClients.Single(u => u.Code == code).Inn, Is.EqualTo("InnTextBox " + code));
            var client = db.Clients.Single(c => c.ClientCode == code);
            // A legal client mirrors the physical case: UrOrNo is true, CodeUrClient holds the
            // code and CodeFClient is null.
            Assert.That((client.UrOrNo, client.CodeFClient, client.CodeUrClient), Is.EqualTo((true, (string?)null, code)));
        });
    }
}
