using System.Collections.Generic;
using EscapeEngine;
using EscapeEngine.Math;
using EscapeEngine.Minigame;
using EscapeEngine.Minigame.WinRules.PositionRule;
using EscapeEngine.Minigame.WinRules.RotationRule;
using EscapeEngine.Minigame.WinRules.StateRule;
using UnityEngine;
using Xunit;

public class MinigameTests : TestWorld
{
    private class Resettable : MonoBehaviour, IResettable
    {
        public int Count;

        public void Reset()
        {
            Count++;
            GetComponent<GameplayObject>().ShowObject();
        }
    }

    private static GameplayObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f)
    {
        GameObject go = Go(name, parent);
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go.AddComponent<GameplayObject>();
    }

    private static T Act<T>(GameplayObject target, string field = "ActionObject", object value = null, string valueField = null) where T : GameplayAction
    {
        T action = Go(typeof(T).Name).AddComponent<T>();
        Set(action, field, target);
        if (valueField != null)
        {
            Set(action, valueField, value);
        }
        return action;
    }

    private static Minigame Game(WinRule rule, params GameplayAction[] winActions)
    {
        Minigame game = Go("Minigame", null, false).AddComponent<Minigame>();
        Set(game, "winRule", rule);
        Set(game, "winActions", new List<GameplayAction>(winActions));
        return game;
    }

    private static List<bool> Record(WinRule rule)
    {
        List<bool> results = new List<bool>();
        rule.CheckWinCompleted += (sender, e) => results.Add(e.IsWin);
        return results;
    }

    private static StateBlock Hidden(GameplayObject gameplayObject)
    {
        return new StateBlock { gameplayObject = gameplayObject, isActive = true, isVisible = false };
    }

    private static void Touch(float x, float y)
    {
        Vector3 screen = new Vector3(Screen.width / 2f + x, Screen.height / 2f + y, 0f);
        UICamera.currentTouch = new UICamera.MouseOrTouch { pos = new Vector2(screen.x, screen.y) };
        Host.MousePosition = screen;
    }

    private static void UseCamera()
    {
        GameObject camera = Go("Camera");
        camera.transform.position = new Vector3(0f, 0f, -10f);
        UICamera.currentCamera = camera.AddComponent<Camera>();
        UICamera.currentTouchID = 1;
        UICamera.lastWorldPosition = Vector3.zero;
    }

    private static void Press(GameObject go)
    {
        Touch(0f, 0f);
        go.SendMessage("OnPress", true);
        go.SendMessage("OnDrag", Vector2.zero);
    }

    private static void Drag(GameObject go, float x, float y)
    {
        Touch(x, y);
        go.SendMessage("OnDrag", new Vector2(x, y));
    }

    [Fact]
    public void OpenedMinigameRunsItsWinActionsWhenThePositionRuleIsMetUntilClosed()
    {
        PositionRule rule = ScriptableObject.CreateInstance<PositionRule>();
        GameplayObject door = Obj("Door");
        door.IsVisible = false;
        Minigame game = Game(rule, Act<ShowAction>(door));
        GameplayObject a = Obj("A", game.gameObject);
        GameplayObject b = Obj("B", game.gameObject, 10f, 0f);
        rule.PositionBlocks = new[]
        {
            new PositionBlock { gameplayObject = a, positions = new[] { new Vector2i(20, 0) } },
            new PositionBlock { gameplayObject = b, deltaDistance = 1.5f, positions = new[] { new Vector2i(11, 1) } }
        };
        var wrong = Act<ChangeGameplayObjectPositionToAction>(a, "ActionObject", new Vector2i(30, 0), "Position");
        var right = Act<ChangeGameplayObjectPositionToAction>(a, "ActionObject", new Vector2i(20, 0), "Position");

        MinigamesManager.Instance.OpenMinigame(game);
        Assert.True(game.gameObject.activeSelf && game.IsActive);
        wrong.Invoke();
        Assert.False(door.IsVisible);
        right.Invoke();
        Assert.True(door.IsVisible);

        MinigamesManager.Instance.CloseMinigame(game);
        Assert.False(game.gameObject.activeSelf || game.IsActive);
        door.IsVisible = false;
        wrong.Invoke();
        right.Invoke();
        Assert.False(door.IsVisible);
    }

    [Fact]
    public void RotationRuleWantsExactAnglesOrAnglesWithinDelta()
    {
        RotationRule rule = ScriptableObject.CreateInstance<RotationRule>();
        Minigame game = Game(rule);
        GameplayObject exact = Obj("Exact", game.gameObject);
        GameplayObject loose = Obj("Loose", game.gameObject);
        rule.RotationBlocks = new[]
        {
            new RotationBlock { gameplayObject = exact, angles = new[] { 90 } },
            new RotationBlock { gameplayObject = loose, delta = 10f, angles = new[] { 0 } }
        };
        List<bool> results = Record(rule);
        game.gameObject.SetActive(true);
        game.ActivateLocation();

        Act<ChangeGameplayObjectRotationByAction>(loose, "ActionObject", 15, "RotationDegrees").Invoke();
        Act<ChangeGameplayObjectRotationToAction>(exact, "ActionObject", 90, "RotationDegrees").Invoke();
        Act<ChangeGameplayObjectRotationByAction>(loose, "ActionObject", -20, "RotationDegrees").Invoke();
        Assert.Equal(new[] { false, false, true }, results);

        // A full turn reads back as the angle it started from, so the rule is met again.
        for (int i = 0; i < 4; i++)
        {
            Act<ChangeGameplayObjectRotationByAction>(exact, "ActionObject", 90, "RotationDegrees").Invoke();
        }
        Assert.Equal(new[] { false, false, true, false, false, false, true }, results);
    }

    [Fact]
    public void StateRuleWantsEveryBlockInItsState()
    {
        StateRule rule = ScriptableObject.CreateInstance<StateRule>();
        Minigame game = Game(rule);
        GameplayObject lamp = Obj("Lamp", game.gameObject);
        GameplayObject lever = Obj("Lever", game.gameObject);
        rule.StateBlocks = new[] { Hidden(lamp), new StateBlock { gameplayObject = lever, isActive = false, isVisible = true } };
        List<bool> results = Record(rule);
        game.gameObject.SetActive(true);
        game.ActivateLocation();

        Act<HideAction>(lamp).Invoke();
        Act<DeactivateInteractiveObjectAction>(lever).Invoke();
        Act<ShowAction>(lamp).Invoke();

        Assert.Equal(new[] { false, true, false }, results);
    }

    [Fact]
    public void SequenceStateRuleWantsTheOrderAndCanHoldBackTheFailure()
    {
        SequenceStateRule rule = ScriptableObject.CreateInstance<SequenceStateRule>();
        Minigame game = Game(rule);
        GameplayObject[] objects = { Obj("0", game.gameObject), Obj("1", game.gameObject), Obj("2", game.gameObject), Obj("Fail", game.gameObject) };
        rule.StateBlocks = new[] { Hidden(objects[0]), Hidden(objects[1]), Hidden(objects[2]) };
        rule.FailGameplayObject = new[] { objects[3] };
        List<bool> results = Record(rule);
        game.gameObject.SetActive(true);
        game.ActivateLocation();
        System.Action<int> hide = i => Act<HideAction>(objects[i]).Invoke();
        System.Action restart = () =>
        {
            game.DeactivateLocation();
            foreach (GameplayObject gameplayObject in objects)
            {
                gameplayObject.ShowObject();
            }
            results.Clear();
            game.ActivateLocation();
        };

        hide(0);
        hide(1);
        Assert.Empty(results);
        hide(2);
        Assert.Equal(new[] { true }, results);

        restart();
        hide(1);
        Assert.Equal(new[] { false }, results);

        restart();
        rule.skipFirstFailEvent = 3;
        hide(3);
        hide(0);
        Assert.Empty(results);
        hide(1);
        Assert.Equal(new[] { false }, results);
    }

    [Fact]
    public void SequenceMinigameAdditionResetsTheObjectsAfterAWrongOrder()
    {
        SequenceStateRule rule = ScriptableObject.CreateInstance<SequenceStateRule>();
        GameplayObject door = Obj("Door");
        door.IsVisible = false;
        Minigame game = Game(rule, Act<ShowAction>(door));
        GameplayObject first = Obj("First", game.gameObject);
        GameplayObject second = Obj("Second", game.gameObject);
        Resettable[] resettables = { first.gameObject.AddComponent<Resettable>(), second.gameObject.AddComponent<Resettable>() };
        rule.StateBlocks = new[] { Hidden(first), Hidden(second) };
        rule.FailGameplayObject = new GameplayObject[0];
        game.gameObject.AddComponent<SequenceMinigameAddition>();
        MinigamesManager.Instance.OpenMinigame(game);

        Act<HideAction>(second).Invoke();
        Assert.True(first.IsVisible && second.IsVisible);
        Assert.Equal(new[] { 1, 1 }, new[] { resettables[0].Count, resettables[1].Count });

        Act<HideAction>(first).Invoke();
        Act<HideAction>(second).Invoke();
        Assert.True(door.IsVisible);
    }

    [Fact]
    public void PopupLocationRunsItsOperationsAndDeactivatesItsMinigamesOnLeave()
    {
        GameObject root = Go("Popup", null, false);
        GameLocation location = root.AddComponent<GameLocation>();
        GameplayObject lamp = Obj("Lamp", root);
        GameplayObject left = Obj("Left", root);
        GameplayObject right = Obj("Right", root, 50f, 0f);
        Set(location, "isPopup", true);
        Set(location, "operationsList", new List<LocationOperation>
        {
            new LocationOperation { LocationEvent = LocationEvent.EnterLocation, LocationAction = Act<HideAction>(lamp), IsOnlyOnce = true },
            new LocationOperation { LocationEvent = LocationEvent.LeaveLocation, LocationAction = Act<ExchangePosition>(left, "ActionObject1") }
        });
        StateRule rule = ScriptableObject.CreateInstance<StateRule>();
        Minigame game = Game(rule);
        game.transform.parent = root.transform;
        GameplayObject tile = Obj("Tile", game.gameObject);
        rule.StateBlocks = new[] { Hidden(tile) };
        List<bool> results = Record(rule);
        root.SetActive(true);

        location.ActivateLocation();
        Assert.True(location.IsActive);
        Assert.False(lamp.IsVisible);
        MinigamesManager.Instance.OpenMinigame(game);
        right.IsSelected = true;

        location.DeactivateLocation();
        Assert.False(location.IsActive || game.IsActive);
        Assert.Equal(new Vector2i(50, 0), left.Position);
        Assert.Equal(new Vector2i(0, 0), right.Position);
        tile.HideObject();
        Assert.Empty(results);

        lamp.ShowObject();
        location.ActivateLocation();
        Assert.True(lamp.IsVisible);
    }

    [Fact]
    public void DragRotateAndLookAtComponentsFollowTheTouch()
    {
        GameplayObject box = Obj("Box");
        box.gameObject.AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 0f);
        box.gameObject.AddComponent<DragComponent>();
        GameObject wall = Go("Wall");
        wall.layer = 8;
        wall.transform.position = new Vector3(200f, 0f, 0f);
        wall.AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 0f);
        GameplayObject dial = Obj("Dial", null, 0f, -300f);
        dial.gameObject.AddComponent<RotateComponent>();
        GameplayObject arrow = Obj("Arrow");
        GameObject target = Go("Target");
        target.transform.position = new Vector3(-100f, 0f, 0f);
        arrow.gameObject.AddComponent<LookAtComponent>().rotateTarget = target.transform;
        UseCamera();
        Host.Frame();

        Press(box.gameObject);
        Drag(box.gameObject, 300f, 0f);
        Assert.Equal(new Vector2i(100, 0), box.Position);

        Press(dial.gameObject);
        Drag(dial.gameObject, 300f, -300f);
        Assert.Equal(270, dial.Rotation);

        Assert.Equal(90, arrow.Rotation);
    }

    [Fact]
    public void NodeDragMovesTheElementToAFreeNeighbour()
    {
        Node start = Go("Start").AddComponent<Node>();
        Node locked = Go("Locked").AddComponent<Node>();
        Node free = Go("Free").AddComponent<Node>();
        locked.transform.position = new Vector3(100f, 0f, 0f);
        locked.State = Node.NodeState.Lock;
        free.transform.position = new Vector3(100f, -30f, 0f);
        start.RelatedNodes = new List<Node> { locked, free };
        GameObject bead = Go("Bead", null, false);
        bead.AddComponent<NodeDragComponent>();
        nTransform element = bead.GetComponent<nTransform>();
        element.CurrentNode = start;
        Set(element, "_state", nTransform.nTransformState.Fixed);
        bead.SetActive(true);
        PositionRule rule = ScriptableObject.CreateInstance<PositionRule>();
        Minigame game = Game(rule);
        rule.PositionBlocks = new[] { new PositionBlock { gameplayObject = bead.GetComponent<GameplayObject>(), positions = new[] { new Vector2i(100, -30) } } };
        List<bool> results = Record(rule);
        game.gameObject.SetActive(true);
        game.ActivateLocation();
        UseCamera();
        Host.Frame();

        Press(bead);
        Drag(bead, 200f, 0f);
        Host.Frame();
        // The bead resting on its goal node is one win, however many frames pass.
        for (int i = 0; i < 5; i++)
        {
            Host.Frame();
        }
        Assert.Equal(new[] { true }, results.FindAll(win => win));

        Assert.Equal(free, element.CurrentNode);
        Assert.Equal(new Vector3(100f, -30f, 0f), bead.transform.position);
        Assert.Equal(new[] { Node.NodeState.Free, Node.NodeState.Lock, Node.NodeState.Lock }, new[] { start.State, locked.State, free.State });
    }
}
