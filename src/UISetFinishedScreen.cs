/*
 * Final screen of a test set. Show writes the score out of the question count and swaps the panel,
 * button and set images by test type. The OK button goes back to the Interface scene and the
 * reload button reloads the current scene; both do nothing while Navigator is already loading.
 */
using System.Xml.Serialization;
using EduUtils.Interface.Navigation;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UISetFinishedScreen : UIAbstractScreen
{
    [SerializeField] TestsScriptableObject romanaTests, mateTests;

    public Sprite roPanelSprite, matePanelSprite, roReloadButtonSprite, mateReloadButtonSprite, roButtonSprite, mateButtonSprite;

    public Sprite[] setSprites;

    public Image panelImage, setImage, homeButtonImage, reloadButtonImage;
    public Button ok_button, reload_button;
    public TMP_Text msgText;

    public event UnityAction<bool> OnScreenClose;

    void Start()
    {
        // Hide is the override below, so OK both loads Interface and hides the screen.
        ok_button.onClick.AddListener(Hide);
        reload_button.onClick.AddListener(ReloadTest);
    }

    private void ReloadTest()
    {
        // Ignores repeated clicks while a scene load is under way.
        if (Navigator.getInstance().isLoading)
        {
            return;
        }
        Navigator.getInstance().LoadLevel(SceneManager.GetActiveScene().name);
        // base.Hide hides the screen without the override's load of the Interface scene.
        base.Hide();
    }

    public override void Hide()
    {
        if (Navigator.getInstance().isLoading)
        {
            return;
        }
        Navigator.getInstance().LoadLevel("Interface");
        base.Hide();
    }

    public override void Show()
    {
        // Any type other than ROMAN_LANGUAGE takes its count from mateTests.
        var count = InterfaceDataHelper.type == TestType.ROMAN_LANGUAGE ? romanaTests.CurrentCapTestsCount(InterfaceDataHelper.testID) : mateTests.CurrentCapTestsCount(InterfaceDataHelper.testID);
        // Romanian message giving ScoreKeeper's score and the question count, both in bold rich
        // text.
        var msg = $"Testul s-a încheiat. Ai răspuns corect la <b>{ScoreKeeper.Instance.Score}</b> din <b>{count}</b> întrebări.";
        msgText.text = msg;
        
        // Here only MATE gets the mate sprites; every other type gets the ro ones.
        homeButtonImage.sprite = InterfaceDataHelper.type == TestType.MATE ? mateButtonSprite : roButtonSprite;
        reloadButtonImage.sprite = InterfaceDataHelper.type == TestType.MATE ? mateReloadButtonSprite : roReloadButtonSprite;
        panelImage.sprite = InterfaceDataHelper.type == TestType.MATE ? matePanelSprite : roPanelSprite;
        
        // setIndex counts from 1: set 1 uses setSprites[0], and 0 would be out of range.
        setImage.sprite = setSprites[InterfaceDataHelper.setIndex - 1];
        base.Show();
    }
}
