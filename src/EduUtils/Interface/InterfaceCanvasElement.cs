using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace EduUtils.Interface
{
    /// <summary>
    /// A panel of the interface: Activate shows it, its close button hides it.
    /// </summary>
    public class InterfaceCanvasElement : MonoBehaviour
    {
        [SerializeField] protected GameObject root;
        [SerializeField] protected Button closeButton;

        public event UnityAction<InterfaceCanvasElement> ElementClosed;

        private void Awake()
        {
            closeButton.onClick.AddListener(Close);
        }

        public void Activate()
        {
            root.SetActive(true);
        }

        public void Close()
        {
            root.SetActive(false);
            ElementClosed?.Invoke(this);
        }
    }
}
