using I2.Loc;
using UnityEngine;

namespace Velnotia
{
    /// <summary>
    /// Out-of-money panel that keeps the first awakened instance in I, removing duplicate
    /// components; its button opens the shop through GeneralActions.
    /// </summary>
    public class OutOfMoneyUIController : AbstractUIConroller
    {
        public static OutOfMoneyUIController I;

        private void Awake()
        {
            if (I != null && I != this)
            {
                Destroy(this);
                return;
            }
            I = this;
        }

        public void OnShopOpenBtnAction()
        {
            GeneralActions.Instance.SetShopState(true);
        }
    }
}
