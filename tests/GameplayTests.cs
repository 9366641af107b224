/*
 * Builds small levels out of GameplayObject and InventoryObject components, stores operation lists
 * in them by field name and clicks them with OnClick messages. The tests check how a click runs
 * its actions, how selection and exchange work, how group actions reach every member, how items
 * move into and out of inventory cells, and how the mentor panel shows and hides. Act makes an
 * action with its fields, Op pairs it with an event and an optional held item or holder, Ops
 * stores the list on a target, and Click then triggers it. Items are made before Shelf is called,
 * so the Inventory it builds can pick them up.
 */
using System.Collections.Generic;
using System.Linq;
using EscapeEngine;
using EscapeEngine.Math;
using EscapeEngine.UILogic;
using UnityEngine;
using Xunit;

public class GameplayTests : TestWorld
{
    private static GameplayObject Obj(string name, GameObject parent = null)
    {
        return Go(name, parent).AddComponent<GameplayObject>();
    }

    /// <summary>An action component with its inspector fields given as name, value pairs.</summary>
    private static GameplayAction Act<T>(params object[] fields) where T : GameplayAction
    {
        T action = Go(typeof(T).Name).AddComponent<T>();
        // Fields are read two at a time, so the list must have an even length; an odd count makes
        // fields[i + 1] throw IndexOutOfRangeException.
        for (int i = 0; i < fields.Length; i += 2)
        {
            Set(action, (string)fields[i], fields[i + 1]);
        }
        return action;
    }

    private static GameplayOperation Op(GameplayEvent gameEvent, GameplayAction action, bool once = false, InventoryObject item = null, GameplayObject holder = null)
    {
        // Builds one event-to-action operation. once sets IsOnlyOnce, and item and holder name the
        // held inventory or gameplay object the operation expects.
        return new GameplayOperation { GameEvent = gameEvent, GameAction = action, IsOnlyOnce = once, HoldingInventoryObject = item, HoldingGameplayObject = holder };
    }

    private static void Ops(InteractiveObject target, params GameplayOperation[] operations)
    {
        // Replaces the target's private operationsList with a new list in the given order, which
        // is the order a click runs them in.
        Set(target, "operationsList", new List<GameplayOperation>(operations));
    }

    /// <summary>The add-to-inventory action, on the object that is tapped to pick the item up.</summary>
    private static GameplayAction PickUp(GameplayObject tapped, InventoryObject item)
    {
        // Unlike Act, this puts the action on the tapped object itself rather than on an object of
        // its own.
        AddToInventoryAction action = tapped.gameObject.AddComponent<AddToInventoryAction>();
        action.ActionObject = item;
        return action;
    }

    private static void Click(Component target)
    {
        // SendMessage reaches every component on the target's object, and the handlers run at
        // once, without a frame step.
        target.gameObject.SendMessage("OnClick");
    }

    private static InventoryObject Item(string name, bool flies = false)
    {
        InventoryObject item = Go(name).AddComponent<InventoryObject>();
        // Only items given a MoveHelper fly to their cell; the tests use the others to check
        // placement without the flight.
        if (flies)
        {
            item.gameObject.AddComponent<MoveHelper>();
        }
        // Items start hidden, so only a pickup or AddObject makes them visible.
        item.HideObject();
        return item;
    }

    /// <summary>The level's inventory: the Inventory (it finds the items placed before it), the cell column and its manager.</summary>
    private static List<UICellItemController> Shelf(GameObject fullMentor = null)
    {
        // The Inventory is built inactive so its full-inventory mentor is set before it wakes.
        GameObject inventory = Go("Inventory", null, false);
        Set(inventory.AddComponent<Inventory>(), "fullInventoryMentor", fullMentor);
        inventory.SetActive(true);

        GameObject cell = Go("Cell");
        // The cell object is registered under the name Cell so cellPrefab can refer to it. It
        // carries a collider for clicks and a sprite that shows its state.
        Host.RegisterPrefab("Cell", cell);
        cell.AddComponent<BoxCollider>();
        Set(cell.AddComponent<UICellItemController>(), "cellSprite", cell.AddComponent<UISprite>());

        GameObject column = Go("Cells", null, false);
        InventoryCellBuilder builder = column.AddComponent<InventoryCellBuilder>();
        Set(builder, "backgroundPanel", Go("Background", column).AddComponent<UISprite>());
        Set(builder, "topCaption", Go("Caption", column).AddComponent<UILabel>());
        Set(builder, "cellPrefab", cell);
        InventoryObjectsManager manager = column.AddComponent<InventoryObjectsManager>();
        // The manager gets the Inventory singleton and the builder before activation. One frame
        // then lets the cells be built, and their list is read from the private cellList.
        Set(manager, "_inventory", Inventory.Instance);
        Set(manager, "_cellBuilder", builder);
        column.SetActive(true);
        Host.Frame();
        return Get<List<UICellItemController>>(manager, "cellList");
    }

    [Fact]
    public void AClickRunsTheObjectsOperationsInOrderOnTheLevelObjects()
    {
        GameObject room = Go("Room");
        GameplayObject chest = Obj("Chest", room), key = Obj("Key", room), box = Obj("Box", room);
        GameplayObject door = Obj("Door", room), clock = Obj("Clock", room), lamp = Obj("Lamp", room);
        key.HideObject();
        key.DeactivateObject();
        ParticleSystem sparks = lamp.gameObject.AddComponent<ParticleSystem>();
        sparks.Play();
        AnimationClip tick = new AnimationClip { name = "Tick" };
        // One click runs all ten operations in list order. The last, on AnyClick, deactivates the
        // chest itself.
        Ops(chest,
            Op(GameplayEvent.LeftClick, Act<ShowAndActivateAction>("ActionObject", key)),
            Op(GameplayEvent.LeftClick, Act<ChangeGameplayObjectPositionToAction>("ActionObject", box, "Position", new Vector2i(10, 20))),
            Op(GameplayEvent.LeftClick, Act<ChangeGameplayObjectPositionByAction>("ActionObject", box, "Position", new Vector2i(1, 1))),
            Op(GameplayEvent.LeftClick, Act<ChangeGameplayObjectRotationByAction>("ActionObject", box, "RotationDegrees", -90)),
            Op(GameplayEvent.LeftClick, Act<HideParticle>("ActionObject", lamp)),
            Op(GameplayEvent.LeftClick, Act<ChangeGameplayObjectColorAction>("ActionObject", lamp, "Colour", Color.red)),
            Op(GameplayEvent.LeftClick, Act<PlayAnimationAction>("ActionObject", clock, "AnimationClip", tick)),
            Op(GameplayEvent.LeftClick, Act<PlaySoundAction>("audioName", "Tap the screen")),
            Op(GameplayEvent.LeftClick, Act<RemoveAction>("ActionObject", door)),
            Op(GameplayEvent.AnyClick, Act<DeactivateInteractiveObjectAction>("ActionObject", chest)));

        Click(chest);

        Assert.True(key.IsVisible && key.IsActive);
        // The box moves to (10, 20) and then by (1, 1), giving (11, 21) in both Position and
        // localPosition. A turn of -90 is stored as 270.
        Assert.Equal(new Vector2i(11, 21), box.Position);
        Assert.Equal(new Vector3(11f, 21f, 0f), box.transform.localPosition);
        Assert.Equal(270, box.Rotation);
        Assert.Equal(Quaternion.Euler(0f, 0f, -90f) * Vector3.right, box.transform.rotation * Vector3.right);
        Assert.False(sparks.isPlaying || sparks.enableEmission);
        Assert.Equal(Color.red, lamp.WidgetComponent.color);
        // PlayAnimationAction leaves an Animation component on the clock playing the Tick clip.
        Animation animation = clock.GetComponent<Animation>();
        Assert.True(animation.isPlaying && animation.clip == tick);
        Assert.Contains(Object.FindObjectsOfType<AudioSource>(), s => s.isPlaying && s.clip.name == "Tap the screen");
        // Unity's overloaded == shows the door's object has been destroyed.
        Assert.True(door == null);
        Assert.False(chest.IsActive);

        // A second click does nothing because the chest is now inactive, so the rotation stays
        // 270.
        Click(chest);
        Assert.Equal(270, box.Rotation);
    }

    [Fact]
    public void AClickStopsAtAFailingActionAndRemovesOnlyTheOneShotOperationsBeforeIt()
    {
        GameplayObject lever = Obj("Lever"), wheel = Obj("Wheel"), torch = Obj("Torch");
        GameplayAction Turn(int degrees) => Act<ChangeGameplayObjectRotationByAction>("ActionObject", wheel, "RotationDegrees", degrees);
        // HideParticle fails while the torch has no ParticleSystem, and the click stops at that
        // action. The 1000 turn never runs because no gameplay object is held.
        Ops(lever,
            Op(GameplayEvent.LeftClick, Turn(1), once: true),
            Op(GameplayEvent.AnyClick, Turn(10)),
            Op(GameplayEvent.ClickWithGameplayObject, Turn(1000)),
            Op(GameplayEvent.LeftClick, Act<HideParticle>("ActionObject", torch), once: true),
            Op(GameplayEvent.LeftClick, Turn(100), once: true));

        // On the first click 1 plus 10 gives 11, then HideParticle fails. Only the one-shot that
        // already ran is removed, leaving four operations. The second click adds just 10 for 21,
        // since the still-failing HideParticle blocks the 100.
        Click(lever);
        Assert.Equal(11, wheel.Rotation);
        Assert.Equal(4, lever.OperationsList.Length);
        Click(lever);
        Assert.Equal(21, wheel.Rotation);

        // With a ParticleSystem added, the click gives 21 + 10 + 100 = 131 and drops both
        // remaining one-shots, leaving only the AnyClick and ClickWithGameplayObject operations.
        torch.gameObject.AddComponent<ParticleSystem>();
        Click(lever);
        Assert.Equal(131, wheel.Rotation);
        Assert.Equal(new[] { GameplayEvent.AnyClick, GameplayEvent.ClickWithGameplayObject }, lever.OperationsList.Select(o => o.GameEvent));
    }

    [Fact]
    public void ASelectedObjectIsExchangedWithAClickedObjectThatTakesAnyOrThatHolderElseTheSelectionMoves()
    {
        GameObject puzzle = Go("Puzzle");
        // Tile A is built inactive so its outline child is in place before its GameplayObject is
        // added and activated.
        GameObject tile = Go("A", puzzle, false);
        UISprite outline = Go("Outline", tile).AddComponent<UISprite>();
        outline.gameObject.AddComponent<OutlineBackground>();
        outline.enabled = false;
        GameplayObject a = tile.AddComponent<GameplayObject>();
        tile.SetActive(true);
        GameplayObject b = Obj("B", puzzle), c = Obj("C", puzzle);
        a.Position = new Vector2i(10, 0);
        b.Position = new Vector2i(20, 0);
        c.Position = new Vector2i(30, 0);
        GameplayAction exchange = Act<ExchangePosition>();
        // Clicking B exchanges it with any held object; C only takes A as holder.
        Ops(b, Op(GameplayEvent.ClickWithGameplayObject, exchange));
        Ops(c, Op(GameplayEvent.ClickWithGameplayObject, exchange, holder: a));
        int moves = 0;
        a.PositionChanged += (sender, e) => moves++;

        // Selecting A shows its outline. Clicking B swaps the two to 20 and 10 and clears both
        // selections and the outline.
        a.IsSelected = true;
        Assert.True(outline.enabled);
        Click(b);
        Assert.Equal(new Vector2i(20, 0), a.Position);
        Assert.Equal(new Vector2i(10, 0), b.Position);
        Assert.False(a.IsSelected || b.IsSelected || outline.enabled);

        // With B held, C refuses the exchange because it takes only A, so the selection moves to
        // C. Clicking A moves the selection again, and clicking C then swaps A to 30 and C to 20.
        // A's PositionChanged fired twice, once per exchange.
        b.IsSelected = true;
        Click(c);
        Assert.Equal(new Vector2i(30, 0), c.Position);
        Assert.True(c.IsSelected && !b.IsSelected);
        Click(a);
        Assert.True(a.IsSelected && !c.IsSelected);
        Click(c);
        Assert.Equal(new Vector2i(30, 0), a.Position);
        Assert.Equal(new Vector2i(20, 0), c.Position);
        Assert.Equal(2, moves);
    }

    [Fact]
    public void GroupActionsActOnEveryMemberOfTheNamedGroup()
    {
        GameplayObject button = Obj("Button");
        GameplayObject[] lamps = { Obj("Lamp1"), Obj("Lamp2") }, bars = { Obj("Bar1"), Obj("Bar2") };
        GroupManager groups = Go("Groups").AddComponent<GroupManager>();
        // Each group action gets IsGroupAction, GroupName and the manager ahead of its own fields,
        // so its target comes from the named group rather than from ActionObject.
        Set(groups, "groups", new List<Group> { new Group { Name = "Lamps", Members = lamps.ToList() }, new Group { Name = "Bars", Members = bars.ToList() } });
        GameplayAction ForGroup<T>(string name, params object[] fields) where T : GameplayAction =>
            Act<T>(new object[] { "IsGroupAction", true, "GroupName", name, "LevelGroupManager", groups }.Concat(fields).ToArray());
        Ops(button,
            Op(GameplayEvent.LeftClick, ForGroup<HideAndDeactivateAction>("Lamps")),
            Op(GameplayEvent.LeftClick, ForGroup<ShowAction>("Lamps")),
            Op(GameplayEvent.LeftClick, ForGroup<ChangeGameplayObjectRotationToAction>("Lamps", "RotationDegrees", 45)),
            Op(GameplayEvent.LeftClick, ForGroup<RemoveAction>("Bars")));

        // Hide-and-deactivate, then show, then rotate leaves both lamps visible but still inactive
        // at 45; the show does not reactivate them. Both bars are destroyed.
        Click(button);

        Assert.All(lamps, lamp => Assert.True(lamp.IsVisible && !lamp.IsActive && lamp.Rotation == 45));
        Assert.All(bars, bar => Assert.True(bar == null));
    }

    [Fact]
    public void AnAddedItemFliesIntoTheFirstFreeCellAndOpensTheDoorItIsUsedOn()
    {
        // The key flies. The chest sits at (200, 100, 0), so the start point of the flight can be
        // checked.
        InventoryObject key = Item("Key", true);
        GameplayObject chest = Obj("Chest"), door = Obj("Door"), openDoor = Obj("OpenDoor");
        chest.transform.position = new Vector3(200f, 100f, 0f);
        openDoor.HideObject();
        List<UICellItemController> cells = Shelf();
        // Both door operations need the key held: one shows the open door, the other destroys the
        // key.
        Ops(door,
            Op(GameplayEvent.ClickWithInventoryObject, Act<ShowAction>("ActionObject", openDoor), item: key),
            Op(GameplayEvent.ClickWithInventoryObject, Act<RemoveAction>("ActionObject", key), item: key));
        Ops(chest, Op(GameplayEvent.LeftClick, PickUp(chest, key)), Op(GameplayEvent.LeftClick, Act<HideAction>("ActionObject", chest)));

        // The pickup shows the key at the chest's position, hides the chest and locks cell 0 while
        // the key flies. After two 0.3 steps the key sits on the cell and the cell is full.
        Click(chest);
        Assert.True(key.IsVisible && key.IsActive && !chest.IsVisible);
        Assert.Equal(UICellItemController.CellVisualState.cell_lock, cells[0].GetCellState());
        Assert.Equal(chest.transform.position, key.transform.position);
        Host.Frame(0.3f);
        Host.Frame(0.3f);
        Assert.Equal(cells[0].transform.position, key.transform.position);
        Assert.Equal(UICellItemController.CellVisualState.cell_full, cells[0].GetCellState());

        // Clicking the door with nothing selected runs nothing. Selecting the key through its cell
        // gives it the cell_selected sprite, and the next door click opens the door, destroys the
        // key, clears the selection and empties the cell.
        Click(door);
        Assert.False(openDoor.IsVisible);
        Click(cells[0]);
        Assert.True(key.IsSelected && Inventory.Instance.SelectedObject == key);
        Assert.Equal("cell_selected", Get<UISprite>(cells[0], "cellSprite").spriteName);
        Click(door);
        Assert.True(openDoor.IsVisible);
        Assert.True(key == null && Inventory.Instance.SelectedObject == null);
        Assert.Equal(UICellItemController.CellVisualState.cell_empty, cells[0].GetCellState());
    }

    [Fact]
    public void AnItemAddedWithoutFlyingIsSelectedAtOnceAndCombinesOnlyWithTheItemThatTakesIt()
    {
        InventoryObject hook = Item("Hook"), rope = Item("Rope"), knife = Item("Knife", true);
        // Rope has selectWhenFinish and no MoveHelper, so it is selected as soon as it is added.
        // The three items fill cells 0 to 2 in order.
        rope.selectWhenFinish = true;
        List<UICellItemController> cells = Shelf();
        Ops(hook, Op(GameplayEvent.ClickWithInventoryObject, Act<RemoveAction>("ActionObject", rope), item: rope));

        Inventory.Instance.AddObject(hook, null);
        Inventory.Instance.AddObject(rope, null);
        Inventory.Instance.AddObject(knife, null);
        Assert.Equal(new[] { hook, rope, knife }, cells.Take(3).Select(cell => cell.GetObjectFromCell()));
        Assert.True(rope.IsSelected && Inventory.Instance.SelectedObject == rope);
        Assert.Equal(UICellItemController.CellVisualState.cell_selected, cells[1].GetCellState());

        // Selecting the knife's cell deselects rope and sets its cell back to full. Clicking
        // rope's cell and then hook's cell uses rope on hook; hook takes it, so rope is destroyed,
        // nothing stays selected and cell 1 is empty.
        Click(cells[2]);
        Assert.True(knife.IsSelected && !rope.IsSelected);
        Assert.Equal(UICellItemController.CellVisualState.cell_full, cells[1].GetCellState());
        Click(cells[1]);
        Click(cells[0]);
        Assert.True(rope == null && !hook.IsSelected && Inventory.Instance.SelectedObject == null);
        Assert.Equal(UICellItemController.CellVisualState.cell_empty, cells[1].GetCellState());
    }

    [Fact]
    public void AFullInventoryShowsItsMentorAndRemovingAnItemMovesTheLaterOnesUp()
    {
        // Six items fill the six cells, five of them flying, so the coin pickup then finds the
        // inventory full.
        InventoryObject[] items = Enumerable.Range(0, 6).Select(i => Item("Item" + i, i < 5)).ToArray();
        InventoryObject coin = Item("Coin");
        GameplayObject chest = Obj("Chest");
        GameObject mentor = Go("FullInventoryMentor", null, false);
        mentor.AddComponent<FullInventoryMentorController>();
        List<UICellItemController> cells = Shelf(mentor);
        foreach (InventoryObject item in items)
        {
            Assert.False(Inventory.Instance.IsInventoryFull());
            Inventory.Instance.AddObject(item, null);
        }
        Assert.True(Inventory.Instance.IsInventoryFull());
        Ops(chest, Op(GameplayEvent.LeftClick, PickUp(chest, coin)), Op(GameplayEvent.LeftClick, Act<HideAction>("ActionObject", chest)));
        // With no room, the pickup shows the mentor and does not add the coin. The HideAction
        // after it does not run either, so the chest stays visible.
        Click(chest);
        Assert.True(mentor.activeSelf && chest.IsVisible);
        Assert.False(coin.IsVisible || Inventory.Instance.AddedInventoryObjects.Contains(coin));
        Click(mentor.transform);
        Assert.False(mentor.activeSelf);

        // Removing item 0 hides it and frees space at once. Cell 0 stays locked while item 1 moves
        // up, and after 0.5 of steps items 1 to 5 sit in cells 0 to 4 with cell 5 empty.
        Inventory.Instance.RemoveObject(items[0]);
        Assert.False(Inventory.Instance.IsInventoryFull() || items[0].IsVisible);
        Host.Frame(0.2f);
        Assert.Equal(UICellItemController.CellVisualState.cell_lock, cells[0].GetCellState());
        Host.Frame(0.3f);
        Assert.Equal(items.Skip(1), cells.Take(5).Select(cell => cell.GetObjectFromCell()));
        Assert.Equal(cells[0].transform.position, items[1].transform.position);
        Assert.All(cells.Take(5), cell => Assert.Equal(UICellItemController.CellVisualState.cell_full, cell.GetCellState()));
        Assert.Equal(UICellItemController.CellVisualState.cell_empty, cells[5].GetCellState());

        // The same chest click now succeeds, and the coin takes the freed last cell.
        Click(chest);
        Assert.Equal(coin, cells[5].GetObjectFromCell());
    }

    [Fact]
    public void TheMentorShowsItsInstructionPartByPartAndTheActionsSwitchAndHideIt()
    {
        // The panel is built inactive so every private link below is set before it activates.
        GameObject panel = Go("MentorPanel", null, false);
        panel.tag = TagConstants.kMentorPanel;
        MentorController mentor = panel.AddComponent<MentorController>();
        MentorLeftRightController sides = panel.AddComponent<MentorLeftRightController>();
        // Each side gets its object, a text label, a continue button with a collider and a
        // continue label, stored under field names that start with the side.
        foreach (string side in new[] { "right", "left" })
        {
            GameObject mentorGo = Go(side, panel);
            GameObject button = Go("Continue", mentorGo);
            button.AddComponent<BoxCollider>();
            GameObject label = Go("ContinueLabel", mentorGo);
            label.AddComponent<UILabel>();
            Set(sides, side + "Mentor", mentorGo);
            Set(sides, side + "MentorTextLabel", Go("Text", mentorGo).AddComponent<UILabel>());
            Set(sides, side + "ContinueButton", button.AddComponent<MentorContinueButton>());
            Set(sides, side + "ContinueLabel", label.AddComponent<MentorContinueLabel>());
        }
        GameObject left = Get<GameObject>(sides, "leftMentor"), right = Get<GameObject>(sides, "rightMentor");
        UILabel text = Get<UILabel>(sides, "rightMentorTextLabel");
        MentorLockScreen lockScreen = Go("LockScreen", null, false).AddComponent<MentorLockScreen>();
        GameObject hider = Go("MentorHider", null, false);
        hider.AddComponent<MentorHiderController>();
        Set(mentor, "mentorTextLabel", text);
        Set(mentor, "continueButton", Get<MentorContinueButton>(sides, "rightContinueButton"));
        Set(mentor, "continueLeftMentorButton", Get<MentorContinueButton>(sides, "leftContinueButton"));
        Set(mentor, "continueLabel", Get<MentorContinueLabel>(sides, "rightContinueLabel"));
        Set(mentor, "lockScreen", lockScreen);
        Set(mentor, "mentorLeftRightController", sides);
        Set(mentor, "MentorHider", hider);
        // The start instruction has two parts split by <tc>. With ActivateMentorOnStart set, these
        // parts appear before any action's own text.
        Set(mentor, "StartMentorInstruction", "Find the key<tc>Open the door");
        mentor.ActivateMentorOnStart = true;
        panel.SetActive(true);
        GameplayObject showRight = Obj("ShowRight"), showLeft = Obj("ShowLeft"), hide = Obj("Hide");
        Ops(showRight, Op(GameplayEvent.LeftClick, Act<ShowMentor>("MessageText", "Turn the wheel")));
        Ops(showLeft, Op(GameplayEvent.LeftClick, Act<ShowLeftMentor>("MessageText", "Pull the lever")));
        Ops(hide, Op(GameplayEvent.LeftClick, Act<HideMentor>()));

        // The first ShowMentor opens the right side and the lock screen, but after a frame the
        // first start part is shown instead of its own text. Continue shows the second part on
        // both labels, and clicking the lock screen closes the panel.
        Click(showRight);
        Assert.True(right.activeSelf && !left.activeSelf && lockScreen.IsActive);
        Host.Frame();
        Assert.Equal("Find the key", text.text);
        Click(Get<MentorContinueButton>(sides, "rightContinueButton"));
        Assert.Equal("Open the door", text.text);
        Assert.Equal("Open the door", Get<UILabel>(sides, "leftMentorTextLabel").text);
        Click(lockScreen);
        Assert.False(panel.activeSelf || lockScreen.IsActive);

        // ShowLeftMentor switches side and text, HideMentor closes the panel, and a later
        // ShowMentor shows its own text. Clicking the hider closes both the panel and the hider.
        Click(showLeft);
        Assert.True(panel.activeSelf && left.activeSelf && !right.activeSelf && lockScreen.IsActive);
        Assert.Equal("Pull the lever", Get<UILabel>(sides, "leftMentorTextLabel").text);
        Click(hide);
        Assert.False(panel.activeSelf || left.activeSelf);

        Click(showRight);
        Assert.Equal("Turn the wheel", text.text);
        hider.SetActive(true);
        Click(hider.transform);
        Assert.False(panel.activeSelf || hider.activeSelf);
    }
}
