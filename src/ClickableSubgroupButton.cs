/*
 * Holds a test type for a subgroup button and a one-shot click flag: the first CLICK event passed
 * to OnButtonTrigger clears _canClick, and later clicks are ignored.
 */
using EduUtils.Events;
using UnityEngine;
using UnityEngine.Events;

public class ClickableSubgroupButton : MonoBehaviour
{
    public TestType testType;


    private bool _canClick;

    public event UnityAction<TestType> OnClick;

    private void Start()
    {
        MouseEventProccessor.Instance.captureMouseMouveEvents = true;
        _canClick = true;
    }
    
    private void OnButtonTrigger(GameObject target, MouseEventType type)
    {
        if (type != MouseEventType.CLICK || !_canClick) return;
        _canClick = false;
    }
}
