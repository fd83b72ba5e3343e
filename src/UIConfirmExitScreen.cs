/*
 * Confirmation dialog for leaving a test, with a panel sprite chosen by subject. Confirm raises
 * OnExitConfirm and then hides; cancel only hides.
 */
using UnityEngine;
using UnityEngine.UI;
using Events = UnityEngine.Events;
public class UIConfirmExitScreen : UIAbstractScreen
{
    public Sprite roPanelSprite;
    public Sprite matePanelSprite;
    public Image panelImage;
    public Button confirmExitButton;
    public Button cancelExitButton;

    public event Events.UnityAction OnExitConfirm;
    
    private void Start()
    {
        confirmExitButton.onClick.AddListener(DoExit);
        cancelExitButton.onClick.AddListener(DoCancel);
    }
    

    private void DoCancel()
    {
        Hide();
    }

    private void DoExit()
    {
        // Raised before Hide; the exit handler hides every screen itself, so this screen is
        // already hidden when the Hide below runs.
        OnExitConfirm?.Invoke();
        Hide();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Show()
    {
        // Any type other than ROMAN_LANGUAGE gets matePanelSprite.
        panelImage.sprite = InterfaceDataHelper.type == TestType.ROMAN_LANGUAGE ? roPanelSprite : matePanelSprite;
        base.Show();
    }
}
