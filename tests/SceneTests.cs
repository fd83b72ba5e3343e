/*
 * Plays the game end to end through text commands. Game.Run takes lines such as click, move, press
 * and wait, and Game.Screen returns a text dump of what is shown. Console output is captured so
 * that printed LOADING and sound lines can be checked. The constructor clears player preferences,
 * marks the game as not owned and restarts, so each test begins at the interface. The helpers wait
 * frame by frame for text to appear, because scene loads and animations take several frames.
 */
using System;
using System.IO;
using System.Linq;
using EduUtils.Events;
using EduUtils.Interface;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Xunit;

// Each job played through the example's scenes and commands, as a player would.
public class SceneTests : IDisposable
{
    readonly StringWriter output = new();
    /// <summary>
    /// The real console writer is kept so Dispose can restore it after each test.
    /// </summary>
    readonly TextWriter console = Console.Out;

    public SceneTests()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        // While the game is not owned, clicking set 2 opens the buy panel; the end-of-test case
        // sets this to true so it can play set 2.
        MainInterface.ownsGame = false;
        Game.Start();
    }

    public void Dispose() => Console.SetOut(console);

    static void Play(params string[] lines)
    {
        foreach (var line in lines) Game.Run(line);
    }

    /// <summary>
    /// Shows waits up to 30 seconds and puts the whole screen dump in its failure message; Showing
    /// checks only the current frame.
    /// </summary>
    static void Shows(string text) => Assert.True(Frames.Until(() => Game.Screen().Contains(text)), $"no {text} in\n{Game.Screen()}");

    static bool Showing(string text) => Game.Screen().Contains(text);

    void Printed(string text) => Assert.True(Frames.Until(() => output.ToString().Contains(text)), $"no {text} in\n{output}");

    static void OpenBook()
    {
        Play("click 960 540");
        Shows("Set_1:");
    }

    static void Answer(string text)
    {
        // The answer is found by its label, then pressed through the name of the button that
        // carries it.
        Assert.True(Frames.Until(() => Object.FindObjectsOfType<Button>(false).Any(b => Label(b) == text)));
        Play("press " + Object.FindObjectsOfType<Button>(false).First(b => Label(b) == text).name);
    }

    /// <summary>
    /// Text answers are read from the first TMP_Text child; picture answers have none and fall back
    /// to the Image sprite name, such as cerc.
    /// </summary>
    static string Label(Button b) => b.GetComponentsInChildren<TMP_Text>().FirstOrDefault()?.text ?? b.GetComponent<Image>().sprite?.name;

    static void Continue()
    {
        Shows("Continue:");
        // The half-second wait matters: a click on Continue right after it appears is ignored, as
        // the scoring test shows.
        Play("wait 0.5", "click 960 300");
    }

    [Fact]
    public void HoverGrowsTheBookAndAClickOpensIt()
    {
        Play("move 960 540");
        // Hovering scales the book to 1.08, which the screen dump prints after its name.
        Shows("carte\" x1.08");
        OpenBook();
        Assert.False(Showing("Book:"));
    }

    [Fact]
    public void InDevelopmentTheBookShowsAMessageUntilOk()
    {
        // SetField writes a private field directly, switching the book into development mode
        // before it is clicked.
        EngineLoop.SetField(Object.FindObjectOfType<Book>(), "isDevelopment", true);
        Play("click 960 540");
        Shows("Aplicația este în curs de finalizare.");
        // While the message is up, mouse capture is off; OK turns it back on and leaves the book
        // closed.
        Assert.False(MouseEventProccessor.Instance.captureEvents);
        Play("press OK");
        Assert.True(MouseEventProccessor.Instance.captureEvents);
        Assert.False(Showing("MessageText"));
        Assert.True(Showing("Book:"));
    }

    [Fact]
    public void TheBookInterfaceClosesAndReopens()
    {
        OpenBook();
        Play("click 1770 972");
        Assert.True(Showing("Book:"));
        Assert.False(Showing("Set_1:"));
        OpenBook();
    }

    [Fact]
    public void ChapterHalvesStartTheirSubjectsAndLockedSetsSellTheGame()
    {
        OpenBook();
        Assert.Contains("Set_2: picture \"set 2\" (Sprites/EDUGrayScale)", Game.Screen());
        // Hovering the right half of a locked set does not show the subject choice, and clicking
        // it opens the buy panel without loading any scene.
        Play("move 1284 700", "wait 0.2");
        Assert.False(Showing("disciplineContainer"));
        Play("click 1284 700", "wait 0.2");
        Shows("BuyBoxPanel");
        Assert.Equal("Interface", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.DoesNotContain("LOADING", output.ToString());

        // On the open first set, hovering its left half shows the subject choice; its upper point
        // starts the mathematics test and its lower point the Romanian one.
        Play("move 636 700");
        Shows("disciplineContainer");
        Play("click 636 380");
        Printed("LOADING: Cap1Test2 MATE");
        Shows("[clasa2_tests]");
        // Restarting the game makes it possible to check the second start from the same test.
        Game.Start();
        Play("wait 0.1", "click 636 700");
        Printed("LOADING: Cap1Test1 ROMAN_LANGUAGE");
    }

    [Fact]
    public void TheContentsTurnTheBookOffAndStartTests()
    {
        OpenBook();
        // Point 150,972 opens the contents, where a locked set's picture uses the grayscale
        // material.
        Play("click 150 972");
        Shows("Set2_Romana: picture \"Set2_Romana\" (Sprites/EDUGrayScale)");
        Play("click 1770 972", "wait 0.2");
        Assert.True(Showing("Set_1:"));
        Play("press Set2_Romana");
        Shows("BuyBoxPanel");
        // Closing the buy panel and then the contents returns to the open book, whose close
        // control at 1770,972 brings back the closed book.
        Play("press BuyBoxClose", "press CuprinsClose", "click 1770 972");
        Assert.True(Showing("Book:"));

        OpenBook();
        Play("click 150 972", "press Set1_Mate");
        Printed("LOADING: Cap1Test2 MATE");
        Shows("Cât face 7 + 5?");
    }

    [Fact]
    public void ARomanianTestStartsWithTheReadingText()
    {
        OpenBook();
        // A Romanian test shows its reading text first; the progress dots and the question appear
        // only after TextReadClose.
        Play("click 636 700");
        Shows("TextPicture: picture \"text: Toamna în livadă\"");
        Assert.False(Showing("Dot:"));
        Play("press TextReadClose");
        Shows("Ce anotimp este descris în text?");
        Assert.Equal(1, Object.FindObjectOfType<UITestScreen>().SetIndex);
        // Four dots, one per question, match the 1 of 4 progress text, and the score starts at
        // zero.
        Assert.Equal(4, Game.Screen().Split('\n').Count(l => l.StartsWith("Dot:")));
        Assert.True(Showing("întrebarea 1 din 4"));
        Assert.Equal(0, ScoreKeeper.Instance.Score);
    }

    [Fact]
    public void AnswersScoreSoundAndColourTheDots()
    {
        OpenBook();
        Play("click 636 380");
        // Two presses on the first question still give a score of one, with the correct sound,
        // fireworks and a green dot.
        Answer("12");
        Answer("11");
        Printed("sound: răspuns corect");
        Assert.Equal(1, ScoreKeeper.Instance.Score);
        Assert.True(Showing("artificii"));
        Shows("Dot: picture \"punct\" RGBA(0, 1, 0, 1)");

        Shows("Continue:");
        Play("click 960 300");
        Assert.True(Showing("Continue:"));
        Continue();
        Shows("întrebarea 2 din 4");
        // The picture answer cerc plays the wrong sound, colours its dot red and leaves the score
        // at 1.
        Answer("cerc");
        Printed("sound: răspuns greșit");
        Shows("Dot: picture \"punct\" RGBA(1, 0, 0, 1)");
        Assert.Equal(1, ScoreKeeper.Instance.Score);
    }

    [Fact]
    public void TheEndShowsTheScoreAndLeadsHomeOrAgain()
    {
        MainInterface.ownsGame = true;
        OpenBook();
        // Owning the game unlocks set 2, which starts from the right half at 1284,700.
        Play("click 1284 700", "press TextReadClose");
        Answer("la bunici");
        Continue();
        Answer("zapadă");
        Continue();
        Answer("rece");
        // Both rounds report 2 of 3; Reload restarts the same set with the score back at zero.
        Shows("FinishText: \"Testul s-a încheiat. Ai răspuns corect la 2 din 3 întrebări.\"");
        Assert.True(Showing("SetPicture: picture \"set 2\""));
        Play("press Reload");
        Shows("Unde merg copiii în vacanța de iarnă?");
        Assert.Equal(0, ScoreKeeper.Instance.Score);

        Play("press TextReadClose");
        foreach (var answer in new[] { "la mare", "zăpadă", "rece" })
        {
            Answer(answer);
            // No Continue after the last answer, because the finish screen follows it.
            if (answer != "rece") Continue();
        }
        Shows("Ai răspuns corect la 2 din 3 întrebări.");
        Play("press Home");
        Shows("[Interface]");
    }

    [Fact]
    public void LeavingATestAsksFirstAndReturnsToTheOpenBook()
    {
        OpenBook();
        Play("click 636 380");
        Shows("Cât face 7 + 5?");
        // Close asks for confirmation first: cancelling keeps the question, and confirming returns
        // to the interface with the book already open.
        Play("press Close");
        Shows("ExitPanel");
        Play("press CancelExit");
        Assert.False(Showing("ExitPanel"));
        Assert.True(Showing("Cât face 7 + 5?"));
        Play("press Close", "press ConfirmExit");
        Shows("[Interface]");
        Shows("Set_1:");
        Assert.False(Showing("Book:"));
    }

    [Fact]
    public void DebugSettingsStartTheirSetWithItsTexts()
    {
        InterfaceDataHelper.setIndex = 0;
        // This builder runs when clasa2_tests loads; it sets the debug flag and the controller's
        // subject and chapter, which then override setIndex 0 and show set 2's reading text.
        EngineLoop.RegisterScene("clasa2_tests", () =>
        {
            Scenes.Tests();
            Object.FindObjectOfType<GlobalController>().IsDebug = true;
            var controller = Object.FindObjectOfType<Cls2_MainController>();
            EngineLoop.SetField(controller, "type", TestType.ROMAN_LANGUAGE);
            EngineLoop.SetField(controller, "capIndex", 2);
        });
        UnityEngine.SceneManagement.SceneManager.LoadScene("clasa2_tests");
        Shows("TextPicture: picture \"text: Iarna la bunici\"");
        Assert.True(Showing("Setul 2"));
    }
}
