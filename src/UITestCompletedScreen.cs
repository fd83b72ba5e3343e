/*
 * Shows a continue button after a test, with a sprite chosen by test type, and pops it in with a
 * scale tween. Input stays locked until the tween ends. After that, a left click in the lower area
 * of the screen raises OnContinueClick and hides the screen.
 */
using System.Collections;
using DG.Tweening;
using EduUtils.Common;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UITestCompletedScreen : UIAbstractScreen
{
    public Sprite roButtonSprite;
    public Sprite mateButtonSprite;
    
    public Image buttonImage;
    public Button continueButton;
    public event UnityAction OnContinueClick;
    private bool _lockEvents;

    public override void Hide()
    {
        base.Hide();
    }

    public override void Show()
    {
        buttonImage.sprite = InterfaceDataHelper.type == TestType.MATE ? mateButtonSprite : roButtonSprite;
        base.Show();
        ResetPanel();
        // Locked before the coroutine starts, so a click during the pop-in is ignored.
        _lockEvents = true;
        StartCoroutine(ShowCoroutine());
    }

    IEnumerator ShowCoroutine()
    {
        continueButton.interactable = false;
        // The button gets no listener; clicks are read in Update instead.
        continueButton.onClick.RemoveAllListeners();
        
        // Waits for the 0.25 s grow from 0 to 1 before enabling input.
        yield return continueButton.transform.DOScale(1, 0.25f).From(0).SetEase(Ease.OutBack).WaitForCompletion();

        continueButton.interactable = true;
        
        _lockEvents = false;
    }

    void ResetPanel()
    {
        continueButton.transform.localScale = Vector3.zero;
    }

    private void Continue()
    {
        OnContinueClick?.Invoke();
        Hide();
    }

    void Update()
    {
        if (IsHidden)
        {
            return;
        }

        if (_lockEvents)
        {
            return;
        }

        // The pointer is converted to world space on EDUCam's camera; a click at world y of 4 or
        // below counts, anywhere across the width.
        if (EDUCam.Instance.attachedCamera.ScreenToWorldPoint(Input.mousePosition).y <= 4f &&  Input.GetMouseButtonDown(0))
        { 
            // Locks first, so later clicks can't call Continue again until Show runs.
            _lockEvents = true;
            Continue();
        }
    }
}
