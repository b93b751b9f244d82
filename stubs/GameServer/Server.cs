// Stand-in for the game's web server (not the maker's server): a plain HTTP server on 127.0.0.1 that answers the
// paths the game requests (/api/v1/...). Form fields are read with UnityUtility.DecryptData and answers are JSON
// written with UnityUtility.EncryptData, the protocol's encryption. It keeps players by email in memory for the
// run, and in the JSON file the setting SMOKEHEAD_SERVER_DATA names (read at start, written as they change), and
// serves the game's own data files (001_Mirinia/Assets) as its catalogue. It accepts game versions from the setting
// SMOKEHEAD_SERVER_LOWEST_VERSION (110, the game's, when unset); an older one is told to update.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Mirinia.Smokehead.Player.Data;
using Mirinia.Smokehead.Stats;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace GameServer
{
    public class Server : IDisposable
    {
        /// <summary>What the server keeps of a player: the JSON texts the game sends and reads back.</summary>
        public class Player
        {
            public string playerData;
            public string playerProfile;
            /// <summary>The player's missions with their progress, as the match last posted them.</summary>
            public string missions;
            public int energy = MaxEnergy;
            /// <summary>When the next energy point comes back (while below the maximum).</summary>
            public DateTime nextRefill;
            /// <summary>Today's black market offers and the day they were made for.</summary>
            public List<BlackMarketItem> blackMarket;
            public DateTime blackMarketDay;
        }

        /// <summary>Black market offers cost this share of the catalogue price.</summary>
        public const float BlackMarketPriceShare = 0.8f;
        readonly DataManager catalogueData;
        readonly string bundles;

        public const int MaxEnergy = 10;
        public const int EnergyRequiredPerPlay = 1;
        public static readonly TimeSpan EnergyRefillTime = TimeSpan.FromMinutes(10);

        /// <summary>A region's name and how many players are connected to it.</summary>
        public class Region
        {
            public int regionCode;
            public int noOfPlayer;
        }

        /// <summary>What players sent with the help screen.</summary>
        public readonly List<Dictionary<string, string>> Feedback = new List<Dictionary<string, string>>();
        readonly Dictionary<string, int> playerRegions = new Dictionary<string, int>();

        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<string, Func<Dictionary<string, string>, object>> paths = new Dictionary<string, Func<Dictionary<string, string>, object>>();
        [JsonProperty] readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
        readonly Dictionary<string, string> catalogue = new Dictionary<string, string>();
        readonly object state = new object();
        readonly string dataFile = Environment.GetEnvironmentVariable("SMOKEHEAD_SERVER_DATA");
        readonly float lowestVersion = float.Parse(Environment.GetEnvironmentVariable("SMOKEHEAD_SERVER_LOWEST_VERSION") ?? "110", System.Globalization.CultureInfo.InvariantCulture);
        public int Port { get; }
        /// <summary>host:port, the value of the host-mapping setting SMOKEHEAD_SERVER.</summary>
        public string Address { get { return "127.0.0.1:" + Port; } }

        public Server()
        {
            if (!string.IsNullOrEmpty(dataFile) && File.Exists(dataFile)) JsonConvert.PopulateObject(File.ReadAllText(dataFile), this);
            var data = catalogueData = Engine.Read<DataManager>();
            bundles = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Bundles.json"));
            catalogue["bullet"] = JsonConvert.SerializeObject(data.bulletList);
            catalogue["grenade"] = JsonConvert.SerializeObject(data.grenadeList);
            catalogue["gun"] = JsonConvert.SerializeObject(data.gunList);
            catalogue["knife"] = JsonConvert.SerializeObject(data.knifeList);
            catalogue["scope"] = JsonConvert.SerializeObject(data.scopeList);
            catalogue["silencer"] = JsonConvert.SerializeObject(data.silencerList);
            catalogue["tactical"] = JsonConvert.SerializeObject(data.tacDeviceList);
            catalogue["texture"] = JsonConvert.SerializeObject(data.weaponTextureList);
            catalogue["jacket"] = JsonConvert.SerializeObject(data.jacketList);
            catalogue["mask"] = JsonConvert.SerializeObject(data.maskList);
            catalogue["character"] = JsonConvert.SerializeObject(data.characterList);
            catalogue["gold"] = JsonConvert.SerializeObject(data.goldMarketItemDataList.itemList);
            catalogue["cash"] = JsonConvert.SerializeObject(data.cashMarketItemDataList.itemList);
            catalogue["energy"] = JsonConvert.SerializeObject(Engine.Read<EnergyItemList>().energyList);
            catalogue["achievement"] = JsonConvert.SerializeObject(new { achivementList = Engine.Read<AchivementsListScriptable>().achivementList });

            paths["gamedata/status"] = Status;
            foreach (var name in catalogue.Keys.Where(k => k != "gold" && k != "cash" && k != "energy" && k != "achievement"))
                paths["gamedata/store/" + name + "/get"] = form => Catalogue(name);
            foreach (var name in new[] { "achievement", "gold", "cash", "energy" })
                paths["gamedata/" + name + "/get"] = form => Catalogue(name);
            paths["player/register"] = Register;
            paths["player/profile/set"] = form => Store(form, (p, json) => p.playerProfile = json);
            paths["player/data/set"] = form => Store(form, (p, json) => p.playerData = json);
            paths["mission/get"] = Missions;
            paths["mission/set"] = form => Store(form, (p, json) => p.missions = json);
            paths["player/email/replace"] = ReplaceEmail;
            paths["blackmarket/get"] = BlackMarket;
            paths["blackmarket/set"] = SetBlackMarketItem;
            paths["bundle/get"] = form => new { error = "", version = "1", data = bundles };
            paths["region/get"] = form => Regions();
            paths["region/connected"] = RegionConnected;
            paths["player/feedback"] = SaveFeedback;
            paths["player/energy/get"] = form => Energy(form, 0);
            paths["player/energy/add"] = form => Energy(form, int.Parse(Field(form, "energy")));
            paths["player/energy/spent"] = form => Energy(form, -int.Parse(Field(form, "energy")));

            Port = FreePort();
            listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            listener.Start();
            new Thread(Listen) { IsBackground = true, Name = "GameServer" }.Start();
        }

        /// <summary>A loopback port nothing listens on now.</summary>
        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath.Trim('/');
            const string prefix = "api/v1/";
            int status = 200;
            string body;
            try
            {
                if (!path.StartsWith(prefix) || !paths.TryGetValue(path.Substring(prefix.Length), out var handler))
                {
                    status = 404;
                    body = "no such path: " + path;
                }
                else
                {
                    object answer;
                    lock (state)
                    {
                        answer = handler(ReadForm(context.Request));
                        Save();
                    }
                    body = UnityUtility.EncryptData(answer as string ?? JsonConvert.SerializeObject(answer));
                }
            }
            catch (Exception e)
            {
                status = 500;
                body = e.Message;
            }
            var bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        static Dictionary<string, string> ReadForm(HttpListenerRequest request)
        {
            var form = new Dictionary<string, string>();
            if (!request.HasEntityBody) return form;
            string text;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) text = reader.ReadToEnd();
            foreach (var pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                var kv = pair.Split('=', 2);
                var value = WebUtility.UrlDecode(kv.Length > 1 ? kv[1] : "");
                form[WebUtility.UrlDecode(kv[0])] = UnityUtility.DecryptData(value);
            }
            return form;
        }

        static string Field(Dictionary<string, string> form, string name)
        {
            if (!form.TryGetValue(name, out var value) || value == "") throw new ArgumentException("missing field " + name);
            return value;
        }

        // ---- answers ------------------------------------------------------------------------------
        object Status(Dictionary<string, string> form)
        {
            var version = float.Parse(Field(form, "gameVersion"), System.Globalization.CultureInfo.InvariantCulture);
            return new
            {
                error = "",
                data = Engine.Read<VersionScriptableData>(),
                ad = "{}",
                gameVersionSettings = new GameVersionSettings { updateForceFully = version < lowestVersion },
            };
        }

        object Catalogue(string name)
        {
            return new { error = "", data = catalogue[name] };
        }

        /// <summary>A known email gets its stored data (isExists true); a new one becomes a new player from the defaults.</summary>
        object Register(Dictionary<string, string> form)
        {
            var email = Field(form, "email");
            bool exists = players.TryGetValue(email, out var player);
            if (!exists)
            {
                var profile = Engine.Read<PlayerProfile>();
                profile.PlayerId = email;
                player = new Player
                {
                    playerData = JsonConvert.SerializeObject(Engine.Read<PlayerData>()),
                    playerProfile = JsonConvert.SerializeObject(profile),
                };
                players[email] = player;
            }
            return new { error = "", isExists = exists, data = new { player_data = player.playerData, player_profile = player.playerProfile } };
        }

        object Store(Dictionary<string, string> form, Action<Player, string> set)
        {
            var email = Field(form, "email");
            if (!players.TryGetValue(email, out var player)) return new { error = "unknown player " + email };
            set(player, Field(form, "data"));
            return new { error = "" };
        }

        /// <summary>Moves the player of the email "to" (the guest's) to the email "from" (the account's).</summary>
        object ReplaceEmail(Dictionary<string, string> form)
        {
            var guest = Field(form, "to");
            var account = Field(form, "from");
            if (!players.TryGetValue(guest, out var player)) return new { error = "unknown player " + guest };
            players.Remove(guest);
            players[account] = player;
            return new { error = "" };
        }

        /// <summary>The player's offers of the day: each catalogue gun, grenade, character, jacket and mask that is
        /// sold (cost above 0), at a share of its price in its currency; a new day brings fresh offers.</summary>
        object BlackMarket(Dictionary<string, string> form)
        {
            var email = Field(form, "email");
            if (!players.TryGetValue(email, out var player)) return new { error = "unknown player " + email };
            var today = Now.Date;
            if (player.blackMarket == null || player.blackMarketDay != today)
            {
                player.blackMarketDay = today;
                player.blackMarket = Offers(catalogueData.gunList, Mirinia.Smokehead.Store.BlackMarketItemCategory.Gun)
                    .Concat(Offers(catalogueData.grenadeList, Mirinia.Smokehead.Store.BlackMarketItemCategory.Grenade))
                    .Concat(Offers(catalogueData.characterList, Mirinia.Smokehead.Store.BlackMarketItemCategory.Character))
                    .Concat(Offers(catalogueData.jacketList, Mirinia.Smokehead.Store.BlackMarketItemCategory.Jacket))
                    .Concat(Offers(catalogueData.maskList, Mirinia.Smokehead.Store.BlackMarketItemCategory.Mask)).ToList();
            }
            return new { error = "", data = player.blackMarket, refresh_after = (int)(today.AddDays(1) - Now).TotalSeconds };
        }

        static IEnumerable<BlackMarketItem> Offers(IEnumerable<Mirinia.Smokehead.Store.Scriptable.StoreScriptableData> items, Mirinia.Smokehead.Store.BlackMarketItemCategory category)
        {
            return items.Where(i => i.Cost > 0).Select(i => new BlackMarketItem
            {
                ItemID = i.ItemID, Cost = (int)(i.Cost * BlackMarketPriceShare), ValueType = i.ValueType, ItemType = category,
            });
        }

        /// <summary>Keeps the state of one offer (bought) that the player sends.</summary>
        object SetBlackMarketItem(Dictionary<string, string> form)
        {
            var email = Field(form, "email");
            var sent = JsonConvert.DeserializeObject<BlackMarketItem>(Field(form, "data"));
            var offer = players.TryGetValue(email, out var player) ? player.blackMarket?.FirstOrDefault(o => o.ItemID == sent.ItemID) : null;
            if (offer == null) return new { error = "no offer " + sent.ItemID };
            offer.Purchased = sent.Purchased;
            return new { error = "" };
        }

        object Missions(Dictionary<string, string> form)
        {
            var missions = Engine.Read<PlayerMissionData>();
            // A player's own progress once a match has posted it; else the day's missions from the start.
            if (players.TryGetValue(Field(form, "email"), out var player) && player.missions != null)
                return new { error = "", data = JsonConvert.DeserializeObject<List<PlayerMission>>(player.missions), refresh_after = missions.timer };
            return new { error = "", data = missions.playerMissions, refresh_after = missions.timer };
        }

        /// <summary>The player count of each of the five regions (RegionCode order), from the players' last connections.</summary>
        object Regions()
        {
            var regions = Enumerable.Range(0, 5).Select(code => new Region { regionCode = code, noOfPlayer = playerRegions.Values.Count(r => r == code) }).ToArray();
            return new { error = "", data = new { isShowData = true, regionsList = regions } };
        }

        object RegionConnected(Dictionary<string, string> form)
        {
            playerRegions[Field(form, "email")] = (int)float.Parse(Field(form, "region"), System.Globalization.CultureInfo.InvariantCulture);
            return new { error = "" };
        }

        object SaveFeedback(Dictionary<string, string> form)
        {
            Feedback.Add(new Dictionary<string, string> { ["email"] = Field(form, "email"), ["message"] = Field(form, "message"), ["type"] = Field(form, "type") });
            return new { error = "" };
        }

        /// <summary>Refills what time has given back, applies the change (spending more than there is changes
        /// nothing) and answers the player's energy.</summary>
        object Energy(Dictionary<string, string> form, int change)
        {
            var email = Field(form, "email");
            if (!players.TryGetValue(email, out var player)) return new { error = "unknown player " + email };
            var now = Now;
            while (player.energy < MaxEnergy && now >= player.nextRefill)
            {
                player.energy++;
                player.nextRefill += EnergyRefillTime;
            }
            if (player.energy + change >= 0)
            {
                if (player.energy >= MaxEnergy && player.energy + change < MaxEnergy) player.nextRefill = now + EnergyRefillTime;
                player.energy += change;
            }
            var refillAfter = player.energy >= MaxEnergy ? 0 : (player.nextRefill - now).TotalSeconds;
            return new
            {
                error = "",
                data = new CurrentEnergyDataFromServer
                {
                    energy = player.energy,
                    energy_refill_after = (float)refillAfter,
                    energy_pack = -1,
                    energy_pack_finish_after = 0,
                    energy_required_per_play = EnergyRequiredPerPlay,
                },
            };
        }

        /// <summary>Writes the players and the clock to the data file, when there is one.</summary>
        void Save()
        {
            if (string.IsNullOrEmpty(dataFile)) return;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(dataFile)));
            File.WriteAllText(dataFile, JsonConvert.SerializeObject(new { players, clockOffset }));
        }

        [JsonProperty] TimeSpan clockOffset;
        DateTime Now { get { return DateTime.UtcNow + clockOffset; } }

        // ---- the server side's own calls (tests and the host's "server" command; game code never calls them) ----
        /// <summary>Moves the server's clock on (energy refills), as time passing would.</summary>
        public void AdvanceClock(TimeSpan time)
        {
            lock (state) clockOffset += time;
        }

        /// <summary>The stored player of an email, or null.</summary>
        public Player Find(string email)
        {
            lock (state) return players.TryGetValue(email, out var p) ? p : null;
        }

        /// <summary>Changes one value of a stored player's profile, as an operator would on the server.</summary>
        public void SetProfileValue(string email, string property, string value)
        {
            lock (state)
            {
                var player = players[email];
                var profile = JObject.Parse(player.playerProfile);
                profile[property] = JToken.FromObject(int.TryParse(value, out var number) ? (object)number : value);
                player.playerProfile = profile.ToString(Formatting.None);
                Save();
            }
        }

        public void Dispose()
        {
            if (!listener.IsListening) return;
            listener.Stop();
            listener.Close();
        }
    }
}
