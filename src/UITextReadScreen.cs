/*
 * Shows the reading image for the current set, taken from textsLoadHelper.allTexts with the
 * 1-based InterfaceDataHelper.setIndex, and hides when the close button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITextReadScreen : UIAbstractScreen
{
    public TextsLoadHelper textsLoadHelper;
    public Button closeButton;
    public Image viewImage;

    void Start()
    {
        closeButton.onClick.AddListener(Hide);
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Show()
    {
        var spriteToSet = textsLoadHelper.allTexts[InterfaceDataHelper.setIndex - 1].textSprite;
        viewImage.sprite = spriteToSet;
        base.Show(); 
    }
}
