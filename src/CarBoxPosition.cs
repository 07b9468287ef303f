using UnityEngine;

/// <summary>
/// Marks one seat slot in a vehicle and the box size it accepts.
/// </summary>
public class CarBoxPosition : MonoBehaviour {
	//해당 포지션 크기
	public MAFIA.UNIT_BOX_SIZE_TYPE sizeType = MAFIA.UNIT_BOX_SIZE_TYPE.NONE;
}
