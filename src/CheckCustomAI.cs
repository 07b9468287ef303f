/*
 * Behavior tree action that builds a custom AI for the shooter body and attaches a per-unit data
 * set loaded from the "battle__ai" assets. Each tick it makes that custom AI the controller's
 * selected one, and it succeeds only when the custom AI reports ready. Setup runs once, from Start
 * or from the first Execute, whichever comes first.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Representation;
using MafiaDebug;
using MAFIA;

[RAINAction("Common/Check Custom AI")]
public class CheckCustomAI : RAINAction{
    private bool                    _init   = false;

    private ShooterBase             _shooterBase = null;

    private ShooterAI               _myAI = null;

    private CustomAI                _customAI = null;

    public string                   _customAIDataName;
    /// <summary>
    /// Editor-set expression. When it is valid, its variable name (not its evaluated value)
    /// replaces _customAIDataName as the asset name loaded during setup.
    /// </summary>
    public  RAIN.Representation.Expression  customAIDataName    = new Expression(); 

	public CheckCustomAI(){
	}
	
	public override void Start(RAIN.Core.AI ai){
        if( false == _init ) {
            _InitData( ai );
        }
    }
	
	public override ActionResult Execute(RAIN.Core.AI ai){
        if( false == _init ) {
            _InitData( ai );
        }

        ActionResult ar = ActionResult.FAILURE;

        // Assigned on every tick, so actions such as Reset Custom AI, which read selectedCustomAI,
        // work on this instance.
        _myAI.customAIController.selectedCustomAI = _customAI;

        if( true == _customAI.IsReady() )
        {
            ar = ActionResult.SUCCESS;
        }
        return ar;
	}

    private void _InitData( RAIN.Core.AI ai ) {
        _init = true;
        _shooterBase    = ai.Body.GetComponent<ShooterBase>();
        if( null != _shooterBase ) {
            _myAI = _shooterBase.AI as ShooterAI;
        }

        // The null check on _customAI means each action instance creates at most one custom AI.
        if( null != _myAI && null == _customAI ) {
            _customAI = _myAI.customAIController.CreateCustomAI( _shooterBase );
        }
       
        if( true == customAIDataName.IsValid ) {
            _customAIDataName = customAIDataName.VariableName;
        }
        GameObject originCustomAIData = Singleton.Singleton<ResourceManager>.Instance.LoadAsset<GameObject>( "battle__ai", _customAIDataName, LoadedAssetType.PREFAB );

        if( null == originCustomAIData ) {
            MafiaDebug.Debug.LogError("<Error> : Cant find CustomAIData. / CheckCustomAI" );
        }
            
        // The clone is parented under the AI's transform. Its CustomAIDataSet becomes the custom
        // AI's personal data and is bound to this shooter's player.
        GameObject customAIData = (GameObject)GameObject.Instantiate( originCustomAIData );

        customAIData.transform.parent = _myAI.transform;
        _customAI.personalData = customAIData.GetComponent<CustomAIDataSet>();
        _customAI.personalData.SetPlayer( _shooterBase.player );
    }
}
