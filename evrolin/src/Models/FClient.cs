/*
 * A physical client keyed by Code, with passport, address, email and password, and a Birthday
 * stored as a DateOnly without a time part.
 */
using System;

namespace evrolin.Models;

public class FClient
{
    public string Code { get; set; } = null!;

    public string Name { get; set; } = null!;

    public string Passport { get; set; } = null!;

    public DateOnly Birthday { get; set; }

    public string Address { get; set; } = null!;

    public string Email { get; set; } = null!;

    public string Password { get; set; } = null!;
}
