using SimpleJson;

namespace NorvaBex.GameClient
{
    /// <summary>
    /// The remote feature switches, read from the resource server's config/switch.json (one JSON
    /// object, switch name to value). Unreachable or bad data leaves every switch at its default.
    /// </summary>
    public class SwitchCraftMgr : MB_Singleton<SwitchCraftMgr>
    {
        private JsonObject switches = new JsonObject();
        private bool loaded;

        void Awake()
        {
            SetInstance(this);
        }

        public void Init()
        {
            loaded = false;
            StartCoroutine(ResRequest.LoadJson("SwitchCraftMgr", MB_Singleton<App>.Get().resUrl + "config/switch.json", data =>
            {
                if (data != null)
                {
                    switches = data;
                }
                loaded = true;
            }));
        }

        public bool allOk()
        {
            return loaded;
        }

        // A switch is on when its value is true, "true" or a non-zero number.
        public bool GetConfig(string key)
        {
            object v;
            if (!switches.TryGetValue(key, out v) || v == null)
            {
                return false;
            }
            bool b;
            double d;
            if (bool.TryParse(v.ToString(), out b))
            {
                return b;
            }
            return double.TryParse(v.ToString(), out d) && d != 0;
        }

        public string GetConfig(string key, string defaultValue)
        {
            object v;
            if (!switches.TryGetValue(key, out v) || v == null)
            {
                return defaultValue;
            }
            return v.ToString();
        }
    }
}
