/*
 * Holds a client that is described by one of two linked records, with UrOrNo choosing which one
 * supplies its name.
 */
using System.Collections.Generic;

namespace evrolin.Models;

public class Client
{
    public int Id { get; set; }

    /// <summary>
    /// True means CodeUrClientNavigation supplies the display name; false means
    /// CodeFClientNavigation does.
    /// </summary>
    public bool UrOrNo { get; set; }

    public string? CodeFClient { get; set; }

    public string? CodeUrClient { get; set; }

    public string ClientCode { get; set; } = null!;

    public virtual FClient? CodeFClientNavigation { get; set; }

    public virtual UrClient? CodeUrClientNavigation { get; set; }

    public virtual ICollection<Order> Orders { get; set; } = new List<Order>();
}
