/*
 * A contents-list button that starts a specific test set. Access is judged from the parent
 * object's name: unless the game is owned, only a parent named "Set1" stays in color and
 * clickable, and other buttons get the grayscale material and open the buy box. Permitted clicks
 * are dropped while a scene is already loading; otherwise they store type, test ID and set index
 * in InterfaceDataHelper and load the test scene.
 */
using EduUtils.Events;
using EduUtils.Interface;
using EduUtils.Interface.Navigation;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.UI;

public class ContentClickableSetButton : MonoBehaviour
{
    public TestType testType;
    public string testID;
    public int setIndex;
    public Button targetButton;
    public Material grayScaleMaterial;

    private MainInterface mainInterface;
    private Image targetImage;
    private string targetName;

    private void Start()
    {
        targetName = transform.parent.name;
        mainInterface = FindObjectOfType<MainInterface>();
        targetButton.onClick.AddListener(OnClick);
        targetImage = targetButton.GetComponent<Image>();
        
        // This name has no underscore, unlike the "Set_1" check for chapter buttons.
        if (!MainInterface.ownsGame && targetName != "Set1")
        {
            targetImage.material = grayScaleMaterial;
        }
    }
    
    private void OnClick()
    {
        if(!MainInterface.ownsGame && targetName != "Set1")
        {
            mainInterface.showBuyBox(null, MouseEventType.CLICK);
            return;
        }

        // Stops a second click from starting another load while one is in progress.
        if (Navigator.getInstance().isLoading) return;

        InterfaceDataHelper.type = testType;
        InterfaceDataHelper.testID = testID;
        InterfaceDataHelper.setIndex = setIndex;

        Debug.Log($"LOADING: {InterfaceDataHelper.testID} {InterfaceDataHelper.type}");
        Navigator.getInstance().LoadLevel("clasa2_tests");
    }
}
