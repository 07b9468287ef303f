/*
 * Holds the resource path prefixes and the helpers that join them with file names, enum names or
 * fixed prefab names into load paths. Most helpers pass a prefix and one or two parts through
 * string.Format with a pattern that only concatenates its arguments. No separator is added, so
 * each prefix carries its own trailing slash where one is needed. The fields are public, static
 * and writable, so changing one at run time changes every path built from it afterwards.
 */
namespace MAFIA
{
    public static class PathGetter
    {
        /// <summary>
        /// Only GetDefaultScenePath prepends this root. The other helpers return paths relative to
        /// it.
        /// </summary>
        public static string ResourceRoot = "Assets/01_BuiltInAsset/Resources/";

        public static string AIFalseBTPath = "FalseTree";
        public static string CSVPath = "Data/Table/";

        public static string defaultScenePath = "Scene/";

        public static string unitPropCarLock = "Prefab/UnitProp/CarLock/";
        public static string unitPropCarBox = "Prefab/UnitProp/CarBox/";
        public static string unitPropCarBoxModel = "Prefab/UnitProp/CarBox/Model/";
        /// <summary>
        /// This has no trailing slash, so GetCarBrokenBoxModelPath appends the size name directly
        /// after Broken_BOX.
        /// </summary>
        public static string unitPropCarBrokenBoxModel = "Prefab/UnitProp/CarBox/Model/Broken_BOX";
        public static string unitPropCarBoxPositionSet = "Prefab/UnitProp/CarBox/PositionSet/";
        public static string uibattleprefabpath = "Prefab/UI/Battle/";
        public static string battleCommonPrefabPath = "prefab/Battle/Common/";

        public static string noImage = "Graphic/UI/NoImage.png";

        /// <summary>
        /// Each of these patterns just joins its arguments in order, with nothing between them.
        /// </summary>
        private static string prefabExtension = "{0}";
        private static string prefabExtension2 = "{0}{1}";
        private static string prefabExtension3 = "{0}{1}{2}";
        private static string csvExtension = "{0}{1}";
        private static string txtExtension = "{0}{1}";
        private static string pngExtension = "{0}{1}";
        private static string pathAndFile = "{0}{1}";
        private static string assetBundlePath = "AssetBundle:{0} Path:{1}";
        public static string assetBundlePreFix = "AssetBundle:";
        public static string assetBundlePathPreFix = "Path:";
        public static string CarPinpointMat = "Amugona";


        /// <summary>
        /// Player / UserPlayer
        /// </summary>
        public static string GetBattlePlayerPath(bool bUser)
        {            
            return bUser ? "UserPlayer" : "Player";
        }

        /// <summary>
        /// Shooter / UserShooter
        /// </summary>
        public static string GetBattlePlayerShooterPath(bool bUser)
        {
            return bUser ? "UserShooter" : "Shooter";
        }

        public static string GetCsvFilePath(string fileName)
        {
            // Gives Data/Table/ followed by fileName. No extension is added, so any extension must
            // already be part of fileName.
            return string.Format(csvExtension, CSVPath, fileName);
        }

        public static string GetDefaultScenePath(string fileName)
        {
            // Yields Assets/01_BuiltInAsset/Resources/Scene/ followed by fileName, which is a full
            // project path rather than a relative one.
            return string.Format("{0}{1}{2}", ResourceRoot, defaultScenePath, fileName);
        }



        /// <summary>
        /// CarLock/Lock
        /// </summary>
        public static string GetCarLockPath()
        {
            return string.Format(prefabExtension2, unitPropCarLock, "Lock");
        }

        /// <summary>
        /// CarBox/Box[sizeType]
        /// </summary>
        public static string GetCarBoxPath(UNIT_BOX_SIZE_TYPE sizeType)
        {
            // Enum ToString gives the member name, so a size member named S yields
            // Prefab/UnitProp/CarBox/BoxS.
            return string.Format(prefabExtension3, unitPropCarBox, "Box", sizeType.ToString());
        }

        /// <summary>
        /// CarBox/Model/[propType][sizeType]
        /// </summary>
        public static string GetCarBoxModelPath(UNIT_PROP_TYPE propType, UNIT_BOX_SIZE_TYPE sizeType)
        {
            // Property type name and size name are joined with no separator under Model/.
            return string.Format(prefabExtension3, unitPropCarBoxModel, propType.ToString(), sizeType.ToString());
        }

        /// <summary>
        /// CarBox/Model/Broken_BOX[sizeType]
        /// </summary>
        public static string GetCarBrokenBoxModelPath(UNIT_BOX_SIZE_TYPE sizeType)
        {
            return string.Format(prefabExtension2, unitPropCarBrokenBoxModel, sizeType.ToString());
        }

        /// <summary>
        /// CarBox/PositionSet/[prefab]
        /// </summary>
        public static string GetCarBoxPositionSetHolder(string prefab)
        {
            return string.Format(prefabExtension2, unitPropCarBoxPositionSet, prefab);
        }

        public static string GetBattlePrefabName(string prefab)
        {
            // Returns the prefab name prefixed with Prefab/UI/Battle/, not the bare name.
            return string.Format(prefabExtension2, uibattleprefabpath, prefab);
        }

        /// <summary>
        /// Common/SoundEffectSet
        /// </summary>
        public static string GetSoundEffectSetPath()
        {
            return string.Format(prefabExtension2, battleCommonPrefabPath, "SoundEffectSet");
        }
    }
}
