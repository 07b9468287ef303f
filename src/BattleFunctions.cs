/*
 * Resolves the Transform that in-game UI should follow for a given UI type. The four skill-button
 * types map to slots 0–3 of the skill button manager's buttonPositions list. The three car-damage
 * types look up a spawned damage object by name in the scene. Any type not listed, an empty slot,
 * or a damage object that isn't found falls back to the in-game UI's own transform, so callers get
 * the UI root rather than null.
 */
using UnityEngine;

public class BattleFunctions {

    public static Transform GetUITranstorm( MAFIA.INGAME_UI_TYPE uiType ) {

        Transform goFollowTarget = null;

        switch ( uiType ) {

        case MAFIA.INGAME_UI_TYPE.SKILL_BUTTON01_UI:

            // The Count guard keeps the index in range. For example, with two registered slots,
            // SKILL_BUTTON03 fails Count > 2 and ends at the UI-root fallback instead of throwing.
            if ( GameManager.Instance.inGameUI.skillButtonManager.buttonPositions.Count > 0 ) {

                goFollowTarget = GameManager.Instance.inGameUI.skillButtonManager.buttonPositions[ 0 ].position;
            }

            break;

        case MAFIA.INGAME_UI_TYPE.SKILL_BUTTON02_UI:

            if ( GameManager.Instance.inGameUI.skillButtonManager.buttonPositions.Count > 1 ) {

                goFollowTarget = GameManager.Instance.inGameUI.skillButtonManager.buttonPositions[ 1 ].position;
            }

            break;

        case MAFIA.INGAME_UI_TYPE.SKILL_BUTTON03_UI:

            if ( GameManager.Instance.inGameUI.skillButtonManager.buttonPositions.Count > 2 ) {

                goFollowTarget = GameManager.Instance.inGameUI.skillButtonManager.buttonPositions[ 2 ].position;
            }
            break;

        case MAFIA.INGAME_UI_TYPE.SKILL_BUTTON04_UI:

            if ( GameManager.Instance.inGameUI.skillButtonManager.buttonPositions.Count > 3 ) {

                goFollowTarget = GameManager.Instance.inGameUI.skillButtonManager.buttonPositions[ 3 ].position;
            }
            break;

        case MAFIA.INGAME_UI_TYPE.CAR_DAMAGELEVEL01_UI:

            // GameObject.Find matches only active objects by exact name, and "(Clone)" is the
            // suffix Unity gives to Instantiate'd copies. The lookup runs on every call and
            // returns null while no such copy is active.
            GameObject goDamage01 = GameObject.Find( "DamageCar_destroy01(Clone)" );
            if ( goDamage01 != null ) {

                goFollowTarget = goDamage01.transform;
            }

            break;

        case MAFIA.INGAME_UI_TYPE.CAR_DAMAGELEVEL02_UI:

            GameObject goDamage02 = GameObject.Find( "DamageCar_destroy02(Clone)" );
            if ( goDamage02 != null ) {

                goFollowTarget = goDamage02.transform;
            }

            break;

        case MAFIA.INGAME_UI_TYPE.CAR_DAMAGELEVEL03_UI:

            GameObject goDamage03 = GameObject.Find( "DamageCar_destroy03(Clone)" );
            if ( goDamage03 != null ) {

                goFollowTarget = goDamage03.transform;
            }

            break;

        default:
            break;
        }

        // This shared fallback covers the default case and every failed lookup above.
        if ( goFollowTarget == null ) {

            goFollowTarget = GameManager.Instance.inGameUI.transform;
        }

        return goFollowTarget;
    }
}
