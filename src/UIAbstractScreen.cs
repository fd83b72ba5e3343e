/*
 * Base for screens that show and hide a root object, tracking the state in IsHidden and raising
 * OnShown or OnClose after each change.
 */
using UnityEngine;
using UnityEngine.Events;

public abstract class UIAbstractScreen : MonoBehaviour
{
    [SerializeField] protected RectTransform _root;
    public event UnityAction<UIAbstractScreen> OnClose;
    public event UnityAction<UIAbstractScreen> OnShown;
    /// <summary>
    /// Starts true; the test controller's exit flow polls it to know when every screen has finished
    /// hiding.
    /// </summary>
    public bool IsHidden = true;
    public virtual void Show()
    {
        IsHidden = false;
        _root.gameObject.SetActive(true);
        
        OnShown?.Invoke(this);
    }

    public virtual void Hide()
    {
        IsHidden = true;
        _root.gameObject.SetActive(false);
        OnClose?.Invoke(this);
    }
}
