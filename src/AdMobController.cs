/*
 * Ad controller that keeps all base defaults, so it never shows ads.
 */
using UnityEngine;

public class AdMobController : AdControllerBase
{
}
