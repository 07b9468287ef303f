/*
 * Serializable class with no fields or methods, so an instance carries no data.
 */
namespace MasterData
{
    [System.Serializable]
    public class MasterDriver
    {
    }
}
