/*
 * Holds the clan image, user name, message label and clan data of one inbox entry; it has no
 * behavior.
 */
using UnityEngine;
using manager;
using data;
using loader;

public class InboxItem : MonoBehaviour
{
    public UISprite clanImage;
    public UILabel userName;
    public UILabel message;
    public ClanData clanData;
    void Start ()
    {
    }
    void Update ()
    {             
    }
}
