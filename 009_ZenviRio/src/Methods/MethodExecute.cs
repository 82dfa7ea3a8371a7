/*
 * Talks to the server's REST API at Settings.apiUrl through RestSharp. Each call builds a fresh
 * client and sends a request with no timeout, except the 10-second settings check. It acts only on
 * a 200 reply, returns early on any other status and catches exceptions inside the call. The save
 * methods post a local item, take the server's copy back, replace the local database row with it
 * and move the server's ID onto the in-memory object. The async methods run the blocking calls on
 * the thread pool.
 */
using RestSharp;
using System.Net;
using ZenviRio.ItemsData;
using Newtonsoft.Json;

namespace ZenviRio.Methods
{
    public static class MethodExecute
    {
        #region GET ASYNC METHOD

        /// <summary>
        /// responseContent stays empty on a non-200 status or an exception, which the Get methods
        /// below report as null.
        /// </summary>
        public static void RefreshData(out string responseContent, string controller)
        {
            responseContent = string.Empty;

            try
            {
                RestClient client = new(Settings.apiUrl + controller);

                RestRequest request = new()
                {
                    Timeout = System.Threading.Timeout.InfiniteTimeSpan,
                    Method = Method.Get
                };

                RestResponse response = client.Get(request);

                if (response.StatusCode != HttpStatusCode.OK)
                    return;

                responseContent = response.Content;
            }
            catch (Exception exp)
            {
            }
        }

        #endregion

        #region SAVE GOODS METHOD

        /// <summary>
        /// Completes normally even when the save failed, since SaveGood catches every exception.
        /// </summary>
        public static async Task SaveGoodAsync(GoodsItems good)
        {
            await Task.Run(() => SaveGood(good));
        }

        private static void SaveGood(GoodsItems good)
        {
            RestResponse? response = null;

            try
            {
                RestClient client = new(Settings.apiUrl);

                RestRequest request = new("/api/savegood")
                {
                    Timeout = System.Threading.Timeout.InfiniteTimeSpan,
                    Method = Method.Post
                };

                request.AddJsonBody(good);

                response = client.ExecutePost(request);

                if (response.StatusCode != HttpStatusCode.OK)
                    return;

                var responseResult = JsonConvert.DeserializeObject<GoodsItems>(response.Content);

                // The row is deleted under the old local ID before the server copy is saved, so
                // the table does not keep both.
                App.Database.DeleteItemGood(good.ID);
                App.Database.SaveGood(responseResult);
                // The sent good itself, with its prices, stays the catalogue's entry under the server's ID.
                Settings.allInfo.GoodsItems.Remove(responseResult);

                // The caller's object takes the server ID only after the database step, so a
                // failure before here leaves its local ID and isNewGood true.
                good.ID = responseResult.ID;

                good.isNewGood = false;

            }
            catch (Exception e)
            {
            }

        }

        #endregion

        #region SAVE PRICE METHOD

        public static async Task SavePriceAsync(PriceItems price)
        {
            await Task.Run(() => SavePrice(price));
        }

        private static void SavePrice(PriceItems price)
        {
            RestResponse response = null;

            try
            {
                RestClient client = new(Settings.apiUrl);

                var request = new RestRequest("/api/saveprice")
                {
                    Timeout = System.Threading.Timeout.InfiniteTimeSpan,
                    Method = Method.Post
                };

                request.AddJsonBody(price);

                response = client.ExecutePost(request);

                if (response.StatusCode != HttpStatusCode.OK)
                    return;

                var responseResult = JsonConvert.DeserializeObject<PriceItems>(response.Content);

                // The same swap as for goods: drop the row under the local ID, store the server
                // copy, then adopt its ID.
                App.Database.DeleteItemPrice(price.ID);
                App.Database.SavePrice(responseResult);

                price.ID = responseResult.ID;
            }
            catch (Exception e)
            {
            }
        }

        #endregion

        #region SAVE BARCODE METHOD

        public static async Task SaveBarcodeAsync(BarcodesItems brcd)
        {
            await Task.Run(() => SaveBarcode(brcd));
        }

        private static void SaveBarcode(BarcodesItems brcd)
        {
            RestResponse? response = null;

            try
            {
                RestClient client = new(Settings.apiUrl);

                var request = new RestRequest("/api/savebarcode")
                {
                    Timeout = System.Threading.Timeout.InfiniteTimeSpan,
                    Method = Method.Post
                };

                request.AddJsonBody(brcd);

                response = client.ExecutePost(request);

                if (response.StatusCode != HttpStatusCode.OK)
                    return;

                var responseResult = JsonConvert.DeserializeObject<BarcodesItems>(response.Content);

                App.Database.DeleteItemBarcode(brcd.ID);
                App.Database.InsertBarcodes(responseResult);

                brcd.ID = responseResult.ID;

                brcd.isNewBarcode = false;
            }
            catch (Exception e)
            {
            }

        }

        #endregion

        #region SAVE OPERATIONS METHOD

        public static async Task SaveOperationsAsync(List<OperationsMobile> listopm, int opertype)
        {
            await Task.Run(() => SaveOperations(listopm, opertype));
        }

        public static async Task SendBarcodeCollectionAsync()
        {
            await Task.Run(SendBarcodeCollection);
        }

        private static void SaveOperations(List<OperationsMobile> listopm, int opertype)
        {
            RestResponse? response = null;

            try
            {
                RestClient client = new(Settings.apiUrl);

                RestRequest request = new("/api/saveoperation")
                {
                    Timeout = System.Threading.Timeout.InfiniteTimeSpan,
                    Method = Method.Post
                };

                // The current object and operation type go in the query string and the operations
                // in the body, so Settings.CurrentObject must be set.
                request.AddQueryParameter("objectid", Settings.CurrentObject.ID, true);
                request.AddQueryParameter("opertype", opertype, true);

                request.AddJsonBody(listopm);

                response = client.ExecutePost(request);

                if (response.StatusCode != HttpStatusCode.OK)
                    return;

                var responseContent = response.Content;
            }
            catch (Exception e)
            {
            }

        }

        private static void SendBarcodeCollection()
        {
            RestResponse? response = null;

            try
            {
                RestClient client = new(Settings.apiUrl);

                RestRequest request = new("/api/collectbarcode")
                {
                    Timeout = System.Threading.Timeout.InfiniteTimeSpan,
                    Method = Method.Post
                };

                // Only the Value strings are sent, as a JSON array, and the collection itself is
                // left as it is.
                request.AddJsonBody(Settings.allInfo.BarcodeCollection.Select(x => x.Value));

                response = client.ExecutePost(request);

                if (response.StatusCode != HttpStatusCode.OK)
                    return;

                var responseContent = response.Content;
            }
            catch (Exception e)
            {
            }

        }

        #endregion

        #region CHECK SETTINGS ASYNC METHOD

        public static async Task<bool> CheckConnectionAsync()
        {
            return await Task.Run(() => CheckConnection());
        }

        /// <summary>
        /// Returns true for any non-empty 200 reply. It also stores the database name found in the
        /// reply into Settings.DataBaseNameTmp, or null when none is found.
        /// </summary>
        public static bool CheckConnection()
        {
            try
            {
                RestClient client = new($"{Settings.apiUrl}/api/checksettings");

                RestRequest request = new()
                {
                    Timeout = TimeSpan.FromMilliseconds(10000),
                    Method = Method.Get
                };

                RestResponse response = client.Get(request);

                if (response.StatusCode != HttpStatusCode.OK)
                    return false;

                if (string.IsNullOrWhiteSpace(response.Content)) 
                    return false;

                string databaseName = null;
                var connectionStringParts = response.Content.Split(';');
                foreach (var part in connectionStringParts)
                {
                    var trimmedPart = part.Trim();
                    // After trimming, the key must have single spaces around the equals sign.
                    // Example: Data Source = x; Initial Catalog = Shop gives Shop.
                    if (trimmedPart.StartsWith("Initial Catalog = "))
                    {
                        databaseName = trimmedPart.Substring("Initial Catalog = ".Length);
                        break;
                    }
                }

                Settings.DataBaseNameTmp = databaseName;

                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        #endregion


        #region RefreshData

        /// <summary>
        /// The blocking call writes the out value inside the task, and it is read after the await,
        /// so the result is the fetched body or empty.
        /// </summary>
        public static async Task<string> RefreshDataAsync(string controller)
        {
            var result = string.Empty;

            await Task.Run(() => RefreshData(out result, controller));

            return result;
        }

        public static async Task<List<ObjectItems>> GetListObjects()
        {
            var response = await RefreshDataAsync("/api/objects");

            // An empty body means the request failed and is reported as null, not as an empty
            // list.
            if (string.IsNullOrWhiteSpace(response))
                return null;

            return JsonConvert.DeserializeObject<List<ObjectItems>>(response);
        }

        public static async Task<AllInfo> GetListItems()
        {
            var response = await RefreshDataAsync("/api/all");

            if (string.IsNullOrWhiteSpace(response))
                return null;

            return JsonConvert.DeserializeObject<AllInfo>(response);
        }

        public static async Task<List<BarcodesItems>> GetListBarcodes()
        {
            var response = await RefreshDataAsync("/api/allbarcodes");

            if (string.IsNullOrWhiteSpace(response))
                return null;

            return JsonConvert.DeserializeObject<List<BarcodesItems>>(response);
        }


        public static bool GetCheckSettings()
        {
            return CheckConnection();
        }

        public static async Task<UsersItems> GetUsers(string password)
        {
            // The password is escaped so characters such as / or ? stay inside the one path
            // segment.
            var response = await RefreshDataAsync("/api/user/" + Uri.EscapeDataString(password));


            if (string.IsNullOrWhiteSpace(response))
                return null;

            return JsonConvert.DeserializeObject<UsersItems>(response);
        }

        #endregion


    }
}
