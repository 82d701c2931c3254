/*
 * Covers chat, mail, coalitions, groups, friends and the target's context menu against the
 * select-character server in Servers, mostly in both layouts. Answer installs a handler for one
 * operation code. Many handlers close over a Hashtable and change it, so the next reply of a query
 * shows the effect of the previous action. Asked counts the requests of a code received so far,
 * and Sent reads one parameter of the latest such request, so tests check exactly what the client
 * sent. OpenTab and Actions hide the difference between the landscape and portrait layouts, and
 * Act and Confirm press buttons by their label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using ExitGames.Client.Photon;
using Nebula.Example;
using Nebula.Mmo.Games;
using Nebula.Mmo.Games.Strategies.Operations.SelectCharacter;
using Nebula.Resources;
using Nebula.UI;
using Nebula.UI.Base;
using ServerClientCommon;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Code = Common.SelectCharacterOperationCode;

namespace Nebula.Tests
{
    public class SocialTests : HostTest
    {
        /// <summary>
        /// The ?. gives null instead of throwing when GetView returns no view of that type.
        /// </summary>
        private static T View<T>(CanvasPanelType type) where T : Component => MainCanvas.Get.GetView(type)?.GetComponentInChildren<T>();

        private static Transform Hub() => MainCanvas.Get.GetView(CanvasPanelType.PanelHub).transform;

        private static void Answer(Code code, Func<OperationRequest, OperationResponse> answer) => Servers.SelectCharacter.Answer((byte)code, answer);

        /// <summary>
        /// Wraps the value under parameter 136, the code these guild, group and friend answers use.
        /// </summary>
        private static OperationResponse Reply(OperationRequest request, object value) => Servers.Reply(request, 136, value);

        /// <summary>
        /// Counts every request of that code since the test began, so checks compare against
        /// running totals such as the second or third GetMails.
        /// </summary>
        private static int Asked(Code code) => Servers.SelectCharacter.Received.Count(r => r.OperationCode == (byte)code);

        /// <summary>
        /// Reads the latest request of that code. Convert.ToByte lets the key be either a
        /// ParameterKey or a ParameterCode. Last throws if no such request was sent.
        /// </summary>
        private static object Sent(Code code, object key) => Servers.SelectCharacter.Received.Last(r => r.OperationCode == (byte)code).Parameters[Convert.ToByte(key)];

        private static void Push(GameEventCodes code, params (ParameterKey, object)[] parameters)
        {
            var data = new EventData { Code = (byte)code };
            // A later pair with the same key overwrites the earlier one.
            foreach (var (key, value) in parameters) data.Parameters[(byte)key] = value;
            Servers.SelectCharacter.Push(data);
        }

        private static Hashtable Table(params object[] pairs)
        {
            var table = new Hashtable();
            // Reads arguments two at a time as key then value. For example, Table("a", 1, "b", 2)
            // holds a→1 and b→2, and an odd count throws on the missing value.
            for (int i = 0; i < pairs.Length; i += 2) table[pairs[i]] = pairs[i + 1];
            return table;
        }

        private static void Type(Transform field, string text) => field.GetComponent<InputField>().text = text;

        private static string Text(Transform root, string path) => root.Find(path).GetComponent<Text>().text;

        /// <summary>
        /// Sorts the texts so the assertions do not depend on row order.
        /// </summary>
        private static string[] Texts(Transform content, string child) => content.Cast<Transform>().Select(row => Text(row, child)).OrderBy(t => t).ToArray();

        /// <summary>
        /// Single throws unless exactly one row under content has that text.
        /// </summary>
        private static Transform Row(Transform content, string child, string text) => content.Cast<Transform>().Single(row => Text(row, child) == text);

        /// <summary>In the world with a second pilot, Bo, known to the servers.</summary>
        private static void World(bool portrait, int level = 1)
        {
            ToCharacterScreen(portrait);
            // The first character's level is set before play. The tests that create a coalition
            // pass 5.
            Servers.Characters[0]["level"] = level;
            // Bo is added as a second character with id id-Bo, game ref ref-borg, Criptizoids race
            // and level 3. The group, friend and coalition data below refer to these values.
            Servers.Characters.Add(Table("gameRef", "ref-borg", "characterId", "id-Bo", "name", "Bo", "race", (byte)Race.Criptizoids, "workshop", (byte)Workshop.C_WaveLaser,
                "exp", 3000, "icon", 1, "level", 3));
            PlayCharacter();
        }

        private static void Station()
        {
            // Enters the Defense workshop and waits until the state is entered and no scene is
            // loading. The mail and coalition tests start from there.
            G.Game.EnterWorkshop(WorkshopStrategyType.Defense);
            Until(() => G.Game.CurrentStrategy == GameState.NebulaGameWorkshopEntered && !MainCanvas.Get.mLoadingScene);
        }

        /// <summary>Opens the panel hub from the HUD's actions, then the tab.</summary>
        private static Transform OpenTab(string tab)
        {
            // The hub is opened only when it is not open already, and the HUD toggle is clicked
            // only when it is off. After a tab is chosen, three frames let it fill, and the first
            // child of Background holds the chosen tab's content.
            if (!MainCanvas.Get.Exists(CanvasPanelType.PanelHub))
            {
                if (!MainCanvas.Get.hud.toggle.isOn) Host.Click(MainCanvas.Get.hud.toggle.gameObject);
                Host.Click(MainCanvas.Get.hud.GetComponentInChildren<GameActions>().panelHubButton.gameObject);
                Until(() => MainCanvas.Get.Exists(CanvasPanelType.PanelHub));
                Frames(1);
            }
            Host.Click(Hub().Find("Tabs/" + tab).gameObject);
            Frames(3);
            return Hub().Find("Background").GetChild(0);
        }

        /// <summary>
        /// The action buttons a view offers: the landscape actions object's own, or in portrait the
        /// action panel that the view's actions toggle opens.
        /// </summary>
        private static Transform Actions(bool portrait, Transform actions)
        {
            // In landscape the buttons sit on the actions object itself. In portrait a toggle that
            // is on is clicked off first, so the following click always opens the actions panel
            // anew for the current selection.
            if (!portrait) return actions;
            var toggle = actions.GetComponent<Toggle>();
            if (toggle.isOn) Host.Click(actions.gameObject);
            Host.Click(actions.gameObject);
            return MainCanvas.Get.GetView(CanvasPanelType.PortraitHudActionsView).transform;
        }

        private static string[] Labels(Transform actions) => actions.GetComponentsInChildren<Button>().Select(b => b.GetComponentInChildren<Text>().text).ToArray();

        /// <summary>
        /// Single throws if no button, or more than one, has that label. Three frames let the
        /// action run.
        /// </summary>
        private static void Act(Transform actions, string label)
        {
            Host.Click(actions.GetComponentsInChildren<Button>().Single(b => b.GetComponentInChildren<Text>().text == label).gameObject);
            Frames(3);
        }

        private static void Confirm(string question)
        {
            // Checks the exact question first, so the test proves it was asked before pressing OK.
            var box = View<MessageBoxView>(CanvasPanelType.MessageBox);
            Assert.Equal(question, box.contentText.text);
            Host.Click(box.okButton.gameObject);
            Frames(3);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void APushedMessageShowsInTheChatAndATypedOneGoesToTheServerWhoseEchoShows(bool portrait)
        {
            EnterWorld(portrait);
            // A message from Bo in the Item group with one link. The chat shows it with the
            // (Whisper) tag and the link name in angle brackets.
            Push(GameEventCodes.ChatMessage, (ParameterKey.ChatMessageId, "c1"), (ParameterKey.ChatMessageSourceLogin, "borg"), (ParameterKey.CharacterId, "id-Bo"),
                (ParameterKey.CharacterName, "Bo"), (ParameterKey.ChatMessageGroup, (int)ChatGroup.Item), (ParameterKey.ChatMessageMessage, "selling"),
                (ParameterKey.ChatMessageLinks, new object[] { Table("id", "w1", "type", "Weapon", "name", "Laser") }));
            Host.Click(MainCanvas.Get.GetView(CanvasPanelType.ControlHUDView).transform.Find("Chat").gameObject);
            var chat = MainCanvas.Get.GetView(CanvasPanelType.ChatView).transform;
            Frames(2);
            Assert.EndsWith("(Whisper) [Bo]: selling <Laser>\n", Text(chat, "Window/Messages"));

            // Blank input sends nothing, as the zero count shows. Text with spaces around it is
            // trimmed to "buying" before sending, and the field is cleared afterwards.
            Type(chat.Find("Window/Input"), "  ");
            Host.Click(chat.Find("Window/Send").gameObject);
            Assert.Equal(0, Asked(Code.SendChatMessage));
            Type(chat.Find("Window/Input"), " buying ");
            Host.Click(chat.Find("Window/Send").gameObject);
            Assert.Equal("buying", Sent(Code.SendChatMessage, ParameterKey.ChatMessageMessage));
            // A typed message keeps the group of the message shown and sends the pilot's login,
            // pilot.
            Assert.Equal((int)ChatGroup.Item, Sent(Code.SendChatMessage, ParameterKey.ChatMessageGroup));
            Assert.Equal("pilot", Sent(Code.SendChatMessage, ParameterKey.ChatMessageSourceLogin));
            Assert.Equal(string.Empty, chat.Find("Window/Input").GetComponent<InputField>().text);
            // The echo comes back under the character name Ara and is appended to the end of the
            // message text.
            Until(() => Text(chat, "Window/Messages").EndsWith("(Whisper) [Ara]: buying\n"));

            // The link button opens the inventory picker with a Link button. The chosen CM0002 is
            // sent as a link table with its id, its type name Material and the name Titanium ore.
            Host.Click(chat.Find("Window/LinkItem").gameObject);
            var picker = View<UniversalInventoryViewBase>(CanvasPanelType.UniversalInventoryView);
            Frames(1);
            Assert.Equal("Link", picker.okButton.GetComponentInChildren<Text>().text);
            Host.Click(picker.content.GetComponentsInChildren<InventoryItemView>().Single(r => r.item.Object.Id == "CM0002").gameObject);
            Host.Click(picker.okButton.gameObject);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.UniversalInventoryView));
            Type(chat.Find("Window/Input"), "for sale");
            Host.Click(chat.Find("Window/Send").gameObject);
            var link = ((Hashtable[])Sent(Code.SendChatMessage, ParameterKey.ChatMessageLinks)).Single();
            Assert.Equal(("CM0002", InventoryObjectType.Material.ToString(), "Titanium ore"), (link["id"], link["type"], link["name"]));
            Until(() => Text(chat, "Window/Messages").EndsWith("(Whisper) [Ara]: for sale <Titanium ore>\n"));
        }

        private static Hashtable Mail(string sender, string title, string body, Hashtable attachments) =>
            Table("sender", sender, "title", title, "body", body, "time", 0L, "attachments", attachments);

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheMailBoxListsTheMailsTakesAnAttachmentAndDeletesAfterAskingEachReplyAsksAgain(bool portrait)
        {
            World(portrait);
            Station();
            // Mail m1 carries attachment a1, holding 3 of material e1, and m2 has none. The Delete
            // and MoveAttachment handlers change this same table, so the next GetMails reply
            // reflects the change.
            var box = Table("m1", Mail("borg", "s_purchase_auction_item_title", "s_purchase_auction_item_body",
                    Table("a1", Table("info", Table("id", "e1", "type", (byte)InventoryObjectType.Material), "count", 3))),
                "m2", Mail("cyan", "Hi", "Hello there", new Hashtable()));
            Answer(Code.GetMails, r => Servers.Reply(r, 7, box));
            Answer(Code.DeleteMailMessage, r => { box.Remove(r.Parameters[(byte)ParameterCode.Id]); return new OperationResponse(); });
            Answer(Code.MoveAttachmentToStation, r =>
            {
                ((Hashtable)((Hashtable)box[r.Parameters[(byte)ParameterCode.Id]])["attachments"]).Remove(r.Parameters[(byte)ParameterCode.ItemId]);
                return Servers.Reply(r, 148, true);
            });
            // The unread count event sets the Mail tab's badge to 2. Opening the tab asks for the
            // mails once, resets the count on the server and clears the badge.
            Push(GameEventCodes.Generic, (ParameterKey.SubCode, (int)SelectCharacterGenericEventSubCode.NewMailMessageCountChanged),
                (ParameterKey.AdditionalData, Table((byte)ParameterKey.MessageCountNew, 2)));
            OpenTab("Inventory");
            Assert.Equal("2", Text(Hub(), "Tabs/Mail/Count"));

            var mail = OpenTab("Mail");
            Assert.Equal(1, Asked(Code.GetMails));
            Assert.Equal(1, Asked(Code.ResetMailMessageCount));
            Assert.Equal(string.Empty, Text(Hub(), "Tabs/Mail/Count"));
            var list = mail.Find("MailBox/Messages");
            // The title and body keys of the auction mail are shown as readable text.
            Assert.Equal(new[] { "Auction purchase", "Hi" }, Texts(list, "Title"));
            Assert.Equal(new[] { "borg", "cyan" }, Texts(list, "Sender"));
            Assert.Equal(new[] { "Attachments: 0", "Attachments: 1" }, Texts(list, "Attachments"));
            Assert.Equal(new DateTime(1970, 1, 1).ToString(), Text(list.GetChild(0), "Date"));

            Host.Click(Row(list, "Title", "Auction purchase").gameObject);
            Transform detail = mail.Find("MailBox/Detail");
            // In portrait the Read action opens the message in a separate detail view. In
            // landscape the detail sits beside the list.
            if (portrait)
            {
                Act(Actions(true, mail.Find("MailBox/Actions")), "Read");
                detail = MainCanvas.Get.GetView(CanvasPanelType.PortraitMailMessageDetailView).transform;
            }
            Assert.Equal("Your purchase at the auction is attached", Text(detail, "Body"));
            // Selecting the attachment adds Take attachment to Delete message among the actions.
            Host.Click(detail.Find("Attachments").GetChild(0).gameObject);
            Transform actions = Actions(portrait, detail.Find("Actions"));
            Assert.Equal(new[] { "Delete message", "Take attachment" }, Labels(actions));
            Act(actions, "Take attachment");
            Assert.Equal("a1", Sent(Code.MoveAttachmentToStation, ParameterCode.ItemId));
            // Taking a1 triggers a second GetMails. That reply no longer holds a1, which empties
            // the detail's attachments and sets the row's count to 0.
            Until(() => Asked(Code.GetMails) == 2 && detail.Find("Attachments").childCount == 0);
            Assert.Equal("Attachments: 0", Text(Row(list, "Title", "Auction purchase"), "Attachments"));

            if (portrait) Host.Click(detail.Find("Close").gameObject);
            Host.Click(Row(list, "Title", "Hi").gameObject);
            // Landscape uses the Detail's actions and portrait the list's actions. Delete asks
            // first, and nothing is sent until Confirm presses OK.
            Act(Actions(portrait, mail.Find(portrait ? "MailBox/Actions" : "MailBox/Detail/Actions")), "Delete message");
            Assert.Equal(0, Asked(Code.DeleteMailMessage));
            Confirm("Delete this message?");
            Assert.Equal("m2", Sent(Code.DeleteMailMessage, ParameterCode.Id));
            // A third GetMails follows the deletion and returns only m1.
            Until(() => Asked(Code.GetMails) == 3 && list.childCount == 1);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AWrittenMailGoesToTheLoginWithTheStationItemsAttachedAndItsSendingClearsTheForm(bool portrait)
        {
            World(portrait);
            Station();
            var write = OpenTab("Mail").Find("WriteMail");
            Host.Click(Hub().Find("Background").GetChild(0).Find("Tabs/WriteMail").gameObject);
            Type(write.Find("Login"), "pilot");
            Type(write.Find("Title"), "Trade");
            Type(write.Find("Body"), "Meet me at B1");
            // Attach clicks an attachment slot, then picks the item with that id in the picker it
            // opens. Offered lists the picker's ids in sorted order.
            UniversalInventoryViewBase Attach(int slot, string id)
            {
                Host.Click(write.Find("Attachments").GetChild(slot).gameObject);
                var picker = View<UniversalInventoryViewBase>(CanvasPanelType.UniversalInventoryView);
                Frames(1);
                Host.Click(picker.content.GetComponentsInChildren<InventoryItemView>().Single(r => r.item.Object.Id == id).gameObject);
                return picker;
            }
            string[] Offered(UniversalInventoryViewBase picker) => picker.content.GetComponentsInChildren<InventoryItemView>().Select(r => r.item.Object.Id).OrderBy(i => i).ToArray();
            var first = Attach(0, "eq1");
            Assert.Equal(new[] { "CM0002", "eq1", "m-cm", "s-ok", "s-short", "w-high", "w-other", "w-own" }, Offered(first));
            // The count slider is set to 3, so slot 0 shows 3.
            first.countSlider.slider.value = 3;
            Host.Click(first.okButton.gameObject);
            Assert.Equal("3", Text(write, "Attachments/Slot0/Count"));
            var second = Attach(1, "CM0002");
            // An item already attached to a slot is no longer offered for another.
            Assert.DoesNotContain("eq1", Offered(second));
            Host.Click(second.okButton.gameObject);
            if (portrait) Act(Actions(true, write.Find("Actions")), "Send");
            else Host.Click(write.Find("Send").gameObject);
            Assert.Equal("pilot", Sent(Code.CreateMailMessage, ParameterCode.Login));
            Assert.Equal("Trade", Sent(Code.CreateMailMessage, ParameterCode.Title));
            Assert.Equal("Meet me at B1", Sent(Code.CreateMailMessage, ParameterCode.Body));
            // The items come from the Station inventory: eq1 at the chosen count 3, and CM0002 at
            // 1 since its slider was left alone.
            Assert.Equal((byte)InventoryType.Station, Sent(Code.CreateMailMessage, ParameterCode.InventoryType));
            var items = (Hashtable)Sent(Code.CreateMailMessage, ParameterCode.Items);
            Assert.Equal((3, 1, 2), (items["eq1"], items["CM0002"], items.Count));
            // A sent mail clears the title, body and attachment counts but keeps the login for the
            // next mail.
            Until(() => write.Find("Title").GetComponent<InputField>().text == string.Empty);
            Assert.Equal(string.Empty, write.Find("Body").GetComponent<InputField>().text);
            Assert.Equal(string.Empty, Text(write, "Attachments/Slot0/Count"));
            Assert.Equal("pilot", write.Find("Login").GetComponent<InputField>().text);

            // The mail to oneself brings the items; the ore taken goes back to the station hold, which the game server sends.
            Transform mail = write.parent;
            Host.Click(mail.Find("Tabs/MailBox").gameObject);
            Until(() => mail.Find("MailBox/Messages").childCount == 1);
            Host.Click(mail.Find("MailBox/Messages").GetChild(0).gameObject);
            Transform detail = mail.Find("MailBox/Detail");
            if (portrait)
            {
                Act(Actions(true, mail.Find("MailBox/Actions")), "Read");
                detail = MainCanvas.Get.GetView(CanvasPanelType.PortraitMailMessageDetailView).transform;
            }
            // The mail the pilot sent to itself arrives with counts 1 and 3. Taking only the ore
            // leaves one attachment.
            Assert.Equal(new[] { "1", "3" }, Texts(detail.Find("Attachments"), "Count"));
            Host.Click(Row(detail.Find("Attachments"), "Name", "Titanium ore").gameObject);
            Act(Actions(portrait, detail.Find("Actions")), "Take attachment");
            Until(() => detail.Find("Attachments").childCount == 1);
            if (portrait) Host.Click(detail.Find("Close").gameObject);
            OpenTab("Station");
            // After the ore is taken, the station shows eq1 at 2 and CM0002 at 1.
            Until(() => InventoryTests.Count("eq1") == "2" && InventoryTests.Count("CM0002") == "1");
        }

        [Fact]
        public void TheMailFormFiltersTheLoginCutsTitleAndBodyAndSendsNothingToABadLogin()
        {
            World(false);
            Station();
            var write = OpenTab("Mail").Find("WriteMail");
            Host.Click(Hub().Find("Background").GetChild(0).Find("Tabs/WriteMail").gameObject);
            // The login field drops the space and the '!', leaving borg. The title is cut to 144
            // characters and the body to 1000.
            Type(write.Find("Login"), "bo rg!");
            Assert.Equal("borg", write.Find("Login").GetComponent<InputField>().text);
            Type(write.Find("Title"), new string('t', 150));
            Assert.Equal(144, write.Find("Title").GetComponent<InputField>().text.Length);
            Type(write.Find("Body"), new string('b', 1001));
            Assert.Equal(1000, write.Find("Body").GetComponent<InputField>().text.Length);
            // With bob as the login, Send sends no CreateMailMessage.
            Type(write.Find("Login"), "bob");
            Host.Click(write.Find("Send").gameObject);
            Assert.Equal(0, Asked(Code.CreateMailMessage));
        }

        private static Hashtable Member(string login, int exp, GuildMemberStatus status) => Table("login", login, "exp", exp, "guildStatus", (int)status);

        /// <summary>
        /// Every coalition built here is g1, named Stars, rated 7, of the Borguzands race. Its
        /// members table is keyed by character id.
        /// </summary>
        private static Hashtable Coalition(string owner, bool opened, params (string id, Hashtable member)[] members) =>
            Table("id", "g1", "name", "Stars", "description", "We fly", "owner", owner, "rating", 7, "opened", opened, "race", (int)Race.Borguzands,
                "addingModeratorsAllowed", true, "members", Table(members.SelectMany(m => new object[] { m.id, m.member }).ToArray()));

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheOwnerSeesTheCoalitionKicksClosesAndDeletesItAndTheViewFollowsTheServer(bool portrait)
        {
            World(portrait);
            Station();
            // The pilot, id-Ara, owns the coalition as a Moderator, shown as Officer, with 0 exp,
            // shown as level 1. Bo has 3000 exp, shown as level 3.
            var guild = Coalition("id-Ara", true, ("id-Ara", Member("pilot", 0, GuildMemberStatus.Moderator)), ("id-Bo", Member("borg", 3000, GuildMemberStatus.Soldier)));
            Answer(Code.GetGuild, r => Reply(r, guild));
            Answer(Code.KickGuildMember, r => { ((Hashtable)guild["members"]).Remove(r.Parameters[(byte)ParameterCode.TargetId]); return new OperationResponse(); });
            Answer(Code.SetGuildOpened, r => { guild["opened"] = r.Parameters[(byte)ParameterCode.Accept]; return new OperationResponse(); });
            // Delete replaces the guild with an empty table, so the next GetGuild reports no
            // coalition.
            Answer(Code.DeleteGuild, r => { guild = new Hashtable(); return Servers.Reply(r, 146, true); });
            var my = OpenTab("Coalition").Find("My");
            Transform existing = my.Find("Existing");
            Assert.True(existing.gameObject.activeSelf);
            Assert.Equal("Stars", Text(existing, "Name"));
            Assert.Equal("We fly", Text(existing, "Description"));
            Assert.Equal("7", Text(existing, "Rating"));
            Assert.Equal("Open", Text(existing, "Status"));
            Assert.Equal("LogoBorguzands", existing.Find("Race").GetComponent<Image>().overrideSprite.name);
            Assert.Equal(new[] { "borg", "pilot" }, Texts(existing.Find("Members"), "Name"));
            Assert.Equal(new[] { "1", "3" }, Texts(existing.Find("Members"), "Level"));
            Assert.Equal(new[] { "Officer", "Soldier" }, Texts(existing.Find("Members"), "Status"));

            // Kicking Bo sends his character id, and the member list shrinks to one.
            Host.Click(Row(existing.Find("Members"), "Name", "borg").gameObject);
            Act(Actions(portrait, existing.Find("Actions")), "Kick");
            Assert.Equal("id-Bo", Sent(Code.KickGuildMember, ParameterCode.TargetId));
            Until(() => existing.Find("Members").childCount == 1);
            Act(Actions(portrait, existing.Find("Actions")), "Close coalition");
            // Closing sends Accept false, and the status becomes Closed once the guild is read
            // again.
            Assert.Equal(false, Sent(Code.SetGuildOpened, ParameterCode.Accept));
            Until(() => Text(existing, "Status") == "Closed");
            Act(Actions(portrait, existing.Find("Actions")), "Delete coalition");
            // With no coalition the view switches to None and guildExists turns false.
            Until(() => my.Find("None").gameObject.activeSelf && !existing.gameObject.activeSelf);
            Assert.False(GameData.instance.guildExists);
        }

        [Theory]
        [InlineData(false, GuildMemberStatus.Moderator, true, "Delete coalition,Close coalition", "Delete coalition,Close coalition,Kick,Make officer,Make admiral", "Delete coalition,Close coalition,Kick,Make soldier,Make admiral")]
        [InlineData(true, GuildMemberStatus.Moderator, true, "Delete coalition,Close coalition", "Delete coalition,Close coalition,Kick,Make officer,Make admiral", "Delete coalition,Close coalition,Kick,Make soldier,Make admiral")]
        [InlineData(false, GuildMemberStatus.Moderator, false, "Close coalition,Leave coalition", "Close coalition,Leave coalition,Kick,Make officer", "Close coalition,Leave coalition")]
        [InlineData(true, GuildMemberStatus.Moderator, false, "Close coalition,Leave coalition", "Close coalition,Leave coalition,Kick,Make officer", "Close coalition,Leave coalition")]
        [InlineData(false, GuildMemberStatus.Soldier, false, "Leave coalition", "Leave coalition", "Leave coalition")]
        [InlineData(true, GuildMemberStatus.Soldier, false, "Leave coalition", "Leave coalition", "Leave coalition")]
        public void TheOwnerAnOfficerAndASoldierEachGetTheirCoalitionActions(bool portrait, GuildMemberStatus status, bool owner, string alone, string onSoldier, string onOfficer)
        {
            World(portrait);
            Station();
            // The owner is id-Ara when owner is true and id-Zed otherwise. Bo is a Soldier and Cy
            // a Moderator. The expected actions are given for no selection, Bo selected and Cy
            // selected.
            var guild = Coalition(owner ? "id-Ara" : "id-Zed", true, ("id-Ara", Member("pilot", 0, status)), ("id-Bo", Member("borg", 0, GuildMemberStatus.Soldier)),
                ("id-Cy", Member("cyan", 0, GuildMemberStatus.Moderator)));
            Answer(Code.GetGuild, r => Reply(r, guild));
            // CommandsUpdated marks id-Ara as the Borguzands commander before the tab opens.
            Push(GameEventCodes.Generic, (ParameterKey.SubCode, (int)SelectCharacterGenericEventSubCode.CommandsUpdated),
                (ParameterKey.AdditionalData, Table((int)Race.Borguzands, Table("commander", Table("has", true, "characterID", "id-Ara")))));
            Transform existing = OpenTab("Coalition").Find("My/Existing");
            Assert.Equal(alone, string.Join(",", Labels(Actions(portrait, existing.Find("Actions")))));
            Host.Click(Row(existing.Find("Members"), "Name", "borg").gameObject);
            Assert.Equal(onSoldier, string.Join(",", Labels(Actions(portrait, existing.Find("Actions")))));
            Host.Click(Row(existing.Find("Members"), "Name", "cyan").gameObject);
            Assert.Equal(onOfficer, string.Join(",", Labels(Actions(portrait, existing.Find("Actions")))));
            // An owner deletes the coalition, and anyone else leaves it, each sending one request.
            Act(Actions(portrait, existing.Find("Actions")), owner ? "Delete coalition" : "Leave coalition");
            Assert.Equal(1, Asked(owner ? Code.DeleteGuild : Code.ExitGuild));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void APilotWithoutACoalitionCreatesOneAndSeesIt(bool portrait)
        {
            World(portrait, 5);
            Station();
            var my = OpenTab("Coalition").Find("My");
            Until(() => my.Find("None").gameObject.activeSelf);
            Host.Click(my.Find("None/Create").gameObject);
            // Spaces around the name are trimmed, so "Stars" is sent.
            Type(my.Find("Create/Name"), "  Stars  ");
            Type(my.Find("Create/Description"), "We fly");
            Host.Click(my.Find("Create/CreateButton").gameObject);
            Assert.Equal("Stars", Sent(Code.CreateGuild, ParameterCode.Name));
            Assert.Equal("We fly", Sent(Code.CreateGuild, ParameterCode.Description));
            // The created coalition shows with the pilot as its only member.
            Until(() => my.Find("Existing").gameObject.activeSelf);
            Assert.Equal("Stars", Text(my, "Existing/Name"));
            Assert.Equal(new[] { "pilot" }, Texts(my.Find("Existing/Members"), "Name"));
        }

        [Fact]
        public void TheCoalitionNameIsTrimmedAndCutEmptyIsRefusedAndTheDescriptionIsCut()
        {
            World(false, 5);
            Station();
            var create = OpenTab("Coalition").Find("My/Create");
            Host.Click(create.parent.Find("None/Create").gameObject);
            // A blank name shows the error box and sends nothing.
            Type(create.Find("Name"), "   ");
            Host.Click(create.Find("CreateButton").gameObject);
            Assert.Equal("Name of coalition must be non empty", View<MessageBoxView>(CanvasPanelType.MessageBox).contentText.text);
            Assert.Equal(0, Asked(Code.CreateGuild));
            // The name is trimmed and then cut to 140 characters. The 1001 characters of the
            // description plus a space come out as 1000.
            Type(create.Find("Name"), " " + new string('n', 150));
            Type(create.Find("Description"), new string('d', 1001) + " ");
            Host.Click(create.Find("CreateButton").gameObject);
            Assert.Equal(new string('n', 140), Sent(Code.CreateGuild, ParameterCode.Name));
            Assert.Equal(new string('d', 1000), Sent(Code.CreateGuild, ParameterCode.Description));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheSearchListsTheCoalitionsAndOnlyAPilotWithoutOneAsksToJoin(bool portrait)
        {
            World(portrait);
            Station();
            Answer(Code.FindGuilds, r => Reply(r, Table("g1", Table("name", "Stars", "description", "We fly", "race", (int)Race.Humans, "count", 3, "rating", 10, "opened", true),
                "g2", Table("name", "Moons", "description", "Night", "race", (int)Race.Criptizoids, "count", 1, "rating", 0, "opened", false))));
            var guild = new Hashtable();
            Answer(Code.GetGuild, r => Reply(r, guild));
            // Joining replaces the empty guild with one that holds the pilot, so guildExists turns
            // true after the next GetGuild.
            Answer(Code.RequestToGuild, r => { guild = Coalition("id-Zed", true, ("id-Ara", Member("pilot", 0, GuildMemberStatus.Soldier))); return new OperationResponse(); });
            var coalition = OpenTab("Coalition");
            Host.Click(coalition.Find("Tabs/Find").gameObject);
            Transform find = coalition.Find("Find");
            Until(() => find.Find("List").childCount == 2);
            // Both found coalitions are listed. The Stars row shows its count, rating,
            // description, the Humans logo and the opened icon.
            Assert.Equal(new[] { "Moons", "Stars" }, Texts(find.Find("List"), "Name"));
            Transform stars = Row(find.Find("List"), "Name", "Stars");
            Assert.Equal("Members: 3", Text(stars, "Members"));
            Assert.Equal("Rating: 10", Text(stars, "Rating"));
            Assert.Equal("We fly", Text(stars, "Description"));
            Assert.Equal("LogoHumans", stars.Find("Race").GetComponent<Image>().overrideSprite.name);
            Assert.Equal("opened", stars.Find("Status").GetComponent<Image>().overrideSprite.name);

            Host.Click(stars.gameObject);
            Act(Actions(portrait, find.Find("Actions")), "Join");
            Assert.Equal("g1", Sent(Code.RequestToGuild, ParameterCode.Id));
            Until(() => GameData.instance.guildExists);
            Frames(2);
            // Once in a coalition the pilot gets no Join. In portrait the actions toggle cannot be
            // used, and in landscape there are no buttons.
            if (portrait) Assert.False(find.Find("Actions").GetComponent<Toggle>().interactable);
            else Assert.Empty(Labels(find.Find("Actions")));
        }

        private static Hashtable Group(string leader, bool opened, params (string id, string gameRef, string login)[] members) =>
            Table("id", "gr1", "leader", leader, "opened", opened, "members", Table(members.SelectMany(m => new object[] { m.id, Table("gameRefID", m.gameRef, "login", m.login) }).ToArray()));

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void MyGroupShowsItsMembersTheLeaderManagesItAndAnyoneLeaves(bool portrait)
        {
            World(portrait);
            // The pilot, id-Ara, leads a closed group with Bo and Cy. The handlers change this
            // table, and each reply returns the changed group.
            var group = Group("id-Ara", false, ("id-Ara", "ref-pilot", "pilot"), ("id-Bo", "ref-borg", "borg"), ("id-Cy", "ref-cyan", "cyan"));
            var members = (Hashtable)group["members"];
            Answer(Code.SetGroupOpened, r => { group["opened"] = r.Parameters[(byte)ParameterCode.Accept]; return Reply(r, group); });
            Answer(Code.KickFromGroup, r => { members.Remove(r.Parameters[(byte)ParameterCode.TargetId]); return Reply(r, group); });
            Answer(Code.SetGroupLeader, r => { group["leader"] = r.Parameters[(byte)ParameterCode.TargetId]; return Reply(r, group); });
            Answer(Code.ExitGroup, r => Reply(r, new Hashtable()));
            Push(GameEventCodes.GroupUpdate, (ParameterKey.GroupID, group));
            Frames(2);
            Host.Click(MainCanvas.Get.hud.toggle.gameObject);
            Host.Click(MainCanvas.Get.hud.GetComponentInChildren<GameActions>().groupButton.gameObject);
            Transform my = MainCanvas.Get.GetView(CanvasPanelType.Group).transform.Find("My");
            // There are slots Member0 to Member3, and only the active ones count, so rows().Length
            // is the number of members shown.
            Transform[] rows() => Enumerable.Range(0, 4).Select(i => my.Find("Member" + i)).Where(m => m.gameObject.activeSelf).ToArray();
            Assert.Equal(new[] { "pilot", "borg", "cyan" }, rows().Select(m => Text(m, "Name")));
            Assert.Equal(new[] { true, false, false }, rows().Select(m => m.Find("Leader").gameObject.activeSelf));
            Assert.Equal("1000/1000", Text(rows()[0], "HealthText"));
            Assert.Equal("B_GroundEngineer", rows()[0].Find("Workshop").GetComponent<Image>().overrideSprite.name);
            Assert.Equal("1", Text(rows()[0], "Level"));
            // Only the pilot's own row shows health, workshop and level, and Bo's row hides the
            // workshop icon.
            Assert.False(rows()[1].Find("Workshop").gameObject.activeSelf);

            Transform visibility = my.Find("Visibility");
            Assert.Equal("Group is closed", Text(visibility, "Label"));
            // Clicking the label asks to open the group with Accept true, and the label follows
            // the reply.
            Host.Click(visibility.gameObject);
            Assert.Equal(true, Sent(Code.SetGroupOpened, ParameterCode.Accept));
            Until(() => Text(visibility, "Label") == "Group is open");

            void Menu(Transform row, string label)
            {
                Host.Click(row.Find("ActionsToggle").gameObject);
                Act(row.Find("Menu"), label);
            }
            Menu(rows()[1], "Kick");
            Assert.Equal("id-Bo", Sent(Code.KickFromGroup, ParameterCode.TargetId));
            Until(() => rows().Length == 2);
            // After Bo is kicked, row 1 is Cy, and the leader sees Make leader and Kick for Cy.
            Host.Click(rows()[1].Find("ActionsToggle").gameObject);
            Assert.Equal(new[] { "Make leader", "Kick" }, Labels(rows()[1].Find("Menu")));
            Act(rows()[1].Find("Menu"), "Make leader");
            Assert.Equal("id-Cy", Sent(Code.SetGroupLeader, ParameterCode.TargetId));
            Until(() => rows()[1].Find("Leader").gameObject.activeSelf);
            // Once Cy leads, the pilot can no longer change the visibility, and clicking Cy's
            // toggle shows no menu.
            Assert.False(visibility.GetComponent<Button>().interactable);
            Host.Click(rows()[1].Find("ActionsToggle").gameObject);
            Assert.False(rows()[1].Find("Menu").gameObject.activeSelf);
            // Leaving is offered on the pilot's own row. The empty reply empties every row.
            Menu(rows()[0], "Leave group");
            Assert.Equal(1, Asked(Code.ExitGroup));
            Until(() => rows().Length == 0);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheGroupSearchListsTheGroupsMembersAndAsksToJoinOne(bool portrait)
        {
            World(portrait);
            // One group gr2 whose only member, Bo, has 3000 exp, shown as level 3, and the
            // C_WaveLaser workshop. The unused Member1 slot shows an empty level.
            Answer(Code.FindGroups, r => Reply(r, Table("gr2", Table("members", Table("id-Bo", Table("workshop", (int)Workshop.C_WaveLaser, "exp", 3000))))));
            Host.Click(MainCanvas.Get.hud.toggle.gameObject);
            Host.Click(MainCanvas.Get.hud.GetComponentInChildren<GameActions>().groupButton.gameObject);
            Transform view = MainCanvas.Get.GetView(CanvasPanelType.Group).transform;
            Frames(1);
            Host.Click(view.Find("Tabs/Find").gameObject);
            Until(() => view.Find("Find/List").childCount == 1);
            Transform found = view.Find("Find/List").GetChild(0);
            Assert.Equal("3", Text(found, "Member0/Level"));
            Assert.Equal("C_WaveLaser", found.Find("Member0/Workshop").GetComponent<Image>().overrideSprite.name);
            Assert.Equal(string.Empty, Text(found, "Member1/Level"));
            Host.Click(found.Find("Request").gameObject);
            Assert.Equal("gr2", Sent(Code.RequestToGroup, ParameterCode.Id));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void FriendsShowTheirSystemAFriendsChatIsPrivateAndRemovingAsksFirst(bool portrait)
        {
            World(portrait);
            // Bo is in world E1, shown as Cript Nest in the Criptizoids colour. Cy has no world,
            // so its system text is empty. The friends are keyed by game ref.
            var friends = Table("ref-borg", Table("login", "borg", "characterID", "id-Bo", "characterName", "Bo", "exp", 3000, "worldID", "E1"),
                "ref-cyan", Table("login", "cyan", "characterID", "id-Cy", "characterName", "Cy", "exp", 0, "worldID", ""));
            Answer(Code.GetFriends, r => Reply(r, friends));
            Answer(Code.RemoveFriend, r => { friends.Remove(r.Parameters[(byte)ParameterCode.TargetId]); return new OperationResponse(); });
            Transform list = OpenTab("Friends").Find("List");
            Until(() => list.childCount == 2);
            Transform bo = Row(list, "Name", "Bo");
            Assert.Equal("3", Text(bo, "Level"));
            Assert.Equal("Cript Nest", Text(bo, "System"));
            Assert.Equal(ColorCache.RaceColor(Race.Criptizoids), bo.Find("System").GetComponent<Text>().color);
            Assert.Equal(string.Empty, Text(Row(list, "Name", "Cy"), "System"));

            Host.Click(bo.gameObject);
            Transform actions = Actions(portrait, list.parent.Find("Actions"));
            Assert.Equal(new[] { "Start chat", "Remove friend" }, Labels(actions));
            Act(actions, "Start chat");
            // Start chat closes the hub and opens a private chat addressed to Bo. The message
            // carries Bo's character id and login.
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.PanelHub));
            var chat = MainCanvas.Get.GetView(CanvasPanelType.ChatView).transform;
            Assert.Equal("Bo", Text(chat, "Window/Receiver"));
            Type(chat.Find("Window/Input"), "hi");
            Host.Click(chat.Find("Window/Send").gameObject);
            Assert.Equal((int)ChatGroup.PrivateUserToUser, Sent(Code.SendChatMessage, ParameterKey.ChatMessageGroup));
            Assert.Equal("id-Bo", Sent(Code.SendChatMessage, ParameterKey.ChatMessageTargetCharacterId));
            Assert.Equal("borg", Sent(Code.SendChatMessage, ParameterKey.ChatMessageTargetLogin));
            Until(() => Text(chat, "Window/Messages").EndsWith("(Private) [Ara]: hi\n"));

            // The hub was closed by the chat, so the tab is opened again and waits for the list.
            list = OpenTab("Friends").Find("List");
            Until(() => list.childCount == 2);
            Host.Click(Row(list, "Name", "Bo").gameObject);
            Act(Actions(portrait, list.parent.Find("Actions")), "Remove friend");
            Assert.Equal(0, Asked(Code.RemoveFriend));
            // The question names the friend by login, and the removal sends the game ref ref-borg.
            Confirm("Remove borg from your friends?");
            Assert.Equal("ref-borg", Sent(Code.RemoveFriend, ParameterCode.TargetId));
            Until(() => list.childCount == 1);
        }

        [Fact]
        public void TheTargetMenuWhispersToTheOtherPilotAndInvitesItToTheGroupTheCoalitionAndTheFriendsAndTheGroupEmptiesOnLeavingOrBeingKicked()
        {
            // With the pie menu turned off, targeting another pilot offers its actions through the
            // context menu button.
            PlayerPrefs.SetInt(Nebula.Unity.UserSettings.kPieMenuEnabled, 0);
            ToCharacterScreen();
            Servers.Characters.Add(Table("gameRef", "ref-wing", "characterId", "wing-B1", "name", "Wing", "race", (byte)Race.Borguzands, "workshop", (byte)Workshop.B_GroundEngineer, "exp", 0, "icon", 1, "level", 3));
            PlayCharacter();
            Until(() => G.Game.HasItem((byte)ItemType.player, "wing-B1"));
            G.Game.TryGetItem((byte)ItemType.player, "wing-B1", out var wing);
            Frames(2);
            // Clicking Wing's screen view makes it the target, and the HUD toggle shows the menu
            // button.
            Host.Click(wing.View.GetComponent<BaseSpaceObject>().ScreenView.gameObject);
            Until(() => G.PlayerItem.Target.TargetId == "wing-B1");
            Host.Click(MainCanvas.Get.hud.toggle.gameObject);
            var button = ContextMenuButton.Get;
            // Each call waits until the button can be used and reopens the menu. The indexes below
            // follow the four labels checked first.
            GameObject[] Menu()
            {
                Until(() => button.contextMenuButton.interactable);
                Host.Click(button.contextMenuButton.gameObject);
                return button.menuItems.items;
            }
            var items = Menu();
            Assert.Equal(new[] { "Invite to group", "Invite to coalition", "Whisper", "Invite to friends" }, items.Where(i => i.activeSelf).Select(i => i.GetComponentInChildren<Text>().text));
            Host.Click(items[0]);
            Assert.Equal("wing-B1", Sent(Code.InviteToGroup, ParameterCode.TargetId));
            Host.Click(Menu()[1]);
            Assert.Equal("wing-B1", Sent(Code.InviteGuild, ParameterCode.TargetId));
            Host.Click(Menu()[3]);
            Assert.Equal(("wing-B1", "wing"), (Sent(Code.InviteFriend, ParameterCode.TargetId), Sent(Code.InviteFriend, ParameterCode.Login)));
            Host.Click(Menu()[2]);
            Assert.Equal("Wing", Text(MainCanvas.Get.GetView(CanvasPanelType.ChatView).transform, "Window/Receiver"));
            Host.Click(MainCanvas.Get.hud.GetComponentInChildren<GameActions>().groupButton.gameObject);
            Transform my = MainCanvas.Get.GetView(CanvasPanelType.Group).transform.Find("My");
            Transform[] rows() => Enumerable.Range(0, 4).Select(i => my.Find("Member" + i)).Where(m => m.gameObject.activeSelf).ToArray();
            Until(() => rows().Select(m => Text(m, "Name")).SequenceEqual(new[] { "pilot", "wing" }));
            Host.Click(rows()[1].Find("ActionsToggle").gameObject);
            Act(rows()[1].Find("Menu"), "Make leader");
            Until(() => rows()[1].Find("Leader").gameObject.activeSelf);
            // A second Photon client speaks for Wing. After Wing is made leader, its KickFromGroup
            // aimed at id-Ara removes the pilot, and the pilot's group rows empty.
            var wingClient = new PhotonPeer(new OtherPilot(), ConnectionProtocol.Udp);
            wingClient.Connect(Servers.SelectCharacterAddress, "Nebula");
            wingClient.Service();
            // Each request names Wing's character id as the sender and the pilot's id-Ara as the
            // target.
            void AsWing(Code code) => wingClient.OpCustom((byte)code, new Dictionary<byte, object> { { (byte)ParameterCode.CharacterId, "wing-B1" }, { (byte)ParameterCode.TargetId, "id-Ara" } }, true);
            AsWing(Code.KickFromGroup);
            Until(() => rows().Length == 0);

            // Wing's invite puts both pilots back in the group. Leaving from the pilot's own row
            // then empties it again.
            AsWing(Code.InviteToGroup);
            Until(() => rows().Length == 2);
            Transform mine = rows().Single(m => Text(m, "Name") == "pilot");
            Host.Click(mine.Find("ActionsToggle").gameObject);
            Act(mine.Find("Menu"), "Leave group");
            Frames(3);
            Assert.Empty(rows());
        }

        /// <summary>Another pilot's client, whose answers are not read.</summary>
        private sealed class OtherPilot : IPhotonPeerListener
        {
            public void DebugReturn(DebugLevel level, string message) { }
            public void OnOperationResponse(OperationResponse operationResponse) { }
            public void OnStatusChanged(StatusCode statusCode) { }
            public void OnEvent(EventData eventData) { }
        }
    }
}
