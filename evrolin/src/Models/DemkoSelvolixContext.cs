/*
 * Maps the program's entities to a PostgreSQL database through Entity Framework Core. Each DbSet
 * property calls Set<T>() on access instead of storing a field. OnModelCreating sets the keys that
 * don't follow the Id convention and links each client to its physical or legal record. It also
 * ties orders to clients by ClientCode instead of the client's primary key.
 */
using Microsoft.EntityFrameworkCore;

namespace evrolin.Models;

public class DemkoSelvolixContext : DbContext
{
    public DbSet<Employee> Employees => Set<Employee>();

    public DbSet<Client> Clients => Set<Client>();

    public DbSet<FClient> FClients => Set<FClient>();

    public DbSet<UrClient> UrClients => Set<UrClient>();

    public DbSet<Service> Services => Set<Service>();

    public DbSet<Order> Orders => Set<Order>();

    public DbSet<OrderService> OrderServices => Set<OrderService>();

    // The database that schema.sql creates; README.md gives the steps.
    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        => optionsBuilder.UseNpgsql("Host=localhost;Database=demko_selvolix;Username=evrolin;Password=evrolin");

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // Physical and legal clients are keyed by their string Code, not by an Id column.
        modelBuilder.Entity<FClient>().HasKey(e => e.Code);

        modelBuilder.Entity<UrClient>().HasKey(e => e.Code);

        modelBuilder.Entity<Client>(entity =>
        {
            // WithMany() without an argument gives the physical and legal records no collection of
            // clients, so the link can only be navigated from the Client side.
            entity.HasOne(e => e.CodeFClientNavigation).WithMany().HasForeignKey(e => e.CodeFClient);
            entity.HasOne(e => e.CodeUrClientNavigation).WithMany().HasForeignKey(e => e.CodeUrClient);
        });

        modelBuilder.Entity<Order>(entity =>
        {
            // The database never generates order ids, so the code that inserts an order must set
            // Id itself.
            entity.Property(e => e.Id).ValueGeneratedNever();
            // Both order times are mapped to timestamp without time zone, so they are stored
            // without an offset.
            entity.Property(e => e.CreatedAt).HasColumnType("timestamp without time zone");
            entity.Property(e => e.Orederclosetime).HasColumnType("timestamp without time zone");
            // HasPrincipalKey makes Client.ClientCode an alternate key. Order.ClientCode therefore
            // holds codes such as U001 and not the client's primary key.
            entity.HasOne<Client>().WithMany(c => c.Orders).HasForeignKey(e => e.ClientCode).HasPrincipalKey(c => c.ClientCode);
            entity.HasOne<Employee>().WithMany().HasForeignKey(e => e.EmployeeId);
        });

        // The composite key allows each service at most once per order.
        modelBuilder.Entity<OrderService>().HasKey(e => new { e.OrderId, e.ServiceId });
    }
}
