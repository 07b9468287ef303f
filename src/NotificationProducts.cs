/// <summary>
/// NotificationBaseDialog로 파생되는 AnimationEvent 구성
/// </summary>
public class NotificationProducts : NotificationBaseDialog
{
    public UnityEngine.Transform pivotPopupPackage;
    public PolicyAgreement policyAgreement;
    public UIWidget buttonCloseWidget;
    public UISprite spritePolicyBack;

    private NotificationProductsData _notiData;
    /// <summary>
    /// The package currently shown; _InitPackagePrefab destroys it before loading a new one so
    /// repeated updates do not stack packages.
    /// </summary>
    private CashShopPackageInfo _loadedPackageInfo;

    public override void UpdateDialog(NotificationData data)
    {
        _notiData = data as NotificationProductsData;

        pivotPopupPackage.gameObject.SetActive(false);

        policyAgreement.Init(_notiData.masterShopPackage.TabType);

        _InitPackagePrefab();
    }

    private void _InitPackagePrefab()
    {
        // 이미 있다? 먼저 파괴해 보냅니다.
        if (_loadedPackageInfo != null)
            UnityEngine.Object.DestroyImmediate(_loadedPackageInfo.gameObject);

        UnityEngine.GameObject packagePrefab = Singleton.Singleton<ResourceManager>.Instance.LoadAsset<UnityEngine.GameObject>(_notiData.masterShopPackage.PrefabAssetBundle, _notiData.masterShopPackage.PrefabPopup, LoadedAssetType.FROM_RESOURCE_FOLDER_ONLY);
        UnityEngine.GameObject newPackageObject = PluginUtil.Instantiate(packagePrefab, pivotPopupPackage);

        _loadedPackageInfo = newPackageObject.GetComponent<CashShopPackageInfo>();
        pivotPopupPackage.gameObject.SetActive(true);

        try
        {
            // Buying the package closes the dialog through _OnClosePopupPackage, skipping the
            // confirmation that CloseDialog may show.
            _loadedPackageInfo.OnBuyEndCallBack = _OnClosePopupPackage;
            _loadedPackageInfo.UpdateProductInfo(_notiData.masterShopPackage, true);
            _ResizeWidgetForPackage();
        }
        catch (System.Exception e)
        {
            // Any setup failure shows a designer-facing error naming the prefab and the exception,
            // then rethrows so the caller still sees the failure.
            Util.ShowErrorForDesigner(string.Format("패키지 팝업 프리팹 {0} 잘못됨.\n{1}", _notiData.masterShopPackage.PrefabPopup, e));
            throw e;
        }
    }

    /// <summary>
    /// Finds the first child UITexture named exactly "TextureProduct", inactive ones included, and
    /// anchors the close button and policy background to it; without such a texture nothing is
    /// moved.
    /// </summary>
    private void _ResizeWidgetForPackage()
    {
        UITexture[] childs = _loadedPackageInfo.GetComponentsInChildren<UITexture>(true);
        UITexture fitToTexture = null;
        for (int i = 0; i < childs.Length; i++)
        {
            if (childs[i].gameObject.name == "TextureProduct")
            {
                fitToTexture = childs[i];
                break;
            }
        }

        if (null != fitToTexture)
        {
            // 반드시 FitToWidget 보다 나중에 Resize 해줌
            buttonCloseWidget.leftAnchor.target = fitToTexture.cachedTransform;
            // All four close-button anchors use relative 1 (the texture's right and top edges),
            // and left and bottom are pulled back by the button's width and height; e.g. a 60x60
            // button gets -60 offsets and sits in the texture's top-right corner at its size.
            buttonCloseWidget.leftAnchor.relative = 1f;
            buttonCloseWidget.leftAnchor.absolute = -buttonCloseWidget.width;
            buttonCloseWidget.rightAnchor.target = fitToTexture.cachedTransform;
            buttonCloseWidget.rightAnchor.relative = 1f;
            buttonCloseWidget.rightAnchor.absolute = 0;
            buttonCloseWidget.bottomAnchor.target = fitToTexture.cachedTransform;
            buttonCloseWidget.bottomAnchor.relative = 1f;
            buttonCloseWidget.bottomAnchor.absolute = -buttonCloseWidget.height;
            buttonCloseWidget.topAnchor.target = fitToTexture.cachedTransform;
            buttonCloseWidget.topAnchor.relative = 1f;
            buttonCloseWidget.topAnchor.absolute = 0;
            buttonCloseWidget.ResetAnchors();
            buttonCloseWidget.UpdateAnchors();

            // The current height is read before re-anchoring so it can serve as the top offset,
            // keeping that height while the width follows the texture.
            int backGroundHeight = spritePolicyBack.height;

            spritePolicyBack.width = fitToTexture.width;
            spritePolicyBack.leftAnchor.target = fitToTexture.cachedTransform;
            // Left and right span the texture's full width, while bottom and top sit on its bottom
            // edge, so the background rises from that edge by its original height.
            spritePolicyBack.leftAnchor.relative = 0f;
            spritePolicyBack.leftAnchor.absolute = 0;
            spritePolicyBack.rightAnchor.target = fitToTexture.cachedTransform;
            spritePolicyBack.rightAnchor.relative = 1f;
            spritePolicyBack.rightAnchor.absolute = 0;
            spritePolicyBack.bottomAnchor.target = fitToTexture.cachedTransform;
            spritePolicyBack.bottomAnchor.relative = 0f;
            spritePolicyBack.bottomAnchor.absolute = 0;
            spritePolicyBack.topAnchor.target = fitToTexture.cachedTransform;
            spritePolicyBack.topAnchor.relative = 0f;
            spritePolicyBack.topAnchor.absolute = backGroundHeight;
            spritePolicyBack.ResetAnchors();
            spritePolicyBack.UpdateAnchors();
        }
    }

    public void OnShowPolicyAgreement()
    {
        policyAgreement.OnShowPolicyAgreement();
    }

    public override void CloseDialog()
    {
        // Offers with no show-time type and a nonzero PopupOnce ask for yes/no confirmation first,
        // and the dialog closes only through the callback given to that popup.
        if (_notiData.masterShopPackage.PackageOfferShowTimeType == DefsShop.PackageOfferShowTime.None && _notiData.masterShopPackage.PopupOnce != 0)
        {
            PopupManager.Open<InfoPopup>(new InfoPopupData(DefsEnum.InfoPopupType.YES_NO, Localization.Get("Label_Package_Popup_Close"), _OnClosePopupPackage));
        }
        else
        {
            base.CloseDialog();
        }
    }

    /// <summary>
    /// Calls the base close directly so the confirmation in this class's CloseDialog is not shown
    /// again.
    /// </summary>
    private void _OnClosePopupPackage()
    {
        base.CloseDialog();
    }
}
