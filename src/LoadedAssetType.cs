/// <summary>
/// The group a loaded asset is kept under in AssetPool, so a group can be released at once.
/// Maintain survives scene changes; FROM_RESOURCE_FOLDER_ONLY skips the asset bundles and reads the
/// Resources folder only.
/// </summary>
public enum LoadedAssetType
{
	_Undefined = 0,
	Unknown,
	DontMind,
	Any,
	General,

	Maintain,
	Static,
	Shared,
	Primary,
	Main,
	Local,
	Temp,
	Bacth,
	Pool,
	REF_COUNT,

	Scene,
	Lobby,
	AGIT,
	Battle,
	BattleLobby,
	Tutorial,
	MyParty,
	OpponentParty,
	PlayerPrefab,

	Unit,
	G_UNIT,
	Gun,
	GunBase,
	GunIcon,
	SEIcon,

	PREFAB,
	Prefab,
	GameObject,
	GameObject_UI,
	UIPrefab,
	UIElement,
	UI,
	UIAtlas,

	Texture,
	TEXTURE,
	TextureAsset,
	RenderTexture,
	EtcTexture,
	Image,
	Icon,

	Localization,
	Resource,
	BundleAsset,
	AssetBundle,
	ASSET_BUNDLE,
	AccessFileSystem,
	FROM_ASSETBUNDLE_FIRST,
	FROM_RESOURCE_FOLDER_ONLY,
}
