/*
 * An empty popup type that relies entirely on PopupBase behaviour.
 */
using UnityEngine;

public class LeagueInfoPopup : PopupBase
{
}
