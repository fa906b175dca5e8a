/*
 * Keeps exactly one pooled score label under this transform. Each setScore removes the previous
 * label and spawns a fresh one, which replays its show animation.
 */
using UnityEngine;
using Lanlara.AnimalGaga;

namespace Lanlara
{
    public class ScorePanel : MonoBehaviour
    {
        public PoolableObject scorePrefab;

        ScoreLabel oldScore;

        void Awake()
        {
            GameUtil.clearChildren(transform);
        }

        public void setScore(int score)
        {
            if (oldScore != null)
            {
                oldScore.doRemove();
                oldScore = null;
            }
            ScoreLabel scoreLabel = GameUtil.createPoolable<ScoreLabel>(scorePrefab, transform);
            scoreLabel.setScore(score);
            oldScore = scoreLabel;
        }
    }
}
