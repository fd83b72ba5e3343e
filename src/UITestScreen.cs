/*
 * Runs one question of a test at a time. Show calls RenderTest, which loads the question at
 * _questionIndex, picks the graphic or text answer container, and gives questionContainer
 * ShowAnswers as the callback that fills and enables the answers. OnAnswerClick takes only the
 * first click, adds to the score if the answer is correct, unsubscribes, advances the index and
 * raises OnAnswerClicked with whether that was the last question. The next question appears only
 * when Show or RenderTest is called again.
 */
using DG.Tweening;
using EduUtils.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;


public class UITestScreen : UIAbstractScreen
{
    [Header("Canvas references")] 
    public QuestionContainer questionContainer;
    public AnswerContainer[] answerContainers;
    public TMP_Text questionInfoText;
    public TMP_Text setInfoText;
    public Button closeButton;

    [Header("Scriptable objects")] public TestsScriptableObject tests_data;
    public TestsSpritesLoadHelper sprites_data;
    public TextsLoadHelper textsLoadHelper;

    [SerializeField, ReadOnly] private VisualTestDefinition _currentTest;
    [SerializeField, ReadOnly] private SpritesDefinition _currentSpriteDefinition;
    private AnswerContainer _answersContainer;
    private bool _canClick;

    private int _setIndex;

    public int SetIndex
    {
        get => _setIndex;
        set => _setIndex = value;
    }

    /// <summary>
    /// Read once in Awake from tests_data; used for the progress text and the last-question check.
    /// </summary>
    private int QuestionCount;
    
    private int _questionIndex;
    
    public event UnityEngine.Events.UnityAction<bool, bool> OnAnswerClicked;
    public event UnityEngine.Events.UnityAction OnExit;
        
    private void Awake()
    {
        // Starts from the index kept in InterfaceDataHelper instead of 0.
        _questionIndex = InterfaceDataHelper.questionIndex;
        closeButton.onClick.AddListener(Close);
        QuestionCount = tests_data.CurrentCapTestsCount(InterfaceDataHelper.testID);
    }

    void Close()
    {
        OnExit?.Invoke();
    }
    
    public void RenderTest()
    {
        ResetContainers();
        
        _currentTest = tests_data.GetTest(InterfaceDataHelper.testID, _questionIndex);
        // The sprite lookup takes the 1-based question number while GetTest takes the 0-based
        // index, so index 0 pairs with sprite entry 1.
        _currentSpriteDefinition = sprites_data.GetSpriteDefinition(InterfaceDataHelper.testID, _questionIndex + 1);
        
        if (_currentSpriteDefinition != null)
        {
            // Graphic answers use answerContainers[1] and text answers answerContainers[0]; with
            // no sprite definition, text is used.
            _answersContainer =  _currentSpriteDefinition.answerSprites.Length != 0  ? answerContainers[1] : answerContainers[0];
        }
        else
        {
            _answersContainer = answerContainers[0];
        }

        // Subscribed once per render; OnAnswerClick removes it, so an answered question leaves no
        // handler behind.
        _answersContainer.OnAnswerClickDelegate += OnAnswerClick;
        
        // ShowAnswers is handed over as a callback, so the answers are filled only when
        // questionContainer invokes it.
        questionContainer.SetQuestionText(_currentTest.question, ShowAnswers);

        if (_currentSpriteDefinition != null && _currentSpriteDefinition.questionSprite != null)
        {
            questionContainer.SetQuestionSprite(_currentSpriteDefinition.questionSprite);
        }
        
        // Romanian "question n of count", with n counted from 1.
        questionInfoText.SetText($"întrebarea {_questionIndex + 1} din {QuestionCount}");
        setInfoText.SetText($"Setul {InterfaceDataHelper.setIndex}");
    }

    void ShowAnswers()
    {
        _answersContainer.gameObject.SetActive(true);
        
        if (_currentSpriteDefinition != null)
        {
            if (_currentSpriteDefinition.answerSprites.Length != 0)
            {
                _answersContainer.ShowGraphicsAnswers(_currentSpriteDefinition.answerSprites);
            }
            else
            {
                // For text answers, hasQsprite turns on when the question sprite is at least 2
                // world units tall, and from 3 units the text is bottom aligned: 1.5 gives off and
                // centred, 2.5 gives on and centred, 3.2 gives on and bottom aligned.
                bool hasQsprite = false; 
                float heightForQ = 2f;
                float heightForLongQ = 3f;
                TextAnchor alignment = TextAnchor.MiddleCenter;
                
                if (_currentSpriteDefinition.questionSprite != null)
                {
                    float spriteHeight = _currentSpriteDefinition.questionSprite.bounds.size.y;
                    hasQsprite = spriteHeight >= heightForQ;
                    if (spriteHeight >= heightForLongQ)
                    {
                        alignment = TextAnchor.LowerCenter;
                    }
                }

                // A test reporting two or fewer questions never uses the sprite layout.
                if (tests_data.CurrentCapTestsCount(InterfaceDataHelper.testID) <= 2)
                {
                    hasQsprite = false;
                }
                _answersContainer.ShowTextAnswers(_currentTest.answers, hasQsprite, alignment);
            }
        }
        else
        {
            _answersContainer.ShowTextAnswers(_currentTest.answers, false, TextAnchor.MiddleCenter);
        }
        
        // Clicks are accepted only from here on, after the answers are filled.
        _canClick = true;
        _answersContainer.EnableEvents();
        
        if (_currentSpriteDefinition != null)
        {
            _answersContainer.FixPosition(_currentSpriteDefinition.questionSprite == null);
        }
        else
        {
            _answersContainer.FixPosition(true);
        }
    }

    void OnAnswerClick(bool correct)
    {
        // Drops every click after the first one for this question, until ShowAnswers enables
        // clicks again.
        if (!_canClick)
        {
            return;
        }

        _canClick = false;
        if (correct)
        {
            Debug.Log("GOOD ANSWER!");
            
            ScoreKeeper.Instance.Score++;
        }
        else
        {
            Debug.Log("BAD!");
        }

        // Removed so the container stops calling this once the question is answered; RenderTest
        // adds it again.
        _answersContainer.OnAnswerClickDelegate -= OnAnswerClick;

        _questionIndex++;

        _answersContainer.DisableEvents();
        
        // The second argument is true once the index reaches QuestionCount: with 10 questions,
        // answering index 9 raises it with true.
        OnAnswerClicked?.Invoke(correct, _questionIndex >= QuestionCount);
    }

    void ResetContainers()
    {
        // Null before the first render, so there is nothing to hide then.
        if (_answersContainer != null)
        {
            _answersContainer.gameObject.SetActive(false);
        }

        questionContainer.ResetContainer();
    }

    public override void Show()
    {
        base.Show();
        RenderTest();
    }

    public override void Hide()
    {
        base.Hide();
        
    }
}
