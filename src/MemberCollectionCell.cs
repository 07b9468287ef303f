/*
 * Grid cell for one member-collection slot. The cell data is a pair of a slot key and that slot's
 * list of collection levels, and it is handed to MemberCollectionInfo to render. SendMemberCollect
 * asks the server to complete the collection currently shown. On success it re-renders the same
 * slot and broadcasts a member update.
 */
using UnityEngine;
using System.Collections.Generic;

public class MemberCollectionCell : GridCellBase
{
    public MemberCollectionInfo memberCollectionInfo;

	KeyValuePair<uint , List<MasterData.MasterMemberCollection>> _cellData;

	protected override void UpdateCellData (object data)
	{
		_cellData = (KeyValuePair<uint, List<MasterData.MasterMemberCollection>>)data;

        _UpdateMemberCollection();
	}

    private void _UpdateMemberCollection()
    {
        memberCollectionInfo.UpdateMemberCollection(_cellData.Key, _cellData.Value);
        gameObject.name = _cellData.Key.ToString();
    }

    public void SendMemberCollect()
    {
        WAS_COMPLETE_MEMBER_COLLECTION completeMemberCollection = new WAS_COMPLETE_MEMBER_COLLECTION();
        completeMemberCollection.reqData.member_collection_master_id = memberCollectionInfo.CollectionID;
        completeMemberCollection.resWasDataSuccessFn += delegate(WASPacketBase _packet)
        {
            _UpdateMemberCollection();
			RadioStation.MemberUpdated();
        };

        completeMemberCollection.Send();
    }

}
