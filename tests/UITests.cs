/*
 * Checks the game's UI pieces after Boot has started the game: number buttons, the results header,
 * the shop screen, UIBase button states and transitions, the back-key quit dialog, dialog text and
 * UIEffect. Shop tests build the screen by hand with MakeShop. Fill then adds items through ShopUI
 * and spaces them 300 apart, so each scroll position maps to a known item. Assertions often come
 * after Step, so that per-frame logic such as snapping or object removal has run first.
 */
using Disney.LaunchPadFramework;
using Disney.MobileNetwork;
using UnityEngine;
using UnityEngine.UI;
using VelreNor.TheGoodDinosaur;
using Xunit;

namespace Tests
{
    public class UITests : GameTest
    {
        /// <summary>
        /// Serves only as a transition target, so the UIBase test can count how often
        /// FireTransition dispatches it.
        /// </summary>
        public class ToResultsEvent : BaseEvent { }

        /// <summary>
        /// Passing false to SetParent keeps the child's local values, so each new object sits at
        /// its parent's origin.
        /// </summary>
        private static GameObject Obj(Transform _parent, string _name)
        {
            var go = new GameObject(_name);
            go.transform.SetParent(_parent, false);
            return go;
        }

        /// <summary>
        /// The shop screen as its scene makes it (inspector fields set before Awake), items 300 apart.
        /// </summary>
        private static ShopUI MakeShop(ShopData _selected, params ShopData[] _items)
        {
            // The root starts inactive so that ShopUI's Awake waits until every inspector field
            // below is set; activating the root afterwards triggers it.
            var root = new GameObject("ShopScreen");
            root.SetActive(false);
            var scroll = Obj(root.transform, "Scroll").AddComponent<ScrollRect>();
            scroll.content = Obj(scroll.transform, "Content").AddComponent<RectTransform>();
            // Center and its Zoomer child get no field here; tests later read ui.CenterPointZoomer
            // to see which item's art is shown there.
            Obj(Obj(scroll.transform, "Center").AddComponent<RectTransform>(), "Zoomer");
            var ui = root.AddComponent<ShopUI>();
            ui.TxtTitle = Obj(root.transform, "Title").AddComponent<Text>();
            ui.BtnPlay = Obj(root.transform, "Play");
            ui.Unlock = Obj(root.transform, "Unlock");
            ui.TxtUnlockProgress = Obj(Obj(root.transform, "Cost").transform, "Progress").AddComponent<Text>();
            ui.ProgressBar = Obj(root.transform, "Bar");
            ui.ImgFill = Obj(ui.ProgressBar.transform, "Fill").AddComponent<Image>();
            ui.TxtBerryAmount = Obj(root.transform, "Berries").AddComponent<Text>();
            root.SetActive(true);
            root.AddComponent<OutOfGameShop>().ShopUI = ui;
            // One frame lets start-up callbacks run before any items are added.
            Step(1f / 60f);
            Fill(ui, _selected, _items);
            return ui;
        }

        private static void Fill(ShopUI _ui, ShopData _selected, params ShopData[] _items)
        {
            // Clearing first means Fill also works on a shop that already holds items.
            _ui.ClearShop();
            foreach (var data in _items)
            {
                _ui.AddShopItem(data, data == _selected);
            }
            // Slots are placed by hand at x = 0, 300, 600 and so on. With two items, content
            // positions 0 and -300 centre the first and the second item.
            for (int i = 0; i < Content(_ui).childCount; i++)
            {
                Content(_ui).GetChild(i).localPosition = new Vector3(300 * i, 0, 0);
            }
            // Called after the positions are set, so the layout pass sees the 300-unit spacing.
            _ui.SetLayoutHorizontal();
        }

        private static RectTransform Content(ShopUI _ui)
        {
            return _ui.GetComponentInChildren<ScrollRect>().content;
        }

        /// <summary>
        /// The name matches the suffix of the unlock key the shop test saves. Title is a text tag:
        /// SHOP_ARLO is expected to show as Arlo, while FREE_ITEM appears unchanged.
        /// </summary>
        private static ShopData Data(string _name, string _title, int _cost)
        {
            var data = ScriptableObject.CreateInstance<ShopData>();
            data.name = _name;
            data.Title = _title;
            data.Cost = _cost;
            return data;
        }

        [Fact]
        public void NumberButtonClickReportsItsNumber()
        {
            Boot();
            // The test relies on a Button being present once NumberButton is added, since it
            // clicks that Button directly.
            var button = new GameObject("Seven").AddComponent<NumberButton>();
            button.Number = 7;
            // Starting at -1 shows whether the listener ran at all.
            int got = -1;
            button.AddListener(n => got = n);
            button.GetComponent<Button>().onClick.Invoke();
            Assert.Equal(7, got);
        }

        [Fact]
        public void ResultsHeaderShowsStoryOutcomeOrResults()
        {
            Boot();
            var header = new GameObject("Header").AddComponent<ResultsHeader>();
            var text = header.GetComponent<Text>();
            var story = Service.Get<StoryModeManager>();
            // The header depends on the generator and on LastTime. With STORY, 12.5 gives LEVEL
            // COMPLETE; any other generator gives RESULTS.
            GameController.LevelGenerator = LevelGeneratorEnum.STORY;
            story.LastTime = 12.5f;
            header.Refresh();
            Assert.Equal("LEVEL COMPLETE", text.text);
            // No time left at all counts as failed.
            story.LastTime = 0f;
            header.Refresh();
            Assert.Equal("LEVEL FAILED", text.text);
            GameController.LevelGenerator = LevelGeneratorEnum.BONANZA;
            header.Refresh();
            Assert.Equal("RESULTS", text.text);
        }

        [Fact]
        public void ShopSelectsTheCenteredItemAndPlaysIt()
        {
            Boot();
            // Both values are saved before the shop is built, so its first refresh reads them;
            // 1234 berries display as 1,234.
            EncryptedPlayerPrefs.SetInt(StoryModeManager.PREFS_ENDLESS_UNLOCKED_KEY, 1);
            EncryptedPlayerPrefs.SetInt(ConsumableManager.PREFS_QUANTITY_KEY + "BERRY", 1234);
            var arlo = Data("CharacterArlo", "SHOP_ARLO", 5000);
            // With no selection, the content stays at 0 and the first, free item is the centred
            // one.
            var ui = MakeShop(null, Data("CharacterNone", "FREE_ITEM", 0), arlo);
            var content = Content(ui);
            Assert.Equal("1,234", ui.TxtBerryAmount.text);
            // The free item's slot has no art child, while Arlo's art clone is moved into the
            // zoomer once Arlo is selected.
            Assert.Equal(0, content.GetChild(0).childCount);
            Assert.Equal("FREE_ITEM", ui.TxtTitle.text);
            Assert.True(ui.BtnPlay.activeSelf);

            // Dragged past the last item: it is selected, and pulled back only once the drag ends.
            ui.StartDrag();
            content.anchoredPosition = new Vector2(-400, 0);
            Step(1f / 60f);
            Assert.Equal(-400f, content.anchoredPosition.x);
            Assert.Equal("Arlo", ui.TxtTitle.text);
            Assert.Equal("ShopArlo(Clone)", ui.CenterPointZoomer.GetChild(0).name);
            Assert.False(ui.BtnPlay.activeSelf);
            Assert.True(ui.ProgressBar.activeSelf);
            // Progress reads berries over cost: 1234/5000, a fill of about 0.2468.
            Assert.Equal("1234/5000", ui.TxtUnlockProgress.text);
            Assert.Equal(1234f / 5000f, ui.ImgFill.fillAmount, 4);
            ui.EndDrag();
            // Sixty frames after EndDrag let the content settle on -300, the second item's
            // position.
            Step(1f);
            Assert.Equal(-300f, content.anchoredPosition.x, 1);

            // Saving the unlock alone is not enough; OnItemUnlocked makes the screen read it
            // again, so play shows and the bar hides.
            EncryptedPlayerPrefs.SetInt(OutOfGameShop.PREFS_UNLOCKED_KEY + "CharacterArlo", 1);
            ui.OnItemUnlocked();
            Assert.True(ui.BtnPlay.activeSelf);
            Assert.False(ui.ProgressBar.activeSelf);

            // Set to STORY so the test can show that playing switches the generator to ENDLESS.
            GameController.LevelGenerator = LevelGeneratorEnum.STORY;
            ui.OnPlayClicked();
            Assert.Same(arlo, ui.GetComponent<OutOfGameShop>().ChosenItem);
            Assert.Equal(LevelGeneratorEnum.ENDLESS, GameController.LevelGenerator);
            Assert.False(ui.gameObject.activeSelf);
            // AudioManager.Played records the clip paths played, and the last one must be the
            // click.
            Assert.Equal("UI/BtnClick", AudioManager.Played[AudioManager.Played.Count - 1]);

            // The children are counted after a frame because removed objects are gone only once
            // that frame has run.
            ui.ClearShop();
            Step(1f / 60f);
            Assert.Equal(0, content.childCount);
            Assert.Equal(0, ui.CenterPointZoomer.childCount);
        }

        [Fact]
        public void ShopJumpsToTheAddedSelectionHidesPlayUntilEndlessAndGoesBack()
        {
            Boot();
            var arlo = Data("CharacterArlo", "SHOP_ARLO", 10);
            // Preselecting Arlo makes the shop jump straight to -300 while it is being built.
            var ui = MakeShop(arlo, Data("CharacterNone", "FREE_ITEM", 0), arlo);
            var content = Content(ui);
            Assert.Equal(-300f, content.anchoredPosition.x);
            Assert.Equal("ShopArlo(Clone)", ui.CenterPointZoomer.GetChild(0).name);

            // Scrolled before the first item: it is selected and pulled back; Arlo's art goes home.
            content.anchoredPosition = new Vector2(100, 0);
            // No drag was started, so the pull-back happens during these 60 frames.
            Step(1f);
            Assert.Equal(0f, content.anchoredPosition.x, 1);
            // Arlo's art goes back into its own slot, child 1 of the content.
            Assert.Equal("ShopArlo(Clone)", content.GetChild(1).GetChild(0).name);
            // Endless still locked: even a free item hides play and shows the unlock panel.
            Assert.Equal("FREE_ITEM", ui.TxtTitle.text);
            Assert.False(ui.BtnPlay.activeSelf);
            Assert.True(ui.Unlock.activeSelf);
            Assert.False(ui.ProgressBar.activeSelf);

            // On the shop, Escape closes the screen, while a bare UIBase opens the quit dialog
            // instead.
            Input.SetKeyUp(KeyCode.Escape);
            Step(1f / 60f);
            Assert.False(ui.gameObject.activeSelf);
            Assert.False(DialogManager.Instance.DialogShown);
        }

        [Fact]
        public void UIBaseDisablesRestoresAndFiresTransitions()
        {
            Boot();
            var screen = new GameObject("Screen").AddComponent<UIBase>();
            var on = Obj(screen.transform, "On").AddComponent<Button>();
            var off = Obj(screen.transform, "Off").AddComponent<Button>();
            // Off starts non-interactable, to show that RestoreState brings back each earlier
            // state and not just true.
            off.interactable = false;
            var hidden = Obj(screen.transform, "Hidden").AddComponent<Button>();
            // The inactive button stays interactable after Disable, so only active buttons are
            // switched off.
            hidden.gameObject.SetActive(false);
            int fired = 0;
            // The listener returns false and only counts the dispatches.
            Service.Get<EventDispatcher>().AddListener<ToResultsEvent>(e => { fired++; return false; });

            screen.Disable();
            Assert.False(on.interactable);
            Assert.True(hidden.interactable);
            screen.RestoreState();
            Assert.True(on.interactable);
            Assert.False(off.interactable);

            // Passing false dispatches without disabling the buttons; the default call also
            // disables them.
            screen.FireTransition<ToResultsEvent>(false);
            Assert.Equal(1, fired);
            Assert.True(on.interactable);
            screen.FireTransition<ToResultsEvent>();
            Assert.Equal(2, fired);
            Assert.False(on.interactable);
        }

        [Fact]
        public void BackKeyOpensOneQuitDialogAndConfirmQuits()
        {
            Boot();
            // A bare UIBase in the scene is enough for Escape to open the quit dialog.
            new GameObject("Screen").AddComponent<UIBase>();
            Input.SetKeyUp(KeyCode.Escape);
            Step(1f / 60f);
            var dialogs = DialogManager.Instance.transform;
            Assert.True(DialogManager.Instance.DialogShown);
            Assert.Equal("Quit", dialogs.GetChild(0).FindChild("Title").GetComponent<Text>().text);

            // A second back press while the dialog shows opens no second one.
            Input.SetKeyUp(KeyCode.Escape);
            Step(1f / 60f);
            Assert.Equal(1, dialogs.childCount);
            // Confirming requests the quit and closes the dialog.
            dialogs.GetChild(0).FindChild("Confirm").GetComponent<Button>().onClick.Invoke();
            Assert.True(Application.QuitRequested);
            // The dialog reports closed at once, but its object leaves only after the next frame.
            Assert.False(DialogManager.Instance.DialogShown);
            Step(1f / 60f);
            Assert.Equal(0, dialogs.childCount);
        }

        [Fact]
        public void DialogFillsReplacementsAndCancelClosesWithoutConfirming()
        {
            Boot();
            bool confirmed = false;
            // Replacements fill the placeholder in the message, giving "Could not sign in to
            // Platform X." ConfirmAction must not run on cancel.
            DialogManager.Instance.DisplayDialog(new DialogConfig()
            {
                TitleTag = "DIALOG_ERROR_TITLE",
                MessageTag = "DIALOG_AUTH_FAILED_BODY",
                Replacements = new[] { "Platform X" },
                ConfirmAction = () => confirmed = true
            });
            var dialog = DialogManager.Instance.transform.GetChild(0);
            Assert.Equal("Error", dialog.FindChild("Title").GetComponent<Text>().text);
            Assert.Equal("Could not sign in to Platform X.", dialog.FindChild("Message").GetComponent<Text>().text);
            dialog.FindChild("Cancel").GetComponent<Button>().onClick.Invoke();
            Assert.False(confirmed);
            Assert.False(DialogManager.Instance.DialogShown);
        }

        [Fact]
        public void UIEffectShowsAndHides()
        {
            Boot();
            var effect = new GameObject("Effect").AddComponent<UIEffect>();
            // EffectUpdate(false) deactivates the object, and true activates it again.
            effect.EffectUpdate(false);
            Assert.False(effect.gameObject.activeSelf);
            effect.EffectUpdate(true);
            Assert.True(effect.gameObject.activeSelf);
        }
    }
}
