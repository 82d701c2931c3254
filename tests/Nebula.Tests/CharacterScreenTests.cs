/*
 * Drives the character flow through the UI: it logs in on the login panel, waits for the
 * select-character scene, then checks the listed rows and selection, creation through the race,
 * workshop and name panels, deletion behind a confirmation box, and button labels per language.
 * Account installs handlers on Servers.SelectCharacter that answer list, select and delete from
 * one shared list and one captured selected id, so a test can change the returned list and later
 * list replies carry it. View and Rows look the panels up through MainCanvas on every call,
 * because each step of the flow shows a different panel. The last theory calls the string
 * resolvers directly, without the UI.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Common;
using ExitGames.Client.Photon;
using Nebula.Client.Res;
using Nebula.Example;
using Nebula.Resources;
using Nebula.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Nebula.Tests
{
    public class CharacterScreenTests : HostTest
    {
        /// <summary>
        /// The null-conditional makes this return null while no panel of that type is shown, so it
        /// can sit inside Until polls before the panel appears.
        /// </summary>
        private static T View<T>(CanvasPanelType type) where T : Component => MainCanvas.Get.GetView(type)?.GetComponentInChildren<T>();

        /// <summary>
        /// Unlike View, this dereferences the panel directly, so it throws if the select-character
        /// panel is not shown; callers use it only after CharacterScreen has returned.
        /// </summary>
        private static CharacterView[] Rows() => View<SelectCharacterView>(CanvasPanelType.SelectCharacterView).content.GetComponentsInChildren<CharacterView>();

        /// <summary>Logs in (as pilot unless named) on the login panel and waits for the character screen.</summary>
        internal static SelectCharacterView CharacterScreen(LoginView login, string name = "pilot")
        {
            login.loginInput.text = name;
            login.passwordInput.text = "secret1";
            Host.Click(login.loginButton.gameObject);
            // Waits for the panel as well as the scene, so the view returned on the next line is
            // not null.
            Until(() => Application.loadedLevelName == Scenes.SelectCharacter && View<SelectCharacterView>(CanvasPanelType.SelectCharacterView) != null);
            return View<SelectCharacterView>(CanvasPanelType.SelectCharacterView);
        }

        /// <summary>
        /// Builds a character record in the shape the select-character replies carry; the id is
        /// derived from the name ("Ara" gives "id-Ara"), which is what Account's selected id and
        /// the select and delete handlers compare against, and the icon reuses the race's numeric
        /// value.
        /// </summary>
        private static Hashtable Character(string name, Race race, Workshop workshop, int exp) => new Hashtable {
            { "characterId", "id-" + name }, { "name", name }, { "race", (byte)race }, { "workshop", (byte)workshop }, { "exp", exp }, { "icon", (int)race } };

        /// <summary>The select-character stand-in of a test: the account's list and selection, answered for list, select and delete.</summary>
        private static List<Hashtable> Account(string selected, params Hashtable[] characters)
        {
            // The caller gets this same list instance back, so adding to or removing from it
            // changes what the next list reply contains.
            var list = characters.ToList();
            // The reply reads list and selected when it is built, not when the handler is
            // installed, so changes made by select, delete or the test itself show up in the next
            // reply.
            OperationResponse Reply(OperationRequest r) => Servers.Reply(r, 5, new Hashtable { { "selectedCharacterId", selected }, { "characters", list.Cast<object>().ToArray() } });
            Servers.SelectCharacter.Answer((byte)SelectCharacterOperationCode.GetCharacters, Reply);
            // The captured selected id is overwritten before replying, so the very reply to a
            // select already marks the new choice.
            Servers.SelectCharacter.Answer((byte)SelectCharacterOperationCode.SelectCharacter, r => { selected = (string)r.Parameters[152]; return Reply(r); });
            // Removes every record whose id matches the request's; an unknown id removes nothing
            // and the reply repeats the unchanged list.
            Servers.SelectCharacter.Answer((byte)SelectCharacterOperationCode.DeleteCharacter, r => { list.RemoveAll(c => (string)c["characterId"] == (string)r.Parameters[152]); return Reply(r); });
            return list;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheScreenListsTheAccountsCharactersMarksTheSelectionAndSelectsAnother(bool portrait)
        {
            LoginView login = Play(portrait);
            var list = Account("id-Ara", Character("Ara", Race.Humans, Workshop.H_Star, 3500), Character("Cy", Race.Criptizoids, Workshop.C_WaveLaser, 0));
            // The screen's object name carries the layout, so this proves the portrait variant is
            // built exactly when Play was asked for portrait.
            Assert.Equal(portrait, CharacterScreen(login).name.Contains("Portrait"));
            Until(() => Rows().Length == 2);
            Assert.Equal(new[] { "Ara", "Cy" }, Rows().Select(r => r.characterNameText.text));
            Assert.Equal(new[] { "Humans", "Criptizoids" }, Rows().Select(r => r.characterRaceText.text));
            Assert.Equal(new[] { "Star", "Wave Laser" }, Rows().Select(r => r.characterWorkshopText.text));
            // Levels come from exp: 3500 shows level 3 and 0 shows level 1; Bo's 1000 further down
            // shows 2.
            Assert.Equal(new[] { "3", "1" }, Rows().Select(r => r.characterLevelText.text));
            // Only the row whose id equals the account's selected id, "id-Ara", has its toggle on.
            Assert.Equal(new[] { true, false }, Rows().Select(r => r.selectionToggle.isOn));

            // The list changes after the screen is open; the wait below passes only once the
            // screen has been sent a reply with three characters and rebuilt its rows.
            list.Add(Character("Bo", Race.Borguzands, Workshop.B_GroundEngineer, 1000));
            Until(() => Rows().Length == 3);
            Assert.Equal(new[] { "Ara", "Cy", "Bo" }, Rows().Select(r => r.characterNameText.text));
            Assert.Equal("2", Rows()[2].characterLevelText.text);

            // Clicking a row sends a select request with that row's id; Account's handler moves
            // the selection, so the reply leaves only the third toggle on.
            Host.Click(Rows()[2].gameObject);
            Frames(2);
            Assert.Equal("id-Bo", Servers.SelectCharacter.Received.Last().Parameters[152]);
            Assert.Equal(new[] { false, false, true }, Rows().Select(r => r.selectionToggle.isOn));
            // Besides the toggles, the selection is recorded on SelectCharacterGame under the
            // chosen character's name.
            Assert.Equal("Bo", Mmo.Games.SelectCharacterGame.characterName);

            Host.Click(View<SelectCharacterView>(CanvasPanelType.SelectCharacterView).playButton.gameObject);
            // Play leaves the screen; the test ends once the engine's game strategy reaches the
            // connected state.
            Until(() => MmoEngine.Get.NebulaGame.CurrentStrategy == GameState.NebulaGameConnected);
        }

        /// <summary>
        /// Joins the first Text under each component with "|", giving e.g. "Create|Delete|Play"; a
        /// component with no Text below it would throw.
        /// </summary>
        private static string Labels(params Component[] buttons) => string.Join("|", buttons.Select(b => b.GetComponentInChildren<Text>().text));

        /// <summary>The login panel's fields are captioned, its and the character screen's buttons labelled in the layout and in the stored language (what the settings' switch stores).</summary>
        [Theory]
        [InlineData(false, "en", "Login|Password|Log in|Register|Recover", "Create|Delete|Play")]
        [InlineData(true, "en", "Login|Password|Log in|Register|Recover", "Create|Delete|Play")]
        [InlineData(true, "ru", "Логин|Пароль|Войти|Регистрация|Восстановить", "Создать|Удалить|Играть")]
        public void TheLoginPanelsAndTheCharacterScreensButtonsAreLabelled(bool portrait, string language, string loginLabels, string screenLabels)
        {
            // The language is stored before Play, because the labels are checked as the panels are
            // first built.
            PlayerPrefs.SetString(Nebula.Unity.UserSettings.kLanguage, language);
            LoginView login = Play(portrait);
            // The two captions are looked up by child name, so a renamed LoginLabel or
            // PasswordLabel makes Find return null and this line throw.
            Assert.Equal(loginLabels, Labels(login.transform.Find("LoginLabel"), login.transform.Find("PasswordLabel"), login.loginButton, login.registerButton, login.restoreButton));
            var screen = CharacterScreen(login);
            Assert.Equal(screenLabels, Labels(screen.createButton, screen.deleteButton, screen.playButton));
        }

        /// <summary>Goes from the character screen through race and workshop to the name panel.</summary>
        private static InputCharacterNameView CreateSteps(int race, int workshop)
        {
            // Race and workshop are indexes into the views' button and toggle arrays, not enum
            // values; one frame after each click lets the next panel appear before it is looked
            // up.
            Host.Click(View<SelectCharacterView>(CanvasPanelType.SelectCharacterView).createButton.gameObject);
            Frames(1);
            Host.Click(View<SelectRaceView>(CanvasPanelType.SelectRaceView).raceButtons[race].gameObject);
            Frames(1);
            var workshops = View<SelectWorkshopView>(CanvasPanelType.SelectWorkshopView);
            Host.Click(workshops.workshopToggles[workshop].gameObject);
            Host.Click(workshops.nextButton.gameObject);
            // No frame is waited after Next; callers fill the name field and click straight away.
            return View<InputCharacterNameView>(CanvasPanelType.InputCharacterName);
        }

        [Fact]
        public void CreatingGoesThroughRaceWorkshopAndNameAndTheNewCharacterAppears()
        {
            // With no Account call the server's default reply lists no characters, so the screen
            // starts empty.
            CharacterScreen(Play());
            Frames(2);
            Assert.Empty(Rows());
            Host.Click(View<SelectCharacterView>(CanvasPanelType.SelectCharacterView).createButton.gameObject);
            Frames(1);
            // The preview ship model is hidden while a character is being created and shown again
            // once the new character is listed.
            Assert.False(SelectCharacterShip.mModel.activeSelf);
            // Race button 1 is Borguzands here, as the race byte in the create request below
            // confirms.
            Host.Click(View<SelectRaceView>(CanvasPanelType.SelectRaceView).raceButtons[1].gameObject);
            Frames(1);
            var workshops = View<SelectWorkshopView>(CanvasPanelType.SelectWorkshopView);
            // Inactive toggles are filtered out, so this checks which workshops are offered for
            // the chosen race and in what order.
            Assert.Equal(new[] { "Lightning Master", "Ground Engineer", "Ethernet Engineer" },
                workshops.workshopToggles.Where(t => t.gameObject.activeSelf).Select(t => t.GetComponentInChildren<Text>().text));
            Host.Click(workshops.workshopToggles[1].gameObject);
            // Ground Engineer's stat bars: hp filled to 0.8 and damage to 0.45, compared to three
            // decimals.
            Assert.Equal(0.8f, workshops.statView.hpProgress.fillAmount, 3);
            Assert.Equal(0.45f, workshops.statView.damageProgress.fillAmount, 3);
            Host.Click(workshops.nextButton.gameObject);
            var name = View<InputCharacterNameView>(CanvasPanelType.InputCharacterName);

            // The request count so far, so the search below only looks at requests sent after this
            // point.
            int sent = Servers.SelectCharacter.Received.Count;
            Host.Click(name.createButton.gameObject);
            // An empty name is refused on the panel; the Single below proves no create request
            // went out for this click.
            Assert.Equal("Enter a name", name.errorText.text);
            name.nameInputField.text = "Ara";
            Host.Click(name.createButton.gameObject);
            // The wait panel is up as soon as the request is sent, before any reply.
            Assert.True(MainCanvas.Get.Exists(CanvasPanelType.WaitView));
            var create = Servers.SelectCharacter.Received.Skip(sent).Single(r => r.OperationCode == (byte)SelectCharacterOperationCode.CreateCharacter);
            // Parameters 154 to 157 carry race, workshop, name and 1; they are compared as boxed
            // objects, so their types must match as well as their values.
            Assert.Equal(new object[] { (byte)Race.Borguzands, (byte)Workshop.B_GroundEngineer, "Ara", 1 }, new[] { create.Parameters[154], create.Parameters[155], create.Parameters[156], create.Parameters[157] });
            // After the reply the name and workshop panels close, the ship shows again and the new
            // character is the only row.
            Frames(3);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.InputCharacterName));
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.SelectWorkshopView));
            Assert.True(SelectCharacterShip.mModel.activeSelf);
            Assert.Equal("Ara", Rows().Single().characterNameText.text);

            // A second creation with the same name, through the first race and first workshop.
            name = CreateSteps(0, 0);
            name.nameInputField.text = "Ara";
            // Console output is captured so the refusal can also be checked to log no exception.
            string log = DeveloperComponentsTests.Logged(() => { Host.Click(name.createButton.gameObject); Frames(3); });
            Assert.Equal("The name Ara is taken", name.errorText.text);
            Assert.DoesNotContain("Exception", log);
            // After a refusal the name panel stays open for another try and the wait panel is
            // gone.
            Assert.True(MainCanvas.Get.Exists(CanvasPanelType.InputCharacterName));
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.WaitView));
        }

        [Fact]
        public void DeletingAsksThenSendsTheMarkedCharacterAndShowsTheRest()
        {
            LoginView login = Play();
            Account("id-Bo", Character("Ara", Race.Humans, Workshop.H_Star, 0), Character("Bo", Race.Borguzands, Workshop.B_EthernetEng, 0));
            var screen = CharacterScreen(login);
            Until(() => Rows().Length == 2);
            // Delete acts on the selected character, Bo (from Account's selected id), not on the
            // first row.
            Host.Click(screen.deleteButton.gameObject);
            var box = View<MessageBoxView>(CanvasPanelType.MessageBox);
            Assert.Equal("Delete Bo?", box.contentText.text);
            // Nothing is sent while the box is only shown.
            Assert.DoesNotContain(Servers.SelectCharacter.Received, r => r.OperationCode == (byte)SelectCharacterOperationCode.DeleteCharacter);
            Host.Click(box.okButton.gameObject);
            Frames(2);
            // The delete request carries the id under the same key as select; Account's handler
            // removes it, so the reply lists only Ara.
            Assert.Equal("id-Bo", Servers.SelectCharacter.Received.Last(r => r.OperationCode == (byte)SelectCharacterOperationCode.DeleteCharacter).Parameters[152]);
            Assert.Equal(new[] { "Ara" }, Rows().Select(r => r.characterNameText.text));
        }

        /// <summary>A race the server sends as a byte reaches the same race's branch under each family of spellings.</summary>
        [Theory]
        [InlineData(0, "H", "WP0001_NAME")]
        [InlineData(1, "B", "WP0008_NAME")]
        [InlineData(2, "C", "WP0012_NAME")]
        [InlineData(4, "", "")]
        public void ARaceSentAsAByteReachesItsBranchInEachSpelling(byte sent, string letter, string weapon)
        {
            // GetEnum reads the boxed byte back as a Race; each row's expected keys are then built
            // from its letter, so "H" expects "H000000FF", and the row with empty strings expects
            // the bare "000000FF" and an empty weapon key.
            var race = new Hashtable { { "race", sent } }.GetEnum<Race>("race");
            var strings = new StringCache();
            // The skill id 0xFF is what makes the expected description key end in 000000FF.
            var skill = new ResSkillData(new sXElement(XElement.Parse("<skill id=\"0xFF\"/>")));
            Assert.Equal(strings.Get(letter + "000000FF"), strings.skillDescriptionResolver.Resolve(race, skill));
            // The weapon name is the unknown prefix, a space, then the race's weapon name string.
            Assert.Equal(strings.Get("prefix_unknown") + " " + strings.Get(weapon), strings.inventoryItemNameResolver.PvpStoreWeaponName(race));
        }
    }
}
