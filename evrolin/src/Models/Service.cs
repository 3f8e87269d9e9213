/*
 * A service that orders can include, with an integer Id and a display name.
 */
namespace evrolin.Models;

public class Service
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;
}
