/*
 * On Awake, finds a WeatherMaker in the scene and, if one exists, instantiates its weatherObject
 * under this object's transform through PluginUtil.
 */
using UnityEngine;

public class WeatherController : MonoBehaviour
{
        WeatherMaker _weatherMaker;
        GameObject _loadedObject;
        
        void Awake()
        {
                _weatherMaker = FindObjectOfType<WeatherMaker>();

                if (_weatherMaker != null)
                {
                        _loadedObject = PluginUtil.Instantiate(_weatherMaker.weatherObject, transform);
                }
        }
}
