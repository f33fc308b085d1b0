/*
 * Holds the rank, name and gold labels that the ranking list fills on each spawned row.
 */
using UnityEngine;

public class RankingItem_manager : MonoBehaviour {

    public UILabel labelRanking;
    public UILabel labelIdentity;
    public UILabel label_gold;

} // end of class
