/*
 * Shows one progress dot per question of the current test and marks answers on them. SpawnDots
 * replaces any old dots, pops the new ones in one after another, then enlarges the first.
 * ColorCurrentDot paints the enlarged dot with correctColor or wrongColor, shrinks it back to
 * normal size and advances _dotIndex. SpawnDots must have finished before ColorCurrentDot is
 * called, since it fills _dotsList and resets the index.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIDotsViewScreen : UIAbstractScreen
{
    private List<Image> _dotsList = new List<Image>();
    [SerializeField] TestsScriptableObject romanaTests, mateTests;

    public Image dotPrefab;
    public Transform dotContainer;

    public Color correctColor;
    public Color wrongColor;

    private int _dotIndex;
    public override void Hide()
    {
        base.Hide();
        
    }
    public  override void Show()
    {
       
        base.Show();

    }

    /// <summary>
    /// async void: the caller can't await it, and _dotIndex is only reset after the delay below.
    /// </summary>
    public async void SpawnDots()
    {
        
        // Any type other than ROMAN_LANGUAGE reads its count from mateTests.
        var currentCapTestsCount = InterfaceDataHelper.type == TestType.ROMAN_LANGUAGE ? romanaTests.CurrentCapTestsCount(InterfaceDataHelper.testID) : mateTests.CurrentCapTestsCount(InterfaceDataHelper.testID);

        try
        {
            // Destroyed Unity objects compare equal to null, so dots already removed elsewhere are
            // skipped.
            foreach (var dot in _dotsList.Where(dot => dot != null))
            {
                Destroy(dot.gameObject);
            }

            _dotsList = new List<Image>();

            for (int i = 0; i < currentCapTestsCount; i++)
            {
                Image newDot = Instantiate(dotPrefab, dotContainer);

                // Each dot grows from 0 to full size over 0.5 s, dot i starting after i × 0.1 s.
                newDot.transform.DOScale(1f, 0.5f).From(0).SetDelay(i * 0.1f).SetEase(Ease.OutExpo);
                _dotsList.Add(newDot);
            }

            // Waits 0.1 s per dot before highlighting the first: 10 dots give 1000 ms, about when
            // the last dot starts growing.
            await Task.Delay((int) (currentCapTestsCount * 0.1f * 1000));

            _dotIndex = 0;

            ScaleCurrentDot();
        }
        catch (System.Exception)
        {

            throw;
        }
    }

    public void ColorCurrentDot(bool correct, bool moveNext)
    {
        var colorToSet = correct ? correctColor : wrongColor;

        // _dotIndex must be below the dot count; after the last dot has been marked it points past
        // the list.
        Image currentDot = _dotsList[_dotIndex];
        currentDot.color = colorToSet;
        currentDot.transform.DOScale(1f, 0.5f).SetEase(Ease.OutBack);

        _dotIndex++;

        // With moveNext false, no dot stays enlarged after this one is marked.
        if (moveNext)
        {
            ScaleCurrentDot();
        }
    }

    private void ScaleCurrentDot()
    {
        // The check skips a destroyed dot; it doesn't guard an index past the end.
        if (_dotsList[_dotIndex] != null)
        {
            _dotsList[_dotIndex].transform.DOScale(1.25f, 0.25f);
        }
    }
}
