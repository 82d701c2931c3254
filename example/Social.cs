using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using ExitGames.Client.Photon;
using ExitGames.Client.Photon.StandIn;
using Nebula.Mmo.Games;
using Nebula.Mmo.Games.Strategies.Operations.SelectCharacter;
using ServerClientCommon;

namespace Nebula.Example
{
    /// <summary>
    /// The select-character server's social answers, each a function of the request and of what
    /// earlier requests left: mail boxes by login with their count of new mails (a mail to oneself
    /// also pushes it), coalitions, groups, friends, and chat messages pushed back as chat events. A
    /// request names its pilot by game reference and character id; the login is the one the
    /// example's login server made the game reference from ("ref-" + login), and the pilot's
    /// name, race, workshop and experience come from the server's characters; a mail's
    /// attachments leave the sender's station hold and go to the taker's (Holds). Statuses and
    /// tables go under the keys the client's reply handlers read (136 table, 146 status, 148
    /// result, 7 mails).
    /// </summary>
    public class Social
    {
        private readonly ServerStandIn server;
        private readonly Func<IEnumerable<Hashtable>> characters;
        private readonly Dictionary<string, Hashtable> mails = new Dictionary<string, Hashtable>();
        private readonly Dictionary<string, int> unread = new Dictionary<string, int>();
        private readonly Dictionary<string, Hashtable> guilds = new Dictionary<string, Hashtable>();
        private readonly Dictionary<string, Hashtable> groups = new Dictionary<string, Hashtable>();
        private readonly Dictionary<string, HashSet<string>> friends = new Dictionary<string, HashSet<string>>();
        private int made;

        private Social(ServerStandIn server, Func<IEnumerable<Hashtable>> characters)
        {
            this.server = server;
            this.characters = characters;
        }

        /// <summary>Registers the social answers on the select-character server; characters gives every character's table, with its account's "gameRef".</summary>
        public static void Answer(ServerStandIn server, Func<IEnumerable<Hashtable>> characters)
        {
            var social = new Social(server, characters);
            var answers = new Dictionary<SelectCharacterOperationCode, Func<OperationRequest, OperationResponse>> {
                { SelectCharacterOperationCode.SendChatMessage, social.Chat },
                { SelectCharacterOperationCode.GetMails, r => Servers.Reply(r, 7, social.Box(Login(r))) },
                { SelectCharacterOperationCode.CreateMailMessage, social.Write },
                { SelectCharacterOperationCode.MoveAttachmentToStation, social.TakeAttachment },
                { SelectCharacterOperationCode.DeleteMailMessage, r => { social.Box(Login(r)).Remove(Get<string>(r, ParameterCode.Id)); return new OperationResponse(); } },
                { SelectCharacterOperationCode.ResetMailMessageCount, r => { social.unread[Login(r)] = 0; return new OperationResponse(); } },
                { SelectCharacterOperationCode.GetGuild, r => Servers.Reply(r, 136, social.GuildOf(Me(r)) ?? new Hashtable()) },
                { SelectCharacterOperationCode.CreateGuild, social.CreateGuild },
                { SelectCharacterOperationCode.FindGuilds, r => Servers.Reply(r, 136, Table(social.guilds.Keys, id => social.Found(social.guilds[id]))) },
                { SelectCharacterOperationCode.RequestToGuild, social.JoinGuild },
                { SelectCharacterOperationCode.SetGuildOpened, r => social.Guild(r, true, g => g["opened"] = Get<bool>(r, ParameterCode.Accept)) },
                { SelectCharacterOperationCode.KickGuildMember, r => social.Guild(r, true, g => ((Hashtable)g["members"]).Remove(Get<string>(r, ParameterCode.TargetId))) },
                { SelectCharacterOperationCode.ChangeGuildMemberStatus, r => social.Guild(r, true, g =>
                    ((Hashtable)((Hashtable)g["members"])[Get<string>(r, ParameterCode.TargetId)])["guildStatus"] = Get<int>(r, ParameterCode.Status)) },
                { SelectCharacterOperationCode.InviteGuild, r => Servers.Reply(r, 146, social.GuildOf(Me(r)) != null) },
                { SelectCharacterOperationCode.DeleteGuild, social.DeleteGuild },
                { SelectCharacterOperationCode.ExitGuild, r => Servers.Reply(r, 146, social.Leave(r) != null) },
                { SelectCharacterOperationCode.FindGroups, r => Servers.Reply(r, 136, Table(social.groups.Keys.Where(id => (bool)social.groups[id]["opened"]), id => new Hashtable {
                    { "members", Table(((Hashtable)social.groups[id]["members"]).Keys.Cast<string>(), social.FoundMember) } })) },
                { SelectCharacterOperationCode.RequestToGroup, r => social.Group(r, g => g != null && (bool)g["opened"] && ((Hashtable)g["members"]).Count < 4,
                    g => social.AddToGroup(g, Me(r)), social.groups.TryGetValue(Get<string>(r, ParameterCode.Id), out var found) ? found : null) },
                { SelectCharacterOperationCode.InviteToGroup, r => social.Group(r, g => true, g => social.AddToGroup(g, Get<string>(r, ParameterCode.TargetId)), social.GroupOf(Me(r)) ?? social.NewGroup(Me(r))) },
                { SelectCharacterOperationCode.KickFromGroup, r => social.Group(r, g => social.Leads(g, r), g => social.RemoveFromGroup(g, Get<string>(r, ParameterCode.TargetId))) },
                { SelectCharacterOperationCode.SetGroupLeader, r => social.Group(r, g => social.Leads(g, r), g => g["leader"] = Get<string>(r, ParameterCode.TargetId)) },
                { SelectCharacterOperationCode.SetGroupOpened, r => social.Group(r, g => social.Leads(g, r), g => g["opened"] = Get<bool>(r, ParameterCode.Accept)) },
                { SelectCharacterOperationCode.ExitGroup, r => social.Group(r, g => g != null, g => social.RemoveFromGroup(g, Me(r))) },
                { SelectCharacterOperationCode.GetFriends, r => Servers.Reply(r, 136, social.Friends(Get<string>(r, ParameterCode.GameRef))) },
                { SelectCharacterOperationCode.InviteFriend, r => social.Befriend(Get<string>(r, ParameterCode.GameRef), Get<string>(r, ParameterCode.TargetId), true) },
                { SelectCharacterOperationCode.RemoveFriend, r => social.Befriend(Get<string>(r, ParameterCode.GameRef), Get<string>(r, ParameterCode.TargetId), false) },
            };
            foreach (var answer in answers)
            {
                var call = answer.Value;
                server.Answer((byte)answer.Key, request => { lock (social) return call(request); });
            }
        }

        private static T Get<T>(OperationRequest request, object key)
        {
            return request.Parameters.TryGetValue(Convert.ToByte(key), out var value) && value is T ? (T)value : default(T);
        }

        private static string Me(OperationRequest request)
        {
            return Get<string>(request, ParameterCode.CharacterId);
        }

        private static string Login(OperationRequest request)
        {
            return Get<string>(request, ParameterCode.GameRef).Substring("ref-".Length);
        }

        private static Hashtable Table(IEnumerable<string> keys, Func<string, object> value)
        {
            var table = new Hashtable();
            foreach (var key in keys) table[key] = value(key);
            return table;
        }

        private Hashtable Character(string characterId)
        {
            return characters().FirstOrDefault(c => (string)c["characterId"] == characterId);
        }

        internal static string LoginOf(Hashtable character)
        {
            return ((string)character["gameRef"]).Substring("ref-".Length);
        }

        /// <summary>A coalition as the search lists it.</summary>
        private Hashtable Found(Hashtable guild)
        {
            return new Hashtable { { "name", guild["name"] }, { "description", guild["description"] }, { "race", guild["race"] },
                { "count", ((Hashtable)guild["members"]).Count }, { "rating", guild["rating"] }, { "opened", guild["opened"] } };
        }

        /// <summary>A group member as the search lists it.</summary>
        private Hashtable FoundMember(string characterId)
        {
            Hashtable pilot = Character(characterId);
            return new Hashtable { { "workshop", (int)(byte)pilot["workshop"] }, { "exp", pilot["exp"] } };
        }

        /// <summary>The message goes back to the connected players as a chat event with a new id and the sender's character id.</summary>
        private OperationResponse Chat(OperationRequest request)
        {
            var message = new ParameterDictionary { { (byte)ParameterKey.ChatMessageId, "chat" + ++made }, { (byte)ParameterKey.CharacterId, Me(request) } };
            foreach (ParameterKey key in new[] { ParameterKey.ChatMessageSourceLogin, ParameterKey.CharacterName, ParameterKey.ChatMessageTargetLogin,
                ParameterKey.ChatMessageTargetCharacterId, ParameterKey.ChatMessageGroup, ParameterKey.ChatMessageMessage, ParameterKey.ChatMessageLinks })
            {
                message[(byte)key] = Get<object>(request, key);
            }
            server.Push(new EventData { Code = (byte)GameEventCodes.ChatMessage, Parameters = message });
            return null;
        }

        private Hashtable Box(string login)
        {
            if (!mails.TryGetValue(login, out var box)) mails[login] = box = new Hashtable();
            return box;
        }

        /// <summary>The mail lands in the receiver's box, from the sender's login, with the items attached from the sender's station hold (or is refused).</summary>
        private OperationResponse Write(OperationRequest request)
        {
            string receiver = Get<string>(request, ParameterCode.Login);
            Hashtable attachments = Holds.Of(Character(Me(request))).ToMail(Get<Hashtable>(request, ParameterCode.Items) ?? new Hashtable(), () => "attachment" + ++made);
            if (attachments == null) return Servers.Reply(request, 148, false);
            unread[receiver] = unread.TryGetValue(receiver, out int count) ? count + 1 : 1;
            Box(receiver)["mail" + ++made] = new Hashtable { { "sender", Login(request) }, { "title", Get<string>(request, ParameterCode.Title) },
                { "body", Get<string>(request, ParameterCode.Body) }, { "time", DateTimeOffset.UtcNow.ToUnixTimeSeconds() }, { "attachments", attachments } };
            if (receiver == Login(request))
            {
                server.Push(new EventData { Code = (byte)GameEventCodes.Generic, Parameters = new ParameterDictionary {
                    { (byte)ParameterKey.SubCode, (int)SelectCharacterGenericEventSubCode.NewMailMessageCountChanged },
                    { (byte)ParameterKey.AdditionalData, new Hashtable { { (byte)ParameterKey.MessageCountNew, unread[receiver] } } } } });
            }
            return Servers.Reply(request, 148, true);
        }

        /// <summary>The attachment leaves the pilot's mail for the pilot's station hold when it has room.</summary>
        private OperationResponse TakeAttachment(OperationRequest request)
        {
            var attachments = (Box(Login(request))[Get<string>(request, ParameterCode.Id)] as Hashtable)?["attachments"] as Hashtable;
            var stack = attachments?[Get<string>(request, ParameterCode.ItemId)] as Hashtable;
            bool taken = stack != null && Holds.Of(Character(Me(request))).FromMail(stack);
            if (taken) attachments.Remove(Get<string>(request, ParameterCode.ItemId));
            return Servers.Reply(request, 148, taken);
        }

        private Hashtable GuildOf(string characterId)
        {
            return guilds.Values.FirstOrDefault(g => ((Hashtable)g["members"]).ContainsKey(characterId));
        }

        private Hashtable Member(string characterId, GuildMemberStatus status)
        {
            Hashtable pilot = Character(characterId);
            return new Hashtable { { "login", LoginOf(pilot) }, { "exp", pilot["exp"] }, { "guildStatus", (int)status } };
        }

        /// <summary>A pilot without a coalition founds one of the pilot's race, owning it as its first officer.</summary>
        private OperationResponse CreateGuild(OperationRequest request)
        {
            if (GuildOf(Me(request)) != null) return new OperationResponse { ReturnCode = (short)ReturnCode.Fatal, DebugMessage = "already in a coalition" };
            string id = "guild" + ++made;
            guilds[id] = new Hashtable { { "id", id }, { "name", Get<string>(request, ParameterCode.Name) }, { "description", Get<string>(request, ParameterCode.Description) },
                { "owner", Me(request) }, { "rating", 0 }, { "opened", true }, { "race", (int)(byte)Character(Me(request))["race"] }, { "addingModeratorsAllowed", true },
                { "members", new Hashtable { { Me(request), Member(Me(request), GuildMemberStatus.Moderator) } } } };
            return Servers.Reply(request, 136, guilds[id]);
        }

        /// <summary>A pilot without a coalition joins an open one at once; a closed one takes no one.</summary>
        private OperationResponse JoinGuild(OperationRequest request)
        {
            if (GuildOf(Me(request)) == null && guilds.TryGetValue(Get<string>(request, ParameterCode.Id), out var guild) && (bool)guild["opened"])
            {
                ((Hashtable)guild["members"])[Me(request)] = Member(Me(request), GuildMemberStatus.Soldier);
            }
            return new OperationResponse();
        }

        /// <summary>A change of the pilot's coalition, made by its owner or an officer when asked; the members get the coalition as it is after it.</summary>
        private OperationResponse Guild(OperationRequest request, bool officersOnly, Action<Hashtable> change)
        {
            Hashtable guild = GuildOf(Me(request));
            var me = guild == null ? null : (Hashtable)((Hashtable)guild["members"])[Me(request)];
            if (guild == null || officersOnly && (int)me["guildStatus"] != (int)GuildMemberStatus.Moderator)
            {
                return new OperationResponse { ReturnCode = (short)ReturnCode.Fatal, DebugMessage = "not allowed" };
            }
            change(guild);
            server.Push(new EventData { Code = (byte)GameEventCodes.GuildUpdate, Parameters = new ParameterDictionary { { (byte)ParameterKey.Guilds, guild } } });
            return new OperationResponse();
        }

        private OperationResponse DeleteGuild(OperationRequest request)
        {
            Hashtable guild = GuildOf(Me(request));
            bool owner = guild != null && (string)guild["owner"] == Me(request);
            if (owner) guilds.Remove((string)guild["id"]);
            return Servers.Reply(request, 146, owner);
        }

        private Hashtable Leave(OperationRequest request)
        {
            Hashtable guild = GuildOf(Me(request));
            if (guild != null) ((Hashtable)guild["members"]).Remove(Me(request));
            return guild;
        }

        private Hashtable GroupOf(string characterId)
        {
            return groups.Values.FirstOrDefault(g => ((Hashtable)g["members"]).ContainsKey(characterId));
        }

        private Hashtable NewGroup(string leader)
        {
            string id = "group" + ++made;
            return groups[id] = new Hashtable { { "id", id }, { "leader", leader }, { "opened", false }, { "members", new Hashtable() } };
        }

        private bool Leads(Hashtable group, OperationRequest request)
        {
            return group != null && (string)group["leader"] == Me(request);
        }

        /// <summary>The leader (a new group's founder) and the pilot join the group, each unless in another group.</summary>
        private void AddToGroup(Hashtable group, string characterId)
        {
            foreach (string id in new[] { (string)group["leader"], characterId })
            {
                Hashtable pilot = Character(id);
                if (pilot != null && (GroupOf(id) == null || GroupOf(id) == group))
                {
                    ((Hashtable)group["members"])[id] = new Hashtable { { "gameRefID", pilot["gameRef"] }, { "login", LoginOf(pilot) } };
                }
            }
        }

        /// <summary>A group left without members is gone; one that lost its leader is led by the first member left.</summary>
        private void RemoveFromGroup(Hashtable group, string characterId)
        {
            var members = (Hashtable)group["members"];
            members.Remove(characterId);
            if (members.Count == 0) groups.Remove((string)group["id"]);
            else if (!members.ContainsKey((string)group["leader"])) group["leader"] = members.Keys.Cast<string>().First();
        }

        /// <summary>
        /// A group action, done when allowed on the group (by default the pilot's own); the answer
        /// is the pilot's group after it (empty when in none), and the group's players (at the
        /// connection their last request came on) get it as a group update, or its removal when it
        /// is gone; pilots taken out of it (kicked or leaving) get its removal.
        /// </summary>
        private OperationResponse Group(OperationRequest request, Func<Hashtable, bool> allowed, Action<Hashtable> change, Hashtable group = null)
        {
            group = group ?? GroupOf(Me(request));
            if (!allowed(group)) return new OperationResponse { ReturnCode = (short)ReturnCode.Fatal, DebugMessage = "not allowed" };
            var before = ((Hashtable)group["members"]).Keys.Cast<string>().ToList();
            change(group);
            var members = (Hashtable)group["members"];
            List<PhotonPeer> At(IEnumerable<string> ids) => ids.Select(id => server.ConnectionOf((byte)ParameterCode.CharacterId, id)).ToList();
            var removed = new EventData { Code = (byte)GameEventCodes.GroupRemoved, Parameters = new ParameterDictionary { { (byte)ParameterKey.GroupID, group["id"] } } };
            if (groups.ContainsValue(group))
            {
                server.Push(new EventData { Code = (byte)GameEventCodes.GroupUpdate, Parameters = new ParameterDictionary { { (byte)ParameterKey.GroupID, group } } }, At(members.Keys.Cast<string>()));
                server.Push(removed, At(before.Where(id => !members.ContainsKey(id))));
            }
            else
            {
                server.Push(removed);
            }
            return Servers.Reply(request, 136, GroupOf(Me(request)) ?? new Hashtable());
        }

        private HashSet<string> FriendsOf(string gameRef)
        {
            if (!friends.TryGetValue(gameRef, out var set)) friends[gameRef] = set = new HashSet<string>();
            return set;
        }

        /// <summary>Each friend by game reference, with the account's first character (none for an account without one).</summary>
        private Hashtable Friends(string gameRef)
        {
            return Table(FriendsOf(gameRef), friend =>
            {
                Hashtable pilot = characters().FirstOrDefault(c => (string)c["gameRef"] == friend) ?? new Hashtable();
                return new Hashtable { { "login", friend.Substring("ref-".Length) }, { "characterID", pilot["characterId"] ?? string.Empty },
                    { "characterName", pilot["name"] ?? string.Empty }, { "exp", pilot["exp"] ?? 0 }, { "worldID", string.Empty } };
            });
        }

        /// <summary>Friendship is made or ended for both players at once.</summary>
        private OperationResponse Befriend(string gameRef, string other, bool add)
        {
            if (add && gameRef != other)
            {
                FriendsOf(gameRef).Add(other);
                FriendsOf(other).Add(gameRef);
            }
            else
            {
                FriendsOf(gameRef).Remove(other);
                FriendsOf(other).Remove(gameRef);
            }
            return new OperationResponse();
        }
    }
}
