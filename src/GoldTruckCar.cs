/*
 * Builds a gold truck out of a lock prop and a set of box props, all owned by the car. Init
 * creates the lock and then the boxes, runs the base Init, and then hides every box. When the lock
 * prop dies, its dieCallback calls OpenDoor, which shows the boxes again. Both creation steps read
 * truckInfo, so SetInfo has to run before Init. _CreateBox needs boxSet, so it loads the position
 * set before it places any box.
 */
using UnityEngine;
using System.Collections.Generic;
using Singleton;

public class GoldTruckCar : MafiaCar
{
    /// <summary>
    /// Set by SetInfo with an "as" cast, so it is null when the info passed in is not a cGoldTruck.
    /// </summary>
    public cGoldTruck truckInfo;

    public Transform lockAttachment;
    public Transform boxAttachment;

    public UnitProp lockProp;
    /// <summary>
    /// Filled by _CreateBox in the same order as truckInfo.boxInfo.boxes, one prop per box entry.
    /// </summary>
    public List<PropCarBox> boxProps = new List<PropCarBox>();
    
    /// <summary>
    /// Parented under boxAttachment; _CreateBox uses it to place each box model by its sizeType.
    /// </summary>
    CarBoxPositionSet boxSet;

    #region UNITY CALLBACK
    void Awake()
    {
        AddInitComponent();
    }
    #endregion

    #region PUBLIC METHODS
    /// <summary>
    /// The boxes are created and then deactivated after base.Init, so they stay hidden until the
    /// lock dies and OpenDoor runs.
    /// </summary>
    public override void Init()
    {
        _CreateLock();
        _CreateBox();
        base.Init();

        _EnableBoxes(false);

    }

    public override void SetInfo(cUnitBaseInfo info)
    {
        base.SetInfo(info);
        truckInfo = info as cGoldTruck;
    }

	public override MAFIA.BATTLE_OBJECT_TYPE GetBattleObjectType() { return MAFIA.BATTLE_OBJECT_TYPE.GOLDTRUCK; }

    public override void OnStart()
    {
    }

    public override void Die()
    {
    }
    #endregion

    #region PRIVATE METHODS
    void _CreateLock()
    {
        lockProp = Singleton<ItemManager>.Instance.CreateCarLock(truckInfo.lockInfo);
        if (lockProp == null)
        {
            MafiaDebug.Debug.LogError("Cant create propOBJ!");
        }
        lockProp.transform.parent = lockAttachment;
        lockProp.player = this.player;
        lockProp.GenHitBox();
        // Destroying the lock is what reveals the boxes.
        lockProp.dieCallback = OpenDoor;
    }

    void _CreateBox()
    {
        // 박스 위치를 잡아놓은 프리팹을 로드한다.
        _LoadBoxPositionSet();

        foreach (cCarBoxInfo box in truckInfo.boxInfo.boxes)
        {
            // 박스 모델을 불러와서
            GameObject boxObj = Singleton<ItemManager>.Instance.CreateCarBoxModel(box);

            // 박스 세트에 맞게 타입에 맞는 위치로 이동시킨다.
            PropCarBox boxProp = boxSet.Locate(boxObj.transform, box.sizeType);
            boxProp.SetInfo(box);
            boxProp.player = player;
            boxProp.GenHitBox();
            // The intact model is added first, at index 0, and the broken model added below sits
            // at index 1, so Select(0) starts each box intact.
            boxProp.objSelector.Objs.Add(boxObj);
            // 부서진 박스도 미리붙여놓자.
            GameObject brokenBoxObj = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>(string.Empty, MAFIA.PathGetter.GetCarBrokenBoxModelPath(box.sizeType), LoadedAssetType.Local);
            brokenBoxObj = Instantiate(brokenBoxObj) as GameObject;
            boxProp.objSelector.Objs.Add(brokenBoxObj);
            brokenBoxObj.transform.parent = boxProp.childModelPos;
            brokenBoxObj.transform.InitLocalTransform();

            boxProp.objSelector.Select(0);

            boxProps.Add(boxProp);
        }
    }

    public void _LoadBoxPositionSet()
    {
        boxSet = CarBoxPositionSet.CreateCarBoxPositionSet(truckInfo.boxInfo.boxPositionSetPrefabName);
        boxSet.transform.parent = boxAttachment;
        boxSet.transform.InitLocalTransform();       
    }
    #endregion

    public void OpenDoor()
    {
        _EnableBoxes(true);
    }

    /// <summary>
    /// Sets the active state of every box GameObject and does nothing when the list is empty.
    /// </summary>
    private void _EnableBoxes(bool enable)
    {
        for (int i = 0; i < boxProps.Count; i++)
        {
            boxProps[i].gameObject.SetActive(enable);
        }
    }
}
