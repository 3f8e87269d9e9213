using System.Collections.Generic;

namespace evrolin.Models;

public class Client
{
    public int Id { get; set; }

    public bool UrOrNo { get; set; }

    public string CodeFClient { get; set; } = null!;

    public string CodeUrClient { get; set; } = null!;

    public string ClientCode { get; set; } = null!;

    public virtual FClient CodeFClientNavigation { get; set; } = null!;

    public virtual UrClient CodeUrClientNavigation { get; set; } = null!;

    public virtual ICollection<Order> Orders { get; set; } = new List<Order>();
}
