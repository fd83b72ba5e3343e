using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Shows a question's answers on its buttons in random order. The first answer of the data is the
/// right one.
/// </summary>
public class AnswerContainer : MonoBehaviour
{
    public Button[] answerButtons;
    public VerticalLayoutGroup layoutGroup;
    // How far the answers move down to make room for a tall question picture.
    public float questionSpriteOffset = 1f;

    public event UnityAction<bool> OnAnswerClickDelegate;

    private Vector3 _startPosition;
    private int[] _answerIndexes;

    private void Awake()
    {
        _startPosition = transform.localPosition;
        for (int i = 0; i < answerButtons.Length; i++)
        {
            int button = i;
            answerButtons[i].onClick.AddListener(() => OnAnswerClickDelegate?.Invoke(_answerIndexes[button] == 0));
        }
    }

    public void ShowTextAnswers(string[] answers, bool hasQsprite, TextAnchor alignment)
    {
        layoutGroup.childAlignment = alignment;
        transform.localPosition = hasQsprite ? _startPosition + Vector3.down * questionSpriteOffset : _startPosition;
        ShowAnswers(answers.Length, (button, answer) => button.GetComponentsInChildren<TMP_Text>(true)[0].SetText(answers[answer]));
    }

    public void ShowGraphicsAnswers(Sprite[] answerSprites)
    {
        ShowAnswers(answerSprites.Length, (button, answer) => button.GetComponent<Image>().sprite = answerSprites[answer]);
    }

    private void ShowAnswers(int count, UnityAction<Button, int> show)
    {
        _answerIndexes = new int[answerButtons.Length];
        for (int i = 0; i < _answerIndexes.Length; i++)
        {
            _answerIndexes[i] = i;
        }
        for (int i = count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            (_answerIndexes[i], _answerIndexes[j]) = (_answerIndexes[j], _answerIndexes[i]);
        }

        for (int i = 0; i < answerButtons.Length; i++)
        {
            answerButtons[i].gameObject.SetActive(i < count);
            if (i < count)
            {
                show(answerButtons[i], _answerIndexes[i]);
            }
        }
    }

    public void EnableEvents()
    {
        SetInteractable(true);
    }

    public void DisableEvents()
    {
        SetInteractable(false);
    }

    private void SetInteractable(bool interactable)
    {
        foreach (var button in answerButtons)
        {
            button.interactable = interactable;
        }
    }

    /// <summary>
    /// With fix on, the answers go back to where they were laid out in the scene.
    /// </summary>
    public void FixPosition(bool fix)
    {
        if (fix)
        {
            transform.localPosition = _startPosition;
        }
    }
}
