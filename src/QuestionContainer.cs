/*
 * Shows a question's image and text. The text is typed out one character at a time unless it
 * measures too wide, in which case it is set at once. In both paths the callback passed to
 * SetQuestionText runs after the full text is shown.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Events = UnityEngine.Events;

public class QuestionContainer : MonoBehaviour
{
    [Header("Reference fields")]
    public GUIStyle skinForManagementStyle;
    public VerticalLayoutGroup verticalLayoutGroup;
    public TMP_Text questionText;
    public Image questionImage;
    /// <summary>
    /// Compared with the width that skinForManagementStyle measures for the text, not with a
    /// character count.
    /// </summary>
    private const float MAX_STRING_LENGTH = 1000;

    public event Events.UnityAction<System.Action> OnQuestionWriteComplete;
    public event Events.UnityAction OnQuestionReadComplete;

    public void SetQuestionSprite(Sprite sprite)
    {
        questionImage.gameObject.SetActive(true);
        questionImage.sprite = sprite;
        questionImage.SetNativeSize();
    }

    public void SetQuestionText(string text, Events.UnityAction action)
    {
        var useAnimated = true;
        questionText.gameObject.SetActive(true);
        // Example: text measuring 1200 wide is set directly and the callback fires at once; text
        // measuring 800 is animated.
        if (skinForManagementStyle.CalcSize(new GUIContent(text)).x > MAX_STRING_LENGTH) useAnimated = false;
        if (useAnimated)
        {
            StartCoroutine(ShowQuestionAnimated(text, action));
        }
        else
        {
            questionText.SetText(text, true);
            action?.Invoke();
        }
    }
    
    private System.Collections.IEnumerator ShowQuestionAnimated(string text, Events.UnityAction action)
    {
        var chars = text.ToCharArray();
        var tempText = "";
        float delay = 0.025f;
        foreach (var c in chars)
        {
            // Each step sets the whole prefix again, so N characters take about N times 0.025 s,
            // e.g. 40 characters take about one second.
            tempText += c;
            questionText.SetText(tempText, true);
            yield return new WaitForSeconds(delay);
        }
        
        action?.Invoke();
    }

    /// <summary>
    /// Hides both parts; they reappear on the next SetQuestionSprite or SetQuestionText call.
    /// </summary>
    public void ResetContainer()
    {
        questionImage.gameObject.SetActive(false);
        questionText.gameObject.SetActive(false);
    }

   
}
