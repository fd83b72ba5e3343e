/*
 * Builds the Interface and tests scenes in code, for EngineLoop to load by name. LoadData must run
 * first, since Tests reads the tests, sprites and texts it keeps in static fields. Small helpers
 * create objects, sprites and buttons, and Set fills the components' private serialized fields
 * through EngineLoop.SetField, standing in for what the editor would store. Sprites carry only a
 * name, whether Art makes them here or SpriteConverter reads them from the data files.
 */
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using EduUtils.Common;
using EduUtils.Interface;
using EduUtils.Interface.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the two scenes that the scripts load, as the Unity editor would have laid them out.
/// Art is blank placeholders named for what they stand for.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Number of sets; it sizes the book's cap buttons, the contents panel's set rows and the
    /// finish screen's set pictures.
    /// </summary>
    public const int SetCount = 2;

    public static TestsScriptableObject romanaTests, mateTests;
    public static TestsSpritesLoadHelper romanaSprites, mateSprites;
    public static TextsLoadHelper texts;

    public static void LoadData()
    {
        romanaTests = Load<TestsScriptableObject>("romana_tests.json");
        mateTests = Load<TestsScriptableObject>("mate_tests.json");
        romanaSprites = Load<TestsSpritesLoadHelper>("romana_sprites.json");
        mateSprites = Load<TestsSpritesLoadHelper>("mate_sprites.json");
        texts = Load<TextsLoadHelper>("texts.json");
    }

    /// <summary>
    /// IncludeFields lets public fields, not only properties, be read from the data, and the
    /// converter turns sprite names into sprites.
    /// </summary>
    static readonly JsonSerializerOptions options = new() { IncludeFields = true, Converters = { new SpriteConverter() } };

    /// <summary>
    /// Reads from a Data folder beside the program; a missing file throws.
    /// </summary>
    static T Load<T>(string file) =>
        JsonSerializer.Deserialize<T>(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Data", file)), options);

    // A sprite is given by its name in the data files.
    class SpriteConverter : JsonConverter<Sprite>
    {
        /// <summary>
        /// Each string value gives a fresh Sprite with that name; a value that is not a string
        /// makes GetString throw.
        /// </summary>
        public override Sprite Read(ref Utf8JsonReader reader, System.Type type, JsonSerializerOptions options) => Art(reader.GetString());
        public override void Write(Utf8JsonWriter writer, Sprite value, JsonSerializerOptions options) => writer.WriteStringValue(value.name);
    }

    /// <summary>
    /// Every call makes a new object, so two sprites with the same name are still different
    /// objects.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        var go = new GameObject(name);
        // With no parent the object sits at the scene's top level, so x and y are then its world
        // position.
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        // An object built inactive is still created and parented; it only starts hidden.
        go.SetActive(active);
        return go;
    }

    static GameObject Ui(string name, GameObject parent, bool active = true)
    {
        var go = Obj(name, parent, 0, 0, active);
        go.AddComponent<RectTransform>();
        return go;
    }

    static GameObject WithSprite(GameObject go, string sprite, float width = 0, float height = 0)
    {
        go.AddComponent<SpriteRenderer>().sprite = Art(sprite);
        // A collider is added only for a positive width, and only such objects can be found by
        // MouseEventProccessor's OverlapPoint; the book gets a 4 by 5 box.
        if (width > 0) go.AddComponent<Collider2D>().size = new Vector2(width, height);
        return go;
    }

    static Image Picture(string name, GameObject parent, string sprite = null)
    {
        var image = Ui(name, parent).AddComponent<Image>();
        // A null sprite leaves the picture empty, so Game.Screen prints no picture for it.
        image.sprite = sprite == null ? null : Art(sprite);
        return image;
    }

    static TMP_Text Label(string name, GameObject parent) => Ui(name, parent).AddComponent<TMP_Text>();

    static Button UiButton(string name, GameObject parent, string sprite = null) =>
        Picture(name, parent, sprite ?? name).gameObject.AddComponent<Button>();

    static void Set(object target, string field, object value) => EngineLoop.SetField(target, field, value);

    static void Camera() => Obj("Main Camera").AddComponent<EDUCam>();

    /// <summary>
    /// Builds a panel whose picture root starts hidden, with the close button inside that root, so
    /// closing hides the button too and Activate shows both again; the out root lets callers add
    /// more children.
    /// </summary>
    static T Panel<T>(string name, string art, out GameObject root) where T : InterfaceCanvasElement
    {
        var panel = Ui(name, null).AddComponent<T>();
        root = Picture(name + "Panel", panel.gameObject, art).gameObject;
        root.SetActive(false);
        Set(panel, "root", root);
        Set(panel, "closeButton", UiButton(name + "Close", root));
        return panel;
    }

    /// <summary>
    /// Gives a screen an inactive root child and stores its RectTransform in the screen's _root
    /// field.
    /// </summary>
    static GameObject Root(UIAbstractScreen screen)
    {
        var root = Ui(screen.name + "Root", screen.gameObject, false);
        Set(screen, "_root", root.GetComponent<RectTransform>());
        return root;
    }

    public static void Interface()
    {
        Camera();
        var buyBox = Panel<InterfaceCanvasElement>("BuyBox", "cumpără jocul complet", out _);
        Set(Obj("MainInterface").AddComponent<MainInterface>(), "buyBox", buyBox);

        var messageBox = Ui("MessageBox", null).AddComponent<MessageBox>();
        var messageRoot = Ui("MessageBoxPanel", messageBox.gameObject, false);
        Set(messageBox, "root", messageRoot);
        Set(messageBox, "messageText", Label("MessageText", messageRoot));
        Set(messageBox, "okButton", UiButton("OK", messageRoot));

        var bookInterface = Obj("BookInterface").AddComponent<BookInterface>();
        var book = WithSprite(Obj("Book"), "carte", 4, 5).AddComponent<Book>();
        Set(book, "messageBox", messageBox);
        Set(book, "bookVisualObject", bookInterface);

        var root = Obj("BookInterfaceRoot", bookInterface.gameObject, active: false);
        var close = WithSprite(Obj("BookCloseButton", root, 7.5f, 4), "închide", 1, 1);
        var content = WithSprite(Obj("ContentButton", root, -7.5f, 4), "cuprins", 1, 1);
        // Set 1 sits at x -3 and every later set at x 3, which fits the two sets of SetCount.
        bookInterface.capButtons = Enumerable.Range(1, SetCount).Select(set =>
        {
            var cap = WithSprite(Obj($"Set_{set}", root, set == 1 ? -3 : 3, 0), $"set {set}", 4, 6);
            cap.AddComponent<SpriteMask>();
            // The subject picture starts hidden under each cap.
            var disciplines = WithSprite(Obj("disciplineContainer", cap, active: false), "sus Limba română, jos Matematică");
            var button = cap.AddComponent<ClickableCapButton>();
            button.disciplineContainer = disciplines;
            return button;
        }).ToArray();

        var contents = Panel<CuprinsCanvas>("Cuprins", "cuprins", out var contentsRoot);
        // One grayscale material is shared by all set buttons.
        var grayScale = new Material(Shader.Find("Sprites/EDUGrayScale"));
        for (int set = 1; set <= SetCount; set++)
        {
            var parent = Ui($"Set{set}", contentsRoot);
            foreach (var type in new[] { TestType.ROMAN_LANGUAGE, TestType.MATE })
            {
                // Names come out as Set1_Romana, Set1_Mate, Set2_Romana and Set2_Mate.
                var button = UiButton($"Set{set}_{(type == TestType.MATE ? "Mate" : "Romana")}", parent);
                var setButton = button.gameObject.AddComponent<ContentClickableSetButton>();
                setButton.testType = type;
                // TestType's value plus one picks the test: for set 1, Romanian (0) gives
                // Cap1Test1 and maths (1) gives Cap1Test2.
                setButton.testID = $"Cap{set}Test{(int)type + 1}";
                setButton.setIndex = set;
                setButton.targetButton = button;
                setButton.grayScaleMaterial = grayScale;
            }
        }

        // These fields are filled only after all children exist, since uiElements lists the cap
        // buttons built above.
        Set(bookInterface, "root", root);
        Set(bookInterface, "bookVisual", book.gameObject);
        Set(bookInterface, "bookCloseButton", close);
        Set(bookInterface, "contentButton", content);
        // uiElements holds the close and contents buttons, then the caps in set order.
        Set(bookInterface, "uiElements", new[] { close, content }.Concat(bookInterface.capButtons.Select(b => b.gameObject)).ToArray());
        Set(bookInterface, "contentVisual", contents);
    }

    public static void Tests()
    {
        Camera();
        Obj("GlobalController").AddComponent<GlobalController>().UseAnimations = true;
        var canvas = Ui("Canvas", null);
        var controller = Obj("MainController").AddComponent<Cls2_MainController>();
        controller.goodFXClip = new AudioClip { name = "răspuns corect" };
        controller.badFXClip = new AudioClip { name = "răspuns greșit" };
        controller.skinForManagementStyle = new GUIStyle();
        controller.textLoadHelper = texts;
        controller.spawnContainer = Ui("SpawnContainer", canvas).GetComponent<RectTransform>();
        // The two subject screens are listed in TestType order, Romanian first.
        controller.testsContainers = new[] { TestScreen("TestRomana", romanaTests, romanaSprites), TestScreen("TestMate", mateTests, mateSprites) };
        var fireworks = WithSprite(Obj("Fireworks"), "artificii");
        // The fireworks object is registered with EngineLoop.MakePrefab before it becomes the
        // controller's prefab.
        EngineLoop.MakePrefab(fireworks);
        controller.fireworksPrefab = fireworks;
        var readButton = UiButton("ReadText", canvas, "citește textul");
        // The read-text button starts hidden.
        readButton.gameObject.SetActive(false);
        controller.textReadButton = readButton;

        var textRead = controller.textReadScreen = Ui("TextReadScreen", canvas).AddComponent<UITextReadScreen>();
        var root = Root(textRead);
        textRead.textsLoadHelper = texts;
        textRead.viewImage = Picture("TextPicture", root);
        textRead.closeButton = UiButton("TextReadClose", root, "închide");

        var dots = controller.dotsViewScreen = Ui("DotsViewScreen", canvas).AddComponent<UIDotsViewScreen>();
        root = Root(dots);
        Set(dots, "romanaTests", romanaTests);
        Set(dots, "mateTests", mateTests);
        // The dot is built with no parent and made a prefab before UIDotsViewScreen gets it, along
        // with the container the dots go in.
        var dot = Picture("Dot", null, "punct");
        EngineLoop.MakePrefab(dot.gameObject);
        dots.dotPrefab = dot;
        dots.dotContainer = Ui("Dots", root).transform;
        dots.correctColor = new Color(0, 1, 0);
        dots.wrongColor = new Color(1, 0, 0);

        var finish = controller.finishScreen = Ui("SetFinishedScreen", canvas).AddComponent<UISetFinishedScreen>();
        root = Root(finish);
        Set(finish, "romanaTests", romanaTests);
        Set(finish, "mateTests", mateTests);
        finish.roPanelSprite = Art("panou română");
        finish.matePanelSprite = Art("panou matematică");
        finish.roReloadButtonSprite = Art("din nou română");
        finish.mateReloadButtonSprite = Art("din nou matematică");
        finish.roButtonSprite = Art("acasă română");
        finish.mateButtonSprite = Art("acasă matematică");
        // Index 0 holds set 1's picture and index 1 holds set 2's.
        finish.setSprites = Enumerable.Range(1, SetCount).Select(set => Art($"set {set}")).ToArray();
        finish.panelImage = Picture("FinishPanel", root);
        finish.setImage = Picture("SetPicture", root);
        finish.msgText = Label("FinishText", root);
        finish.ok_button = UiButton("Home", root);
        // The button's Image was added by Picture inside UiButton, so it is found here.
        finish.homeButtonImage = finish.ok_button.GetComponent<Image>();
        finish.reload_button = UiButton("Reload", root);
        finish.reloadButtonImage = finish.reload_button.GetComponent<Image>();

        var completed = controller.testCompletedScreen = Ui("TestCompletedScreen", canvas).AddComponent<UITestCompletedScreen>();
        root = Root(completed);
        completed.roButtonSprite = Art("continuă română");
        completed.mateButtonSprite = Art("continuă matematică");
        completed.continueButton = UiButton("Continue", root);
        completed.buttonImage = completed.continueButton.GetComponent<Image>();

        var exit = controller.confirmExitScreen = Ui("ConfirmExitScreen", canvas).AddComponent<UIConfirmExitScreen>();
        root = Root(exit);
        exit.roPanelSprite = Art("ieșire română");
        exit.matePanelSprite = Art("ieșire matematică");
        exit.panelImage = Picture("ExitPanel", root);
        exit.confirmExitButton = UiButton("ConfirmExit", root, "da");
        exit.cancelExitButton = UiButton("CancelExit", root, "nu");
    }

    // A prefab of one subject's test screen.
    static UITestScreen TestScreen(string name, TestsScriptableObject tests, TestsSpritesLoadHelper sprites)
    {
        // The screen is built with no parent and made a prefab before its children are added.
        var screen = Ui(name, null).AddComponent<UITestScreen>();
        EngineLoop.MakePrefab(screen.gameObject);
        var root = Root(screen);
        screen.tests_data = tests;
        screen.sprites_data = sprites;
        screen.textsLoadHelper = texts;

        var question = screen.questionContainer = Ui("Question", root).AddComponent<QuestionContainer>();
        question.skinForManagementStyle = new GUIStyle();
        question.questionText = Label("QuestionText", question.gameObject);
        question.questionImage = Picture("QuestionPicture", question.gameObject);

        // Four text answer buttons, each with a label child. AnswerContainer writes each answer
        // into the first TMP_Text under its button, which is this label, since the button has none
        // of its own.
        var textAnswers = Ui("TextAnswers", root, false).AddComponent<AnswerContainer>();
        textAnswers.layoutGroup = textAnswers.gameObject.AddComponent<VerticalLayoutGroup>();
        textAnswers.answerButtons = Enumerable.Range(1, 4).Select(i =>
        {
            var button = UiButton($"Answer{i}", textAnswers.gameObject, "buton");
            Label($"Answer{i}Text", button.gameObject);
            return button;
        }).ToArray();
        // Three picture answers with no labels; each sprite starts as the button's own name until
        // ShowGraphicsAnswers replaces it.
        var pictureAnswers = Ui("PictureAnswers", root, false).AddComponent<AnswerContainer>();
        pictureAnswers.layoutGroup = pictureAnswers.gameObject.AddComponent<VerticalLayoutGroup>();
        pictureAnswers.answerButtons = Enumerable.Range(1, 3).Select(i => UiButton($"Picture{i}", pictureAnswers.gameObject)).ToArray();
        // Both answer groups start inactive.
        screen.answerContainers = new[] { textAnswers, pictureAnswers };

        screen.questionInfoText = Label("QuestionInfo", root);
        screen.setInfoText = Label("SetInfo", root);
        screen.closeButton = UiButton("Close", root, "închide");
        return screen;
    }
}
