using UnityEngine;
using UnityEngine.UI;

namespace Velnotia
{
    /// <summary>
    /// Animates the quest button as a notice, enabling the animator when SimpleQuestSystem reports
    /// a completed quest, subscribed only while enabled, or when ShowNotification finds the
    /// button's parent active; pressing the button stops, rewinds and whitens it.
    /// </summary>
    public class QuestNotificatorUIController : MonoBehaviour
    {
        public static QuestNotificatorUIController I;

        public Image OpenBtnImage;
        public Animator animator;

        private void OnEnable()
        {
            SimpleQuestSystem.Instance.onQuestCompleted += OnQuestCompleted;
        }

        private void OnDisable()
        {
            SimpleQuestSystem.Instance.onQuestCompleted -= OnQuestCompleted;
        }

        private void Awake()
        {
            if (I != null && I != this)
            {
                Destroy(this);
                return;
            }
            I = this;
        }

        public void OnShowBtnAction()
        {
            animator.enabled = false;
            animator.SetTime(0);
            // The stopped animator no longer drives the image, so its color is reset by hand.
            OpenBtnImage.color = Color.white;
        }

        public void ShowNotification()
        {
            Debug.LogFormat("[{0}] : ShowNotification", name);
            // activeSelf reads only the parent's own flag, not whether its ancestors are active.
            if (OpenBtnImage.transform.parent.gameObject.activeSelf)
            {
                animator.enabled = true;
            }
        }

        private void OnQuestCompleted(int questId)
        {
            animator.enabled = true;
        }
    }
}
