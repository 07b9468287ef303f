// Stands in for Easy Movie Texture's MediaPlayerCtrl: holds the movie's file name; nothing is played.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
    public string m_strFileName;
}
