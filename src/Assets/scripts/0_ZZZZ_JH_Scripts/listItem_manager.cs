/*
 * Holds the labels, sprites, open flag and timestamp used by one list entry's UI.
 */
using UnityEngine;

public class listItem_manager : MonoBehaviour {

    public UILabel label_status;
    public UILabel label_open_info;
    public UISprite sprite_play;
    public UISprite sprite_lock;
    public UISprite spriteBG;
    public bool is_opend;
    public int timeStamp;

}
