/*
 * A lazily created singleton holding the score and whether the last answer was correct; Instance
 * creates a "Score Keeper" object on first use if no keeper has registered itself in Awake.
 */
using UnityEngine;

public class ScoreKeeper : MonoBehaviour
{
    private static ScoreKeeper _instance;

    public static ScoreKeeper Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("Score Keeper").AddComponent<ScoreKeeper>();
            }
            return _instance;
        }
    }

    public int Score { get; set; }

    public bool IsCorrect { get; set; }

    void Awake()
    {
        // The most recently awakened keeper replaces any earlier one.
        _instance = this;
    }

    public void ResetScore()
    {
        Score = 0;
    }
    
}
