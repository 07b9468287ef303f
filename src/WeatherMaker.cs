/*
 * Holds the weather prefab that WeatherController instantiates in its Awake.
 */
using UnityEngine;

public class WeatherMaker : MonoBehaviour
{
        public GameObject weatherObject;
}
