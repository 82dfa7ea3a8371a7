/*
 * Keeps the whole catalogue fetched from the server in memory and answers questions about it. The
 * goods list is the hub: the stock, price, object and price-group lists are joined onto each good
 * by its ID to fill its per-object quantities and per-group prices. GoodsItem resolves a scanned
 * code to one of those goods through the goods, barcode, attribute and excise lists. The lists
 * must be loaded before the joins or ObjectItem run, since those read them without null checks.
 * GoodsItem writes the scanned amount onto the shared good itself.
 */
using SQLite;

namespace ZenviRio.ItemsData
{
    public class AllInfo
    {
        public List<PriceItems>? PriceItems { get; set; }
        public List<PriceGroups>? PriceGroups { get; set; }
        /// <summary>
        /// GoodsItems and BarcodeCollection start as empty lists; every other list stays null until
        /// assigned, for example by deserializing the /api/all reply.
        /// </summary>
        public List<GoodsItems>? GoodsItems { get; set; } = new();
        public List<BarcodesItems>? BarcodesDict { get; set; }
        public List<AttributesItems>? AttributesDict { get; set; }
        public List<ExcisesItems>? ExcisesDict { get; set; }
        public List<Quantities>? Quantities { get; set; }
        public List<ObjectItems>? ObjectDict { get; set; }
        public List<UsersItems>? UserDict { get; set; }
        public List<PricesItem>? AllPrices { get; set; }
        public List<QuantitiesItem>? AllQuantities { get; set; }
        public List<Operations>? AllOperations { get; set; }
        public List<BarcodeCollection> BarcodeCollection { get; set; } = new();


        /// <summary>
        /// Returns the object with the given ID, 1 by default, or null when none matches;
        /// FirstOrDefault throws if ObjectDict is still null.
        /// </summary>
        public ObjectItems ObjectItem(int objectID = 1)
        {
            return ObjectDict.FirstOrDefault(x => x.ID == objectID);
        }



        /// <summary>
        /// A code counts as weight only when it is exactly 13 characters long and starts with 28,
        /// so a 12-character code starting with 28 gives false.
        /// </summary>
        public static bool IsWeightPrefix(string barcode)
        {
            // весовые штрихкоды начинаются с 28

            if (barcode.Length != 13)
                return false;

            if (barcode.StartsWith("28"))
                return true;

            var isW = false;
            var barcodePrefix = barcode.Substring(0, 2);

            return isW;
        }



        /// <summary>
        /// Gives the same result as GetAllData, but the stock and price lists are each grouped by
        /// GoodID once, so each good costs a hash lookup instead of a full scan. A good with no
        /// rows gets an empty list, because a lookup yields an empty sequence for a missing key.
        /// </summary>
        public void GetAllData_v2()
        {
            var quantitiesLookup = Quantities.ToLookup(q => q.GoodID);
            var pricesLookup = PriceItems.ToLookup(p => p.GoodID);

            foreach (var item in GoodsItems)
            {
                var itemID = item.ID;

                // An ObjectID with no match in ObjectDict leaves ObjectName null instead of
                // failing.
                var quantities = quantitiesLookup[itemID].Select(item => new QuantitiesItem
                {
                    ObjectName = ObjectItem(item.ObjectID)?.DisplayName,
                    Quantity = item.Quantity,
                    Object = item.ObjectID,
                }).ToList();
                item.QuantitiesItem = quantities;


                // Each price row searches PriceGroups linearly; an unknown group leaves
                // PriceGroupName null.
                var prices = pricesLookup[itemID].Select(item => new PricesItem
                {
                    PriceGroupName = PriceGroups.FirstOrDefault(pg => pg.ID == item.PriceGroupID)?.Name,
                    Price = item.Price,
                    PriceGroup = item.PriceGroupID
                }).ToList();
                item.PricesItem = prices;
            }

        }

        /// <summary>
        /// Filters the full stock and price lists once per good, so the work grows with goods times
        /// rows; each call replaces both lists on every good.
        /// </summary>
        public void GetAllData()
        {
            foreach (var good in GoodsItems)
            {
                List<QuantitiesItem> quantities = new();
                foreach (var q in Quantities.Where(x => x.GoodID == good.ID))
                {
                    var quantity = new QuantitiesItem
                    {
                        ObjectName = ObjectItem(q.ObjectID)?.DisplayName,
                        Quantity = q.Quantity,
                        Object = q.ObjectID
                    };

                    quantities.Add(quantity);
                }

                good.QuantitiesItem = quantities;

                List<PricesItem> prices = new();
                foreach (var item in PriceItems.Where(x => x.GoodID == good.ID))
                {
                    var price = new PricesItem
                    {
                        PriceGroupName = PriceGroups.FirstOrDefault(x => x.ID == item.PriceGroupID)?.Name,
                        Price = item.Price,
                        PriceGroup = item.PriceGroupID
                    };

                    prices.Add(price);
                }

                good.PricesItem = prices;
            }
        }

        /// <summary>
        /// Builds the same lists per good, with the stock and price filters running as two
        /// thread-pool tasks at once. Goods are still handled one after another, and only this join
        /// copies GoodID into each quantity entry.
        /// </summary>
        public async Task ProcessGoodsItemsAsync_test()
        {

            foreach (var good in GoodsItems)
            {
                var goodID = good.ID;
                var quantitiesTask = Task.Run(() =>
                {
                    return Quantities.Where(x => x.GoodID == goodID).Select(item => new QuantitiesItem
                    {
                        ObjectName = ObjectItem(item.ObjectID)?.DisplayName,
                        Quantity = item.Quantity,
                        Object = item.ObjectID,
                        GoodID = item.GoodID
                    }).ToList();
                });

                var pricesTask = Task.Run(() =>
                {
                    return PriceItems.Where(x => x.GoodID == goodID).Select(item => new PricesItem
                    {
                        PriceGroupName = PriceGroups.FirstOrDefault(pg => pg.ID == item.PriceGroupID)?.Name,
                        Price = item.Price,
                        PriceGroup = item.PriceGroupID
                    }).ToList();
                });

                // Both tasks are already running, so awaiting stock first does not hold back the
                // price filter.
                good.QuantitiesItem = await quantitiesTask;
                good.PricesItem = await pricesTask;
            }
        }



        // ITEM CHECK CODE
        public GoodsItems? GoodsItem(string Barcode, out int AttributeID, int ObjectID = 1, bool isAllData = false)
        {
            // Resolves a scan to a good: weight codes by their 7-character prefix, then an exact
            // barcode, then by length a shortened numeric form, the extra barcode list, the
            // attribute list or the excise list. Returns null when nothing matches; AttributeID
            // stays 0 unless the attribute list supplied the good.
            AttributeID = 0;
            var currentObject = (isAllData) ? null : ObjectItem(ObjectID);
            GoodsItems good;
            AttributesItems attribute = null;

            if (IsWeightPrefix(Barcode))
            {
                // The first 7 characters pick the good: either a Barcode holding that prefix
                // followed by w, or a BarcodeWeight containing the prefix.
                good = GoodsItems.FirstOrDefault(g => g.Barcode.Contains(Barcode.Substring(0, 7) + "w") ||
                                                      g.BarcodeWeight.Contains(Barcode.Substring(0, 7) ?? ""));

                if (good != null)
                {
                    // The weight digits run from index 7 up to, but not including, the last
                    // character, so a 13-character code gives 5 digits; a failed parse leaves
                    // weight at 0.
                    var weightLength = Barcode.Length - 8;
                    decimal.TryParse(Barcode.Substring(7, weightLength), out var weight);

                    // The pattern marks where the decimal point falls. Example: scan 2812345001234
                    // against pattern 2812345ww.www reads 00123, characters 7 to 12 of the pattern
                    // are ww.www, so weight is 123 / 1000 = 0.123. A pattern with no matching case
                    // leaves the weight unscaled.
                    var barcodeFormat = (string.IsNullOrWhiteSpace(good.BarcodeWeight)) ? good.Barcode : good.BarcodeWeight;

                    switch (barcodeFormat.Length >= 13 ? barcodeFormat.Substring(7, 6) : string.Empty)
                    {
                        case "w.wwww": weight /= 10000; break;
                        case "ww.www": weight /= 1000; break;
                        case "www.ww": weight /= 100; break;
                        case "wwww.w": weight /= 10; break;
                        case "wwwww": break;
                    }

                    good.CurrentQuantity = weight;
                }

            }
            else
            {
                good = GoodsItems.FirstOrDefault(x => x.Barcode == Barcode);

                if (good == null)
                {
                    // Codes of 68 characters or more are looked up only in the excise list.
                    if (Barcode.Length < 68)
                    {
                        if (Barcode.Length > 13)
                        {
                            // A leading 01 with at least 16 characters is dropped and the next 14
                            // kept; otherwise the first 14 are kept. Example: 0104600000000017
                            // gives 04600000000017.
                            Barcode = Barcode.Substring(0, 2) == "01" && Barcode.Length >= 16
                                ? Barcode.Substring(2, 14)
                                : Barcode.Substring(0, 14);

                            // Parsing and printing back strips leading zeros, so the example
                            // becomes 4600000000017; a non-numeric slice or an all-zero one
                            // returns null.
                            if (long.TryParse(Barcode, out var _barcode))
                            {
                                if (_barcode == 0)
                                    return null;

                                Barcode = _barcode.ToString();


                                good =
                                    GoodsItems.FirstOrDefault(x =>
                                        x.Barcode == Barcode);

                                if (good == null)
                                {
                                    if (BarcodesDict == null)
                                        return null;

                                    var brcd = BarcodesDict
                                        .FirstOrDefault(x => x.Barcode == Barcode);

                                    if (brcd != null)
                                    {
                                        good = GoodsItems.FirstOrDefault(x => x.ID == brcd.GoodID);
                                    }

                                    if (good == null)
                                        return null;
                                }
                            }
                            else
                                return null;
                        }
                        else
                        {
                            // Codes of up to 13 characters try the extra barcode list first, then
                            // the attribute list.
                            if (good == null && BarcodesDict != null)
                            {
                                var brcd = BarcodesDict
                                    .FirstOrDefault(x => x.Barcode == Barcode);

                                if (brcd != null)
                                {
                                    good = GoodsItems.FirstOrDefault(x => x.ID == brcd.GoodID);
                                }
                            }

                            // When AttributesDict is null this step is skipped, good stays null
                            // and the method returns null below.
                            if (good == null && AttributesDict != null)
                            {
                                attribute = AttributesDict
                                    .FirstOrDefault(x => x.Barcode == Barcode);

                                if (attribute == null)
                                    return null;

                                good = GoodsItems.FirstOrDefault(x => x.ID == attribute.GoodID);

                                if (good == null)
                                    return null;

                                AttributeID = attribute.ID;
                            }
                        }
                    }
                    else
                    {
                        if (ExcisesDict == null)
                            return null;

                        var excise = ExcisesDict.FirstOrDefault(x => x.Excise == Barcode);

                        if (excise != null)
                        {
                            good = GoodsItems.FirstOrDefault(x => x.ID == excise.GoodID);
                        }

                        if (good == null)
                            return null;
                    }
                }

                // A weight scan leaves its weight in CurrentQuantity: a plain scan counts one.
                if (good != null)
                    good.CurrentQuantity = 1;
            }

            if (good == null)
                return null;

            return good;
        }
        #region Классы

    }

    #endregion
}
