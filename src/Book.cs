/*
 * Animates a book object on mouse hover and click with DOTween, then either opens the linked
 * BookInterface or, in development mode, shows an OK message box. A MouseEventSystem added in
 * Awake sends enter, exit and click events to one handler. Hover and click tweens share one
 * sequence field, so each new tween kills the previous one. The isClicking flag lets a click
 * animation finish without being replaced by hover tweens, while isHovered keeps tracking the
 * pointer. OnDisable unhooks the handler and snaps scale and rotation back to the values recorded
 * in Awake.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Interface.UI;
using UnityEngine;

public class Book : MonoBehaviour
{
    [SerializeField] private bool isDevelopment;
    [SerializeField] private MessageBox messageBox;
    [SerializeField] private BookInterface bookVisualObject;
    [SerializeField] private float hoverScale = 1.08f;
    [SerializeField] private float hoverTilt = -3f;
    [SerializeField] private float hoverDuration = 0.2f;
    [SerializeField] private float clickScale = 0.94f;

    private Transform bookVisual;
    private MouseEventSystem mouseEventSystem;
    private Sequence animationSequence;
    private Vector3 initialScale;
    private Quaternion initialRotation;
    private bool isHovered;
    private bool isClicking;

    private void Awake()
    {
        // Falls back to this object's own transform when no visual is set, so all tweens act on
        // it.
        if (bookVisual == null)
        {
            bookVisual = transform;
        }

        // Records the rest pose before any tween runs; every target scale and rotation below is
        // computed from these values.
        initialScale = bookVisual.localScale;
        initialRotation = bookVisual.localRotation;

        // OnEnable subscribes to this component, so it must exist before OnEnable runs; Unity
        // calls Awake first.
        mouseEventSystem = gameObject.AddComponent<MouseEventSystem>();
    }

    private void OnEnable()
    {
        mouseEventSystem.MouseEvent += HandleBookMouseEvent;
    }

    private void Start()
    {
        MouseEventProccessor.Instance.captureMouseMouveEvents = true;
    }

    private void OnDisable()
    {
        mouseEventSystem.MouseEvent -= HandleBookMouseEvent;
        // Killing without completing leaves the transform mid-tween, so the rest pose is restored
        // explicitly below.
        KillAnimation();
        bookVisual.localScale = initialScale;
        bookVisual.localRotation = initialRotation;
        isHovered = false;
        isClicking = false;
    }

    private void HandleBookMouseEvent(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            // Clicks that arrive while a click animation is running are ignored, so rapid clicks
            // don't restart it.
            if (!isClicking)
            {
                PlayClickAnimation();
            }

            return;
        }

        if (type == MouseEventType.ENTER)
        {
            // The hover state is recorded even mid-click, so the hover pose played after a
            // development-mode click matches where the pointer ended up.
            isHovered = true;
            if (!isClicking)
            {
                PlayHoverAnimation();
            }

            return;
        }

        if (type == MouseEventType.EXIT)
        {
            isHovered = false;
            if (!isClicking)
            {
                PlayHoverAnimation();
            }
        }
    }

    private void PlayHoverAnimation()
    {
        KillAnimation();

        // Example: with initialScale (1,1,1) and hoverScale 1.08, hovering targets
        // (1.08,1.08,1.08), and leaving returns to (1,1,1).
        var targetScale = initialScale * (isHovered ? hoverScale : 1f);
        // The tilt of hoverTilt degrees (-3 by default) is applied about local Z on top of the
        // initial rotation.
        var targetRotation = isHovered ? initialRotation * Quaternion.Euler(0f, 0f, hoverTilt) : initialRotation;

        animationSequence = DOTween.Sequence()
            .SetUpdate(true)
            .Append(bookVisual.DOScale(targetScale, hoverDuration).SetEase(Ease.OutBack))
            .Join(bookVisual.DOLocalRotateQuaternion(targetRotation, hoverDuration).SetEase(Ease.OutQuad));
    }

    private void PlayClickAnimation()
    {
        // Set before the kill so hover events during the press are held off until OnComplete
        // clears the flag.
        isClicking = true;
        KillAnimation();

        animationSequence = DOTween.Sequence()
            .SetUpdate(true)
            .Append(bookVisual.DOScale(initialScale * clickScale, 0.08f).SetEase(Ease.OutQuad))
            .Append(bookVisual.DOScale(initialScale * hoverScale, 0.16f).SetEase(Ease.OutBack))
            .OnComplete(() =>
            {
                // Cleared here because the sequence finished on its own, so a later KillAnimation
                // has nothing to stop.
                animationSequence = null;
                isClicking = false;
                // Outside development mode the book interface opens and the book stays at hover
                // scale.
                if (!isDevelopment)
                {
                    bookVisualObject.Show();
                    return;
                }
                    
                PlayHoverAnimation();
                ShowDevelopmentMessage();
            });
    }

    private void ShowDevelopmentMessage()
    {
        // The local handler unsubscribes itself, so each activation of the message box restores
        // input capture once.
        void OnButtonPressed(MessageBox.MessageBoxButton buttonType)
        {
            messageBox.MessageBoxButtonPressed -= OnButtonPressed;
            MouseEventProccessor.Instance.captureEvents = true;
        }

        // Global event capture stays off while the box is open and is switched back on by the
        // button handler.
        MouseEventProccessor.Instance.captureEvents = false;
        messageBox.MessageBoxButtonPressed += OnButtonPressed;
        messageBox.Activate(MessageBox.MessageBoxType.OK, "Aplicația este în curs de finalizare.", 15);
    }

    private void KillAnimation()
    {
        // The null check lets this be called repeatedly, including from OnDisable when no tween is
        // running.
        if (animationSequence == null)
        {
            return;
        }

        // Kill(false) stops the tween without jumping it to its end values.
        animationSequence.Kill(false);
        animationSequence = null;
    }
}
