/*
 * A chapter button that reveals its discipline container on hover and, on click, reports which
 * test was chosen. The half of the button under the pointer picks the subject: at or above the
 * button's world Y gives ROMAN_LANGUAGE, below it gives MATE. The chapter number is the part of
 * the object name after the first underscore, so names must look like "Set_3". eventsLocked stops
 * hover but not clicks.
 */
using EduUtils.Events;
using EduUtils.Interface;
using EduUtils.Interface.Navigation;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.Events;

public class ClickableCapButton : MonoBehaviour
{
    public GameObject disciplineContainer;
    public SpriteMask mask;
    public ClickableSubgroupButton[] subgroupButtons;
    public bool eventsLocked;

    [SerializeField]
    private bool isShown = false;

    public event UnityAction<string, TestType, string, int> OnClick;

    private void Start()
    {
        // Replaces any mask set in the inspector with this object's own SpriteMask, which stays
        // off until hover.
        mask = GetComponent<SpriteMask>();

        subgroupButtons = GetComponentsInChildren<ClickableSubgroupButton>();
        
        gameObject.AddComponent<MouseEventSystem>().MouseEvent += OnCapButtonClick; 

        mask.enabled = false;

        MouseEventProccessor.Instance.captureMouseMouveEvents = true;
    }

    private void ShowDisciplineContainer()
    {
        isShown = true;
        disciplineContainer.SetActive(true);
        mask.enabled = true;
    }

    private void HideDisciplineContainer()
    {
        mask.enabled = false;
        disciplineContainer.SetActive(false);
        isShown = false;
    }

    private void OnCapButtonClick(GameObject target, MouseEventType type)
    {
        if(type == MouseEventType.CLICK)
        {
            var testType = 
                EduUtils.Common.EDUCam.Instance.attachedCamera.ScreenToWorldPoint(Input.mousePosition).y >=
                transform.position.y ? TestType.ROMAN_LANGUAGE : TestType.MATE;

            // Example: object "Set_3" clicked in its lower half gives test name "Cap3Test2" and
            // set index 3; a name without an underscore throws here.
            var targetCapID = "Cap" + name.Split('_')[1];
            var targetTestID = "Test" + (testType == TestType.ROMAN_LANGUAGE ? 1 : 2);

            var testName = targetCapID + targetTestID;
            
            OnClick?.Invoke(name, testType, testName, int.Parse(name.Split('_')[1]));
            return;
        }
        else if(type == MouseEventType.OVER || type == MouseEventType.ENTER )
        {
            if (eventsLocked) return;
            // OVER can arrive repeatedly while hovering, so isShown keeps the container from being
            // shown again each time.
            if(!isShown)ShowDisciplineContainer();
        }else if(type == MouseEventType.EXIT)
        {
            if(eventsLocked)return;
            HideDisciplineContainer();
        }
    }
}
