// Stand-in for the game's server: an HTTP server on loopback that answers the APIs the game's
// BRANELORServerUtil builds urls for (/api/NAME?uid=..&k=v..&hash=..), with JSON computed from the
// request and players kept by uid in players.json in its data folder. Scalar values travel as text,
// as the game reads them. /img/NAME.png answers a blank placeholder picture (profile pictures, the
// EULA's pages).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
	public class Player
	{
		public string uid, nickname, thumbUrl = "";
		public bool isGuest;
		public int tickets = 5, coins = 100, bestScore, reputation, rounds, playTime, goldbar;
		/// <summary>Days logged in in a row, before and after the last login, and that login's UTC day.</summary>
		public int loginContinued, loginContinuedLast;
		public DateTime lastLoginDay;
		public DateTime nextFreeGift = DateTime.UtcNow.AddHours(4);
		/// <summary>When the next recording share reward may be claimed (once a UTC day).</summary>
		public DateTime nextShareReward;
		/// <summary>Team set-up: the primary commander's inventory id, the active mission team, the units unlocked, the team's slots and the items equipped.</summary>
		public string primaryCommander = "1", activeTeam = "t1";
		public List<string> units = new List<string> { "u01" };
		public int teamSlots = 4;
		public Dictionary<string, string> equipped = new Dictionary<string, string>();
		public string reviewedVersion = "";
		public List<JsonObject> mailbox = new List<JsonObject>();
		/// <summary>Items held (the prize wheel's shop items), by item name.</summary>
		public Dictionary<string, int> items = new Dictionary<string, int>();
		public HashSet<string> claimedClicks = new HashSet<string>();
	}

	/// <summary>What the server keeps between starts.</summary>
	public class State
	{
		public int guests, mails;
		public Dictionary<string, Player> players = new Dictionary<string, Player>();
	}

	public class Server : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		readonly string sigKey, cryptKey, host, stateFile;
		readonly byte[] picture;
		/// <summary>The remote level's text as served (signed level.json).</summary>
		public string levelText;
		public readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
		public readonly List<string> stats = new List<string>();
		public readonly List<string> pushes = new List<string>();
		int guests, mails;
		static readonly JsonSerializerOptions stateOptions = new JsonSerializerOptions { IncludeFields = true };
		public string serverStatus = "ok";
		/// <summary>How far the server's clock (the base_time it sends) runs ahead of this machine's.</summary>
		public TimeSpan clockOffset;

		/// <summary>
		/// host is "127.0.0.1:18080"; the keys, level and placeholder picture come from the files beside
		/// the server; the players are read from and kept in dataFolder.
		/// </summary>
		public Server(string host, string dataFolder)
		{
			this.host = host;
			string dir = AppContext.BaseDirectory;
			JsonNode settings = JsonNode.Parse(File.ReadAllText(Path.Combine(dir, "DorroRixConfig_steps.asset")))["fields"];
			sigKey = settings["sig_key"].GetValue<string>();
			cryptKey = settings["crypt_key"].GetValue<string>();
			levelText = signedLevel(File.ReadAllText(Path.Combine(dir, "level.json")));
			picture = File.ReadAllBytes(Path.Combine(dir, "placeholder.png"));
			Directory.CreateDirectory(dataFolder);
			stateFile = Path.Combine(dataFolder, "players.json");
			if (File.Exists(stateFile))
			{
				State state = JsonSerializer.Deserialize<State>(File.ReadAllText(stateFile), stateOptions);
				guests = state.guests;
				mails = state.mails;
				foreach (var kv in state.players) players[kv.Key] = kv.Value;
			}
			listener.Prefixes.Add("http://" + host + "/");
		}

		/// <summary>Keeps the players for the next start.</summary>
		void save()
		{
			File.WriteAllText(stateFile, JsonSerializer.Serialize(new State { guests = guests, mails = mails, players = players }, stateOptions));
		}

		/// <summary>A text as the protocol encrypts names and picture addresses: AES-CBC under the SHA-256 of the settings' crypt key, the IV first, in Base64.</summary>
		public string encrypt(string text)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(cryptKey));
				byte[] iv = RandomNumberGenerator.GetBytes(16);
				return Convert.ToBase64String(iv.Concat(aes.EncryptCbc(Encoding.UTF8.GetBytes(text), iv)).ToArray());
			}
		}

		public void Start()
		{
			listener.Start();
			new Thread(() =>
			{
				while (listener.IsListening)
				{
					HttpListenerContext ctx;
					try { ctx = listener.GetContext(); } catch (Exception) { return; }
					try { answer(ctx); }
					catch (Exception e)
					{
						// A request still open when the server closes has nobody to answer.
						try { reply(ctx, new JsonObject { ["error_code"] = "SERVER_ERROR", ["error_msg"] = e.Message }); } catch (ObjectDisposedException) { }
					}
				}
			}) { IsBackground = true }.Start();
		}

		public void Dispose() { listener.Close(); }

		public static string md5(string s) { return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant(); }

		/// <summary>The level with its validation key: the keyed hash of the level table in canonical form.</summary>
		public string signedLevel(string json)
		{
			JsonObject doc = JsonNode.Parse(json).AsObject();
			var sb = new StringBuilder();
			canonical(sb, doc["level"]);
			doc["validation_key"] = md5(sigKey + "|" + sb);
			return doc.ToJsonString();
		}

		/// <summary>The level table as served.</summary>
		JsonNode level() { return JsonNode.Parse(levelText)["level"]; }

		static void canonical(StringBuilder sb, JsonNode n)
		{
			if (n is JsonObject o)
			{
				sb.Append('{');
				foreach (var kv in o.OrderBy(kv => kv.Key, StringComparer.Ordinal)) { sb.Append(kv.Key).Append(':'); canonical(sb, kv.Value); sb.Append(','); }
				sb.Append('}');
			}
			else if (n is JsonArray a)
			{
				sb.Append('[');
				foreach (JsonNode i in a) { canonical(sb, i); sb.Append(','); }
				sb.Append(']');
			}
			else if (n == null) sb.Append("null");
			else if (n.GetValueKind() == JsonValueKind.Number) sb.Append(n.GetValue<double>().ToString("R", CultureInfo.InvariantCulture));
			else if (n.GetValueKind() == JsonValueKind.True || n.GetValueKind() == JsonValueKind.False) sb.Append(n.GetValue<bool>() ? "true" : "false");
			else sb.Append(n.GetValue<string>());
		}

		static void reply(HttpListenerContext ctx, JsonNode body)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(body is JsonValue v && v.GetValueKind() == JsonValueKind.String ? v.GetValue<string>() : body.ToJsonString());
			ctx.Response.ContentType = "application/json";
			ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
			ctx.Response.Close();
		}

		void answer(HttpListenerContext ctx)
		{
			string path = ctx.Request.Url.AbsolutePath;
			string query = ctx.Request.Url.Query.TrimStart('?');
			var q = query.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2))
				.ToDictionary(p => Uri.UnescapeDataString(p[0].Replace('+', ' ')), p => p.Length > 1 ? Uri.UnescapeDataString(p[1].Replace('+', ' ')) : "");
			if (path == "/gslog")
			{
				lock (stats) stats.Add(query);
				reply(ctx, new JsonObject { ["result"] = "ok" });
				return;
			}
			if (path.StartsWith("/img/") && path.EndsWith(".png"))
			{
				ctx.Response.ContentType = "image/png";
				ctx.Response.OutputStream.Write(picture, 0, picture.Length);
				ctx.Response.Close();
				return;
			}
			if (!path.StartsWith("/api/")) { ctx.Response.StatusCode = 404; ctx.Response.Close(); return; }
			int at = query.LastIndexOf("&hash=", StringComparison.Ordinal);
			if (at < 0 || md5(sigKey + "|" + query.Substring(0, at)) != q["hash"])
			{
				reply(ctx, new JsonObject { ["error_code"] = "BAD_HASH", ["error_msg"] = "request signature does not match" });
				return;
			}
			lock (players)
			{
				JsonNode body = api(path.Substring(5), q);
				save();
				reply(ctx, body);
			}
		}

		string get(Dictionary<string, string> q, string key) { return q.TryGetValue(key, out string v) ? v : ""; }

		Player player(Dictionary<string, string> q)
		{
			if (!players.TryGetValue(get(q, "uid"), out Player p)) throw new InvalidOperationException("unknown user " + get(q, "uid"));
			return p;
		}

		JsonNode api(string name, Dictionary<string, string> q)
		{
			switch (name)
			{
				case "health_check": return new JsonObject { ["server_status"] = serverStatus, ["info_url"] = "http://" + host + "/offline" };
				case "check_notice":
					return new JsonObject
					{
						["eula"] = new JsonObject { ["ver"] = "1", ["title"] = "Terms of service", ["terms"] = "http://" + host + "/img/eula_terms.png", ["privacy"] = "http://" + host + "/img/eula_privacy.png" },
						["notice"] = new JsonArray(new JsonObject { ["id"] = "1", ["title"] = "Welcome to the ball run", ["contents"] = "http://" + host + "/notice/1" }),
					};
				case "get_guest_id": return new JsonObject { ["guest_id"] = "guest-" + (++guests).ToString("0000") };
				case "login": return login(q);
				case "remote_level": return JsonValue.Create(levelText);
				case "end_game": return endGame(player(q), q);
				case "get_mailbox": return result(player(q));
				case "accept_all_mails": return acceptAllMails(player(q));
				case "app_friends": return appFriends(player(q));
				case "help_log": return helpLog(player(q));
				case "send_push":
					lock (pushes) pushes.Add(get(q, "to") + ": " + get(q, "msg"));
					return new JsonObject { ["result"] = "ok" };
				case "buy_goldbar": return buyGoldbar(player(q), q);
				case "change_team_member_commander": return teamChange(player(q), p => p.primaryCommander = get(q, "new_commander_inventory_id"));
				case "change_team_member_active_team": return teamChange(player(q), p => p.activeTeam = get(q, "new_active_team"));
				case "item_select": return teamChange(player(q), p => { foreach (var kv in q.Where(kv => !new[] { "uid", "ver", "os", "hash" }.Contains(kv.Key))) p.equipped["equip_" + kv.Key] = kv.Value; });
				case "unlock_unit": return unlockUnit(player(q), get(q, "unit_id"));
				case "add_team_slot": return addTeamSlot(player(q));
				case "spin": return spin(player(q));
				case "receive_reward":
				case "click": return claim(player(q), q);
				default: throw new InvalidOperationException("unknown api " + name);
			}
		}

		/// <summary>
		/// Signs a user in, making the account on first sight. A guest moving to a signed-in account
		/// merges when the account is new; an existing account reports migrated 0 with its name until
		/// the player picks discard_guest or preserve_guest.
		/// </summary>
		JsonNode login(Dictionary<string, string> q)
		{
			string uid = get(q, "uid"), guestId = get(q, "guest_id"), mode = get(q, "migration_mode");
			var migration = new JsonObject { ["migrated"] = "0" };
			bool exists = players.ContainsKey(uid);
			if (guestId != "" && players.TryGetValue(guestId, out Player guest))
			{
				if (!exists || mode == "preserve_guest")
				{
					players.Remove(guestId);
					guest.uid = uid;
					guest.isGuest = false;
					guest.nickname = get(q, "nickname");
					players[uid] = guest;
					migration["migrated"] = "1";
				}
				else if (mode == "discard_guest")
				{
					players.Remove(guestId);
					migration["migrated"] = "1";
				}
				else migration["old_name"] = encrypt(players[uid].nickname);
			}
			if (!players.TryGetValue(uid, out Player p))
			{
				players[uid] = p = new Player { uid = uid, nickname = get(q, "nickname"), isGuest = get(q, "is_guest") == "1" };
				AddMail(p, "Welcome gift", "coins", 100);
			}
			if (get(q, "profile_img_url") != "") p.thumbUrl = get(q, "profile_img_url");
			DateTime today = DateTime.UtcNow.Date;
			if (p.lastLoginDay != today)
			{
				p.loginContinuedLast = p.loginContinued;
				p.loginContinued = p.lastLoginDay == today.AddDays(-1) ? p.loginContinued + 1 : 1;
				p.lastLoginDay = today;
				dailyPresent(p);
			}
			var reply = result(p);
			JsonNode served = level();
			reply["items"] = served["items"].DeepClone();
			reply["server"] = host;
			reply["migration_info"] = migration;
			reply["alarms"] = new JsonArray();
			reply["reviewed_version"] = p.reviewedVersion;
			reply["world"] = new JsonObject { ["data_ver"] = served["ver"].GetValue<string>(), ["base_time"] = (DateTimeOffset.UtcNow + clockOffset).ToUnixTimeSeconds().ToString() };
			reply["auth_key"] = md5(uid + sigKey).Substring(0, 16);
			reply["enable_ticket_present"] = new JsonObject { ["android"] = "1", ["ios"] = "1" };
			reply["kakao_msg_templates"] = new JsonObject { ["invite"] = "invite_01", ["kInviteMsgImgUrl"] = "http://" + host + "/img/invite.png" };
			return reply;
		}

		/// <summary>The players the player sees: every signed-in player and the player, best first.</summary>
		IEnumerable<Player> community(Player p)
		{
			return players.Values.Where(o => !o.isGuest || o == p).OrderByDescending(o => o.bestScore);
		}

		JsonNode appFriends(Player p)
		{
			var rows = new JsonArray();
			foreach (Player o in community(p))
				rows.Add(new JsonObject
				{
					["uid"] = o.uid, ["nick_name"] = encrypt(o.nickname), ["thumb_url"] = encrypt(o.thumbUrl), ["best_score"] = o.bestScore.ToString(),
					["reputation_score"] = o.reputation.ToString(), ["allow_send_ticket"] = o == p ? "0" : "1", ["commander_id"] = "c01",
					["exp"] = "0", ["special_level"] = "0", ["total_battle_cnt"] = o.rounds.ToString(),
				});
			return new JsonObject { ["app_friends"] = rows };
		}

		/// <summary>Every other signed-in player who has played lends a hand.</summary>
		JsonNode helpLog(Player p)
		{
			var logs = new JsonArray();
			foreach (Player o in community(p).Where(o => o != p && o.rounds > 0))
				logs.Add(new JsonObject { ["help_id"] = "h-" + o.uid, ["helper_uid"] = o.uid, ["help_msg"] = o.nickname + " sent you a helping hand" });
			return new JsonObject { ["help_log_info"] = logs };
		}

		/// <summary>A finished round: its ticket is spent, its coins and reputation added and the best score kept.</summary>
		JsonNode endGame(Player p, Dictionary<string, string> q)
		{
			p.tickets = Math.Max(0, p.tickets - 1);
			int score = int.Parse(get(q, "score"));
			p.coins += int.Parse(get(q, "coins"));
			p.reputation += int.Parse(get(q, "reputation_score"));
			p.bestScore = Math.Max(p.bestScore, score);
			p.playTime += (int)double.Parse(get(q, "elapsed_time"), CultureInfo.InvariantCulture);
			p.rounds++;
			return result(p);
		}

		/// <summary>A paid gold bar purchase: the product's quantity is added to the player's gold bars.</summary>
		JsonNode buyGoldbar(Player p, Dictionary<string, string> q)
		{
			p.goldbar += int.Parse(level()["items"]["goldbar"][int.Parse(get(q, "product"))]["qty"].GetValue<string>());
			return result(p);
		}

		/// <summary>A day's first login pays that day of the stamp's present (a cycle of 15 days), by mail.</summary>
		void dailyPresent(Player p)
		{
			JsonArray presents = level()["daily_rewards_popup"].AsArray();
			int day = (p.loginContinued - 1) % 15;
			if (day >= presents.Count) return;
			string prize = presents[day]["prize"].GetValue<string>();
			string type = presents[day]["img"].GetValue<string>() == "goldbar" ? "goldbar" : presents[day]["img"].GetValue<string>() + "s";
			AddMail(p, "Daily present: " + prize, type, int.Parse(prize.Split(' ')[0]));
		}

		/// <summary>The prize wheel: one of the level's spin prizes, drawn and paid; the reply names it (one-based).</summary>
		JsonNode spin(Player p)
		{
			JsonArray prizes = level()["spin_prizes"].AsArray();
			int prize = Random.Shared.Next(prizes.Count);
			pay(p, prizes[prize]["reward_type"].GetValue<string>(), int.Parse(prizes[prize]["reward_value"].GetValue<string>()));
			JsonObject reply = result(p);
			reply["prize"] = (prize + 1).ToString();
			return reply;
		}

		JsonNode addTeamSlot(Player p)
		{
			if (p.teamSlots >= 8) return new JsonObject { ["error_code"] = "TEAM_SLOTS_FULL", ["error_msg"] = "Every team slot is open already." };
			if (p.coins < 100) return new JsonObject { ["error_code"] = "NOT_ENOUGH_COINS", ["error_msg"] = "A team slot costs 100 coins." };
			p.coins -= 100;
			p.teamSlots++;
			return result(p);
		}

		JsonNode teamChange(Player p, Action<Player> change)
		{
			change(p);
			return result(p);
		}

		/// <summary>A unit is unlocked for its price in the item table, when the player can pay it.</summary>
		JsonNode unlockUnit(Player p, string unitId)
		{
			JsonNode price = level()["items"]["unit_prices"].AsArray()
				.First(r => r["unit_id"].GetValue<string>() == unitId && r["category"].GetValue<string>() == "unlock" && r["level"].GetValue<string>() == "1");
			int cost = int.Parse(price["complete_price"].GetValue<string>());
			if (p.coins < cost) return new JsonObject { ["error_code"] = "NOT_ENOUGH_COINS", ["error_msg"] = "not enough coins" };
			p.coins -= cost;
			if (!p.units.Contains(unitId)) p.units.Add(unitId);
			return result(p);
		}

		/// <summary>Every mail's reward goes to the player; mail that is not kept always leaves the mailbox.</summary>
		JsonNode acceptAllMails(Player p)
		{
			foreach (JsonObject mail in p.mailbox)
			{
				if (mail["accepted"].GetValue<string>() == "1") continue;
				pay(p, mail["reward_type"].GetValue<string>(), int.Parse(mail["reward_value"].GetValue<string>()));
				mail["accepted"] = "1";
			}
			p.mailbox.RemoveAll(m => m["show_always"].GetValue<string>() != "1");
			return result(p);
		}

		/// <summary>Coins, tickets and gold bars go to the player's counts; anything else is an item held.</summary>
		static void pay(Player p, string type, int value)
		{
			if (type == "coins") p.coins += value;
			else if (type == "tickets") p.tickets += value;
			else if (type == "goldbar") p.goldbar += value;
			else p.items[type] = p.items.GetValueOrDefault(type) + value;
		}

		/// <summary>A reward claim (review, video, like, recording share) reaches the player as mail, once per click id; a recording share once a day.</summary>
		JsonNode claim(Player p, Dictionary<string, string> q)
		{
			string id = get(q, "click_id") != "" ? get(q, "click_id") : get(q, "type");
			bool share = get(q, "click_code") == "recordingshare";
			if ((share && DateTime.UtcNow < p.nextShareReward) || !p.claimedClicks.Add(id))
				return new JsonObject { ["error_code"] = "ALREADY_CLAIMED", ["error_msg"] = "reward already claimed" };
			if (share) p.nextShareReward = DateTime.UtcNow.Date.AddDays(1);
			if (get(q, "type") == "review") p.reviewedVersion = get(q, "ver");
			AddMail(p, get(q, "click_code") != "" ? get(q, "click_code") : get(q, "type"), get(q, "reward_type"), (int)double.Parse(get(q, "reward_value"), CultureInfo.InvariantCulture));
			return result(p);
		}

		public void AddMail(Player p, string title, string rewardType, int rewardValue, bool showAlways = false)
		{
			p.mailbox.Add(new JsonObject
			{
				["id"] = (++mails).ToString(), ["from_uid"] = "0", ["title"] = title, ["msg"] = title, ["reward_type"] = rewardType,
				["reward_value"] = rewardValue.ToString(), ["accepted"] = "0", ["show_always"] = showAlways ? "1" : "0",
			});
		}

		/// <summary>What every reply about a player carries: the user, the player's data, mailbox and stage logs.</summary>
		JsonObject result(Player p)
		{
			return new JsonObject
			{
				["user"] = new JsonObject
				{
					["uid"] = p.uid, ["nickname"] = p.nickname, ["tickets"] = p.tickets.ToString(), ["coins"] = p.coins.ToString(),
					["best_score"] = p.bestScore.ToString(), ["reputation_score"] = p.reputation.ToString(), ["reviewed_version"] = p.reviewedVersion,
					["total_play_time"] = p.playTime.ToString(),
					["goldbar"] = p.goldbar.ToString(), ["login_continued"] = p.loginContinued.ToString(), ["login_contined_last"] = p.loginContinuedLast.ToString(),
					["next_login_continued_time"] = ((int)(DateTime.UtcNow.Date.AddDays(1) - DateTime.UtcNow).TotalSeconds).ToString(),
					["lived_versions"] = new JsonArray("1.0.0"),
					["items_in_stock"] = new JsonObject(p.items.Select(kv => new KeyValuePair<string, JsonNode>(kv.Key, (JsonNode)kv.Value.ToString()))),
					["equip_none"] = get(p.equipped, "equip_none"), ["equip_sonicrush_1km"] = get(p.equipped, "equip_sonicrush_1km"), ["equip_sonicrush_2km"] = get(p.equipped, "equip_sonicrush_2km"),
				},
				["player"] = new JsonObject
				{
					["primary_commander_inventory_id"] = p.primaryCommander,
					["commanders"] = new JsonArray(
						new JsonObject { ["inventory_id"] = "1", ["commander_id"] = "c01", ["level"] = "1", ["exp"] = "0", ["special_level"] = "0" },
						new JsonObject { ["inventory_id"] = "2", ["commander_id"] = "c02", ["level"] = "3", ["exp"] = "150", ["special_level"] = "1" }),
					["units"] = new JsonArray(p.units.Select(u => (JsonNode)new JsonObject
					{
						["unit_id"] = u, ["levels"] = new JsonObject { ["add_stock"] = "3", ["upgrade_attack_power"] = "1", ["upgrade_moving_speed"] = "1", ["upgrade_defense"] = "1", ["upgrade_attack_range"] = "1", ["upgrade_fire_speed"] = "1" },
					}).ToArray()),
					["mission_team"] = new JsonObject
					{
						["active_team_id"] = p.activeTeam,
						["teams"] = new JsonArray(
							new JsonObject { ["mission_team_id"] = "t1", ["mission_team_name"] = "Team 1", ["commander_inventory_id"] = "1", ["units"] = new JsonArray("u01") },
							new JsonObject { ["mission_team_id"] = "t2", ["mission_team_name"] = "Team 2", ["commander_inventory_id"] = "2", ["units"] = new JsonArray(p.units.Select(u => (JsonNode)u).ToArray()) }),
					},
					["player_extra"] = new JsonObject { ["recently_played_level_id"] = "1" },
					["team_slot_cnt"] = p.teamSlots.ToString(),
				},
				["recordingshare"] = (p.nextShareReward == default ? 0 : new DateTimeOffset(p.nextShareReward, TimeSpan.Zero).ToUnixTimeSeconds()).ToString(),
				["free_gift"] = new JsonObject { ["time_remaing"] = Math.Max(0, (int)(p.nextFreeGift - DateTime.UtcNow).TotalSeconds).ToString(), ["count"] = "1" },
				["mailbox"] = new JsonArray(p.mailbox.Select(m => (JsonNode)m.DeepClone()).ToArray()),
				["stage_clear_logs"] = new JsonArray(new JsonObject { ["area_id"] = "1", ["level_id"] = "1", ["best_score"] = p.bestScore.ToString(), ["clear_rank"] = "0" }),
			};
		}

		public static void Main(string[] args)
		{
			string host = args.Length > 0 ? args[0] : "127.0.0.1:18080";
			using (var server = new Server(host, args.Length > 1 ? args[1] : "server-data"))
			{
				server.Start();
				Console.WriteLine("game server stand-in on http://" + host + "/ (Ctrl+C to stop)");
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
