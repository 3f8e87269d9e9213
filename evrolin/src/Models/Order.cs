/*
 * An order row whose Id is set by the inserting code. ClientCode refers to Client.ClientCode,
 * EmployeeId refers to an employee, and Orederclosetime may be null.
 */
using System;

namespace evrolin.Models;

public class Order
{
    public int Id { get; set; }

    public string OrderNumber { get; set; } = null!;

    public DateTime CreatedAt { get; set; }

    public string ClientCode { get; set; } = null!;

    public string Status { get; set; } = null!;

    public DateTime? Orederclosetime { get; set; }

    public int Prokattime { get; set; }

    public int EmployeeId { get; set; }
}
