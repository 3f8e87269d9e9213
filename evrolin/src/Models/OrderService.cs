/*
 * Link row between one order and one service; the pair forms the key.
 */
namespace evrolin.Models;

public class OrderService
{
    public int OrderId { get; set; }

    public int ServiceId { get; set; }
}
