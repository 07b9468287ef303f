/*
 * Drives one gun entry's overlay. While the entry is not selected, the two equipped markers follow
 * whether a shooter or a driver has the gun equipped. Selecting hides both markers, and
 * deselecting restores them and hides the equip button.
 */
using UnityEngine;

public class GunInfoOveray : MonoBehaviour
{

    public GameObject cashIcon;
    public GameObject goldIcon;
    public UILabel price;
    public GameObject lockImg;

    public GameObject equipBtn;
    public GameObject buyBtn;

    public GameObject equipped1;
    public GameObject equipped2;

    private bool equippedByShooter = false;
    private bool equippedByDriver = false;

    private bool selected = false;

    public void SetEquippedByShooter(bool b)
    {
        equippedByShooter = b;
    }

    public void SetEquippedByDriver(bool b)
    {
        equippedByDriver = b;
    }
    /// <summary>
    /// Each enable starts unselected, with both action buttons hidden.
    /// </summary>
    void OnEnable()
    {
        equipBtn.SetActive(false);
        buyBtn.SetActive(false);
        selected = false;
    }
    
    void Update () {
        // Runs every frame, so flags set through the setters show up without a call to OnDeselect.
        equipped1.SetActive(equippedByShooter && selected == false);
        equipped2.SetActive(equippedByDriver && selected == false);
	}

    public void OnSelect()
    {
        selected = true;
        equipped1.SetActive(false);
        equipped2.SetActive(false);
    }

    public void OnDeselect()
    {
        selected = false;
        equipBtn.SetActive(false);
        equipped1.SetActive(equippedByShooter);
        equipped2.SetActive(equippedByDriver);
    }


    void ApplyMasterGunInfo(MasterData.MasterGunInfo mgi)
    {
        price.text = mgi.Name;
    }
}
