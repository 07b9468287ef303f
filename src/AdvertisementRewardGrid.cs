/*
 * Grid for advertisement reward cards, with only GridBase behavior.
 */
using UnityEngine;

public class AdvertisementRewardGrid : GridBase
{

}
