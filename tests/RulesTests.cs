/*
 * Checks single parts of the program without playing the game: lookups in the test and sprite
 * data, the answer container's rule that only the first answer is right, mouse events routed to
 * the collider under the pointer, and the navigator's loading flag. Each test starts from an empty
 * scene, and the constructor reloads the scene data.
 */
using System.Collections.Generic;
using System.Linq;
using EduUtils.Common;
using EduUtils.Events;
using EduUtils.Interface.Navigation;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RulesTests
{
    public RulesTests()
    {
        Frames.EmptyScene();
        Scenes.LoadData();
    }

    [Fact]
    public void TestsAreFoundByIdAndIndex()
    {
        // GetTest takes a test id and an exercise index: exercise 2 of Cap1Test2 is the 20 - 8
        // question, and that test holds four exercises.
        Assert.Equal("Cât face 20 - 8?", Scenes.mateTests.GetTest("Cap1Test2", 2).question);
        Assert.Equal(4, Scenes.mateTests.CurrentCapTestsCount("Cap1Test2"));
        Assert.Equal(3, Scenes.romanaTests.CurrentCapTestsCount("Cap2Test1"));
    }

    [Fact]
    public void SpriteDefinitionsAreFoundByTestAndOneBasedExercise()
    {
        // Exercise numbers count from one here: exercise 2 has three answer sprites, while
        // exercise 1 and an unknown id both give null rather than throwing.
        var definition = Scenes.mateSprites.GetSpriteDefinition("Cap1Test2", 2);
        Assert.Equal(new[] { "triunghi", "cerc", "pătrat" }, definition.answerSprites.Select(s => s.name));
        Assert.Null(Scenes.mateSprites.GetSpriteDefinition("Cap1Test2", 1));
        Assert.Null(Scenes.mateSprites.GetSpriteDefinition("Cap9Test2", 2));
    }

    [Fact]
    public void OnlyTheFirstAnswerIsRight()
    {
        var go = new GameObject("answers");
        // The object stays inactive while its fields are set, so the container's Awake and
        // OnEnable run at SetActive(true), after answerButtons and layoutGroup exist.
        go.SetActive(false);
        var container = go.AddComponent<AnswerContainer>();
        container.layoutGroup = go.AddComponent<VerticalLayoutGroup>();
        container.answerButtons = Enumerable.Range(0, 4).Select(i =>
        {
            var button = new GameObject("b" + i).AddComponent<Button>();
            button.transform.parent = go.transform;
            // Each button gets a child label; the container writes the answer text into it, and
            // Labelled finds buttons by that text.
            new GameObject("label").AddComponent<TMP_Text>().transform.parent = button.transform;
            return button;
        }).ToArray();
        go.SetActive(true);
        var reports = new List<bool>();
        container.OnAnswerClickDelegate += reports.Add;

        // Three answers for four buttons: the unused fourth button is hidden, and the alignment
        // argument is applied to the layout group.
        container.ShowTextAnswers(new[] { "mare", "mic", "lung" }, false, TextAnchor.LowerCenter);
        Assert.Equal(TextAnchor.LowerCenter, container.layoutGroup.childAlignment);
        Assert.False(container.answerButtons[3].gameObject.activeSelf);
        Button Labelled(string text) => container.answerButtons.First(b => b.GetComponentsInChildren<TMP_Text>()[0].text == text);
        // Buttons are found by label, not by position; the second given answer reports false and
        // the first reports true.
        Labelled("mic").onClick.Invoke();
        Labelled("mare").onClick.Invoke();
        Assert.Equal(new[] { false, true }, reports);

        container.DisableEvents();
        Assert.All(container.answerButtons, b => Assert.False(b.interactable));
    }

    [Fact]
    public void MouseEventsReachTheColliderUnderThePointer()
    {
        new GameObject("camera").AddComponent<EDUCam>();
        var target = new GameObject("target");
        // A 2 by 2 collider: screen point 960,540 falls inside it and 1500,540 outside, as the
        // ENTER and EXIT events show.
        target.AddComponent<Collider2D>().size = new Vector2(2, 2);
        var events = new List<MouseEventType>();
        target.AddComponent<MouseEventSystem>().MouseEvent += (go, type) => events.Add(type);
        var processor = MouseEventProccessor.Instance;
        processor.captureMouseMouveEvents = true;

        void Mouse(float x, float y, bool down)
        {
            EngineLoop.SetMouse(new Vector3(x, y, 0), down);
            EngineLoop.Frame();
        }
        // Over four frames the list receives ENTER, two OVER, CLICK and EXIT, in that order.
        Mouse(960, 540, false);
        Mouse(960, 540, false);
        Mouse(1000, 560, true);
        Mouse(1500, 540, false);
        Assert.Equal(new[] { MouseEventType.ENTER, MouseEventType.OVER, MouseEventType.OVER, MouseEventType.CLICK, MouseEventType.EXIT }, events);

        events.Clear();
        // With captureEvents off, even a press over the collider reports nothing.
        processor.captureEvents = false;
        Mouse(960, 540, true);
        Assert.Empty(events);
    }

    [Fact]
    public void NavigatorIsLoadingUntilTheSceneHasLoaded()
    {
        // LoadLevel sets isLoading at once, and it clears only after a frame has run the scene
        // load.
        Navigator.getInstance().LoadLevel("Empty");
        Assert.True(Navigator.getInstance().isLoading);
        EngineLoop.Frame();
        Assert.False(Navigator.getInstance().isLoading);
    }
}
