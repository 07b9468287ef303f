/*
 * Only holds three selectors, a texture and a URL string; it adds no behaviour.
 */
using MAFIA;
using UnityEngine;

public class RecordOptionPopup : PopupBase
{
    public ObjectSelector AutoSelector;
    public ObjectSelector NoneSelector;
    public ObjectSelector FaceCamSelector;

    public UITexture MainTexture;

    public string TextureURL;
}
