/*
 * Out-of-food panel that keeps the first awakened instance in I, destroying only the duplicate
 * component, and whose button asks GeneralActions, when present, for the watch-video food offer.
 */
using I2.Loc;
using UnityEngine;

namespace Velnotia
{
    public class OutOfFoodUIController : AbstractUIConroller
    {
        public static OutOfFoodUIController I;

        private void Awake()
        {
            if (I != null && I != this)
            {
                Destroy(this);
                return;
            }
            I = this;
        }

        public void OnGetFreeFoodBtnAction()
        {
            if (GeneralActions.Instance != null)
            {
                GeneralActions.Instance.ShowWatchVideoForFood();
            }
        }
    }
}
