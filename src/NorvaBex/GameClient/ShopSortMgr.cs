using SimpleJson;

namespace NorvaBex.GameClient
{
    /// <summary>
    /// Loads the shop's item order (config/shopsort.json: item id to sort index) from the resource server at start. Missing or bad data leaves it empty.
    /// </summary>
    public class ShopSortMgr : Singleton<ShopSortMgr>
    {
        private JsonObject config = new JsonObject();
        private readonly ResRequest request;

        public ShopSortMgr()
        {
            request = new ResRequest("ShopSortMgr", text => config = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(text));
        }

        public void Init()
        {
            request.Send("config/shopsort.json");
        }

        // Polled each frame by the start; true once the data is read or found missing.
        public bool allOk()
        {
            return request.Poll();
        }
    }
}
