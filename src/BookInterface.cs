/*
 * Controls the opened-book screen: it wires the chapter buttons, a close button and a contents
 * button, and saves whether the screen is open in PlayerPrefs. When the game is not owned, every
 * chapter button except the one named "Set_1" turns grayscale, has its hover locked, and opens the
 * buy box on click instead of loading. Opening the contents canvas turns off global event capture
 * and the MouseEventSystem components of the listed UI elements; closing it, signalled by
 * ElementClosed, turns both back on. A permitted chapter click writes the test type, ID and set
 * into InterfaceDataHelper before loading the test scene.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Interface;
using EduUtils.Interface.Navigation;
using EduUtils.Interface.UI;
using EduUtils.Visual;
using UnityEngine;

public class BookInterface : MonoBehaviour
{
    [SerializeField]
    private GameObject root;
    [SerializeField]
    private GameObject bookVisual;
    [SerializeField]
    private GameObject bookCloseButton;
    [SerializeField]
    private GameObject contentButton;
    [SerializeField]
    private GameObject[] uiElements;

    [SerializeField]
    private CuprinsCanvas contentVisual;
    
    public ClickableCapButton[] capButtons;

    private MainInterface mainInterface;

    private void Start()
    {
        foreach (var capButton in capButtons)
        {
            // The same name rule is checked again in OnCapButtonClick, because eventsLocked only
            // stops hover and clicks still reach the handler.
            if (!MainInterface.ownsGame && capButton.name != "Set_1")
            {
                capButton.gameObject.AddComponent<EDUGrayscale>();
                capButton.eventsLocked = true;
            }
            
            capButton.OnClick += OnCapButtonClick;
        }

        bookCloseButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += CloseBookInterface;
        contentButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += OpenContent;

        // Locked chapter clicks open the buy box through this reference.
        mainInterface = FindObjectOfType<MainInterface>();
        contentVisual.ElementClosed += OnContentClosed;

        // Restores the open state saved by Show and Hide, so the book reopens when this scene
        // loads again.
        if (PlayerPrefs.GetInt("BookInterfaceOpen", 0) == 1)
        {
            Show();
        }
    }

    private void OpenContent(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            MouseEventProccessor.Instance.captureEvents = false;
            DisableUIElementsEvents(true);
            contentVisual.Activate();
        }
    }

    private void OnContentClosed(InterfaceCanvasElement obj)
    {
        MouseEventProccessor.Instance.captureEvents = true;
        DisableUIElementsEvents(false);
    }

    /// <summary>
    /// true disables and false enables; elements without a MouseEventSystem are skipped.
    /// </summary>
    private void DisableUIElementsEvents(bool disable)
    {
        foreach (var target in uiElements)
        {
            var targetMouseEventSystem = target.GetComponent<MouseEventSystem>();
            if (targetMouseEventSystem != null)
            {
                targetMouseEventSystem.enabled = !disable;
            }
        }
    }

    private void CloseBookInterface(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            Hide();
        }
    }

    public void Hide()
    {
        PlayerPrefs.SetInt("BookInterfaceOpen", 0);
        // The closed book and the open book root are never shown together; Hide and Show swap
        // them.
        bookVisual.SetActive(true);
        root.SetActive(false);

    }

    public void Show()
    {
        bookVisual.SetActive(false);
        root.SetActive(true);
        PlayerPrefs.SetInt("BookInterfaceOpen", 1);
    }

    private void OnCapButtonClick(string targetButtonName, TestType testType, string testID, int setID)
    {
        if(!MainInterface.ownsGame && targetButtonName != "Set_1")
        {
            mainInterface.showBuyBox(null, MouseEventType.CLICK);
            return;
        }

        InterfaceDataHelper.type = testType;
        InterfaceDataHelper.testID = testID;
        // These statics are read after the scene load by the test controller, which picks the test
        // prefab from the type and passes on the set index.
        InterfaceDataHelper.setIndex = setID;

        Debug.Log($"LOADING: {InterfaceDataHelper.testID} {InterfaceDataHelper.type}");
        Navigator.getInstance().LoadLevel("clasa2_tests");
    }
    
}
