/*
 * Runs one test session: it spawns the test screen for the selected subject, reacts to each answer
 * with sound, effects and dot coloring, and handles leaving. The selection comes from
 * InterfaceDataHelper, or in debug mode from the inspector fields, which are copied into it first.
 * The spawned UITestScreen raises OnAnswerClicked and OnExit. After a one-second pause an answer
 * leads to either the set-finished or the test-completed screen, whose continue button renders the
 * next test. Exiting hides every UIAbstractScreen and waits until all report hidden before loading
 * the Interface scene.
 */
using System;
using System.Threading.Tasks;
using EduUtils.Interface;
using EduUtils.Interface.Navigation;
using EduUtils.Sound;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Cls2_MainController : MonoBehaviour
{
    [Header("Audio")]
    public AudioClip goodFXClip;
    public AudioClip badFXClip;
    public GUIStyle skinForManagementStyle;
    [Header("Reference fields")]
    public Button textReadButton;
    public TextsLoadHelper textLoadHelper;
    public UITextReadScreen textReadScreen;
    public UIDotsViewScreen dotsViewScreen;
    public UISetFinishedScreen finishScreen;
    public UITestCompletedScreen testCompletedScreen;
    public UIConfirmExitScreen confirmExitScreen;
    public RectTransform spawnContainer;
    public UITestScreen[] testsContainers;
    public GameObject fireworksPrefab;
    private TestType currentType;
    private UITestScreen currentTestContainer;
    private readonly string testPrefix = "Cap";
    private readonly string testSufix = "Test";
    [Header("Testing settings")] 
    [SerializeField] private TestType type;
    [SerializeField] private int capIndex;
    [SerializeField] private int testIndex;
    [SerializeField] private string testID;
    [SerializeField] private int questionIndex;
    
    private SoundManager _sManager;
    private SoundClip _goodFXSoundClip;
    private SoundClip _badFXSoundClip;
    private void Start()
    {
        SoundManager.reset();
        _sManager = SoundManager.getInstance();
        _goodFXSoundClip =_sManager.addSound(goodFXClip, "SFX");
        _badFXSoundClip = _sManager.addSound(badFXClip, "SFX");
        testCompletedScreen.OnContinueClick += Next;
        // Subscribed only when a text-reading screen is assigned; closing that screen brings back
        // the dots view.
        if (textReadScreen != null)
        {
            textReadScreen.OnClose += OnTextViewClose;
        }

        confirmExitScreen.OnExitConfirm += OnTestExit;
        TestInit();
    }

    private void OnTextViewClose(UIAbstractScreen screen)
    {
        dotsViewScreen.Show();
    }
    
    private void TestInit()
    {
        if (GlobalController.Instance.IsDebug)
        {
            currentType = type;
            
            InterfaceDataHelper.type = type;
            InterfaceDataHelper.capIndex = capIndex;
            // In debug mode the set index is taken from capIndex as well.
            InterfaceDataHelper.setIndex = capIndex;
            InterfaceDataHelper.questionIndex = questionIndex;
            
            var testType = GlobalController.Instance.IsDebug ? type : InterfaceDataHelper.type;
            // Example: capIndex 3 with MATE gives "Cap3Test2" and with ROMAN_LANGUAGE gives
            // "Cap3Test1", the same form ClickableCapButton builds.
            var lastIndex = testType == TestType.MATE ? 2 : 1;
            var testID = testPrefix + capIndex + testSufix + lastIndex;

            InterfaceDataHelper.testID = testID;
            
             
            Debug.Log($"LOADED: {testID} \n Question: {questionIndex + 1}");
        }
        else
        {
            currentType = InterfaceDataHelper.type;
        }
        
        if (currentTestContainer != null) Destroy(currentTestContainer.gameObject);

        // The enum value indexes testsContainers, so the array order must follow TestType's
        // declared order.
        currentTestContainer =
            Instantiate(testsContainers[(int)currentType], spawnContainer);
        // As the first sibling the test screen is drawn behind the other children of
        // spawnContainer.
        currentTestContainer.transform.SetAsFirstSibling();

        currentTestContainer.SetIndex = InterfaceDataHelper.setIndex;
        currentTestContainer.Show();
        currentTestContainer.OnAnswerClicked += OnAnswerClick;
        currentTestContainer.OnExit += OnExitClicked;
        dotsViewScreen.Show();
        dotsViewScreen.SpawnDots();
        // Reading tests start with the text panel open and the dots hidden until the text is
        // closed.
        if (InterfaceDataHelper.type == TestType.ROMAN_LANGUAGE)
        {
            textReadButton.gameObject.SetActive(true);
            textReadButton.onClick.AddListener(OpenTextViewPanel);
            OpenTextViewPanel();
        }
        
        // ScoreKeeper.Instance creates a keeper object if none exists yet.
        ScoreKeeper.Instance.ResetScore();
      
    }

    private void OnExitClicked()
    {
        confirmExitScreen.Show();
    }

    private async void OnTestExit()
    {
        if (currentTestContainer != null) Destroy(currentTestContainer.gameObject);
        dotsViewScreen.gameObject.SetActive(false);
        // Passing true includes inactive screens, so every screen in the scene is hidden and then
        // checked.
        var allScreens = FindObjectsOfType<UIAbstractScreen>(true);
        foreach (var screen in allScreens)
        {
            screen.Hide();
        }
        textReadButton.gameObject.SetActive(false);
        var canLoad = false;
        // Polls once per frame until every screen reports IsHidden, so any Hide override that sets
        // it later can finish before the scene changes.
        while (!canLoad)
        {
            canLoad = true;
            foreach (var screen in allScreens)
            {
                if (!screen.IsHidden) canLoad = false;
            }
            await Task.Yield();
        }
        Navigator.getInstance().LoadLevel("Interface");
        
    }
    
    
    private void OpenTextViewPanel()
    {
        dotsViewScreen.Hide();
        textReadScreen.Show();
    }

   
    private async void OnAnswerClick(bool correctAnswer, bool isComplete)
    {
        // Stores whether the last answer was correct on the shared keeper; Score is not changed
        // here.
        ScoreKeeper.Instance.IsCorrect = correctAnswer;
        dotsViewScreen.ColorCurrentDot(correctAnswer, !isComplete);
        OnAnswered(correctAnswer);
        await Task.Delay(1000);
        // The container is destroyed on exit, so if the delay ends after leaving, the result
        // screens are skipped.
        if (currentTestContainer == null) return;
        if (isComplete)
        {
            // A complete set shows the set-finished screen; otherwise the test-completed screen
            // appears, and its continue click calls Next.
            finishScreen.Show();
        }
        else
        {
            testCompletedScreen.Show();
        }
    }

    private void Next()
    {
        currentTestContainer.RenderTest();
    }
    

    private void OnAnswered(bool correct)
    {
        if (correct)
        {
            _goodFXSoundClip.Play();
            // The fireworks spawn at the world origin and are destroyed after 1.1 seconds.
            var fireworks = Instantiate(fireworksPrefab, Vector3.zero, transform.rotation);
            Destroy(fireworks, 1.1f);
        }
        else
        {
            _badFXSoundClip.Play();
        }
    }
}
