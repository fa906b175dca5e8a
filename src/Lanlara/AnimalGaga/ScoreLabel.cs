/*
 * Shows a score number with AppConfig.kScoreFormat and replays the "show" animation.
 */
using UnityEngine;

namespace Lanlara.AnimalGaga
{
    public class ScoreLabel : MonoBehaviour
    {

        public UILabel lblScore;
        public Animator animator;

        public void setScore(int n)
        {
            lblScore.text = n.ToString(AppConfig.kScoreFormat);
            // Resetting first keeps a pending trigger from being left set after this one fires.
            animator.ResetTrigger("show");
            animator.SetTrigger("show");
        }

        public void doRemove()
        {
            ObjectPoolController.Destroy(gameObject);
        }
    }
}
