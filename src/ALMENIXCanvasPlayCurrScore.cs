/*
 * Drives the score label from the data manager's current and best scores. UpdateScore refreshes
 * the shown value and picks a white or a black colour pulse, depending on whether the current
 * score has passed the best. It then adds a scale pulse that shrinks the text from triple size.
 */
using UnityEngine;

public class ALMENIXCanvasPlayCurrScore : LORVOVIOText
{
    private long currScore;
    private long bestScore;
    private Color scoreDefaultColor = new Color(1, 1, 1, 1);
    private Color ScoreDefaultAniFromColor = new Color(1, 1, 1, 0);
    private Color scoreDefaultAniToColor = new Color(1, 1, 1, 0.5f);
    private Color ScoreBestFocusAniFromColor = new Color(0, 0, 0, 0);
    private Color ScoreBestFocusAniToColor = new Color(0, 0, 0, 0.5f);
    private Vector3 vec3CurrScoreFocusFromScale = new Vector3(3, 3, 3);
    private Vector3 vec3CurrScoreFocusToScale = new Vector3(1.0f, 1.0f, 1.0f);

    public void Create() {
        this.Hide(false);
    }

    public void StartPlayBeginState() {
        SetColor(scoreDefaultColor);
        SetValue(DMDataManager.Instance.GetCurrentScore());
    }

    public void StartResultBeginState() {
        Hide(true);
    }

    public void UpdateScore() {
        currScore = DMDataManager.Instance.GetCurrentScore();
        bestScore = DMDataManager.Instance.GetBestScore();
        SetValue(currScore);

        //  Score가 Best를 아직 능가하지 못하고 있다면, 기본 애니메이션 적용
        if (currScore <= bestScore) {
            // Equality counts as not surpassing: with a best of 10, a score of 10 gets the white
            // pulse and 11 gets the black one.
            AniColor(ScoreDefaultAniFromColor, scoreDefaultAniToColor, scoreDefaultColor, 0.3f, LeanTweenType.easeOutQuad);
        }
        //  능가하였다면 다른 애니메이션 적용
        else {
            AniColor(ScoreBestFocusAniFromColor, ScoreBestFocusAniToColor, scoreDefaultColor, 0.3f, LeanTweenType.easeOutQuad);
        }

        // Runs in both branches, so every score change scales the text from 3 down to 1 over 0.3
        // seconds.
        AniScale(vec3CurrScoreFocusFromScale, vec3CurrScoreFocusToScale, Vector3.one, 0.3f, LeanTweenType.easeInBack);
    }
}
