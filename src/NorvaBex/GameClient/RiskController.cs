using SimpleJson;

namespace NorvaBex.GameClient
{
    /// <summary>
    /// Loads the risk-control settings (config/risk.json) from the resource server at start. Missing or bad data leaves it empty.
    /// </summary>
    public class RiskController : Singleton<RiskController>
    {
        private JsonObject config = new JsonObject();
        private readonly ResRequest request;

        public RiskController()
        {
            request = new ResRequest("RiskController", text => config = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(text));
        }

        public void Initialize()
        {
            request.Send("config/risk.json");
        }

        // Polled each frame by the start; true once the data is read or found missing.
        public bool allOk()
        {
            return request.Poll();
        }
    }
}
