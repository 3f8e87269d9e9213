/*
 * An employee's login and password; orders refer to its Id through EmployeeId.
 */
namespace evrolin.Models;

public class Employee
{
    public int Id { get; set; }

    public string Login { get; set; } = null!;

    public string Password { get; set; } = null!;
}
