/*
 * Shows a gun's equip slot, with sprite names and localization keys set in the inspector. NONE
 * hides the whole object, and each known slot sets the sprite and, if present, the label.
 * RequireComponent makes sure the UISprite cached in Awake exists.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class GunSlotIcon : MonoBehaviour
{
    public string slot1;
    public string slot2;
    public string slotDriver;

    public string slot1LocalKey;
    public string slot2LocalKey;
    public string slotDriberLocalKey;

    public UILabel labelSlot;

    private UISprite spriteSlot;

    private void Awake()
    {
        spriteSlot = gameObject.GetComponent<UISprite>();
    }

    public void UpdateSlot(GunSlot slot)
    {
        // The object is hidden for NONE and shown again on any later call with a real slot.
        if (slot == GunSlot.NONE)
            gameObject.SetActive(false);
        else
        {
            gameObject.SetActive(true);
            if (slot == GunSlot.Slot1)
            {
                spriteSlot.spriteName = slot1;
                if (labelSlot != null)
                    labelSlot.text = Localization.Get(slot1LocalKey);
            }
            else if (slot == GunSlot.Slot2)
            {
                spriteSlot.spriteName = slot2;
                if (labelSlot != null)
                    labelSlot.text = Localization.Get(slot2LocalKey);
            }
            else if (slot == GunSlot.SlotDriver)
            {
                spriteSlot.spriteName = slotDriver;
                if (labelSlot != null)
                    labelSlot.text = Localization.Get(slotDriberLocalKey);
            }
        }
    }
}
