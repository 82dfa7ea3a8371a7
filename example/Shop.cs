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
    public decimal Price { get => price; set { price = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Price))); } }
    public event PropertyChangedEventHandler PropertyChanged;
    public override string ToString() => Name;
}

public static class Shop {
    public static ObservableCollection<Good> Goods() => new() {
        new Good { Name = "Milk", Kind = "Dairy", Price = 1.20m, InStock = true },
        new Good { Name = "Kefir", Kind = "Dairy", Price = 1.50m },
        new Good { Name = "Bread", Kind = "Bakery", Price = 0.90m, InStock = true },
        new Good { Name = "Bun", Kind = "Bakery", Price = 0.50m },
        new Good { Name = "Tea", Kind = "Drinks", Price = 3.00m, InStock = true },
    };
    public static readonly string[] Kinds = { "Dairy", "Bakery", "Drinks" };
    public static readonly string[] Tags = { "fresh", "frozen", "organic", "offer" };
}
