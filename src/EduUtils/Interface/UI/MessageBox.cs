/*
 * Shows a message with its text at the given font size, with the OK button shown only for the OK
 * type. Pressing OK hides the box and then raises MessageBoxButtonPressed with OK. Awake wires the
 * button, so okButton must be set before the object wakes.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace EduUtils.Interface.UI
{
    public class MessageBox : MonoBehaviour
    {
        public enum MessageBoxType
        {
            OK
        }

        public enum MessageBoxButton
        {
            OK
        }

        [SerializeField] private GameObject root;
        [SerializeField] private TMP_Text messageText;
        [SerializeField] private Button okButton;

        public event UnityAction<MessageBoxButton> MessageBoxButtonPressed;

        void Awake()
        {
            okButton.onClick.AddListener(() => Press(MessageBoxButton.OK));
        }

        public void Activate(MessageBoxType type, string text, int fontSize)
        {
            messageText.fontSize = fontSize;
            messageText.SetText(text);
            okButton.gameObject.SetActive(type == MessageBoxType.OK);
            root.SetActive(true);
        }

        private void Press(MessageBoxButton button)
        {
            root.SetActive(false);
            MessageBoxButtonPressed?.Invoke(button);
        }
    }
}
