/*
 * Holds the label that the ranking screen writes its loading and retry text into.
 */
using UnityEngine;

public class LoadingObj_manager : MonoBehaviour {

    public UILabel label_loading_msg ;
}
