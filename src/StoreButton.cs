/*
 * On click, makes the sibling StoreItem the store's selected item. Without a StoreItem, clicks do
 * nothing.
 */
using UnityEngine;

public class StoreButton : AbstractButton {
    public StoreItem item;

    void Awake() {
        item = GetComponent<StoreItem>();
    }

    public override void OnBtnClick() {
        if(item != null) {
            StoreController.Instance.SetCurrentItem(item);
        }
    }
}
