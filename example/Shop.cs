using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Example;

/// <summary>The example's data: a few goods of a small shop.</summary>
public class Good : INotifyPropertyChanged {
    decimal price;
    [Required]
    public string Name { get; set; }
    public string Kind { get; set; }
    public bool InStock { get; set; }
    public string Origin { get; set; }
    public DateTime Delivered { get; set; }
    public decimal Price { get => price; set { price = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Price))); } }
    public event PropertyChangedEventHandler PropertyChanged;
    public override string ToString() => Name;
}

public static class Shop {
    public static ObservableCollection<Good> Goods() => new() {
        new Good { Name = "Milk", Kind = "Dairy", Price = 1.20m, InStock = true, Origin = "Farm", Delivered = new DateTime(2024, 5, 3) },
        new Good { Name = "Kefir", Kind = "Dairy", Price = 1.50m, Origin = "Farm", Delivered = new DateTime(2024, 5, 3) },
        new Good { Name = "Bread", Kind = "Bakery", Price = 0.90m, InStock = true, Origin = "Local", Delivered = new DateTime(2024, 5, 5) },
        new Good { Name = "Bun", Kind = "Bakery", Price = 0.50m, Origin = "Local", Delivered = new DateTime(2024, 5, 6) },
        new Good { Name = "Tea", Kind = "Drinks", Price = 3.00m, InStock = true, Origin = "Import", Delivered = new DateTime(2024, 5, 1) },
    };
    public static readonly string[] Kinds = { "Dairy", "Bakery", "Drinks" };
    public static readonly string[] Tags = { "fresh", "frozen", "organic", "offer" };
}
