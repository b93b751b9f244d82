/*
 * Drives the game from typed lines of text. Start resets the engine, Photon and Facebook, opens
 * the PlayerPrefs file, registers the scenes and loads scene 0. Execute splits a line into words
 * and sends it to one handler; most handlers queue their action through Engine.UserCall and leave
 * Execute to run a frame with Settle. Each frame advances the server's clock, steps the engine and
 * prints what is new. The new things are changed Text values, crash reports and our hits that
 * reached other clients. Three pieces of state persist between commands until Start resets them:
 * the map of printed Text values and the two counters into the report and delivery lists.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.CrashLog;
using UnityEngine.UI;
using Server = GameServer.Server;

namespace Host
{
    /// <summary>The typed commands: press a public method of an active component, switch a toggle, type into an
    /// InputField, wait, show the screen, quit. After each it prints the Text values that changed and new crash reports.</summary>
    public class Shell
    {
        /// <summary>
        /// Printed by help and appended to the reply to any unknown command.
        /// </summary>
        public const string Help = "commands: press <Type>[#n] <Method> [args...] | toggle <name> on|off | type <name> <text or slider value> | wait <seconds> | show"
            + " | drag <name> <x> <y> [seconds] | look <x> <y> | restart | server <ProfileProperty> <value> | photon room <name> <map> <mode> <players> <max> | photon join <name> <team> | photon spawn|leave <name> | photon hit <name> <body part> <damage> | photon die <name> | photon drop | help | quit";
        /// <summary>
        /// Where every reply, usage message and on-screen change is written.
        /// </summary>
        readonly TextWriter output;
        readonly Server server;
        /// <summary>
        /// The last string printed for each Text. It lets PrintChanges print a label only when its
        /// value differs from the one shown before.
        /// </summary>
        readonly Dictionary<Text, string> shown = new Dictionary<Text, string>();
        /// <summary>
        /// How many crash reports and how many Photon deliveries have already been handled. Each
        /// list is read from these indexes onward, so every entry is handled once.
        /// </summary>
        int reportsShown, deliveriesShown;

        public Shell(TextWriter output, Server server) { this.output = output; this.server = server; }

        /// <summary>Starts the game: the scenes registered anew, PlayerPrefs read from their file, scene 0 loaded.</summary>
        public void Start(string playerPrefs)
        {
            // Resets come before PlayerPrefs and the scene load, so the new session starts from
            // none of the last one's state.
            Engine.Reset();
            PhotonNetwork.Reset();
            Facebook.Unity.FB.Reset();
            PlayerPrefs.Open(playerPrefs);
            Scenes.Register();
            // With the map empty, the first Settle prints every non-empty Text of scene 0.
            shown.Clear();
            reportsShown = deliveriesShown = 0;
            // The first scene loads before any command runs, and Settle then runs its first frame.
            Engine.LoadSceneNow(Engine.SceneName(0));
            Settle();
        }

        /// <summary>Runs one command; false when the program should end.</summary>
        public bool Execute(string line)
        {
            // Runs of spaces give no empty words. Only the command word is matched without regard
            // to case; the arguments keep the case they were typed in.
            var words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // A blank line runs no frame.
            if (words.Length == 0) return true;
            switch (words[0].ToLowerInvariant())
            {
                // Commands that return here skip the Settle at the end: they either run no frame
                // or run their own frames.
                case "quit": case "exit": return false;
                case "help": output.WriteLine(Help); return true;
                case "show": Show(); return true;
                case "wait":
                    // A missing or unparsable number prints usage and runs no frame.
                    if (words.Length < 2 || !Number(words[1], out var seconds)) { output.WriteLine("usage: wait <seconds>"); return true; }
                    RunFor(seconds);
                    return true;
                // Commands that break reach Settle, so the queued call runs in a frame and its
                // effects are printed. This happens even after one of them prints a usage message.
                case "press": Press(words.Skip(1).ToArray()); break;
                // Reloads the game with whatever file PlayerPrefs now reports, so the saved
                // preferences carry over.
                case "restart": Start(PlayerPrefs.File); return true;
                case "photon": Photon(words); break;
                case "server":
                    if (words.Length != 3) { output.WriteLine("usage: server <ProfileProperty> <value>"); return true; }
                    // Changes the profile of the account whose email PlayerPrefs holds. The value
                    // goes over as the typed word, and no frame runs, so the game sees the change
                    // only at a later frame.
                    server.SetProfileValue(PlayerPrefs.GetString(ServerDataManager.PLAYER_EMAIL_ID), words[1], words[2]);
                    output.WriteLine("server: " + words[1] + " = " + words[2]);
                    return true;
                case "toggle": SwitchToggle(words.Skip(1).ToArray()); break;
                // Drag runs its own frames and a final Settle.
                case "drag": Drag(words); return true;
                case "look":
                    if (words.Length != 3 || !Number(words[1], out var x) || !Number(words[2], out var y)) { output.WriteLine("usage: look <x> <y>"); return true; }
                    // Calls Input.Drag directly rather than through Engine.UserCall; the Settle
                    // after the switch then runs the frame that sees it.
                    Input.Drag(x, y);
                    break;
                // Gets the whole trimmed line so the typed text keeps spaces that Split removed.
                case "type": TypeText(line.Trim(), words); break;
                default: output.WriteLine("unknown command; " + Help); return true;
            }
            Settle();
            return true;
        }

        /// <summary>Runs a frame (the server's clock moves with it) and prints what changed on screen.</summary>
        public void Settle()
        {
            // Game time moves for the whole world: the server's clock too.
            server?.AdvanceClock(TimeSpan.FromSeconds(Engine.FrameLength));
            // The clock moves before the step, so code running in the frame sees the server time
            // for the end of that frame.
            Engine.Step();
            PrintChanges();
        }

        /// <summary>Runs the frames of that much game time (one at least).</summary>
        void RunFor(float seconds)
        {
            // Rounds up, so part of a frame counts as a whole one. For example, with a frame
            // length of 0.1 s, "wait 0.25" gives Ceiling(2.5) = 3 frames. Zero, a negative number
            // or a value under one frame still runs one.
            for (int frames = Math.Max(1, (int)Math.Ceiling(seconds / Engine.FrameLength)); frames > 0; frames--) Settle();
        }

        static bool Number(string word, out float value)
        {
            // The invariant culture makes "0.5" parse the same on any machine; exponents are
            // accepted too.
            return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        void PrintChanges()
        {
            // A Text seen for the first time counts as changed.
            foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>())
            {
                // The dictionary is keyed on the component itself, so two labels with the same
                // name are tracked apart.
                if (shown.TryGetValue(text, out var before) && before == text.text) continue;
                shown[text] = text.text;
                // The new value is recorded even when empty, but only a non-empty one is printed;
                // a label being cleared prints nothing.
                if (text.text.Length > 0) output.WriteLine("[" + text.name + "] " + text.text);
            }
            var reports = CrashReporting.reports;
            // Each report is printed once, because the counter stays past it.
            for (; reportsShown < reports.Count; reportsShown++) output.WriteLine("crash report: " + reports[reportsShown]);
            // Our hits as another player's client receives them.
            var delivered = PhotonNetwork.Cloud.Delivered;
            // The counter moves past every delivery, but only OnHit calls are printed. Their
            // parameters are body part, point, weapon and damage, and the line shows items 0, 2
            // and 3.
            for (; deliveriesShown < delivered.Count; deliveriesShown++)
                if (delivered[deliveriesShown].methodName == "OnHit")
                {
                    var hit = delivered[deliveriesShown].parameters;
                    output.WriteLine("photon: " + delivered[deliveriesShown].receiver.name + "'s client got your hit (" + hit[0] + ", " + hit[2] + ", " + hit[3] + ")");
                }
        }

        void Show()
        {
            // Dumps every object with indentation, its components and any Text or Slider value,
            // whatever changed.
            output.WriteLine("scene " + Engine.ActiveScene);
            foreach (var go in UnityEngine.Object.FindObjectsOfType<GameObject>())
            {
                var depth = 0;
                // Two spaces of indentation per ancestor: an object with a parent and a
                // grandparent is indented four spaces.
                for (var t = go.transform.parent; t != null; t = t.parent) depth++;
                // Transform is left out because every object has one. Behaviours that are switched
                // off are marked "(disabled)".
                var types = string.Join(", ", go.GetComponents<Component>().Where(c => !(c is Transform)).Select(c => c.GetType().Name + (c is Behaviour b && !b.enabled ? " (disabled)" : "")));
                var text = go.GetComponent<Text>();
                var slider = go.GetComponent<Slider>();
                output.WriteLine(new string(' ', depth * 2) + go.name + (types.Length > 0 ? " (" + types + ")" : "") + (text != null && text.text.Length > 0 ? ": " + text.text : "")
                    + (slider != null ? ": " + slider.value.ToString(CultureInfo.InvariantCulture) : ""));
            }
        }

        void Press(string[] words)
        {
            if (words.Length < 2) { output.WriteLine("usage: press <Type> <Method> [args...]"); return; }
            // "Type#n" is the n-th active component of that type (from 0), for lists of items.
            var typeName = words[0].Split('#')[0];
            // "Item#2" gives type name "Item" and index 2. With no "#", or an index that does not
            // parse, the index is 0.
            int index = words[0].Contains("#") && int.TryParse(words[0].Split('#')[1], out var n) ? n : 0;
            // Types are matched by simple name, without namespace. Behaviours count only when
            // enabled, and components that are not Behaviours always count. An index past the last
            // match gives null.
            var target = UnityEngine.Object.FindObjectsOfType<Component>().Where(c => c.GetType().Name == typeName && (!(c is Behaviour b) || b.enabled)).Skip(index).FirstOrDefault();
            if (target == null) { output.WriteLine("no active " + words[0]); return; }
            var args = words.Skip(2).ToArray();
            // Takes the first public instance method, inherited ones included, whose name and
            // parameter count both match. Overloads with the same count are not told apart.
            var method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == words[1] && m.GetParameters().Length == args.Length);
            if (method == null) { output.WriteLine(words[0] + " has no public " + words[1] + " taking " + args.Length + " argument(s)"); return; }
            object[] values;
            // A word that fails to convert prints the exception's message and calls nothing.
            try { values = method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray(); }
            catch (Exception e) { output.WriteLine(e.Message); return; }
            // The call is queued as a user action; Execute's Settle then runs it in a frame.
            Engine.UserCall(() => method.Invoke(target, values));
        }

        /// <summary>A number, a word (string or enum name), the name of an object carrying the component wanted, or any word
        /// for a pointer event (a click).</summary>
        static object Convert(string arg, Type type)
        {
            // The order of checks matters: a string parameter takes the word as it is, before any
            // other rule is tried.
            if (type == typeof(string)) return arg;
            // Pointer and other event data get a fresh, empty instance, and the word itself is
            // ignored; any placeholder works for a click.
            if (typeof(UnityEngine.EventSystems.BaseEventData).IsAssignableFrom(type)) return Activator.CreateInstance(type);
            // Enum names match without regard to case.
            if (type.IsEnum) return Enum.Parse(type, arg, true);
            // Objects are found by name through GameObject.Find. A miss throws, and Press prints
            // the message.
            if (type == typeof(GameObject)) return GameObject.Find(arg) ?? throw new ArgumentException("no active object " + arg);
            if (typeof(Component).IsAssignableFrom(type))
                return GameObject.Find(arg)?.GetComponent(type) ?? throw new ArgumentException("no active " + arg + " with " + type.Name);
            // Anything else goes through ChangeType in the invariant culture: "3" becomes 3 for an
            // int, and "true" becomes true for a bool.
            return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
        }

        void SwitchToggle(string[] words)
        {
            // Needs exactly a name and a state, and the named object must carry a Toggle.
            var toggle = words.Length == 2 ? GameObject.Find(words[0])?.GetComponent<Toggle>() : null;
            if (toggle == null) { output.WriteLine("usage: toggle <name of an active toggle> on|off"); return; }
            // Any word other than "on" switches the toggle off.
            var on = words[1].Equals("on", StringComparison.OrdinalIgnoreCase);
            // Set as a user action so the toggle's change listeners run in the next frame.
            Engine.UserCall(() => toggle.isOn = on);
        }

        /// <summary>The Photon cloud's side: a room another player made, or the connection dropping.</summary>
        void Photon(string[] words)
        {
            // "drop" is checked before anything else, so it needs no room.
            if (words.Length == 2 && words[1] == "drop")
            {
                PhotonNetwork.Cloud.DropConnection();
                output.WriteLine("photon: the connection dropped");
                return;
            }
            // Player commands are tried first. When OtherPlayer declines, the words fall through
            // to the room check, and a bad command ends in the usage line.
            if (words.Length >= 3 && OtherPlayer(words)) return;
            // A room needs exactly seven words. The mode is parsed without regard to case, and max
            // must fit a byte (0 to 255).
            if (words.Length != 7 || words[1] != "room" || !Enum.TryParse<MPGameType>(words[4], true, out var mode)
                || !int.TryParse(words[5], out var players) || !byte.TryParse(words[6], out var max))
            {
                output.WriteLine("usage: photon room <name> <map> <DeathMatch|TeamFlag|TeamEliminationMatch> <players> <max> | photon join <name> <none|good|bad> | photon spawn|leave <name> | photon hit <name> <Head|Torso|Hand|Leg> <damage> | photon die <name> | photon drop");
                return;
            }
            // The map word fills both the scene key and the name key; the game type is stored as
            // its byte value.
            var properties = new ExitGames.Client.Photon.Hashtable { { NetworkManager.MAP_SCENE_KEY, words[3] }, { NetworkManager.MAP_NAME_KEY, words[3] }, { NetworkManager.GAME_TYPE_KEY, (byte)mode } };
            // DeathMatch rooms have no teams; every other mode gets good and bad.
            var teams = mode == MPGameType.DeathMatch ? new PlayerExtension.Team[0] : new[] { PlayerExtension.Team.good, PlayerExtension.Team.bad };
            PhotonNetwork.Cloud.AddRoom(words[2], max, players, properties, new[] { NetworkManager.MAP_NAME_KEY, NetworkManager.GAME_TYPE_KEY }, true, teams);
            output.WriteLine("photon: room " + words[2] + " made by another player");
        }

        /// <summary>Another player's client, played from here: it joins with its card, team and loadout, instantiates its player
        /// in front of ours, shoots us, dies by our hand, or leaves. False when the words are none of these.</summary>
        bool OtherPlayer(string[] words)
        {
            // Without a room there is nobody to play, and the command falls through to usage.
            if (PhotonNetwork.room == null) return false;
            // "join" needs a name and a team (none, good or bad, in any case).
            if (words[1] == "join" && words.Length == 4 && Enum.TryParse<PlayerExtension.Team>(words[3], true, out var team))
            {
                var joined = PhotonNetwork.Cloud.JoinPlayer(words[2]);
                // The joined player's local info is its own id, name and chosen team, serialized
                // to JSON.
                joined.SetLocalInfo(Newtonsoft.Json.JsonConvert.SerializeObject(new PlayerInfo { playerId = joined.ID, name = joined.name, team = team }));
                joined.SetPlayerTeam(team);
                // The same loadout as ours.
                joined.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { NetworkManager.PLAYER_DATA_KEY, PhotonNetwork.player.GetData() } });
                output.WriteLine("photon: " + joined.name + " joined the room");
                return true;
            }
            // Matched by name, and never our own player. With duplicate names the first one is
            // used.
            var other = PhotonNetwork.playerList.FirstOrDefault(p => p.name == words[2] && !p.isLocal);
            var ours = GameManager.instance != null ? GameManager.instance.playerController : null;
            // Its controller is the one whose PhotonView that player owns.
            var its = UnityEngine.Object.FindObjectsOfType<Mirinia.Smokehead.Player.PlayerController>().FirstOrDefault(c => c.PhotonView.owner == other);
            // An unknown name declines, and the caller prints usage.
            if (other == null) return false;
            switch (words[1])
            {
                // Only when we have a controller and it has none yet; a failed guard falls to the
                // final false.
                case "spawn" when ours != null && its == null:
                    var path = DataManager.instance.playerData.CurrentCharacter().GetCharacterPrefabPath();
                    // Places its character, the prefab of our own current character, 5 units ahead
                    // of us. Its team goes as a byte in the instantiation data.
                    PhotonNetwork.Cloud.Instantiate(other, path, ours.Position + ours.Forward * 5, Quaternion.identity, new object[] { (byte)other.GetPlayerTeam() });
                    output.WriteLine("photon: " + other.name + " is in the match");
                    return true;
                case "hit" when ours != null && words.Length == 5 && Number(words[4], out var damage):
                    // Calls OnHit on our view as if sent from the other player. The arguments are
                    // the typed body part, our position, a fixed weapon id, the damage and the
                    // sender's id.
                    PhotonNetwork.Cloud.RPC(other, ours.PhotonView, "OnHit", words[3], ours.Position, "G_RIFLE1", damage, other.ID);
                    output.WriteLine("photon: " + other.name + " hit you (" + words[3] + ", " + damage + ")");
                    return true;
                case "die" when its != null:
                    // Its client reports the last of our hits that reached it: body part, point, weapon, damage.
                    var last = PhotonNetwork.Cloud.Delivered.LastOrDefault(d => d.receiver == other && d.methodName == "OnHit");
                    if (last == null) { output.WriteLine("photon: no hit of yours has reached " + other.name); return true; }
                    var hit = last.parameters;
                    var weaponId = (string)hit[2];
                    // The weapon's category comes from the catalogue by the hit's weapon id, and
                    // the killer id is our own player's id.
                    PhotonNetwork.Cloud.RPC(other, its.PhotonView, "OnPlayerDieRPC", hit[3], hit[0], hit[1], DataManager.instance.GetWeapon(weaponId).WeaponCategory, weaponId, PhotonNetwork.player.ID);
                    output.WriteLine("photon: " + other.name + " died by your " + weaponId + " (" + hit[0] + ", " + hit[3] + ")");
                    return true;
                case "leave":
                    PhotonNetwork.Cloud.LeavePlayer(other);
                    output.WriteLine("photon: " + other.name + " left the room");
                    return true;
            }
            return false;
        }

        /// <summary>A finger on a named on-screen control (a joystick): pointer down, dragged by x y and held for the seconds
        /// (one frame when not given), then lifted.</summary>
        void Drag(string[] words)
        {
            // Needs a name, x and y; the named object is found through GameObject.Find.
            var target = words.Length >= 4 ? GameObject.Find(words[1]) : null;
            // With no seconds given, this stays 0 and RunFor holds the finger for one frame.
            float seconds = 0;
            // The seconds word is parsed only when present, so its failure alone prints usage.
            if (target == null || !Number(words[2], out var x) || !Number(words[3], out var y) || (words.Length > 4 && !Number(words[4], out seconds)))
            {
                output.WriteLine("usage: drag <name of an active control> <x> <y> [seconds]");
                return;
            }
            // One drag from the origin to (x, y): the move event carries that point as both
            // position and delta.
            var start = new UnityEngine.EventSystems.PointerEventData { position = Vector2.zero };
            var moved = new UnityEngine.EventSystems.PointerEventData { position = new Vector2(x, y), delta = new Vector2(x, y) };
            // Down and drag go to every handler on the object, in one user action; the frames then
            // run with the finger still held.
            Engine.UserCall(() =>
            {
                foreach (var c in target.GetComponents<UnityEngine.EventSystems.IPointerDownHandler>()) c.OnPointerDown(start);
                foreach (var c in target.GetComponents<UnityEngine.EventSystems.IDragHandler>()) c.OnDrag(moved);
            });
            RunFor(seconds);
            // The lift reuses the moved event, so handlers see the finger released at (x, y).
            Engine.UserCall(() =>
            {
                foreach (var c in target.GetComponents<UnityEngine.EventSystems.IPointerUpHandler>()) c.OnPointerUp(moved);
            });
            // Runs the frame that carries out the queued lift and prints its effects.
            Settle();
        }

        /// <summary>Types text into a named InputField, or moves a named Slider to a value.</summary>
        void TypeText(string line, string[] words)
        {
            // Needs a name and at least one word of text.
            var target = words.Length >= 3 ? GameObject.Find(words[1]) : null;
            var field = target?.GetComponent<InputField>();
            var slider = target?.GetComponent<Slider>();
            if (field == null && slider == null) { output.WriteLine("usage: type <name of an active InputField or Slider> <text or value>"); return; }
            // Finds the name after the command word and keeps everything past it. For example,
            // "type Name hello   world" gives "hello   world", with the inner spaces kept.
            var start = line.IndexOf(words[1], line.IndexOf(' ')) + words[1].Length;
            var text = line.Substring(start).Trim();
            // An object with both a Slider and an InputField is treated as a slider.
            if (slider != null)
            {
                if (!Number(text, out var value)) { output.WriteLine("a slider takes a number"); return; }
                Engine.UserCall(() => slider.value = value);
                return;
            }
            // Sets the text and then raises onEndEdit with it, as finishing an edit would.
            Engine.UserCall(() => { field.text = text; field.onEndEdit.Invoke(text); });
        }
    }
}
