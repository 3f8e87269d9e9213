/*
 * A legal client keyed by Code. All its columns are required strings, including Inn, Pc, Bik,
 * FioRuk, FioKontakt and PhoneKontakt, plus Adress, Email and Password.
 */
namespace evrolin.Models;

public class UrClient
{
    public string Code { get; set; } = null!;

    public string Name { get; set; } = null!;

    public string Inn { get; set; } = null!;

    public string Pc { get; set; } = null!;

    public string Bik { get; set; } = null!;

    public string FioRuk { get; set; } = null!;

    public string FioKontakt { get; set; } = null!;

    public string PhoneKontakt { get; set; } = null!;

    public string Adress { get; set; } = null!;

    public string Email { get; set; } = null!;

    public string Password { get; set; } = null!;
}
